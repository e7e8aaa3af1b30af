/*
 * Static helpers that show a modal MessageBox of one kind and return the button the user chose.
 * The error, warning and information boxes use Application.ProductName as the caption and have a
 * single OK button.
 */
using System.Windows.Forms;

namespace ZalraRia.Windows
{
    public class ShowMessageBox
    {
        public static DialogResult ErrorMessage(string sData)
        {
            return MessageBox.Show(sData, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public static DialogResult WarningMessage(string sData)
        {
            return MessageBox.Show(sData, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        public static DialogResult InformationMessage(string sData)
        {
            return MessageBox.Show(sData, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static DialogResult YesNoMessage(string sData)
        {
            // Uses the fixed caption "確認" rather than the product name; returns Yes or No.
            return MessageBox.Show(sData, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
