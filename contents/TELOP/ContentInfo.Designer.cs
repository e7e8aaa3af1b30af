namespace ZALDEFEN.ContentsViewer.Content
{
    partial class ContentInfo
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // telop
            // 
            this.telop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.telop.Location = new System.Drawing.Point(0, 0);
            this.telop.Margin = new System.Windows.Forms.Padding(0);
            this.telop.Name = "telop";
            this.telop.Size = new System.Drawing.Size(100, 100);
            this.telop.TabIndex = 0;
            this.telop.SynchronizingObject = this;
            // 
            // ContentInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(263, 70);
            this.Controls.Add(this.telop);
            this.Name = "ContentInfo";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
