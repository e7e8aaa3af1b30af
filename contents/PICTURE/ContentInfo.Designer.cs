namespace ZALDEFEN.ContentsViewer.Content
{
    partial class ContentInfo
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Docked to fill with Zoom, so the image is scaled to the whole window while keeping its
        /// aspect ratio.
        /// </summary>
        private System.Windows.Forms.PictureBox pctPicture;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.pctPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pctPicture)).BeginInit();
            this.SuspendLayout();

            //
            // pctPicture
            //
            this.pctPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pctPicture.Location = new System.Drawing.Point(100, 125);
            this.pctPicture.Name = "pctPicture";
            this.pctPicture.Size = new System.Drawing.Size(100, 50);
            this.pctPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pctPicture.TabIndex = 1;
            this.pctPicture.TabStop = false;

            //
            // ContentInfo
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.Controls.Add(this.pctPicture);
            this.Name = "ContentInfo";

            ((System.ComponentModel.ISupportInitialize)(this.pctPicture)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
