/*
 * A schedule-editing window lets the user pick a date range, a daily time window, weekdays, a
 * program and a set of viewers checked in a client tree. Every date, time, weekday, lock and
 * tree-click handler calls check_control_enabled, which enables the Add and Update buttons only
 * when all the validation rules pass, and sets _bDirty. form_initialize fills the controls from
 * _scheduleData or from the current time, depending on _formEditMode. form_to_scheduledata copies
 * the controls back into _scheduleData. FormClosing asks for confirmation while _bDirty is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Derived from FormBase, which supplies _lang and _db. Members are protected or virtual so that
/// subclasses can change the initialization and validation.
/// </summary>
public class FormSchedule : FormBase
{
    /// <summary>
    /// Releases the designer component container only on an explicit dispose, then lets the base
    /// form clean up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows Form Designer settings

    /// <summary>
    /// Builds the split layout, with the checkbox client tree on the left and the detail fields and
    /// action buttons on the right. It also wires every value-change handler, so programmatic
    /// assignments to these controls also raise them.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSchedule));
        this.splitContainer = new System.Windows.Forms.SplitContainer();
        this.groupBoxGroup = new System.Windows.Forms.GroupBox();
        this.treeView = new ClientTreeView();
        this.btnAdd = new System.Windows.Forms.Button();
        this.btnUpdate = new System.Windows.Forms.Button();
        this.btnDelete = new System.Windows.Forms.Button();
        this.btnClose = new System.Windows.Forms.Button();
        this.groupBoxDetail = new System.Windows.Forms.GroupBox();
        this.lblLockInfomation = new System.Windows.Forms.Label();
        this.chkLock = new System.Windows.Forms.CheckBox();
        this.lblStartDate = new System.Windows.Forms.Label();
        this.lblLock = new System.Windows.Forms.Label();
        this.txtProgram = new System.Windows.Forms.TextBox();
        this.lblEndTime = new System.Windows.Forms.Label();
        this.chkTuesday = new System.Windows.Forms.CheckBox();
        this.lblStartTime = new System.Windows.Forms.Label();
        this.lblMonday = new System.Windows.Forms.Label();
        this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
        this.lblTuesday = new System.Windows.Forms.Label();
        this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
        this.chkMonday = new System.Windows.Forms.CheckBox();
        this.lblEndDate = new System.Windows.Forms.Label();
        this.chkWednesday = new System.Windows.Forms.CheckBox();
        this.lblSunday = new System.Windows.Forms.Label();
        this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
        this.lblWednesday = new System.Windows.Forms.Label();
        this.lblWeekday = new System.Windows.Forms.Label();
        this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
        this.chkSunday = new System.Windows.Forms.CheckBox();
        this.chkThursday = new System.Windows.Forms.CheckBox();
        this.lblProgram = new System.Windows.Forms.Label();
        this.lblThursday = new System.Windows.Forms.Label();
        this.lblSaturday = new System.Windows.Forms.Label();
        this.chkFriday = new System.Windows.Forms.CheckBox();
        this.chkSaturday = new System.Windows.Forms.CheckBox();
        this.btnProgramList = new System.Windows.Forms.Button();
        this.lblFriday = new System.Windows.Forms.Label();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.groupBoxGroup.SuspendLayout();
        this.groupBoxDetail.SuspendLayout();
        this.SuspendLayout();
        // 
        // SplitContainer
        // 
        this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainer.Location = new System.Drawing.Point(0, 0);
        this.splitContainer.Name = "splitContainer";

        this.splitContainer.Panel1.Controls.Add(this.groupBoxGroup);
        this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(3, 12, 3, 3);

        this.splitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;

        this.splitContainer.Panel2.Controls.Add(this.btnAdd);
        this.splitContainer.Panel2.Controls.Add(this.btnUpdate);
        this.splitContainer.Panel2.Controls.Add(this.btnDelete);
        this.splitContainer.Panel2.Controls.Add(this.btnClose);
        this.splitContainer.Panel2.Controls.Add(this.groupBoxDetail);
        this.splitContainer.Panel2.Padding = new System.Windows.Forms.Padding(3, 12, 3, 3);

        this.splitContainer.Size = new System.Drawing.Size(622, 460);
        this.splitContainer.SplitterDistance = 174;
        this.splitContainer.TabIndex = 55;
        this.splitContainer.TabStop = false;
        // 
        // groupBoxGroup
        // 
        this.groupBoxGroup.Controls.Add(this.treeView);
        this.groupBoxGroup.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupBoxGroup.Location = new System.Drawing.Point(3, 12);
        this.groupBoxGroup.Name = "groupBoxGroup";
        this.groupBoxGroup.Size = new System.Drawing.Size(168, 445);
        this.groupBoxGroup.TabIndex = 3;
        this.groupBoxGroup.TabStop = false;
        this.groupBoxGroup.Text = "グループ選択";
        // 
        // treeView
        // 
        this.treeView.CheckBoxes = true;
        this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.treeView.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.treeView.ImageIndex = 0;
        this.treeView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.treeView.Location = new System.Drawing.Point(3, 15);
        this.treeView.Name = "treeView";
        this.treeView.SelectedImageIndex = 0;
        this.treeView.ShowNodeToolTips = true;
        this.treeView.Size = new System.Drawing.Size(162, 427);
        this.treeView.TabIndex = 0;
        this.treeView.Click += new System.EventHandler(this.treeView_Click);
        // 
        // btnAdd
        // 
        this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnAdd.Location = new System.Drawing.Point(259, 424);
        this.btnAdd.Name = "btnAdd";
        this.btnAdd.Size = new System.Drawing.Size(75, 23);
        this.btnAdd.TabIndex = 56;
        this.btnAdd.Text = "追加(&A)";
        this.btnAdd.UseVisualStyleBackColor = true;
        // 
        // btnUpdate
        // 
        this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnUpdate.Location = new System.Drawing.Point(163, 424);
        this.btnUpdate.Name = "btnUpdate";
        this.btnUpdate.Size = new System.Drawing.Size(75, 23);
        this.btnUpdate.TabIndex = 57;
        this.btnUpdate.Text = "更新(&U)";
        this.btnUpdate.UseVisualStyleBackColor = true;
        // 
        // btnDelete
        // 
        this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnDelete.Location = new System.Drawing.Point(259, 424);
        this.btnDelete.Name = "btnDelete";
        this.btnDelete.Size = new System.Drawing.Size(75, 23);
        this.btnDelete.TabIndex = 58;
        this.btnDelete.Text = "削除(&D)";
        this.btnDelete.UseVisualStyleBackColor = true;
        // 
        // btnClose
        // 
        this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnClose.Location = new System.Drawing.Point(355, 424);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(75, 23);
        this.btnClose.TabIndex = 59;
        this.btnClose.Text = "閉じる(&C)";
        this.btnClose.UseVisualStyleBackColor = true;
        this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        // 
        // groupBoxDetail
        // 
        this.groupBoxDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.groupBoxDetail.Controls.Add(this.lblLockInfomation);
        this.groupBoxDetail.Controls.Add(this.chkLock);
        this.groupBoxDetail.Controls.Add(this.lblStartDate);
        this.groupBoxDetail.Controls.Add(this.lblLock);
        this.groupBoxDetail.Controls.Add(this.txtProgram);
        this.groupBoxDetail.Controls.Add(this.lblEndTime);
        this.groupBoxDetail.Controls.Add(this.chkTuesday);
        this.groupBoxDetail.Controls.Add(this.lblStartTime);
        this.groupBoxDetail.Controls.Add(this.lblMonday);
        this.groupBoxDetail.Controls.Add(this.dtpStartTime);
        this.groupBoxDetail.Controls.Add(this.lblTuesday);
        this.groupBoxDetail.Controls.Add(this.dtpEndTime);
        this.groupBoxDetail.Controls.Add(this.chkMonday);
        this.groupBoxDetail.Controls.Add(this.lblEndDate);
        this.groupBoxDetail.Controls.Add(this.chkWednesday);
        this.groupBoxDetail.Controls.Add(this.lblSunday);
        this.groupBoxDetail.Controls.Add(this.dtpEndDate);
        this.groupBoxDetail.Controls.Add(this.lblWednesday);
        this.groupBoxDetail.Controls.Add(this.lblWeekday);
        this.groupBoxDetail.Controls.Add(this.dtpStartDate);
        this.groupBoxDetail.Controls.Add(this.chkSunday);
        this.groupBoxDetail.Controls.Add(this.chkThursday);
        this.groupBoxDetail.Controls.Add(this.lblProgram);
        this.groupBoxDetail.Controls.Add(this.lblThursday);
        this.groupBoxDetail.Controls.Add(this.lblSaturday);
        this.groupBoxDetail.Controls.Add(this.chkFriday);
        this.groupBoxDetail.Controls.Add(this.chkSaturday);
        this.groupBoxDetail.Controls.Add(this.btnProgramList);
        this.groupBoxDetail.Controls.Add(this.lblFriday);
        this.groupBoxDetail.Location = new System.Drawing.Point(3, 12);
        this.groupBoxDetail.Name = "groupBoxDetail";
        this.groupBoxDetail.Size = new System.Drawing.Size(438, 392);
        this.groupBoxDetail.TabIndex = 55;
        this.groupBoxDetail.TabStop = false;
        this.groupBoxDetail.Text = "詳細情報";
        // 
        // lblLockInfomation
        // 
        this.lblLockInfomation.BackColor = System.Drawing.SystemColors.Control;
        this.lblLockInfomation.Location = new System.Drawing.Point(136, 256);
        this.lblLockInfomation.Name = "lblLockInfomation";
        this.lblLockInfomation.Size = new System.Drawing.Size(288, 24);
        this.lblLockInfomation.TabIndex = 111;
        this.lblLockInfomation.Text = "（クライアントでの変更が不可となります）";
        this.lblLockInfomation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // chkLock
        // 
        this.chkLock.BackColor = System.Drawing.SystemColors.Control;
        this.chkLock.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
        this.chkLock.Location = new System.Drawing.Point(104, 260);
        this.chkLock.Name = "chkLock";
        this.chkLock.Size = new System.Drawing.Size(16, 20);
        this.chkLock.TabIndex = 16;
        this.chkLock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.chkLock.UseVisualStyleBackColor = false;
        this.chkLock.CheckedChanged += new System.EventHandler(this.chkLock_CheckedChanged);
        // 
        // lblStartDate
        // 
        this.lblStartDate.BackColor = System.Drawing.SystemColors.Control;
        this.lblStartDate.Location = new System.Drawing.Point(8, 24);
        this.lblStartDate.Name = "lblStartDate";
        this.lblStartDate.Size = new System.Drawing.Size(88, 24);
        this.lblStartDate.TabIndex = 99;
        this.lblStartDate.Text = "開始日";
        this.lblStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // lblLock
        // 
        this.lblLock.BackColor = System.Drawing.SystemColors.Control;
        this.lblLock.Location = new System.Drawing.Point(8, 256);
        this.lblLock.Name = "lblLock";
        this.lblLock.Size = new System.Drawing.Size(88, 24);
        this.lblLock.TabIndex = 109;
        this.lblLock.Text = "固定ロック";
        this.lblLock.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // txtProgram
        // 
        this.txtProgram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.txtProgram.BackColor = System.Drawing.Color.White;
        this.txtProgram.Enabled = false;
        this.txtProgram.Location = new System.Drawing.Point(104, 227);
        this.txtProgram.Name = "txtProgram";
        this.txtProgram.ReadOnly = true;
        this.txtProgram.Size = new System.Drawing.Size(294, 19);
        this.txtProgram.TabIndex = 12;
        // 
        // lblEndTime
        // 
        this.lblEndTime.BackColor = System.Drawing.SystemColors.Control;
        this.lblEndTime.Location = new System.Drawing.Point(8, 184);
        this.lblEndTime.Name = "lblEndTime";
        this.lblEndTime.Size = new System.Drawing.Size(88, 24);
        this.lblEndTime.TabIndex = 108;
        this.lblEndTime.Text = "終了時刻";
        this.lblEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // chkTuesday
        // 
        this.chkTuesday.BackColor = System.Drawing.SystemColors.Control;
        this.chkTuesday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
        this.chkTuesday.Checked = true;
        this.chkTuesday.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkTuesday.Location = new System.Drawing.Point(144, 112);
        this.chkTuesday.Name = "chkTuesday";
        this.chkTuesday.Size = new System.Drawing.Size(40, 16);
        this.chkTuesday.TabIndex = 4;
        this.chkTuesday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.chkTuesday.UseVisualStyleBackColor = false;
        this.chkTuesday.CheckedChanged += new System.EventHandler(this.chkWeekday_CheckedChanged);
        // 
        // lblStartTime
        // 
        this.lblStartTime.BackColor = System.Drawing.SystemColors.Control;
        this.lblStartTime.Location = new System.Drawing.Point(8, 152);
        this.lblStartTime.Name = "lblStartTime";
        this.lblStartTime.Size = new System.Drawing.Size(88, 24);
        this.lblStartTime.TabIndex = 107;
        this.lblStartTime.Text = "開始時刻";
        this.lblStartTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // lblMonday
        // 
        this.lblMonday.BackColor = System.Drawing.SystemColors.Control;
        this.lblMonday.Location = new System.Drawing.Point(104, 96);
        this.lblMonday.Name = "lblMonday";
        this.lblMonday.Size = new System.Drawing.Size(40, 15);
        this.lblMonday.TabIndex = 86;
        this.lblMonday.Text = "月";
        this.lblMonday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dtpStartTime
        // 
        this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
        this.dtpStartTime.Location = new System.Drawing.Point(104, 155);
        this.dtpStartTime.Name = "dtpStartTime";
        this.dtpStartTime.ShowUpDown = true;
        this.dtpStartTime.Size = new System.Drawing.Size(104, 19);
        this.dtpStartTime.TabIndex = 10;
        this.dtpStartTime.ValueChanged += new System.EventHandler(this.dtpTime_ValueChanged);
        // 
        // lblTuesday
        // 
        this.lblTuesday.BackColor = System.Drawing.SystemColors.Control;
        this.lblTuesday.Location = new System.Drawing.Point(144, 96);
        this.lblTuesday.Name = "lblTuesday";
        this.lblTuesday.Size = new System.Drawing.Size(40, 15);
        this.lblTuesday.TabIndex = 88;
        this.lblTuesday.Text = "火";
        this.lblTuesday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dtpEndTime
        // 
        this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
        this.dtpEndTime.Location = new System.Drawing.Point(104, 187);
        this.dtpEndTime.Name = "dtpEndTime";
        this.dtpEndTime.ShowUpDown = true;
        this.dtpEndTime.Size = new System.Drawing.Size(104, 19);
        this.dtpEndTime.TabIndex = 11;
        this.dtpEndTime.ValueChanged += new System.EventHandler(this.dtpTime_ValueChanged);
        // 
        // chkMonday
        // 
        this.chkMonday.BackColor = System.Drawing.SystemColors.Control;
        this.chkMonday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
        this.chkMonday.Checked = true;
        this.chkMonday.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkMonday.Location = new System.Drawing.Point(104, 112);
        this.chkMonday.Name = "chkMonday";
        this.chkMonday.Size = new System.Drawing.Size(40, 16);
        this.chkMonday.TabIndex = 3;
        this.chkMonday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.chkMonday.UseVisualStyleBackColor = false;
        this.chkMonday.CheckedChanged += new System.EventHandler(this.chkWeekday_CheckedChanged);
        // 
        // lblEndDate
        // 
        this.lblEndDate.BackColor = System.Drawing.SystemColors.Control;
        this.lblEndDate.Location = new System.Drawing.Point(8, 56);
        this.lblEndDate.Name = "lblEndDate";
        this.lblEndDate.Size = new System.Drawing.Size(88, 24);
        this.lblEndDate.TabIndex = 100;
        this.lblEndDate.Text = "終了日";
        this.lblEndDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // chkWednesday
        // 
        this.chkWednesday.BackColor = System.Drawing.SystemColors.Control;
        this.chkWednesday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
        this.chkWednesday.Checked = true;
        this.chkWednesday.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkWednesday.Location = new System.Drawing.Point(184, 112);
        this.chkWednesday.Name = "chkWednesday";
        this.chkWednesday.Size = new System.Drawing.Size(40, 16);
        this.chkWednesday.TabIndex = 5;
        this.chkWednesday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.chkWednesday.UseVisualStyleBackColor = false;
        this.chkWednesday.CheckedChanged += new System.EventHandler(this.chkWeekday_CheckedChanged);
        // 
        // lblSunday
        // 
        this.lblSunday.BackColor = System.Drawing.SystemColors.Control;
        this.lblSunday.Location = new System.Drawing.Point(344, 96);
        this.lblSunday.Name = "lblSunday";
        this.lblSunday.Size = new System.Drawing.Size(40, 15);
        this.lblSunday.TabIndex = 98;
        this.lblSunday.Text = "日";
        this.lblSunday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // dtpEndDate
        // 
        this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.dtpEndDate.Location = new System.Drawing.Point(104, 59);
        this.dtpEndDate.Name = "dtpEndDate";
        this.dtpEndDate.Size = new System.Drawing.Size(104, 19);
        this.dtpEndDate.TabIndex = 2;
        this.dtpEndDate.ValueChanged += new System.EventHandler(this.dtpDate_ValueChanged);
        // 
        // lblWednesday
        // 
        this.lblWednesday.BackColor = System.Drawing.SystemColors.Control;
        this.lblWednesday.Location = new System.Drawing.Point(184, 96);
        this.lblWednesday.Name = "lblWednesday";
        this.lblWednesday.Size = new System.Drawing.Size(40, 15);
        this.lblWednesday.TabIndex = 90;
        this.lblWednesday.Text = "水";
        this.lblWednesday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // lblWeekday
        // 
        this.lblWeekday.BackColor = System.Drawing.SystemColors.Control;
        this.lblWeekday.Location = new System.Drawing.Point(8, 96);
        this.lblWeekday.Name = "lblWeekday";
        this.lblWeekday.Size = new System.Drawing.Size(88, 32);
        this.lblWeekday.TabIndex = 81;
        this.lblWeekday.Text = "曜日指定";
        this.lblWeekday.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // dtpStartDate
        // 
        this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.dtpStartDate.Location = new System.Drawing.Point(104, 27);
        this.dtpStartDate.Name = "dtpStartDate";
        this.dtpStartDate.Size = new System.Drawing.Size(104, 19);
        this.dtpStartDate.TabIndex = 1;
        this.dtpStartDate.ValueChanged += new System.EventHandler(this.dtpDate_ValueChanged);
        // 
        // chkSunday
        // 
        this.chkSunday.BackColor = System.Drawing.SystemColors.Control;
        this.chkSunday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
        this.chkSunday.Checked = true;
        this.chkSunday.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkSunday.Location = new System.Drawing.Point(344, 112);
        this.chkSunday.Name = "chkSunday";
        this.chkSunday.Size = new System.Drawing.Size(40, 16);
        this.chkSunday.TabIndex = 9;
        this.chkSunday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.chkSunday.UseVisualStyleBackColor = false;
        this.chkSunday.CheckedChanged += new System.EventHandler(this.chkWeekday_CheckedChanged);
        // 
        // chkThursday
        // 
        this.chkThursday.BackColor = System.Drawing.SystemColors.Control;
        this.chkThursday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
        this.chkThursday.Checked = true;
        this.chkThursday.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkThursday.Location = new System.Drawing.Point(224, 112);
        this.chkThursday.Name = "chkThursday";
        this.chkThursday.Size = new System.Drawing.Size(40, 16);
        this.chkThursday.TabIndex = 6;
        this.chkThursday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.chkThursday.UseVisualStyleBackColor = false;
        this.chkThursday.CheckedChanged += new System.EventHandler(this.chkWeekday_CheckedChanged);
        // 
        // lblProgram
        // 
        this.lblProgram.BackColor = System.Drawing.SystemColors.Control;
        this.lblProgram.Location = new System.Drawing.Point(8, 224);
        this.lblProgram.Name = "lblProgram";
        this.lblProgram.Size = new System.Drawing.Size(88, 24);
        this.lblProgram.TabIndex = 101;
        this.lblProgram.Text = "番組";
        this.lblProgram.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // lblThursday
        // 
        this.lblThursday.BackColor = System.Drawing.SystemColors.Control;
        this.lblThursday.Location = new System.Drawing.Point(224, 96);
        this.lblThursday.Name = "lblThursday";
        this.lblThursday.Size = new System.Drawing.Size(40, 15);
        this.lblThursday.TabIndex = 92;
        this.lblThursday.Text = "木";
        this.lblThursday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // lblSaturday
        // 
        this.lblSaturday.BackColor = System.Drawing.SystemColors.Control;
        this.lblSaturday.Location = new System.Drawing.Point(304, 96);
        this.lblSaturday.Name = "lblSaturday";
        this.lblSaturday.Size = new System.Drawing.Size(40, 15);
        this.lblSaturday.TabIndex = 96;
        this.lblSaturday.Text = "土";
        this.lblSaturday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // chkFriday
        // 
        this.chkFriday.BackColor = System.Drawing.SystemColors.Control;
        this.chkFriday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
        this.chkFriday.Checked = true;
        this.chkFriday.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkFriday.Location = new System.Drawing.Point(264, 112);
        this.chkFriday.Name = "chkFriday";
        this.chkFriday.Size = new System.Drawing.Size(40, 16);
        this.chkFriday.TabIndex = 7;
        this.chkFriday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.chkFriday.UseVisualStyleBackColor = false;
        this.chkFriday.CheckedChanged += new System.EventHandler(this.chkWeekday_CheckedChanged);
        // 
        // chkSaturday
        // 
        this.chkSaturday.BackColor = System.Drawing.SystemColors.Control;
        this.chkSaturday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
        this.chkSaturday.Checked = true;
        this.chkSaturday.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkSaturday.Location = new System.Drawing.Point(304, 112);
        this.chkSaturday.Name = "chkSaturday";
        this.chkSaturday.Size = new System.Drawing.Size(40, 16);
        this.chkSaturday.TabIndex = 8;
        this.chkSaturday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.chkSaturday.UseVisualStyleBackColor = false;
        this.chkSaturday.CheckedChanged += new System.EventHandler(this.chkWeekday_CheckedChanged);
        // 
        // btnProgramList
        // 
        this.btnProgramList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnProgramList.Location = new System.Drawing.Point(398, 226);
        this.btnProgramList.Name = "btnProgramList";
        this.btnProgramList.Size = new System.Drawing.Size(24, 21);
        this.btnProgramList.TabIndex = 14;
        this.btnProgramList.Text = "...";
        this.btnProgramList.UseVisualStyleBackColor = true;
        // 
        // lblFriday
        // 
        this.lblFriday.BackColor = System.Drawing.SystemColors.Control;
        this.lblFriday.Location = new System.Drawing.Point(264, 96);
        this.lblFriday.Name = "lblFriday";
        this.lblFriday.Size = new System.Drawing.Size(40, 15);
        this.lblFriday.TabIndex = 94;
        this.lblFriday.Text = "金";
        this.lblFriday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // FormSchedule
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.ClientSize = new System.Drawing.Size(622, 460);
        this.Controls.Add(this.splitContainer);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MinimumSize = new System.Drawing.Size(600, 400);
        this.Name = "FormSchedule";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "スケジュール設定";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSchedule_FormClosing);
        this.Load += new System.EventHandler(this.FormSchedule_Load);
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        this.splitContainer.ResumeLayout(false);
        this.groupBoxGroup.ResumeLayout(false);
        this.groupBoxDetail.ResumeLayout(false);
        this.groupBoxDetail.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion

    private System.ComponentModel.IContainer components;
    protected System.Windows.Forms.SplitContainer splitContainer;
    protected System.Windows.Forms.Label lblEndTime;
    protected System.Windows.Forms.Label lblStartTime;
    protected System.Windows.Forms.DateTimePicker dtpStartTime;
    protected System.Windows.Forms.DateTimePicker dtpEndTime;
    protected System.Windows.Forms.Label lblEndDate;
    protected System.Windows.Forms.Label lblSunday;
    protected System.Windows.Forms.Label lblStartDate;
    protected System.Windows.Forms.Label lblWeekday;
    protected System.Windows.Forms.CheckBox chkSunday;
    protected System.Windows.Forms.Label lblProgram;
    protected System.Windows.Forms.Label lblSaturday;
    protected System.Windows.Forms.TextBox txtProgram;
    protected System.Windows.Forms.CheckBox chkSaturday;
    protected System.Windows.Forms.Label lblFriday;
    protected System.Windows.Forms.Button btnProgramList;
    protected System.Windows.Forms.CheckBox chkFriday;
    protected System.Windows.Forms.Label lblThursday;
    protected System.Windows.Forms.CheckBox chkThursday;
    protected System.Windows.Forms.DateTimePicker dtpStartDate;
    protected System.Windows.Forms.Label lblWednesday;
    protected System.Windows.Forms.DateTimePicker dtpEndDate;
    protected System.Windows.Forms.CheckBox chkWednesday;
    protected System.Windows.Forms.CheckBox chkMonday;
    protected System.Windows.Forms.Label lblTuesday;
    protected System.Windows.Forms.Label lblMonday;
    protected System.Windows.Forms.CheckBox chkTuesday;

    protected ClientTreeView treeView;
    protected System.Windows.Forms.GroupBox groupBoxGroup;
    protected System.Windows.Forms.GroupBox groupBoxDetail;
    protected System.Windows.Forms.Label lblLock;
    protected System.Windows.Forms.Label lblLockInfomation;
    protected System.Windows.Forms.CheckBox chkLock;
    protected System.Windows.Forms.Button btnAdd;
    protected System.Windows.Forms.Button btnUpdate;
    protected System.Windows.Forms.Button btnDelete;
    protected System.Windows.Forms.Button btnClose;

    /// <summary>
    /// Chooses which buttons are visible and which controls are editable in form_initialize; it
    /// must be set before Load runs.
    /// </summary>
    protected FormEditMode _formEditMode;
    /// <summary>
    /// In Edit and ReadOnly modes this must be assigned before Load, because form_initialize reads
    /// it; form_to_scheduledata writes into it.
    /// </summary>
    protected ScheduleData _scheduleData;

    /// <summary>
    /// Set by every change handler and cleared at the end of Load; it decides whether closing needs
    /// confirmation.
    /// </summary>
    protected bool _bDirty;

    public FormSchedule()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Only this constructor sets the edit mode and the 400-pixel minimum for the detail panel.
    /// </summary>
    public FormSchedule(FormEditMode formEditMode)
    {
        InitializeComponent();
        this.splitContainer.Panel2MinSize = 400;
        _formEditMode = formEditMode;
    }
    private void FormSchedule_Load(object sender, EventArgs e)
    {
        // Skips data loading when the form is hosted by the designer.
        if (this.DesignMode)
        {
            return;
        }
        // フォーム初期化
        this.form_initialize();
        // Cleared after initialization because the assignments in form_initialize raise the change
        // handlers, which would otherwise mark an untouched form as dirty.
        _bDirty = false;
    }
    private void FormSchedule_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (_bDirty)
        {
            // A No answer cancels the close and keeps the edits open; a Yes answer lets the form
            // close without saving.
            DialogResult r = ZalraRia.Windows.ShowMessageBox.YesNoMessage(_lang.GetMessage("ScheduleDirtyCheck"));
            if (r == DialogResult.No)
            {
                e.Cancel = true;
            }
        }
    }
    // フォーム初期化
    protected virtual void form_initialize()
    {
        // Fills the client tree before restoring the checked viewers, so SetCheckViewer below has
        // nodes to check.
        if (!this.DesignMode)
        {
            treeView.SetClientList();
            treeView.ExpandAll();
        }
        // 画面の初期化
        switch (_formEditMode)
        {
            case FormEditMode.New:
                btnUpdate.Visible = false;
                btnDelete.Visible = false;
                break;
            case FormEditMode.Edit:
                btnAdd.Visible = false;
                btnUpdate.Visible = true;
                btnDelete.Visible = true;
                break;
            case FormEditMode.ReadOnly:
                btnAdd.Visible = false;
                btnUpdate.Visible = false;
                btnDelete.Visible = false;
                btnProgramList.Enabled = false;
                break;
        }
        // The lock checkbox stays editable only when the database reports a center server;
        // ReadOnly mode disables it in every case.
        if (!_db.IsCenterServer)
        {
            chkLock.Enabled = false;
        }
        switch (_formEditMode)
        {
            case FormEditMode.New:
                dtpStartDate.Value = DateTime.Today;
                dtpEndDate.Value = DateTime.Today;
                // Drops the seconds from the current time. For example, at 14:37:52 the start
                // becomes 14:37:00 and the end becomes 15:37:00.
                dtpStartTime.Value = DateTime.Parse(DateTime.Now.ToString("yyyy/MM/dd HH:mm") + ":00");
                dtpEndTime.Value = DateTime.Parse(DateTime.Now.AddHours(1).ToString("yyyy/MM/dd HH:mm") + ":00");
                break;
            case FormEditMode.Edit:
                dtpStartDate.Value = _scheduleData.StartDate;
                dtpEndDate.Value = _scheduleData.EndDate;
                dtpStartTime.Value = _scheduleData.StartTime;
                dtpEndTime.Value = _scheduleData.EndTime;
                chkMonday.Checked = _scheduleData.Monday;
                chkTuesday.Checked = _scheduleData.Tuesday;
                chkWednesday.Checked = _scheduleData.Wednesday;
                chkThursday.Checked = _scheduleData.Thursday;
                chkFriday.Checked = _scheduleData.Friday;
                chkSaturday.Checked = _scheduleData.Saturday;
                chkSunday.Checked = _scheduleData.Sunday;
                chkLock.Checked = _scheduleData.EditLock;
                treeView.SetCheckViewer(_scheduleData.ViewerList);
                break;
            case FormEditMode.ReadOnly:
                dtpStartDate.Value = _scheduleData.StartDate;
                dtpEndDate.Value = _scheduleData.EndDate;
                dtpStartTime.Value = _scheduleData.StartTime;
                dtpEndTime.Value = _scheduleData.EndTime;
                chkMonday.Checked = _scheduleData.Monday;
                chkTuesday.Checked = _scheduleData.Tuesday;
                chkWednesday.Checked = _scheduleData.Wednesday;
                chkThursday.Checked = _scheduleData.Thursday;
                chkFriday.Checked = _scheduleData.Friday;
                chkSaturday.Checked = _scheduleData.Saturday;
                chkSunday.Checked = _scheduleData.Sunday;
                chkLock.Checked = _scheduleData.EditLock;
                treeView.SetCheckViewer(_scheduleData.ViewerList);
                dtpStartDate.Enabled = false;
                dtpEndDate.Enabled = false;
                dtpStartTime.Enabled = false;
                dtpEndTime.Enabled = false;
                chkMonday.Enabled = false;
                chkTuesday.Enabled = false;
                chkWednesday.Enabled = false;
                chkThursday.Enabled = false;
                chkFriday.Enabled = false;
                chkSaturday.Enabled = false;
                chkSunday.Enabled = false;
                chkLock.Enabled = false;
                treeView.Enabled = false;
                break;
        }
    }
    private void btnClose_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void dtpDate_ValueChanged(object sender, EventArgs e)
    {
        check_control_enabled();
        _bDirty = true;
    }
    private void dtpTime_ValueChanged(object sender, EventArgs e)
    {
        check_control_enabled();
        _bDirty = true;
    }
    private void chkWeekday_CheckedChanged(object sender, EventArgs e)
    {
        check_control_enabled();
        _bDirty = true;
    }
    private void chkLock_CheckedChanged(object sender, EventArgs e)
    {
        check_control_enabled();
        _bDirty = true;
    }

    private void treeView_Click(object sender, EventArgs e)
    {
        check_control_enabled();
        _bDirty = true;
    }

    // コントロール状態チェック
    protected virtual void check_control_enabled()
    {
        // Validates the form in a fixed order and disables both Add and Update at the first
        // failing rule. An empty viewer list fails first.
        List<ViewerData> viewerList = treeView.GetCheckViewer();
        if (viewerList.Count <= 0)
        {
            btnAdd.Enabled = false;
            btnUpdate.Enabled = false;
            return;
        }
        // The minimum-length rule applies only when the start time is earlier than the end time.
        // For example, with minimum_schedule_seconds = 300, a start of 10:00 and an end of 10:03,
        // the end minus 300 s is 9:58; 10:00 is later than that, so the buttons are disabled.
        if (dtpStartTime.Value < dtpEndTime.Value)
        {
            if (dtpStartTime.Value > dtpEndTime.Value.AddSeconds(-Convert.ToDouble(_db.GetSystemConfig("minimum_schedule_seconds"))))
            {
                btnAdd.Enabled = false;
                btnUpdate.Enabled = false;
                return;
            }
        }
        // 曜日指定
        if (!(chkSunday.Checked || chkMonday.Checked || chkTuesday.Checked || chkWednesday.Checked || chkThursday.Checked || chkFriday.Checked || chkSaturday.Checked))
        {
            btnAdd.Enabled = false;
            btnUpdate.Enabled = false;
            return;
        }
        // 有効日付
        bool b = false;
        // Walks each calendar day from the start date through the end date and stops at the first
        // day whose weekday is checked. A range of Monday to Wednesday with only Friday checked
        // leaves b false. If the start date is after the end date, the loop never runs and the
        // check fails.
        for (DateTime d = dtpStartDate.Value.Date; d <= dtpEndDate.Value; d = d.AddDays(1))
        {
            switch (d.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    b = chkSunday.Checked;
                    break;
                case DayOfWeek.Monday:
                    b = chkMonday.Checked;
                    break;
                case DayOfWeek.Tuesday:
                    b = chkTuesday.Checked;
                    break;
                case DayOfWeek.Wednesday:
                    b = chkWednesday.Checked;
                    break;
                case DayOfWeek.Thursday:
                    b = chkThursday.Checked;
                    break;
                case DayOfWeek.Friday:
                    b = chkFriday.Checked;
                    break;
                case DayOfWeek.Saturday:
                    b = chkSaturday.Checked;
                    break;
            }
            if (b)
            {
                break;
            }
        }
        if (!b)
        {
            btnAdd.Enabled = false;
            btnUpdate.Enabled = false;
            return;
        }
        // 曜日指定
        if (!(chkMonday.Checked || chkTuesday.Checked || chkWednesday.Checked || chkThursday.Checked || chkFriday.Checked || chkSaturday.Checked || chkSunday.Checked))
        {
            btnAdd.Enabled = false;
            btnUpdate.Enabled = false;
            return;
        }
        // 番組
        if (txtProgram.Text.Length <= 0)
        {
            btnAdd.Enabled = false;
            btnUpdate.Enabled = false;
            return;
        }
        // Reached only when every rule above passed; both buttons are enabled together whatever
        // their visibility.
        btnAdd.Enabled = true;
        btnUpdate.Enabled = true;
    }
    // コントロールのスケジュールデータへの格納
    protected virtual void form_to_scheduledata()
    {
        // Dates are stored with the time part removed, while the start and end times keep the full
        // DateTime the pickers hold.
        _scheduleData.StartDate = dtpStartDate.Value.Date;
        _scheduleData.EndDate = dtpEndDate.Value.Date;
        _scheduleData.StartTime = dtpStartTime.Value;
        _scheduleData.EndTime = dtpEndTime.Value;
        _scheduleData.Monday = chkMonday.Checked;
        _scheduleData.Tuesday = chkTuesday.Checked;
        _scheduleData.Wednesday = chkWednesday.Checked;
        _scheduleData.Thursday = chkThursday.Checked;
        _scheduleData.Friday = chkFriday.Checked;
        _scheduleData.Saturday = chkSaturday.Checked;
        _scheduleData.Sunday = chkSunday.Checked;
        // Passes the lock checkbox as the fourth argument, with the first three flags fixed to
        // false.
        _scheduleData.SetPriority(false, false, false, chkLock.Checked);
        // Takes a fresh viewer list from the tree's current check state, replacing the previous
        // list.
        _scheduleData.ViewerList = treeView.GetCheckViewer();
    }
}
