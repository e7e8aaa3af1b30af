/*
 * Holds one column name, its value, and a flag telling whether the value is raw SQL. String values
 * have CR and LF removed when constructed. Unless the value is literal, ASCII commas are also
 * replaced with full-width commas.
 */
using System;

namespace ZalraRia.Database
{
    /// <summary>
    /// 一つのテーブルの項目の値
    /// </summary>
    public class TypeOneField
    {
        #region パブリックメンバ

        /// <summary>
        /// 列名
        /// </summary>
        public string Field;
        /// <summary>
        /// データ
        /// </summary>
        public object Data;
        /// <summary>
        /// リテラル
        /// </summary>
        public bool Literal;

        #endregion

        /// <summary>
        /// フィールド名とデータを設定します。
        /// </summary>
        /// <param name="fieldName">フィールド名</param>
        /// <param name="data">データ</param>
        public TypeOneField(string fieldName, object data)
        {
            Field = fieldName;
            Data = data;
            Literal = false;

            // Only exact string values are changed. For example, "a,b\r\nc" is stored as "a，bc".
            if (Data != null && Data.GetType() == typeof(string))
            {
                string s = (string)Data;
                s = s.Replace("\n", "");
                s = s.Replace("\r", "");
                Data = s.Replace(",", "，");
            }
        }


        /// <summary>
        /// フィールドデータ
        /// </summary>
        /// <param name="fieldName">フィールド名</param>
        /// <param name="data">データ</param>
        /// <param name="literal">dataはＳＱＬ文ならtrueを指定</param>
        public TypeOneField(string fieldName, object data, bool literal)
        {
            Field = fieldName;
            Data = data;
            Literal = literal;

            // Literal SQL still has its line breaks removed, but keeps its commas.
            if (Data != null && Data.GetType() == typeof(string))
            {
                string s = (string)Data;
                s = s.Replace("\n", "");
                s = s.Replace("\r", "");
                // ＳＱＬ文のカンマはそのまま使う
                Data = Literal ? s : s.Replace(",", "，");
            }
        }
    }
}
