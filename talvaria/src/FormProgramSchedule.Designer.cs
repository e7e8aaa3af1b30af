namespace talvaria
{
    partial class FormProgramSchedule
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProgramSchedule));
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.groupBoxGroup.SuspendLayout();
            this.groupBoxDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtpStartTime
            // 
            this.dtpStartTime.Value = new System.DateTime(2008, 2, 22, 13, 29, 0, 0);
            // 
            // dtpEndTime
            // 
            this.dtpEndTime.Value = new System.DateTime(2008, 2, 22, 14, 29, 0, 0);
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Value = new System.DateTime(2008, 2, 22, 0, 0, 0, 0);
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Value = new System.DateTime(2008, 2, 22, 0, 0, 0, 0);
            // 
            // treeView
            // 
            ((System.Windows.Forms.TreeView)this.treeView).ImageIndex = 0;
            ((System.Windows.Forms.TreeView)this.treeView).LineColor = System.Drawing.Color.Black;
            ((System.Windows.Forms.TreeView)this.treeView).SelectedImageIndex = 0;
            // 
            // FormProgramSchedule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(622, 460);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormProgramSchedule";
            this.Text = "番組スケジュール設定";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.groupBoxGroup.ResumeLayout(false);
            this.groupBoxDetail.ResumeLayout(false);
            this.groupBoxDetail.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
