namespace talvaria
{
    partial class FormTelopPreview
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTelopPreview));
            this.lblTelop = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTelop
            // 
            this.lblTelop.BackColor = System.Drawing.Color.White;
            this.lblTelop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTelop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTelop.Font = new System.Drawing.Font("ＭＳ ゴシック", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTelop.ForeColor = System.Drawing.Color.Blue;
            this.lblTelop.Location = new System.Drawing.Point(0, 0);
            this.lblTelop.Name = "lblTelop";
            this.lblTelop.Size = new System.Drawing.Size(284, 44);
            this.lblTelop.TabIndex = 1;
            this.lblTelop.Text = "テロップテロップテ";
            this.lblTelop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormTelopPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(284, 44);
            this.Controls.Add(this.lblTelop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormTelopPreview";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "テロッププレビュー";
            this.Load += new System.EventHandler(this.FormTelopPreview_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTelop;
    }
}
