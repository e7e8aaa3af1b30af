/*
 * Edits the single emergency program's content list and starts or ends its broadcast to every
 * viewer of this client for the rest of today. Load copies the stored program's contents into the
 * list box. Start saves the program through save_program, inserts a schedule that points at the
 * program's ID and broadcasts to the schedule's viewers. Release deletes the current emergency
 * schedule and broadcasts to the viewers it held. check_control_enabled reads the schedule again
 * after each step, so at most one of Start and Release is enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using talvaria;
using ZalraRia.Windows;

/// <summary>
/// 緊急番組フォーム。緊急番組のコンテンツを登録し、自クライアントの全ビューワで今日の残りの間放送する
/// </summary>
public class FormEmergencyProgram : FormInterruptBase
{
    /// <summary>
    /// Stored emergency program, or null when none exists yet; save_program decides between insert
    /// and update from this.
    /// </summary>
    private ProgramData _programData;

    public FormEmergencyProgram()
    {
        InitializeComponent();
    }

    private void FormEmergencyProgram_Load(object sender, EventArgs e)
    {
        contentsListGroupBox.Initialize();
        _programData = _db.GetEmergencyProgramData();
        // The list box gets a new list holding Clone results, so adding or removing entries in the
        // box leaves _programData.ContentList as it was until save_program assigns it.
        List<ContentData> contents = new List<ContentData>();
        if (_programData != null)
        {
            foreach (ContentData content in _programData.ContentList) contents.Add((ContentData)content.Clone());
        }
        contentsListGroupBox.ContentsList = contents;
        check_control_enabled();
    }

    private void check_control_enabled()
    {
        bool bEmergency = _db.GetEmergencyProgramScheduleData() != null;
        // Start needs no running emergency schedule and at least one content; Release needs a
        // running one.
        btnStart.Enabled = !bEmergency && contentsListGroupBox.ContentsList.Count > 0;
        btnRelease.Enabled = bEmergency;
    }

    private void contentsListGroupBox_ListChanged(object sender, EventArgs e)
    {
        check_control_enabled();
    }

    /// <summary>緊急番組を登録（無ければ作成）する</summary>
    private bool save_program()
    {
        bool bNew = _programData == null;
        if (bNew)
        {
            _programData = new ProgramData();
            _programData.Name = "emergency";
            _programData.EmergencyFlag = true;
        }
        _programData.ContentList = contentsListGroupBox.ContentsList;
        bool result = bNew ? _db.InsertProgramData(_programData) : _db.UpdateProgramData(_programData);
        if (!result)
        {
            // A failed insert resets the field to null, so the next attempt inserts again instead
            // of updating a record that was never stored.
            if (bNew) _programData = null;
            ShowMessageBox.ErrorMessage(_lang.GetMessage(bNew ? "ProgramInsertError" : "ProgramUpdateError"));
        }
        return result;
    }

    private void btnStart_Click(object sender, EventArgs e)
    {
        // The program is saved first because the schedule below takes its ID.
        if (!save_program()) return;

        ProgramScheduleData psData = new ProgramScheduleData();
        psData.Sunday = psData.Monday = psData.Tuesday = psData.Wednesday = true;
        psData.Thursday = psData.Friday = psData.Saturday = true;
        psData.StartDate = DateTime.Today;
        psData.EndDate = DateTime.Today;
        psData.StartTime = DateTime.Now;
        // Tomorrow's midnight minus one second is 23:59:59 today, so a program started at 14:30
        // runs from 14:30 to 23:59:59.
        psData.EndTime = DateTime.Today.AddDays(1).AddSeconds(-1);
        psData.SetPriority(false, true, false, false);
        // The targets are every viewer of this client, not a user selection.
        psData.ViewerList = _db.GetViewerList(_db.ClientID);
        psData.ProgramID = _programData.ID;
        if (!_db.InsertProgramScheduleData(psData))
        {
            _db.InsertOperationLog(_lang.GetOperation("Emergency"), false);
            ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleInsertError"));
            return;
        }

        broadcast(psData.ViewerList);
        _db.InsertOperationLog(_lang.GetOperation("Emergency"));
        ShowMessageBox.InformationMessage(_lang.GetMessage("EmergencyComplete"));
        check_control_enabled();
    }

    private void btnRelease_Click(object sender, EventArgs e)
    {
        ProgramScheduleData psData = _db.GetEmergencyProgramScheduleData();
        if (psData == null || !_db.DeleteProgramScheduleData(psData))
        {
            _db.InsertOperationLog(_lang.GetOperation("EmergencyRelease"), false);
            ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleDeleteError"));
            return;
        }
        // Only the viewers recorded in the deleted schedule are notified.
        broadcast(psData.ViewerList);
        _db.InsertOperationLog(_lang.GetOperation("EmergencyRelease"));
        ShowMessageBox.InformationMessage(_lang.GetMessage("EmergencyRelease"));
        check_control_enabled();
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    #region Windows フォーム デザイナで生成されたコード

    private ContentsListGroupBox contentsListGroupBox;
    private Button btnStart;
    private Button btnRelease;
    private Button btnClose;

    private void InitializeComponent()
    {
        this.contentsListGroupBox = new talvaria.ContentsListGroupBox();
        this.btnStart = new System.Windows.Forms.Button();
        this.btnRelease = new System.Windows.Forms.Button();
        this.btnClose = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // contentsListGroupBox
        // 
        this.contentsListGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.contentsListGroupBox.Location = new System.Drawing.Point(12, 12);
        this.contentsListGroupBox.Name = "contentsListGroupBox";
        this.contentsListGroupBox.Size = new System.Drawing.Size(500, 360);
        this.contentsListGroupBox.TabIndex = 0;
        this.contentsListGroupBox.ListChanged += new System.EventHandler(this.contentsListGroupBox_ListChanged);
        // 
        // btnStart, btnRelease, btnClose
        // 
        this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnStart.Location = new System.Drawing.Point(230, 381);
        this.btnStart.Name = "btnStart";
        this.btnStart.Size = new System.Drawing.Size(90, 23);
        this.btnStart.TabIndex = 1;
        this.btnStart.Text = "緊急放送";
        this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
        this.btnRelease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnRelease.Location = new System.Drawing.Point(326, 381);
        this.btnRelease.Name = "btnRelease";
        this.btnRelease.Size = new System.Drawing.Size(90, 23);
        this.btnRelease.TabIndex = 2;
        this.btnRelease.Text = "緊急解除";
        this.btnRelease.Click += new System.EventHandler(this.btnRelease_Click);
        this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnClose.Location = new System.Drawing.Point(422, 381);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(90, 23);
        this.btnClose.TabIndex = 3;
        this.btnClose.Text = "閉じる";
        this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        // 
        // FormEmergencyProgram
        // 
        this.ClientSize = new System.Drawing.Size(524, 416);
        this.Controls.Add(this.contentsListGroupBox);
        this.Controls.Add(this.btnStart);
        this.Controls.Add(this.btnRelease);
        this.Controls.Add(this.btnClose);
        this.Name = "FormEmergencyProgram";
        this.Text = "緊急番組";
        this.Load += new System.EventHandler(this.FormEmergencyProgram_Load);
        this.ResumeLayout(false);
    }

    #endregion
}
