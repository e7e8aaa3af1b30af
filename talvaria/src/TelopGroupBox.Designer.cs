partial class TelopGroupBox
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

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        this.txtText = new System.Windows.Forms.TextBox();
        this.lblText = new System.Windows.Forms.Label();
        this.btnBackColor = new System.Windows.Forms.Button();
        this.btnFontColor = new System.Windows.Forms.Button();
        this.trackScrollSpeed = new System.Windows.Forms.TrackBar();
        this.lblScrollSpeed = new System.Windows.Forms.Label();
        this.cmbFontSize = new System.Windows.Forms.ComboBox();
        this.lblFontSize = new System.Windows.Forms.Label();
        this.lblBackColor = new System.Windows.Forms.Label();
        this.pctBackColor = new System.Windows.Forms.PictureBox();
        this.lblFontColor = new System.Windows.Forms.Label();
        this.pctFontColor = new System.Windows.Forms.PictureBox();
        this.lblFontName = new System.Windows.Forms.Label();
        this.cmbFontName = new System.Windows.Forms.ComboBox();
        this.colorDialog = new System.Windows.Forms.ColorDialog();
        this.chkBlink = new System.Windows.Forms.CheckBox();
        this.lblBlink = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.trackScrollSpeed)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pctBackColor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pctFontColor)).BeginInit();
        this.SuspendLayout();
        // 
        // txtText
        // 
        this.txtText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.txtText.Location = new System.Drawing.Point(104, 117);
        this.txtText.Multiline = true;
        this.txtText.Name = "txtText";
        this.txtText.Size = new System.Drawing.Size(366, 26);
        this.txtText.TabIndex = 7;
        this.txtText.TextChanged += new System.EventHandler(this.txtText_TextChanged);
        // 
        // lblText
        // 
        this.lblText.BackColor = System.Drawing.SystemColors.Control;
        this.lblText.Location = new System.Drawing.Point(5, 114);
        this.lblText.Name = "lblText";
        this.lblText.Size = new System.Drawing.Size(88, 24);
        this.lblText.TabIndex = 154;
        this.lblText.Text = "テキスト";
        this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // btnBackColor
        // 
        this.btnBackColor.Location = new System.Drawing.Point(432, 52);
        this.btnBackColor.Name = "btnBackColor";
        this.btnBackColor.Size = new System.Drawing.Size(24, 21);
        this.btnBackColor.TabIndex = 4;
        this.btnBackColor.Text = "...";
        this.btnBackColor.UseVisualStyleBackColor = true;
        this.btnBackColor.Click += new System.EventHandler(this.btnBackColor_Click);
        // 
        // btnFontColor
        // 
        this.btnFontColor.Location = new System.Drawing.Point(152, 52);
        this.btnFontColor.Name = "btnFontColor";
        this.btnFontColor.Size = new System.Drawing.Size(24, 21);
        this.btnFontColor.TabIndex = 3;
        this.btnFontColor.Text = "...";
        this.btnFontColor.UseVisualStyleBackColor = true;
        this.btnFontColor.Click += new System.EventHandler(this.btnForeColor_Click);
        // 
        // trackScrollSpeed
        // 
        this.trackScrollSpeed.LargeChange = 1;
        this.trackScrollSpeed.Location = new System.Drawing.Point(101, 72);
        this.trackScrollSpeed.Minimum = 1;
        this.trackScrollSpeed.Name = "trackScrollSpeed";
        this.trackScrollSpeed.Size = new System.Drawing.Size(187, 45);
        this.trackScrollSpeed.TabIndex = 5;
        this.trackScrollSpeed.TickStyle = System.Windows.Forms.TickStyle.Both;
        this.trackScrollSpeed.Value = 5;
        this.trackScrollSpeed.Scroll += new System.EventHandler(this.trackScrollSpeed_Scroll);
        // 
        // lblScrollSpeed
        // 
        this.lblScrollSpeed.BackColor = System.Drawing.SystemColors.Control;
        this.lblScrollSpeed.Location = new System.Drawing.Point(5, 82);
        this.lblScrollSpeed.Name = "lblScrollSpeed";
        this.lblScrollSpeed.Size = new System.Drawing.Size(88, 24);
        this.lblScrollSpeed.TabIndex = 150;
        this.lblScrollSpeed.Text = "速度";
        this.lblScrollSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // cmbFontSize
        // 
        this.cmbFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbFontSize.FormattingEnabled = true;
        this.cmbFontSize.Location = new System.Drawing.Point(381, 20);
        this.cmbFontSize.Name = "cmbFontSize";
        this.cmbFontSize.Size = new System.Drawing.Size(75, 20);
        this.cmbFontSize.TabIndex = 2;
        this.cmbFontSize.SelectedIndexChanged += new System.EventHandler(this.cmbFontSize_SelectedIndexChanged);
        // 
        // lblFontSize
        // 
        this.lblFontSize.BackColor = System.Drawing.SystemColors.Control;
        this.lblFontSize.Location = new System.Drawing.Point(285, 18);
        this.lblFontSize.Name = "lblFontSize";
        this.lblFontSize.Size = new System.Drawing.Size(88, 24);
        this.lblFontSize.TabIndex = 148;
        this.lblFontSize.Text = "フォントサイズ";
        this.lblFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // lblBackColor
        // 
        this.lblBackColor.BackColor = System.Drawing.SystemColors.Control;
        this.lblBackColor.Location = new System.Drawing.Point(285, 50);
        this.lblBackColor.Name = "lblBackColor";
        this.lblBackColor.Size = new System.Drawing.Size(88, 24);
        this.lblBackColor.TabIndex = 147;
        this.lblBackColor.Text = "背景色";
        this.lblBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // pctBackColor
        // 
        this.pctBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pctBackColor.Location = new System.Drawing.Point(381, 52);
        this.pctBackColor.Name = "pctBackColor";
        this.pctBackColor.Size = new System.Drawing.Size(51, 20);
        this.pctBackColor.TabIndex = 146;
        this.pctBackColor.TabStop = false;
        // 
        // lblFontColor
        // 
        this.lblFontColor.BackColor = System.Drawing.SystemColors.Control;
        this.lblFontColor.Location = new System.Drawing.Point(5, 50);
        this.lblFontColor.Name = "lblFontColor";
        this.lblFontColor.Size = new System.Drawing.Size(88, 24);
        this.lblFontColor.TabIndex = 145;
        this.lblFontColor.Text = "文字色";
        this.lblFontColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // pctFontColor
        // 
        this.pctFontColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pctFontColor.Location = new System.Drawing.Point(101, 52);
        this.pctFontColor.Name = "pctFontColor";
        this.pctFontColor.Size = new System.Drawing.Size(51, 20);
        this.pctFontColor.TabIndex = 144;
        this.pctFontColor.TabStop = false;
        // 
        // lblFontName
        // 
        this.lblFontName.BackColor = System.Drawing.SystemColors.Control;
        this.lblFontName.Location = new System.Drawing.Point(5, 18);
        this.lblFontName.Name = "lblFontName";
        this.lblFontName.Size = new System.Drawing.Size(88, 24);
        this.lblFontName.TabIndex = 143;
        this.lblFontName.Text = "フォント";
        this.lblFontName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // cmbFontName
        // 
        this.cmbFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbFontName.FormattingEnabled = true;
        this.cmbFontName.Location = new System.Drawing.Point(101, 20);
        this.cmbFontName.Name = "cmbFontName";
        this.cmbFontName.Size = new System.Drawing.Size(144, 20);
        this.cmbFontName.TabIndex = 1;
        this.cmbFontName.SelectedIndexChanged += new System.EventHandler(this.cmbFontName_SelectedIndexChanged);
        // 
        // chkBlink
        // 
        this.chkBlink.AutoSize = true;
        this.chkBlink.Location = new System.Drawing.Point(384, 88);
        this.chkBlink.Name = "chkBlink";
        this.chkBlink.Size = new System.Drawing.Size(15, 14);
        this.chkBlink.TabIndex = 6;
        this.chkBlink.UseVisualStyleBackColor = true;
        // 
        // lblBlink
        // 
        this.lblBlink.BackColor = System.Drawing.SystemColors.Control;
        this.lblBlink.Location = new System.Drawing.Point(288, 82);
        this.lblBlink.Name = "lblBlink";
        this.lblBlink.Size = new System.Drawing.Size(88, 24);
        this.lblBlink.TabIndex = 156;
        this.lblBlink.Text = "点滅";
        this.lblBlink.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // TelopGroupBox
        // 
        this.Controls.Add(this.trackScrollSpeed);
        this.Controls.Add(this.lblBlink);
        this.Controls.Add(this.chkBlink);
        this.Controls.Add(this.txtText);
        this.Controls.Add(this.lblText);
        this.Controls.Add(this.btnBackColor);
        this.Controls.Add(this.btnFontColor);
        this.Controls.Add(this.lblScrollSpeed);
        this.Controls.Add(this.cmbFontSize);
        this.Controls.Add(this.lblFontSize);
        this.Controls.Add(this.lblBackColor);
        this.Controls.Add(this.pctBackColor);
        this.Controls.Add(this.lblFontColor);
        this.Controls.Add(this.pctFontColor);
        this.Controls.Add(this.lblFontName);
        this.Controls.Add(this.cmbFontName);
        this.Size = new System.Drawing.Size(486, 151);
        ((System.ComponentModel.ISupportInitialize)(this.trackScrollSpeed)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pctBackColor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pctFontColor)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox txtText;
    private System.Windows.Forms.Label lblText;
    private System.Windows.Forms.Button btnBackColor;
    private System.Windows.Forms.Button btnFontColor;
    private System.Windows.Forms.TrackBar trackScrollSpeed;
    private System.Windows.Forms.Label lblScrollSpeed;
    private System.Windows.Forms.ComboBox cmbFontSize;
    private System.Windows.Forms.Label lblFontSize;
    private System.Windows.Forms.Label lblBackColor;
    private System.Windows.Forms.PictureBox pctBackColor;
    private System.Windows.Forms.Label lblFontColor;
    private System.Windows.Forms.PictureBox pctFontColor;
    private System.Windows.Forms.Label lblFontName;
    private System.Windows.Forms.ComboBox cmbFontName;
    private System.Windows.Forms.ColorDialog colorDialog;
    private System.Windows.Forms.CheckBox chkBlink;
    private System.Windows.Forms.Label lblBlink;
}
