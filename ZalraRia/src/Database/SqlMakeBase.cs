/*
 * Base for the SQL text builders: it holds the target table name and an ordered list of
 * column/value pairs. Callers add pairs with SetValue. Subclasses walk _fieldDataList and turn
 * each non-literal value into SQL text through ToValue.
 */
using System;
using System.Data.SqlTypes;
using System.Collections.Generic;

namespace ZalraRia.Database
{
    /// <summary>
    /// SQLの作成用のクラス
    /// </summary>
    public class SqlMakeBase
    {
        #region 内部変数
        /// <summary>
        /// Kept in insertion order, which becomes the column order in the generated SQL. Duplicate
        /// column names are kept as separate entries.
        /// </summary>
        protected List<TypeOneField> _fieldDataList = new List<TypeOneField>();
        /// <summary>
        /// Null until set; subclasses concatenate it into the SQL as is.
        /// </summary>
        private string _tableName = null;

        #endregion

        #region プロパティ

        /// <summary>
        /// 対象のテーブル名
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        #endregion

        public SqlMakeBase()
        {
        }

        /// <summary>
        /// 対象のテーブル名を設定します。
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        public SqlMakeBase(string tableName)
        {
            _tableName = tableName;
        }

        #region publicメソッド

        /// <summary>
        /// 値の設定
        /// </summary>
        /// <param name="data">データ</param>
        public void SetValue(TypeOneField data)
        {
            // The TypeOneField is added as given, so its Data does not pass through the
            // constructor's newline and comma handling again.
            _fieldDataList.Add(data);
        }


        /// <summary>
        /// 値を設定します
        /// </summary>
        /// <param name="fieldName">列名</param>
        /// <param name="data">値</param>
        public void SetValue(string fieldName, object data)
        {
            _fieldDataList.Add(new TypeOneField(fieldName, data));
        }


        /// <summary>
        /// 値を設定します
        /// </summary>
        /// <param name="fieldName">列名</param>
        /// <param name="data">値</param>
        /// <param name="literal">ＳＱＬの文字列を入力する場合はtrue</param>
        public void SetValue(string fieldName, object data, bool literal)
        {
            _fieldDataList.Add(new TypeOneField(fieldName, data, literal));
        }
        #endregion

        #region privateメソッド

        /// <summary>
        /// データをＳＱＬの値に変換します。
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>SQLの値に変換された値</returns>
        protected string ToValue(object value)
        {
            string sRet;

            // Matches on the exact runtime type, so types not listed here, such as short or byte,
            // fall to the last branch.
            if (value == null)
            {
                sRet = "null";
            }
            else if (value.GetType() == typeof(int)
                  || value.GetType() == typeof(long)
                  || value.GetType() == typeof(uint)
                  || value.GetType() == typeof(ulong)
                  || value.GetType() == typeof(float)
                  || value.GetType() == typeof(double)
                  || value.GetType() == typeof(decimal))
            {
                // Written without quotes by ToString, for example 42 becomes "42".
                sRet = value.ToString();
            }
            else if (value.GetType() == typeof(bool))
            {
                // Booleans become 1 or 0; for example, true becomes "1".
                sRet = ((bool)value) ? "1" : "0";
            }
            else if (value.GetType() == typeof(string))
            {
                // Quoted, with each single quote doubled; for example, It's becomes 'It''s'.
                sRet = "'" + value.ToString().Replace("'", "''") + "'";
            }
            else if (value.GetType() == typeof(DateTime))
            {
                // Written as a quoted timestamp in yyyy/MM/dd HH:mm:ss form.
                sRet = "'" + ((DateTime)value).ToString("yyyy/MM/dd HH:mm:ss") + "'";
            }
            else
            {
                // Any other type goes in unquoted, as its ToString text.
                sRet = value.ToString();
            }
            return sRet;
        }

        #endregion
    }
}
