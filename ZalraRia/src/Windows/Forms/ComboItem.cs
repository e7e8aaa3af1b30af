namespace ZalraRia.Windows.Forms
{
    /// <summary>
    /// コンボボックなどで利用する項目
    /// </summary>
    public class ComboItem<Keytype>
    {
        /// <summary>
        /// 選択のキー
        /// </summary>
        public Keytype Key;

        /// <summary>
        /// 表示文字
        /// </summary>
        public string Text;

        /// <summary>
        /// コンボアイテムを初期化します。
        /// </summary>
        /// <param name="key">選択のキー</param>
        /// <param name="text">表示文字</param>
        public ComboItem(Keytype key , string text)
        {
            // The key can be any type and is never shown to the user.
            Key = key;
            Text = text;
        }

        /// <summary>
        /// 表示文字列を返します。
        /// </summary>
        /// <returns>表示文字</returns>
        public override string ToString()
        {
            // List controls such as ComboBox show this text when they display the item without a
            // DisplayMember.
            return Text;
        }
    }
}
