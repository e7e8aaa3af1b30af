/*
 * Stops playback on the viewers checked in the client tree for the rest of today by scheduling a
 * stop program with no contents, and lifts that stop again. One stop program is reused across
 * calls and is created on first use. Stop and Release act only on the checked viewers and are
 * enabled only while at least one is checked. After each success the changed viewers are broadcast
 * to and the tree is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalraRia.Windows;

/// <summary>
/// 緊急停止フォーム。チェックしたビューワの再生を今日の残りの間、停止番組（コンテンツなし）で止める
/// </summary>
public class FormEmergencyStop : FormInterruptBase
{
    public FormEmergencyStop()
    {
        InitializeComponent();
    }

    private void FormEmergencyStop_Load(object sender, EventArgs e)
    {
        treeView.SetClientList();
        treeView.ExpandAll();
        check_control_enabled();
    }

    private void check_control_enabled()
    {
        bool viewerCheck = treeView.GetCheckViewer().Count > 0;
        btnStop.Enabled = viewerCheck;
        btnRelease.Enabled = viewerCheck;
    }

    private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
    {
        check_control_enabled();
    }

    private void btnStop_Click(object sender, EventArgs e)
    {
        // 停止番組は1つ。無ければコンテンツなしで作る
        ProgramData programData = _db.GetStopProgramData();
        if (programData == null)
        {
            programData = new ProgramData();
            programData.Name = "stop";
            programData.StopFlag = true;
            programData.ContentList = new List<ContentData>();
            // programData.ID below is read only after this insert has succeeded.
            if (!_db.InsertProgramData(programData))
            {
                ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramInsertError"));
                return;
            }
        }

        ProgramScheduleData psData = new ProgramScheduleData();
        psData.Sunday = psData.Monday = psData.Tuesday = psData.Wednesday = true;
        psData.Thursday = psData.Friday = psData.Saturday = true;
        psData.StartDate = DateTime.Today;
        psData.EndDate = DateTime.Today;
        psData.StartTime = DateTime.Now;
        psData.EndTime = DateTime.Today.AddDays(1).AddSeconds(-1);
        // Only the first priority flag is set here, where the emergency program sets the second
        // and the interrupt sets the third.
        psData.SetPriority(true, false, false, false);
        psData.ViewerList = treeView.GetCheckViewer();
        psData.ProgramID = programData.ID;

        // Existing stop schedules of the checked viewers are deleted before the new one is
        // inserted; if the delete fails, || skips the insert and the failure is logged just as for
        // a failed insert.
        if (!_db.DeleteStopProgramScheduleViewer_FromViewer(psData.ViewerList) || !_db.InsertProgramScheduleData(psData))
        {
            _db.InsertOperationLog(_lang.GetOperation("EmergencyStop"), false);
            ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleInsertError"));
            return;
        }

        broadcast(psData.ViewerList);
        treeView.RefreshTree();
        _db.InsertOperationLog(_lang.GetOperation("EmergencyStop"));
        ShowMessageBox.InformationMessage(_lang.GetMessage("EmergencyStopComplete"));
    }

    private void btnRelease_Click(object sender, EventArgs e)
    {
        List<ViewerData> viewerList = treeView.GetCheckViewer();
        // Release deletes the stop schedules of the checked viewers; the stop program itself stays
        // for the next Stop.
        if (!_db.DeleteStopProgramScheduleViewer_FromViewer(viewerList))
        {
            _db.InsertOperationLog(_lang.GetOperation("EmergencyStopRelease"), false);
            ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleDeleteError"));
            return;
        }
        broadcast(viewerList);
        treeView.RefreshTree();
        _db.InsertOperationLog(_lang.GetOperation("EmergencyStopRelease"));
        ShowMessageBox.InformationMessage(_lang.GetMessage("EmergencyStopRelease"));
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    #region Windows フォーム デザイナで生成されたコード

    private ClientTreeView treeView;
    private Button btnStop;
    private Button btnRelease;
    private Button btnClose;

    private void InitializeComponent()
    {
        this.treeView = new ClientTreeView();
        this.btnStop = new System.Windows.Forms.Button();
        this.btnRelease = new System.Windows.Forms.Button();
        this.btnClose = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // treeView
        // 
        this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.treeView.CheckBoxes = true;
        this.treeView.Location = new System.Drawing.Point(12, 12);
        this.treeView.Name = "treeView";
        this.treeView.Size = new System.Drawing.Size(306, 300);
        this.treeView.TabIndex = 0;
        this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
        // 
        // btnStop, btnRelease, btnClose
        // 
        this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnStop.Location = new System.Drawing.Point(36, 321);
        this.btnStop.Name = "btnStop";
        this.btnStop.Size = new System.Drawing.Size(90, 23);
        this.btnStop.TabIndex = 1;
        this.btnStop.Text = "停止";
        this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
        this.btnRelease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnRelease.Location = new System.Drawing.Point(132, 321);
        this.btnRelease.Name = "btnRelease";
        this.btnRelease.Size = new System.Drawing.Size(90, 23);
        this.btnRelease.TabIndex = 2;
        this.btnRelease.Text = "停止解除";
        this.btnRelease.Click += new System.EventHandler(this.btnRelease_Click);
        this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnClose.Location = new System.Drawing.Point(228, 321);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(90, 23);
        this.btnClose.TabIndex = 3;
        this.btnClose.Text = "閉じる";
        this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        // 
        // FormEmergencyStop
        // 
        this.ClientSize = new System.Drawing.Size(330, 356);
        this.Controls.Add(this.treeView);
        this.Controls.Add(this.btnStop);
        this.Controls.Add(this.btnRelease);
        this.Controls.Add(this.btnClose);
        this.Name = "FormEmergencyStop";
        this.Text = "緊急停止";
        this.Load += new System.EventHandler(this.FormEmergencyStop_Load);
        this.ResumeLayout(false);
    }

    #endregion
}
