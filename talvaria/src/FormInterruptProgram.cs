/*
 * Interrupts the checked viewers with a chosen program between two times of today, and removes
 * such interrupts. A program is picked through the program list dialog. Interrupt then stores a
 * flagged copy of it, clears the viewers' earlier interrupt schedules, inserts a one-day schedule
 * for the copy and broadcasts, closing the form on success. Every input change runs
 * check_control_enabled, which keeps Interrupt disabled until the selection and times are usable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalraRia.Windows;

/// <summary>
/// 番組割込みフォーム。選んだ番組を、チェックしたビューワに今日の指定時刻だけ割り込ませる
/// </summary>
public class FormInterruptProgram : FormInterruptBase
{
    /// <summary>
    /// Program picked in the list dialog; it is null until one is chosen, which keeps Interrupt
    /// disabled.
    /// </summary>
    private ProgramData _programData;

    public FormInterruptProgram()
    {
        InitializeComponent();
    }

    private void FormInterruptProgram_Load(object sender, EventArgs e)
    {
        treeView.SetClientList();
        treeView.ExpandAll();
        // Start defaults to now and end to 23:59:59 today.
        dtpStartTime.Value = DateTime.Today.Add(DateTime.Now.TimeOfDay);
        dtpEndTime.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
        check_control_enabled();
    }

    private void check_control_enabled()
    {
        bool viewerCheck = treeView.GetCheckViewer().Count > 0;
        // Times are compared by time of day only: start 10:00 with end 09:00 is rejected, and end
        // 11:00 is rejected once the clock passes 11:00.
        btnInterrupt.Enabled = viewerCheck && _programData != null
                               && dtpStartTime.Value.TimeOfDay < dtpEndTime.Value.TimeOfDay
                               && dtpEndTime.Value.TimeOfDay > DateTime.Now.TimeOfDay;
        // Release needs only a checked viewer, since it deletes the interrupt schedules of those
        // viewers.
        btnRelease.Enabled = viewerCheck;
    }

    private void input_Changed(object sender, EventArgs e)
    {
        check_control_enabled();
    }

    private void btnProgramList_Click(object sender, EventArgs e)
    {
        FormProgramList form = new FormProgramList(FormListMode.SelectMode);
        form.ShowDialog();
        // Cancelling the dialog keeps the previous selection.
        if (form.FormResult != FormResult.OK) return;
        _programData = form.ProgramData;
        txtProgram.Text = _programData.Name;
        check_control_enabled();
    }

    private void btnInterrupt_Click(object sender, EventArgs e)
    {
        // 割込み用の番組（割込みフラグ付きの複製）。コンテンツのファイルは登録済みなので再アップロードしない
        ProgramData programData = new ProgramData();
        programData.Name = _programData.Name;
        programData.RandomFlag = _programData.RandomFlag;
        programData.InterruptFlag = true;
        programData.ContentList = new List<ContentData>();
        foreach (ContentData content in _programData.ContentList)
        {
            ContentData copy = (ContentData)content.Clone();
            copy.UploadFlag = false;
            programData.ContentList.Add(copy);
        }

        ProgramScheduleData psData = new ProgramScheduleData();
        psData.Sunday = psData.Monday = psData.Tuesday = psData.Wednesday = true;
        psData.Thursday = psData.Friday = psData.Saturday = true;
        psData.StartDate = DateTime.Today;
        psData.EndDate = DateTime.Today;
        psData.StartTime = dtpStartTime.Value;
        psData.EndTime = dtpEndTime.Value;
        psData.SetPriority(false, false, true, false);
        psData.ViewerList = treeView.GetCheckViewer();

        // The copy is stored first; its ID goes into the schedule only after the earlier
        // interrupts of these viewers are deleted.
        if (!_db.InsertProgramData(programData))
        {
            ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramInsertError"));
            return;
        }
        // Earlier interrupt schedules of the checked viewers are deleted before the new one is
        // inserted.
        if (!_db.DeleteInterruptProgramScheduleViewer_FromViewer(psData.ViewerList))
        {
            ShowMessageBox.ErrorMessage(_lang.GetMessage("InterruptProgramViewerDeleteError"));
            return;
        }
        psData.ProgramID = programData.ID;
        if (!_db.InsertProgramScheduleData(psData))
        {
            _db.InsertOperationLog(_lang.GetOperation("InterruptProgram"), false);
            ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleInsertError"));
            return;
        }

        broadcast(psData.ViewerList);
        _db.InsertOperationLog(_lang.GetOperation("InterruptProgram"));
        ShowMessageBox.InformationMessage(_lang.GetMessage("InterruptProgramComplete"));
        // Unlike the other interrupt forms, a successful interrupt closes this form.
        Close();
    }

    private void btnRelease_Click(object sender, EventArgs e)
    {
        List<ViewerData> viewerList = treeView.GetCheckViewer();
        if (!_db.DeleteInterruptProgramScheduleViewer_FromViewer(viewerList))
        {
            _db.InsertOperationLog(_lang.GetOperation("InterruptProgramRelease"), false);
            ShowMessageBox.ErrorMessage(_lang.GetMessage("InterruptProgramViewerDeleteError"));
            return;
        }
        broadcast(viewerList);
        treeView.RefreshTree();
        _db.InsertOperationLog(_lang.GetOperation("InterruptProgramRelease"));
        ShowMessageBox.InformationMessage(_lang.GetMessage("InterruptProgramRelease"));
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    #region Windows フォーム デザイナで生成されたコード

    private ClientTreeView treeView;
    private Label lblProgram;
    private TextBox txtProgram;
    private Button btnProgramList;
    private Label lblStartTime;
    private DateTimePicker dtpStartTime;
    private Label lblEndTime;
    private DateTimePicker dtpEndTime;
    private Button btnInterrupt;
    private Button btnRelease;
    private Button btnClose;

    /// <summary>
    /// The tree's AfterCheck and both pickers' ValueChanged share input_Changed, so a change in any
    /// of them re-evaluates the buttons.
    /// </summary>
    private void InitializeComponent()
    {
        this.treeView = new ClientTreeView();
        this.lblProgram = new System.Windows.Forms.Label();
        this.txtProgram = new System.Windows.Forms.TextBox();
        this.btnProgramList = new System.Windows.Forms.Button();
        this.lblStartTime = new System.Windows.Forms.Label();
        this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
        this.lblEndTime = new System.Windows.Forms.Label();
        this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
        this.btnInterrupt = new System.Windows.Forms.Button();
        this.btnRelease = new System.Windows.Forms.Button();
        this.btnClose = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // treeView
        // 
        this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)));
        this.treeView.CheckBoxes = true;
        this.treeView.Location = new System.Drawing.Point(12, 12);
        this.treeView.Name = "treeView";
        this.treeView.Size = new System.Drawing.Size(220, 330);
        this.treeView.TabIndex = 0;
        this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.input_Changed);
        // 
        // lblProgram, txtProgram, btnProgramList
        // 
        this.lblProgram.Location = new System.Drawing.Point(244, 15);
        this.lblProgram.Name = "lblProgram";
        this.lblProgram.Size = new System.Drawing.Size(80, 19);
        this.lblProgram.Text = "番組";
        this.txtProgram.Location = new System.Drawing.Point(330, 12);
        this.txtProgram.Name = "txtProgram";
        this.txtProgram.ReadOnly = true;
        this.txtProgram.Size = new System.Drawing.Size(180, 19);
        this.txtProgram.TabIndex = 1;
        this.btnProgramList.Location = new System.Drawing.Point(516, 10);
        this.btnProgramList.Name = "btnProgramList";
        this.btnProgramList.Size = new System.Drawing.Size(90, 23);
        this.btnProgramList.TabIndex = 2;
        this.btnProgramList.Text = "番組一覧";
        this.btnProgramList.Click += new System.EventHandler(this.btnProgramList_Click);
        // 
        // lblStartTime, dtpStartTime, lblEndTime, dtpEndTime
        // 
        this.lblStartTime.Location = new System.Drawing.Point(244, 48);
        this.lblStartTime.Name = "lblStartTime";
        this.lblStartTime.Size = new System.Drawing.Size(80, 19);
        this.lblStartTime.Text = "開始時刻";
        this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
        this.dtpStartTime.Location = new System.Drawing.Point(330, 45);
        this.dtpStartTime.Name = "dtpStartTime";
        this.dtpStartTime.ShowUpDown = true;
        this.dtpStartTime.Size = new System.Drawing.Size(100, 19);
        this.dtpStartTime.TabIndex = 3;
        this.dtpStartTime.ValueChanged += new System.EventHandler(this.input_Changed);
        this.lblEndTime.Location = new System.Drawing.Point(244, 76);
        this.lblEndTime.Name = "lblEndTime";
        this.lblEndTime.Size = new System.Drawing.Size(80, 19);
        this.lblEndTime.Text = "終了時刻";
        this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
        this.dtpEndTime.Location = new System.Drawing.Point(330, 73);
        this.dtpEndTime.Name = "dtpEndTime";
        this.dtpEndTime.ShowUpDown = true;
        this.dtpEndTime.Size = new System.Drawing.Size(100, 19);
        this.dtpEndTime.TabIndex = 4;
        this.dtpEndTime.ValueChanged += new System.EventHandler(this.input_Changed);
        // 
        // btnInterrupt, btnRelease, btnClose
        // 
        this.btnInterrupt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnInterrupt.Location = new System.Drawing.Point(324, 319);
        this.btnInterrupt.Name = "btnInterrupt";
        this.btnInterrupt.Size = new System.Drawing.Size(90, 23);
        this.btnInterrupt.TabIndex = 5;
        this.btnInterrupt.Text = "割込み";
        this.btnInterrupt.Click += new System.EventHandler(this.btnInterrupt_Click);
        this.btnRelease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnRelease.Location = new System.Drawing.Point(420, 319);
        this.btnRelease.Name = "btnRelease";
        this.btnRelease.Size = new System.Drawing.Size(90, 23);
        this.btnRelease.TabIndex = 6;
        this.btnRelease.Text = "割込み解除";
        this.btnRelease.Click += new System.EventHandler(this.btnRelease_Click);
        this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnClose.Location = new System.Drawing.Point(516, 319);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(90, 23);
        this.btnClose.TabIndex = 7;
        this.btnClose.Text = "閉じる";
        this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        // 
        // FormInterruptProgram
        // 
        this.ClientSize = new System.Drawing.Size(618, 354);
        this.Controls.Add(this.treeView);
        this.Controls.Add(this.lblProgram);
        this.Controls.Add(this.txtProgram);
        this.Controls.Add(this.btnProgramList);
        this.Controls.Add(this.lblStartTime);
        this.Controls.Add(this.dtpStartTime);
        this.Controls.Add(this.lblEndTime);
        this.Controls.Add(this.dtpEndTime);
        this.Controls.Add(this.btnInterrupt);
        this.Controls.Add(this.btnRelease);
        this.Controls.Add(this.btnClose);
        this.Name = "FormInterruptProgram";
        this.Text = "番組割込み";
        this.Load += new System.EventHandler(this.FormInterruptProgram_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
