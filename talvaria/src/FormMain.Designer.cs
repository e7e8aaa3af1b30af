namespace talvaria
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.treeView = new ClientTreeView();
            this.toolStripSchedule = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNextWeek = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrevWeek = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonToday = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSelectDateLabel = new System.Windows.Forms.ToolStripLabel();
            this.grid = new talvaria.ScheduleGrid();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonProgramSchedule = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTelopSchedule = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonProgramList = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTelopList = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonInterruptProgram = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonInterruputTelop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonMaintenance = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBroadcast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonEmergency = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonEmergencyStop = new System.Windows.Forms.ToolStripButton();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.toolStripSchedule.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.treeView);
            this.splitContainer.Panel2.Controls.Add(this.toolStripSchedule);
            this.splitContainer.Panel2.Controls.Add(this.grid);
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.HideSelection = false;
            this.treeView.Name = "treeView";
            this.treeView.ShowNodeToolTips = true;
            this.treeView.ViewerSelect += new ClientTreeView.ViewerSelectEventHandler(this.treeView_ViewerSelect);
            this.treeView.GroupSelect += new ClientTreeView.GroupSelectEventHandler(this.treeView_GroupSelect);
            this.treeView.ClientGroupSelect += new ClientTreeView.ClientGroupSelectEventHandler(this.treeView_ClientGroupSelect);
            this.treeView.ClientSelect += new ClientTreeView.ClientSelectEventHandler(this.treeView_ClientSelect);
            this.treeView.TreeUpdate += new System.EventHandler(this.treeView_TreeUpdate);
            // 
            // toolStripSchedule
            // 
            resources.ApplyResources(this.toolStripSchedule, "toolStripSchedule");
            this.toolStripSchedule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNextWeek,
            this.toolStripButtonPrevWeek,
            this.toolStripSeparator4,
            this.toolStripButtonToday,
            this.toolStripSeparator5,
            this.toolStripButtonSelectDateLabel});
            this.toolStripSchedule.Name = "toolStripSchedule";
            this.toolStripSchedule.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripSchedule.ShowItemToolTips = false;
            // 
            // toolStripButtonNextWeek
            // 
            resources.ApplyResources(this.toolStripButtonNextWeek, "toolStripButtonNextWeek");
            this.toolStripButtonNextWeek.Image = global::talvaria.Properties.Resources.ittusyuukann_mae;
            this.toolStripButtonNextWeek.Name = "toolStripButtonNextWeek";
            this.toolStripButtonNextWeek.Click += new System.EventHandler(this.toolStripButtonNextWeek_Click);
            // 
            // toolStripButtonPrevWeek
            // 
            resources.ApplyResources(this.toolStripButtonPrevWeek, "toolStripButtonPrevWeek");
            this.toolStripButtonPrevWeek.Image = global::talvaria.Properties.Resources.ittusyuukann_ato;
            this.toolStripButtonPrevWeek.Name = "toolStripButtonPrevWeek";
            this.toolStripButtonPrevWeek.Click += new System.EventHandler(this.toolStripButtonPrevWeek_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripButtonToday
            // 
            resources.ApplyResources(this.toolStripButtonToday, "toolStripButtonToday");
            this.toolStripButtonToday.Image = global::talvaria.Properties.Resources.honjittu;
            this.toolStripButtonToday.Name = "toolStripButtonToday";
            this.toolStripButtonToday.Click += new System.EventHandler(this.toolStripButtonToday_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripButtonSelectDateLabel
            // 
            resources.ApplyResources(this.toolStripButtonSelectDateLabel, "toolStripButtonSelectDateLabel");
            this.toolStripButtonSelectDateLabel.Name = "toolStripButtonSelectDateLabel";
            // 
            // grid
            // 
            this.grid.AllowDrop = true;
            resources.ApplyResources(this.grid, "grid");
            this.grid.BackColor = System.Drawing.Color.White;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.ColumnsCount = 25;
            this.grid.FixedColumns = 1;
            this.grid.FixedRows = 1;
            this.grid.MinimumHeight = 21;
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.RowsCount = 8;
            this.grid.SelectionColumn = 0;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grid.SelectionRow = 0;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            this.grid.DragEnter += new System.Windows.Forms.DragEventHandler(this.grid_DragEnter);
            this.grid.DragDrop += new System.Windows.Forms.DragEventHandler(this.grid_DragDrop);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // toolStripMain
            // 
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator,
            this.toolStripButtonProgramSchedule,
            this.toolStripButtonTelopSchedule,
            this.toolStripSeparator1,
            this.toolStripButtonProgramList,
            this.toolStripButtonTelopList,
            this.toolStripSeparator2,
            this.toolStripButtonInterruptProgram,
            this.toolStripButtonInterruputTelop,
            this.toolStripSeparator3,
            this.toolStripButtonMaintenance,
            this.toolStripSeparator6,
            this.toolStripButtonBroadcast,
            this.toolStripSeparator7,
            this.toolStripButtonEmergency,
            this.toolStripSeparator8,
            this.toolStripButtonEmergencyStop});
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripMain.ShowItemToolTips = false;
            // 
            // toolStripButtonProgramSchedule
            // 
            resources.ApplyResources(this.toolStripButtonProgramSchedule, "toolStripButtonProgramSchedule");
            this.toolStripButtonProgramSchedule.Name = "toolStripButtonProgramSchedule";
            this.toolStripButtonProgramSchedule.Click += new System.EventHandler(this.toolStripButtonProgramSchedule_Click);
            // 
            // toolStripButtonTelopSchedule
            // 
            resources.ApplyResources(this.toolStripButtonTelopSchedule, "toolStripButtonTelopSchedule");
            this.toolStripButtonTelopSchedule.Image = global::talvaria.Properties.Resources.teropsukejyuru;
            this.toolStripButtonTelopSchedule.Name = "toolStripButtonTelopSchedule";
            this.toolStripButtonTelopSchedule.Click += new System.EventHandler(this.toolStripButtonTelopSchedule_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonProgramList
            // 
            resources.ApplyResources(this.toolStripButtonProgramList, "toolStripButtonProgramList");
            this.toolStripButtonProgramList.Name = "toolStripButtonProgramList";
            this.toolStripButtonProgramList.Click += new System.EventHandler(this.toolStripButtonProgramList_Click);
            // 
            // toolStripButtonTelopList
            // 
            resources.ApplyResources(this.toolStripButtonTelopList, "toolStripButtonTelopList");
            this.toolStripButtonTelopList.Name = "toolStripButtonTelopList";
            this.toolStripButtonTelopList.Click += new System.EventHandler(this.toolStripButtonTelopList_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonInterruptProgram
            // 
            resources.ApplyResources(this.toolStripButtonInterruptProgram, "toolStripButtonInterruptProgram");
            this.toolStripButtonInterruptProgram.Name = "toolStripButtonInterruptProgram";
            this.toolStripButtonInterruptProgram.Click += new System.EventHandler(this.toolStripButtonInterruptProgram_Click);
            // 
            // toolStripButtonInterruputTelop
            // 
            resources.ApplyResources(this.toolStripButtonInterruputTelop, "toolStripButtonInterruputTelop");
            this.toolStripButtonInterruputTelop.Name = "toolStripButtonInterruputTelop";
            this.toolStripButtonInterruputTelop.Click += new System.EventHandler(this.toolStripButtonInterruputTelop_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripButtonMaintenance
            // 
            this.toolStripButtonMaintenance.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.toolStripButtonMaintenance, "toolStripButtonMaintenance");
            this.toolStripButtonMaintenance.Name = "toolStripButtonMaintenance";
            this.toolStripButtonMaintenance.Click += new System.EventHandler(this.toolStripButtonMaintenance_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripButtonBroadcast
            // 
            resources.ApplyResources(this.toolStripButtonBroadcast, "toolStripButtonBroadcast");
            this.toolStripButtonBroadcast.Name = "toolStripButtonBroadcast";
            this.toolStripButtonBroadcast.Click += new System.EventHandler(this.toolStripButtonBroadcast_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // toolStripButtonEmergency
            // 
            this.toolStripButtonEmergency.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.toolStripButtonEmergency, "toolStripButtonEmergency");
            this.toolStripButtonEmergency.Image = global::talvaria.Properties.Resources.kinnkyu;
            this.toolStripButtonEmergency.Name = "toolStripButtonEmergency";
            this.toolStripButtonEmergency.Click += new System.EventHandler(this.toolStripButtonEmergency_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripButtonEmergencyStop
            // 
            this.toolStripButtonEmergencyStop.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.toolStripButtonEmergencyStop, "toolStripButtonEmergencyStop");
            this.toolStripButtonEmergencyStop.Image = global::talvaria.Properties.Resources.teishi;
            this.toolStripButtonEmergencyStop.Name = "toolStripButtonEmergencyStop";
            this.toolStripButtonEmergencyStop.Click += new System.EventHandler(this.toolStripButtonEmergencyStop_Click);
            // 
            // FormMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.splitContainer);
            this.Name = "FormMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.toolStripSchedule.ResumeLayout(false);
            this.toolStripSchedule.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ClientTreeView treeView;
        private System.Windows.Forms.SplitContainer splitContainer;
        private ScheduleGrid grid;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripButton toolStripButtonProgramSchedule;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonProgramList;
        private System.Windows.Forms.ToolStripButton toolStripButtonTelopList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonInterruptProgram;
        private System.Windows.Forms.ToolStripButton toolStripButtonInterruputTelop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStrip toolStripSchedule;
        private System.Windows.Forms.ToolStripButton toolStripButtonNextWeek;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrevWeek;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonToday;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonMaintenance;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripLabel toolStripButtonSelectDateLabel;
        private System.Windows.Forms.ToolStripButton toolStripButtonBroadcast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton toolStripButtonTelopSchedule;
        private System.Windows.Forms.ToolStripButton toolStripButtonEmergency;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton toolStripButtonEmergencyStop;
    }
}
