/*
 * Turns the collected fields into one UPDATE statement with a SET list in SetValue order, followed
 * by a raw WHERE condition.
 */
namespace ZalraRia.Database
{
    /// <summary>
    /// 書式の自由度の高いＳＱＬ
    /// </summary>
    public class SqlUpdate : SqlMakeBase
    {
        #region privateメンバ

        private string _whereSql = "";

        #endregion

        public SqlUpdate()
        {
        }

        /// <summary>
        /// 対象のテーブル名を設定します。
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        public SqlUpdate(string tableName) : base(tableName)
        {
        }

        /// <summary>
        /// 対象のテーブル名とWHEREのＳＱＬを設定します。
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        public SqlUpdate(string tableName, string whereSql) : base(tableName)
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
            get
            {
                string strSet = "";
                string s = "";

                for (int i = 0; i < _fieldDataList.Count; i++)
                {
                    TypeOneField oneField = _fieldDataList[i];

                    string value;
                    if (oneField.Literal)
                    {
                        value = (string)oneField.Data;
                    }
                    else
                    {
                        value = this.ToValue(oneField.Data);
                    }

                    // For example, fields A=1 and B="x" give "A = 1, B = 'x'".
                    strSet = strSet + s + oneField.Field + " = " + value;
                    s = ", ";
                }

                // The full result for table "T" with condition "ID = 2" is "UPDATE T\n SET A = 1,
                // B = 'x'\n WHERE ID = 2". WHERE is always emitted, so a condition has to be set.
                return "UPDATE " + TableName
                    + "\n SET " + strSet
                    + "\n WHERE " + _whereSql;
            }
        }
    }
}
