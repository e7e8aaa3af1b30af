namespace ZalraRia.Windows.Forms
{
    partial class Telop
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

        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pctTelop = new System.Windows.Forms.PictureBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pctTelop)).BeginInit();
            this.SuspendLayout();
            // 
            // pctTelop
            // 
            this.pctTelop.BackColor = System.Drawing.SystemColors.Control;
            this.pctTelop.Location = new System.Drawing.Point(3, 3);
            this.pctTelop.Name = "pctTelop";
            this.pctTelop.Size = new System.Drawing.Size(185, 40);
            this.pctTelop.TabIndex = 0;
            this.pctTelop.TabStop = false;
            this.pctTelop.Paint += new System.Windows.Forms.PaintEventHandler(this.pctTelop_Paint);
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // Telop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pctTelop);
            this.Name = "Telop";
            this.Size = new System.Drawing.Size(592, 83);
            ((System.ComponentModel.ISupportInitialize)(this.pctTelop)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox pctTelop;
        private System.Windows.Forms.Timer timer;
    }
}
