/*
 * Builds the text of a DELETE statement for one table from the table name and a raw WHERE
 * condition; field values added through the base class are not used.
 */
using System.Data.SqlTypes;

namespace ZalraRia.Database
{
    /// <summary> レコードを削除するSQLの作成用のクラス
    /// </summary>
    public class SqlDelete : SqlMakeBase
    {
        #region privateメンバ

        private string _whereSql = "";

        #endregion

        public SqlDelete()
        {
        }

        /// <summary>
        /// 対象のテーブル名を設定します。
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        public SqlDelete(string tableName) : base(tableName)
        {
        }

        /// <summary>
        /// 対象のテーブル名とWHEREのＳＱＬを設定します。
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        public SqlDelete(string tableName, string whereSql) : base(tableName)
        {
            _whereSql = whereSql;
        }

        /// <summary>
        /// WHEREのＳＱＬ
        /// </summary>
        public string WhereSql
        {
            // Write-only. The text is placed after WHERE unchanged, with no quoting.
            set { _whereSql = value; }
        }

        /// <summary>
        /// ＳＱＬを取得します。
        /// </summary>
        public string Sql
        {
            // For example, table "T" with condition "ID = 1" yields "DELETE FROM T\n WHERE ID =
            // 1". The WHERE keyword is always emitted, so a condition has to be set.
            get { return "DELETE FROM " + TableName 
                    + "\n WHERE " + _whereSql;
            }
        }
    }
}
