using talvaria;
partial class FormMaintenance {
	/// <summary>
	/// 必要なデザイナ変数です。
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// 使用中のリソースをすべてクリーンアップします。
	/// </summary>
	/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows フォーム デザイナで生成されたコード

	/// <summary>
	/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
	/// コード エディタで変更しないでください。
	/// </summary>
	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMaintenance));
		this.tabControl = new System.Windows.Forms.TabControl();
		this.tabPageClientViewer = new System.Windows.Forms.TabPage();
		this.clientViewerSetting = new ClientViewerSetting();
		this.tabPageUser = new System.Windows.Forms.TabPage();
		this.userSetting = new UserSetting();
		this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
		this.btnClose = new System.Windows.Forms.Button();
		this.tabControl.SuspendLayout();
		this.tabPageClientViewer.SuspendLayout();
		this.tabPageUser.SuspendLayout();
		this.SuspendLayout();
		// 
		// tabControl
		// 
		this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
		this.tabControl.Controls.Add(this.tabPageClientViewer);
		this.tabControl.Controls.Add(this.tabPageUser);
		this.tabControl.Location = new System.Drawing.Point(8, 8);
		this.tabControl.Name = "tabControl";
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new System.Drawing.Size(582, 357);
		this.tabControl.TabIndex = 0;
		// 
		// tabPageClientViewer
		// 
		this.tabPageClientViewer.Controls.Add(this.clientViewerSetting);
		this.tabPageClientViewer.Location = new System.Drawing.Point(4, 21);
		this.tabPageClientViewer.Name = "tabPageClientViewer";
		this.tabPageClientViewer.Padding = new System.Windows.Forms.Padding(3, 12, 3, 3);
		this.tabPageClientViewer.Size = new System.Drawing.Size(574, 332);
		this.tabPageClientViewer.TabIndex = 0;
		this.tabPageClientViewer.Text = "クライアント・ビューワ";
		this.tabPageClientViewer.UseVisualStyleBackColor = true;
		// 
		// clientViewerSetting
		// 
		this.clientViewerSetting.Dock = System.Windows.Forms.DockStyle.Fill;
		this.clientViewerSetting.Location = new System.Drawing.Point(3, 12);
		this.clientViewerSetting.Name = "clientViewerSetting";
		this.clientViewerSetting.Size = new System.Drawing.Size(568, 317);
		this.clientViewerSetting.TabIndex = 1;
		// 
		// tabPageUser
		// 
		this.tabPageUser.Controls.Add(this.userSetting);
		this.tabPageUser.Location = new System.Drawing.Point(4, 21);
		this.tabPageUser.Name = "tabPageUser";
		this.tabPageUser.Padding = new System.Windows.Forms.Padding(3);
		this.tabPageUser.Size = new System.Drawing.Size(574, 332);
		this.tabPageUser.TabIndex = 1;
		this.tabPageUser.Text = "ユーザー";
		this.tabPageUser.UseVisualStyleBackColor = true;
		// 
		// userSetting
		// 
		this.userSetting.Dock = System.Windows.Forms.DockStyle.Fill;
		this.userSetting.Location = new System.Drawing.Point(3, 3);
		this.userSetting.Name = "userSetting";
		this.userSetting.Size = new System.Drawing.Size(568, 326);
		this.userSetting.TabIndex = 2;
		// 
		// toolStripMenuItem2
		// 
		this.toolStripMenuItem2.Name = "toolStripMenuItem2";
		this.toolStripMenuItem2.Size = new System.Drawing.Size(32, 19);
		this.toolStripMenuItem2.Text = "削除(&D)";
		// 
		// btnClose
		// 
		this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnClose.Location = new System.Drawing.Point(505, 381);
		this.btnClose.Name = "btnClose";
		this.btnClose.Size = new System.Drawing.Size(75, 23);
		this.btnClose.TabIndex = 5;
		this.btnClose.Text = "閉じる(&C)";
		this.btnClose.UseVisualStyleBackColor = true;
		this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
		// 
		// FormMaintenance
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(592, 419);
		this.Controls.Add(this.btnClose);
		this.Controls.Add(this.tabControl);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MinimumSize = new System.Drawing.Size(600, 300);
		this.Name = "FormMaintenance";
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "システムメンテナンス";
		this.tabControl.ResumeLayout(false);
		this.tabPageClientViewer.ResumeLayout(false);
		this.tabPageUser.ResumeLayout(false);
		this.ResumeLayout(false);

	}

	#endregion

	private System.Windows.Forms.TabControl tabControl;
	private System.Windows.Forms.TabPage tabPageClientViewer;
	private System.Windows.Forms.TabPage tabPageUser;
	private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
	private System.Windows.Forms.Button btnClose;
	private UserSetting userSetting;
	private ClientViewerSetting clientViewerSetting;
}
