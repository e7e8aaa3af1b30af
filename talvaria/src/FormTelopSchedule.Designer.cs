partial class FormTelopSchedule {

	#region Windows フォーム デザイナで生成されたコード

	/// <summary>
	/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
	/// コード エディタで変更しないでください。
	/// </summary>
	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTelopSchedule));
		this.lblAlignment = new System.Windows.Forms.Label();
		this.cmbAlignment = new System.Windows.Forms.ComboBox();
		this.splitContainer.Panel1.SuspendLayout();
		this.splitContainer.Panel2.SuspendLayout();
		this.splitContainer.SuspendLayout();
		this.groupBoxGroup.SuspendLayout();
		this.groupBoxDetail.SuspendLayout();
		this.SuspendLayout();
		// 
		// treeView
		// 
		this.treeView.LineColor = System.Drawing.Color.Black;
		// 
		// groupBoxDetail
		// 
		this.groupBoxDetail.Controls.Add(this.lblAlignment);
		this.groupBoxDetail.Controls.Add(this.cmbAlignment);
		this.groupBoxDetail.Controls.SetChildIndex(this.cmbAlignment, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblAlignment, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblFriday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.btnProgramList, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.chkSaturday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.chkFriday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblSaturday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblThursday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblProgram, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.chkThursday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.chkSunday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.dtpStartDate, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblWeekday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblWednesday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.dtpEndDate, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblSunday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.chkWednesday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblEndDate, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.chkMonday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.dtpEndTime, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblTuesday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.dtpStartTime, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblMonday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblStartTime, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.chkTuesday, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblEndTime, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.txtProgram, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblLock, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblStartDate, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.chkLock, 0);
		this.groupBoxDetail.Controls.SetChildIndex(this.lblLockInfomation, 0);
		// 
		// lblLock
		// 
		this.lblLock.Location = new System.Drawing.Point(8, 288);
		// 
		// lblLockInfomation
		// 
		this.lblLockInfomation.Location = new System.Drawing.Point(136, 288);
		// 
		// chkLock
		// 
		this.chkLock.Location = new System.Drawing.Point(104, 290);
		// 
		// lblAlignment
		// 
		this.lblAlignment.Location = new System.Drawing.Point(8, 256);
		this.lblAlignment.Name = "lblAlignment";
		this.lblAlignment.Size = new System.Drawing.Size(88, 24);
		this.lblAlignment.TabIndex = 112;
		this.lblAlignment.Text = "位置";
		this.lblAlignment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// cmbAlignment
		// 
		this.cmbAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cmbAlignment.FormattingEnabled = true;
		this.cmbAlignment.Location = new System.Drawing.Point(104, 258);
		this.cmbAlignment.Name = "cmbAlignment";
		this.cmbAlignment.Size = new System.Drawing.Size(104, 20);
		this.cmbAlignment.TabIndex = 15;
		this.cmbAlignment.SelectedIndexChanged += new System.EventHandler(this.cmbAlignment_SelectedIndexChanged);
		// 
		// FormTelopSchedule
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.ClientSize = new System.Drawing.Size(622, 460);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MinimumSize = new System.Drawing.Size(600, 430);
		this.Name = "FormTelopSchedule";
		this.Text = "テロップスケジュール設定";
		this.splitContainer.Panel1.ResumeLayout(false);
		this.splitContainer.Panel2.ResumeLayout(false);
		this.splitContainer.ResumeLayout(false);
		this.groupBoxGroup.ResumeLayout(false);
		this.groupBoxDetail.ResumeLayout(false);
		this.groupBoxDetail.PerformLayout();
		this.ResumeLayout(false);

	}

	#endregion
}
