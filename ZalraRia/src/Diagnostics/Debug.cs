/*
 * Forwards text to System.Diagnostics.Debug.WriteLine, which is marked Conditional("DEBUG"), so
 * the output stays only when this library is built with DEBUG defined.
 */
namespace ZalraRia.Diagnostics
{
    /// <summary>デバッグ出力</summary>
    public static class Debug
    {
        public static void WriteLine(string sText)
        {
            System.Diagnostics.Debug.WriteLine(sText);
        }
    }
}
