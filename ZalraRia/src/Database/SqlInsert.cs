/*
 * Turns the fields collected by the base class into one INSERT statement, listing the columns and
 * their converted values in the order SetValue was called.
 */
namespace ZalraRia.Database
{
    /// <summary>
    /// 書式の自由度の高いＳＱＬ
    /// </summary>
    public class SqlInsert : SqlMakeBase
    {
        public SqlInsert()
        {
        }

        /// <summary>
        /// 対象のテーブル名を設定します。
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        public SqlInsert(string tableName) : base(tableName)
        {
        }

        /// <summary>
        /// ＳＱＬを取得します。
        /// </summary>
        public string Sql
        {
            get
            {
                string strData = "";
                string strValue = "";
                string s = "";

                // The column list and the value list are built side by side, so position n in one
                // matches position n in the other.
                for (int i = 0; i < _fieldDataList.Count; i++)
                {
                    TypeOneField oneField = _fieldDataList[i];

                    string value;
                    if (oneField.Literal)
                    {
                        // Literal data goes in as raw SQL text; a non-string Data here throws
                        // InvalidCastException.
                        value = (string)oneField.Data;
                    }
                    else
                    {
                        value = this.ToValue(oneField.Data);
                    }

                    strData += s + oneField.Field;
                    strValue += s + value;
                    s = ", ";
                }

                // For example, fields ID=1 and NAME="O'Neil" on table "T" give "INSERT INTO
                // T\n(ID, NAME)\n VALUES \n(1, 'O''Neil')".
                return "INSERT INTO " + TableName
                    + "\n(" + strData + ")"
                    + "\n VALUES \n(" + strValue + ")";
            }
        }
    }
}
