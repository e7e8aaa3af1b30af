/*
 * Lets the user put an interrupt caption on the viewers checked in the tree, or release the
 * interrupt on them. Load fills the viewer tree, the caption box, the time pickers and the
 * alignment combo. Every input change, including clicks on tree nodes, runs check_control_enabled,
 * which turns the Interrupt and Release buttons on or off. Interrupt stores the caption, removes
 * the checked viewers' existing interrupt schedules, stores a schedule for today only, broadcasts
 * to those viewers and closes the form. Double-clicking a viewer loads its interrupt schedule that
 * has not yet ended back into the fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalraRia;
using ZalraRia.Windows;
using ZalraRia.Windows.Forms;

/// <summary>
/// 割込み設定フォーム
/// </summary>
public class FormInterruptTelop : FormInterruptBase
{
    #region コンポーネント・デザイナ


    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Button btnInterrupt;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.ColorDialog colorDialog;
    private System.Windows.Forms.SplitContainer splitContainer;
    private System.Windows.Forms.GroupBox groupBoxGroup;
    /// <summary>
    /// The checked viewers are the target of both interrupt and release; GetCheckViewer supplies
    /// them.
    /// </summary>
    private ClientTreeView treeView;
    private System.Windows.Forms.Button btnTelopList;
    private System.Windows.Forms.GroupBox groupBoxPlayTime;
    private System.Windows.Forms.Label lblEndTime;
    private System.Windows.Forms.Label lblStartTime;
    private System.Windows.Forms.DateTimePicker dtpStartTime;
    private System.Windows.Forms.DateTimePicker dtpEndTime;
    /// <summary>
    /// The selected index itself is stored as the schedule's alignment, and it is read back the
    /// same way.
    /// </summary>
    private System.Windows.Forms.ComboBox cmbAlignment;
    private System.Windows.Forms.Label lblPosition;

    private System.Windows.Forms.GroupBox groupBoxPosition;
    private System.Windows.Forms.Button btnRelease;
    private TelopGroupBox groupBoxTelop;


    /// <summary>
    /// The right panel's minimum of 467 matches the 467-pixel width of the caption, position and
    /// play-time group boxes, so moving the splitter cannot clip them.
    /// </summary>
    public FormInterruptTelop()
    {
        //
        // Windows フォーム デザイナ サポートに必要です。
        //
        InitializeComponent();



        // フォーム初期化
        splitContainer.Panel2MinSize = 467;
    }



    /// <summary>
    /// 使用されているリソースに後処理を実行します。
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Child components are disposed only on an explicit Dispose, not when called from a
        // finalizer.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInterruptTelop));
        this.btnRelease = new System.Windows.Forms.Button();
        this.btnTelopList = new System.Windows.Forms.Button();
        this.btnInterrupt = new System.Windows.Forms.Button();
        this.btnClose = new System.Windows.Forms.Button();
        this.colorDialog = new System.Windows.Forms.ColorDialog();
        this.splitContainer = new System.Windows.Forms.SplitContainer();
        this.groupBoxGroup = new System.Windows.Forms.GroupBox();
        this.treeView = new ClientTreeView();
        this.groupBoxTelop = new TelopGroupBox();
        this.groupBoxPosition = new System.Windows.Forms.GroupBox();
        this.lblPosition = new System.Windows.Forms.Label();
        this.cmbAlignment = new System.Windows.Forms.ComboBox();
        this.groupBoxPlayTime = new System.Windows.Forms.GroupBox();
        this.lblEndTime = new System.Windows.Forms.Label();
        this.lblStartTime = new System.Windows.Forms.Label();
        this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
        this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.groupBoxGroup.SuspendLayout();
        this.groupBoxPosition.SuspendLayout();
        this.groupBoxPlayTime.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnRelease
        // 
        this.btnRelease.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.btnRelease.Location = new System.Drawing.Point(507, 360);
        this.btnRelease.Name = "btnRelease";
        this.btnRelease.Size = new System.Drawing.Size(75, 23);
        this.btnRelease.TabIndex = 9;
        this.btnRelease.Text = "解除(&R)";
        this.btnRelease.UseVisualStyleBackColor = true;
        this.btnRelease.Click += new System.EventHandler(this.btnRelease_Click);
        // 
        // btnTelopList
        // 
        this.btnTelopList.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.btnTelopList.Location = new System.Drawing.Point(14, 360);
        this.btnTelopList.Name = "btnTelopList";
        this.btnTelopList.Size = new System.Drawing.Size(75, 23);
        this.btnTelopList.TabIndex = 7;
        this.btnTelopList.Text = "読込(&R)";
        this.btnTelopList.UseVisualStyleBackColor = true;
        this.btnTelopList.Click += new System.EventHandler(this.btnTelopList_Click);
        // 
        // btnInterrupt
        // 
        this.btnInterrupt.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.btnInterrupt.Location = new System.Drawing.Point(411, 360);
        this.btnInterrupt.Name = "btnInterrupt";
        this.btnInterrupt.Size = new System.Drawing.Size(75, 23);
        this.btnInterrupt.TabIndex = 8;
        this.btnInterrupt.Text = "割込(&I)";
        this.btnInterrupt.UseVisualStyleBackColor = true;
        this.btnInterrupt.Click += new System.EventHandler(this.btnInterrupt_Click);
        // 
        // btnClose
        // 
        this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.btnClose.Location = new System.Drawing.Point(600, 360);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(75, 23);
        this.btnClose.TabIndex = 10;
        this.btnClose.Text = "閉じる(&C)";
        this.btnClose.UseVisualStyleBackColor = true;
        this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        // 
        // splitContainer
        // 
        this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.splitContainer.Location = new System.Drawing.Point(3, 12);
        this.splitContainer.Name = "splitContainer";
        // 
        // splitContainer.Panel1
        // 
        this.splitContainer.Panel1.Controls.Add(this.groupBoxGroup);
        // 
        // splitContainer.Panel2
        // 
        this.splitContainer.Panel2.Controls.Add(this.groupBoxTelop);
        this.splitContainer.Panel2.Controls.Add(this.groupBoxPosition);
        this.splitContainer.Panel2.Controls.Add(this.groupBoxPlayTime);
        this.splitContainer.Size = new System.Drawing.Size(686, 334);
        this.splitContainer.SplitterDistance = 213;
        this.splitContainer.TabIndex = 86;
        // 
        // groupBoxGroup
        // 
        this.groupBoxGroup.Controls.Add(this.treeView);
        this.groupBoxGroup.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupBoxGroup.Location = new System.Drawing.Point(0, 0);
        this.groupBoxGroup.Name = "groupBoxGroup";
        this.groupBoxGroup.Size = new System.Drawing.Size(213, 334);
        this.groupBoxGroup.TabIndex = 0;
        this.groupBoxGroup.TabStop = false;
        this.groupBoxGroup.Text = "グループ選択";
        // 
        // treeView
        // 
        this.treeView.CheckBoxes = true;
        this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.treeView.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.treeView.ImageIndex = 0;
        this.treeView.Location = new System.Drawing.Point(3, 15);
        this.treeView.Name = "treeView";
        this.treeView.SelectedImageIndex = 0;
        this.treeView.ShowNodeToolTips = true;
        this.treeView.Size = new System.Drawing.Size(207, 316);
        this.treeView.TabIndex = 0;
        this.treeView.ViewerDoubleClick += new ClientTreeView.ViewerDoubleClickEventHandler(this.treeView_ViewerDoubleClick);
        this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
        // 
        // groupBoxTelop
        // 
        this.groupBoxTelop.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.groupBoxTelop.Location = new System.Drawing.Point(0, 0);
        this.groupBoxTelop.Name = "groupBoxTelop";
        this.groupBoxTelop.Size = new System.Drawing.Size(467, 152);
        this.groupBoxTelop.TabIndex = 1;
        this.groupBoxTelop.TabStop = false;
        this.groupBoxTelop.Text = "テロップ情報";
        this.groupBoxTelop.ValueChanged += new System.EventHandler(this.telopGroupBox_ValueChanged);
        // 
        // groupBoxPosition
        // 
        this.groupBoxPosition.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)
                        | System.Windows.Forms.AnchorStyles.Bottom);
        this.groupBoxPosition.Controls.Add(this.lblPosition);
        this.groupBoxPosition.Controls.Add(this.cmbAlignment);
        this.groupBoxPosition.Location = new System.Drawing.Point(0, 160);
        this.groupBoxPosition.Name = "groupBoxPosition";
        this.groupBoxPosition.Size = new System.Drawing.Size(467, 64);
        this.groupBoxPosition.TabIndex = 2;
        this.groupBoxPosition.TabStop = false;
        this.groupBoxPosition.Text = "位置情報";
        // 
        // lblPosition
        // 
        this.lblPosition.BackColor = System.Drawing.SystemColors.Control;
        this.lblPosition.Location = new System.Drawing.Point(8, 24);
        this.lblPosition.Name = "lblPosition";
        this.lblPosition.Size = new System.Drawing.Size(88, 24);
        this.lblPosition.TabIndex = 135;
        this.lblPosition.Text = "位置";
        this.lblPosition.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // cmbAlignment
        // 
        this.cmbAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbAlignment.FormattingEnabled = true;
        this.cmbAlignment.Items.AddRange(new object[] {
            "上",
            "中",
            "下"});
        this.cmbAlignment.Location = new System.Drawing.Point(104, 26);
        this.cmbAlignment.Name = "cmbAlignment";
        this.cmbAlignment.Size = new System.Drawing.Size(72, 20);
        this.cmbAlignment.TabIndex = 3;
        this.cmbAlignment.SelectedIndexChanged += new System.EventHandler(this.cmbAlignment_SelectedIndexChanged);
        // 
        // groupBoxPlayTime
        // 
        this.groupBoxPlayTime.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)
                        | System.Windows.Forms.AnchorStyles.Bottom);
        this.groupBoxPlayTime.Controls.Add(this.lblEndTime);
        this.groupBoxPlayTime.Controls.Add(this.lblStartTime);
        this.groupBoxPlayTime.Controls.Add(this.dtpStartTime);
        this.groupBoxPlayTime.Controls.Add(this.dtpEndTime);
        this.groupBoxPlayTime.Location = new System.Drawing.Point(0, 230);
        this.groupBoxPlayTime.Name = "groupBoxPlayTime";
        this.groupBoxPlayTime.Size = new System.Drawing.Size(467, 104);
        this.groupBoxPlayTime.TabIndex = 4;
        this.groupBoxPlayTime.TabStop = false;
        this.groupBoxPlayTime.Text = "再生時間";
        // 
        // lblEndTime
        // 
        this.lblEndTime.BackColor = System.Drawing.SystemColors.Control;
        this.lblEndTime.Location = new System.Drawing.Point(8, 56);
        this.lblEndTime.Name = "lblEndTime";
        this.lblEndTime.Size = new System.Drawing.Size(80, 32);
        this.lblEndTime.TabIndex = 126;
        this.lblEndTime.Text = "終了時刻";
        this.lblEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // lblStartTime
        // 
        this.lblStartTime.BackColor = System.Drawing.SystemColors.Control;
        this.lblStartTime.Location = new System.Drawing.Point(8, 24);
        this.lblStartTime.Name = "lblStartTime";
        this.lblStartTime.Size = new System.Drawing.Size(80, 32);
        this.lblStartTime.TabIndex = 125;
        this.lblStartTime.Text = "開始時刻";
        this.lblStartTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // dtpStartTime
        // 
        this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
        this.dtpStartTime.Location = new System.Drawing.Point(104, 31);
        this.dtpStartTime.Name = "dtpStartTime";
        this.dtpStartTime.ShowUpDown = true;
        this.dtpStartTime.Size = new System.Drawing.Size(104, 19);
        this.dtpStartTime.TabIndex = 5;
        this.dtpStartTime.Value = new System.DateTime(2007, 10, 22, 0, 0, 0, 0);
        this.dtpStartTime.ValueChanged += new System.EventHandler(this.dtpStartTime_ValueChanged);
        // 
        // dtpEndTime
        // 
        this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
        this.dtpEndTime.Location = new System.Drawing.Point(104, 63);
        this.dtpEndTime.Name = "dtpEndTime";
        this.dtpEndTime.ShowUpDown = true;
        this.dtpEndTime.Size = new System.Drawing.Size(104, 19);
        this.dtpEndTime.TabIndex = 6;
        this.dtpEndTime.Value = new System.DateTime(2007, 10, 22, 23, 59, 59, 0);
        this.dtpEndTime.ValueChanged += new System.EventHandler(this.dtpEndTime_ValueChanged);
        // 
        // FormInterruptTelop
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(692, 400);
        this.Controls.Add(this.btnRelease);
        this.Controls.Add(this.btnTelopList);
        this.Controls.Add(this.splitContainer);
        this.Controls.Add(this.btnInterrupt);
        this.Controls.Add(this.btnClose);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MinimumSize = new System.Drawing.Size(700, 434);
        this.Name = "FormInterruptTelop";
        this.Padding = new System.Windows.Forms.Padding(3, 12, 3, 3);
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "テロップ割込み";
        this.Load += new System.EventHandler(this.FormInterruptTelop_Load);
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        this.splitContainer.ResumeLayout(false);
        this.groupBoxGroup.ResumeLayout(false);
        this.groupBoxPosition.ResumeLayout(false);
        this.groupBoxPlayTime.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion

    #endregion


    /// <summary>
    /// フォームロード
    /// </summary>
    private void FormInterruptTelop_Load(object sender, EventArgs e)
    {
        // *クライアントリスト
        treeView.SetClientList();
        // The tree is expanded so that every viewer node is visible and can be checked.
        treeView.ExpandAll();

        // テロップ表示情報初期化
        groupBoxTelop.Load();

        // *時刻
        dtpStartTime.Value = DateTime.Parse("2000/01/01 00:00:00");
        // The date part is a fixed placeholder; only the time of day is used, and the schedule's
        // own date comes from StartDate and EndDate.
        dtpEndTime.Value = DateTime.Parse("2000/01/01 23:59:59");

        // *位置
        ComboItem<int>[] items = ProjectUtility.GetTelopAlignment();
        // The designer's placeholder items are dropped so that combo indices follow the order
        // returned by GetTelopAlignment.
        cmbAlignment.Items.Clear();
        cmbAlignment.Items.AddRange(items);
        try
        {
            // The alignment list may come back empty, and setting index 0 on an empty list throws,
            // so the failure is swallowed and nothing is selected.
            cmbAlignment.SelectedIndex = 0;
        }
        catch
        {
        }
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    private void btnClose_Click(object sender, EventArgs e)
    {
        // Closing without interrupting leaves the stored schedules unchanged.
        Close();
    }

    /// <summary>
    /// テロップ一覧ボタン押下
    /// テロップ一覧を表示し、
    /// 選択されたテロップを適応
    /// </summary>
    private void btnTelopList_Click(object sender, EventArgs e)
    {
        // テロップ一覧表示
        FormTelopList form = new FormTelopList(FormListMode.Revertible);
        // ShowDialog blocks until the caption list closes, so FormResult below holds the user's
        // choice.
        form.ShowDialog();
        // The choice stays readable after the dialog's window is released.
        form.Dispose();

        // テロップ選択結果取得
        if (form.FormResult != FormResult.Choice) return;

        // テロップ情報取得
        TelopData data = form.TelopData.Clone() as TelopData;

        // クリップ情報表示
        groupBoxTelop.TelopData = data;

        // コントロール有効無効変更
        check_control_enabled();
    }

    /// <summary>
    /// テロップ表示情報値変更
    /// </summary>
    private void telopGroupBox_ValueChanged(object sender, EventArgs e)
    {
        // コントロール有効無効変更
        check_control_enabled();
    }

    /// <summary>
    /// 表示位置選択
    /// </summary>
    private void cmbAlignment_SelectedIndexChanged(object sender, EventArgs e)
    {
        // コントロール有効無効変更
        check_control_enabled();
    }

    /// <summary>
    /// 開始時刻変更
    /// </summary>
    private void dtpStartTime_ValueChanged(object sender, EventArgs e)
    {
        // コントロール有効無効変更
        check_control_enabled();
    }

    /// <summary>
    /// 終了時刻変更
    /// </summary>
    private void dtpEndTime_ValueChanged(object sender, EventArgs e)
    {
        // コントロール有効無効変更
        check_control_enabled();
    }

    /// <summary>
    /// ビューワチェック状態変更
    /// </summary>
    private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        // コントロール有効無効変更
        check_control_enabled();
    }

    /// <summary>
    /// ビューワダブルクリック
    /// 割り込み表示中のビューワが表示する
    /// テロップ情報を表示する
    /// </summary>
    private void treeView_ViewerDoubleClick(object sender, ViewerSelectEventArgs e)
    {
        // 割込みテロップ取得
        List<TelopScheduleData> list = _db.GetInterruptTelopScheduleList();

        // 割込みテロップ検索
        foreach (TelopScheduleData schedule in list)
        {
            // 終了時刻確認
            if (schedule.EndTime.TimeOfDay.Ticks < DateTime.Now.TimeOfDay.Ticks)
            {
                // 次のスケジュールへ
                continue;
            }

            // ビューワ一致確認
            foreach (ViewerData viewer in schedule.ViewerList)
            {
                // The first matching schedule that is still running loads into the form; the
                // search stops only if that schedule belongs to another client, otherwise later
                // matches keep overwriting the fields.
                if (e.ViewerData.ID == viewer.ID)
                {
                    // テロップ読込み
                    TelopData data = schedule.TelopData.Clone() as TelopData;
                    // Each assignment here raises its control's change event, which runs
                    // check_control_enabled again.
                    groupBoxTelop.TelopData = data;
                    // Alignment is used directly as a combo index, the same value
                    // btnInterrupt_Click stores.
                    cmbAlignment.SelectedIndex = schedule.Alignment;
                    dtpStartTime.Value = schedule.StartTime;
                    dtpEndTime.Value = schedule.EndTime;

                    // 他クライアントな場合
                    if (schedule.ClientID != _db.ClientID)
                    {
                        // A schedule from another client ends the search, so its values stay on
                        // screen.
                        return;
                    }
                }
            }
        }
    }

    // コントロール有効無効変更
    private void check_control_enabled()
    {
        // For example, at 14:00 with start 00:00 and end 12:00, start is before end, but the end
        // has already passed, so Interrupt stays disabled.
        bool viewerCheck = (this.treeView.GetCheckViewer().Count > 0);
        // Interrupt needs a checked viewer, complete caption input, start before end, and an end
        // time still later than now, comparing time of day only because the pickers hold a fixed
        // date.
        this.btnInterrupt.Enabled = viewerCheck && groupBoxTelop.IsInput
                                        && (dtpStartTime.Value < dtpEndTime.Value)
                                        && (dtpEndTime.Value.TimeOfDay > DateTime.Now.TimeOfDay);
        // Releasing needs only a checked viewer; it does not depend on the caption or time fields.
        this.btnRelease.Enabled = viewerCheck;
    }

    /// <summary>
    /// The caption is inserted first, because its ID becomes the schedule's TelopID. The checked
    /// viewers' old interrupt schedules are removed before the new schedule is inserted. If either
    /// of those later steps fails, the inserted caption is deleted again.
    /// </summary>
    private void btnInterrupt_Click(object sender, EventArgs e)
    {
        // Data
        TelopData tData = new TelopData();
        // The new instance is replaced at once by the group box's object, so the name and flag
        // below are written onto the data the group box holds.
        tData = groupBoxTelop.TelopData;
        // The name is fixed because an interrupt caption may not have an empty data name.
        tData.Name = "interruput telop";	//割込みテロップではデータ名を空に出来ないため。
        // The flag marks this caption as an interrupt caption rather than a regular one.
        tData.InterruptFlag = true;

        // All seven weekdays are set, so the day-of-week setting never excludes today.
        TelopScheduleData tsData = new TelopScheduleData();
        tsData.Sunday = true;
        tsData.Monday = true;
        tsData.Tuesday = true;
        tsData.Wednesday = true;
        tsData.Thursday = true;
        tsData.Friday = true;
        tsData.Saturday = true;
        // Start and end date are both today, so with every weekday set the schedule runs only
        // today between the picked times.
        tsData.StartDate = DateTime.Now.Date;
        tsData.EndDate = DateTime.Now.Date;
        // Only the time of day in these picker values is meaningful; StartDate and EndDate give
        // the date.
        tsData.StartTime = dtpStartTime.Value;
        tsData.EndTime = dtpEndTime.Value;
        // The stored alignment is the combo index, so the order of items from GetTelopAlignment
        // must stay stable; double-click restores it by the same index.
        tsData.Alignment = cmbAlignment.SelectedIndex;
        tsData.SetPriority(false, false, true, false);
        // The same viewer list is used for the schedule, for removing the old schedules and for
        // the broadcast, so all three act on the same viewers.
        tsData.ViewerList = this.treeView.GetCheckViewer();

        // *テロップ登録
        bool ret = _db.InsertTelopData(tData);
        // Nothing else has been written yet, so returning here leaves the existing schedules
        // untouched.
        if (ret == false)
        {
            // テロップ登録失敗
            ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopInsertError"));
            return;
        }

        // *下位ビューワ物理削除
        ret = _db.DeleteInterruptTelopScheduleViewer_FromViewer(tsData.ViewerList);
        // At this point the caption row exists but no schedule refers to it, so it is deleted
        // before the error is shown.
        if (ret == false)
        {
            // 下位ビューワ物理削除失敗（登録したテロップは取り消す）
            _db.DeleteTelopData(tData.ID);
            ShowMessageBox.ErrorMessage(_lang.GetMessage("InterruptTelopViewerDeleteError"));
            return;
        }

        // スケジュール登録
        tsData.TelopID = tData.ID;
        // The old interrupt schedules for these viewers are already gone, so if this insert fails
        // those viewers are left with no interrupt schedule.
        ret = _db.InsertTelopScheduleData(tsData);
        if (ret == false)
        {
            // スケジュール登録失敗（登録したテロップは取り消す）
            _db.DeleteTelopData(tData.ID);
            // The failure is logged under the same operation name as the success log, with the
            // flag set to false.
            _db.InsertOperationLog(_lang.GetOperation("InterruptTelop"), false);
            ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopScheduleInsertError"));
            return;
        }

        // *放送
        broadcast(tsData.ViewerList);

        // 割込み操作ログ
        _db.InsertOperationLog(_lang.GetOperation("InterruptTelop"));

        // *割込みテロップ登録成功
        ShowMessageBox.InformationMessage(_lang.GetMessage("InterruptTelopComplete"));

        // *フォームを閉じる
        Close();
    }

    /// <summary>
    /// Release removes only the checked viewers' interrupt schedules and stores no caption data.
    /// Unlike Interrupt, it leaves the form open so that more viewers can be released.
    /// </summary>
    private void btnRelease_Click(object sender, EventArgs e)
    {
        List<ViewerData> viewerList;

        // ビューワ
        viewerList = treeView.GetCheckViewer();

        // 割込みテロップデータ割り込み解除
        bool ret = _db.DeleteInterruptTelopScheduleViewer_FromViewer(viewerList);
        // The broadcast and the tree refresh are skipped when the removal fails, so viewers are
        // told to update only after the stored data has changed.
        if (ret == false)
        {
            // The failure is logged before the message box, so the log entry is written even if
            // the user leaves the dialog open.
            _db.InsertOperationLog(_lang.GetOperation("InterruptTelopRelease"), false);
            // 割込みテロップビューワ物理削除失敗
            ShowMessageBox.ErrorMessage(_lang.GetMessage("InterruptTelopViewerDeleteError"));
            return;
        }

        // *放送
        broadcast(viewerList);

        // *割込表示情報初期化
        treeView.RefreshTree();

        // 割込み操作ログ
        _db.InsertOperationLog(_lang.GetOperation("InterruptTelopRelease"));

        // 割込み解除成功
        ShowMessageBox.InformationMessage(_lang.GetMessage("InterruptTelopRelease"));
    }

}
