using System;
using System.Drawing;
using System.Windows.Forms;

namespace talvaria
{
    /// <summary>
    /// テロッププレビュー画面
    /// </summary>
	public partial class FormTelopPreview : FormBase
	{
		private long _nTelopID;

		public FormTelopPreview(long telopID)
		{
			_nTelopID = telopID;
			InitializeComponent();
			_autoBounds = false;
		}

		/// <summary>
		/// 画面ロード時の処理
		/// </summary>
		private void FormTelopPreview_Load(object sender, EventArgs e)
		{
			TelopData data = _db.GetTelopData(_nTelopID);

			lblTelop.BackColor = data.BackColor;
			lblTelop.ForeColor = data.FontColor;
			lblTelop.Font = new Font(data.FontName, data.FontSize);
			lblTelop.Text = data.Text;

			// テロップ位置調整
            Graphics mesGraphics = lblTelop.CreateGraphics();
            // The form has no border, and the label fills it. Setting the form height to the
            // measured text height plus the label's own border makes the inside of the banner
            // exactly one line of text tall in the chosen font.
            SizeF aSizeF = mesGraphics.MeasureString(lblTelop.Text, lblTelop.Font);
            mesGraphics.Dispose();

			this.Height = (int)aSizeF.Height + lblTelop.Height - lblTelop.ClientSize.Height;
		}
	}
}
