/*
 * Acts as the main window: a tree of clients and viewers on the left drives a week-by-hour
 * schedule grid on the right, and toolbar buttons open editing dialogs or list windows. After each
 * modal dialog closes, the grid and sometimes the tree are reloaded so they show the new data.
 * Program or telop items dragged onto a grid cell become a one-hour schedule for that day and the
 * selected viewer, checked and stored through _db. On load, content files not known to the
 * database are deleted before the tree is built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalraRia.Windows;
using System.Collections.Generic;
using System.IO;

namespace talvaria
{
    /// <summary>
    /// トップ画面です。
    /// </summary>
    public partial class FormMain : FormBase
    {
        private ToolStripDateTimePicker toolStripDateTimePicker;
        /// <summary>
        /// Both list windows are built once with the form and reused: the toolbar handlers only
        /// show them and bring them forward. They are disposed in FormMain_FormClosing.
        /// </summary>
        private FormProgramList _formProgramList = new FormProgramList(FormListMode.View);
        private FormTelopList _formTelopList = new FormTelopList(FormListMode.View);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormMain()
        {
            // The designer fields must exist before grid.Initialize and the picker setup below
            // touch them.
            InitializeComponent();

            grid.Initialize();

            #region 日付コンボボックス

            // The picker is added in code, after the designer's items, so it comes after the date
            // label on the schedule toolbar.
            toolStripDateTimePicker = new ToolStripDateTimePicker();
            toolStripDateTimePicker.Control.Format = DateTimePickerFormat.Short;
            toolStripDateTimePicker.Control.Width = 104;
            toolStripSchedule.Items.Add(toolStripDateTimePicker);
            // Picking a date reloads the grid from that day, with the time of day dropped.
            toolStripDateTimePicker.ValueChanged += new ToolStripDateTimePicker.ValueChangedEventHandler(toolStripDateTimePicker_ValueChanged);

            #endregion

            treeView.AutoRefresh = true;

            // Edits made in either list window raise these events, which reload the grid so the
            // schedule matches.
            _formProgramList.ProgramUpdate += new EventHandler(_formProgramList_ProgramUpdate);
            _formTelopList.TelopUpdate += new EventHandler(_formTelopList_TelopUpdate);
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // 未使用ファイルの削除
            try
            {
                // Any failure here, such as a missing contents folder or a database error, is
                // swallowed so the window still opens.
                delete_no_used_files();
            }
            catch (Exception) { }

            // ツリーの作成
            treeView.SetClientList();

            // ツリー展開
            treeView.ExpandAll();

            // ツリー一番上の物を選択
            ViewerData selectViewer = treeView.SelectFirstViewer();

            // スケジュールの取得
            grid.SetScheduleData(DateTime.Today, selectViewer);

            // Maintenance is enabled only when _db reports a center server.
            toolStripButtonMaintenance.Enabled = _db.IsCenterServer;

            // Selection colour and border are cleared so a selected cell looks like the rest of
            // the grid.
            grid.Selection.BackColor = Color.Transparent;
            grid.Selection.FocusBackColor = Color.Transparent;
            grid.Selection.EnableMultiSelection = false;
            grid.Selection.Border = new DevAge.Drawing.RectangleBorder(DevAge.Drawing.BorderLine.NoBorder);
            int currentHour = DateTime.Now.Hour;
            // Scrolls so the current hour is in view, clamped to the scroll bar's maximum. At
            // 14:xx the value is 14 unless Maximum is smaller.
            grid.HScrollBar.Value = (currentHour < grid.HScrollBar.Maximum) ? 
                currentHour : grid.HScrollBar.Maximum;

            // セルを選択
            grid.Selection.SelectCell(new SourceGrid.Position(1, currentHour + 1), true);
        }

        /// <summary>
        /// The list windows are owned by this form and would otherwise stay alive after it closes.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            _formProgramList.Dispose();
            _formTelopList.Dispose();
        }

        private void toolStripButtonProgramSchedule_Click(object sender, EventArgs e)
        {
            // Each toolbar dialog follows the same pattern: modal ShowDialog, Dispose, then a grid
            // reload to pick up any change.
            FormProgramSchedule dialog = new FormProgramSchedule(FormEditMode.Insert);
            dialog.ShowDialog();
            dialog.Dispose();

            // データ再取得
            grid.SetScheduleData();
        }

        private void toolStripButtonTelopSchedule_Click(object sender, EventArgs e)
        {
            FormTelopSchedule dialog = new FormTelopSchedule(FormEditMode.Insert);
            dialog.ShowDialog();
            dialog.Dispose();

            // データ再取得
            grid.SetScheduleData();
        }

        private void toolStripButtonProgramList_Click(object sender, EventArgs e)
        {
            // Show on the kept instance keeps the window's state between openings; BringToFront
            // raises it if it was already open.
            _formProgramList.Show();
            _formProgramList.BringToFront();
        }

        private void toolStripButtonTelopList_Click(object sender, EventArgs e)
        {
            _formTelopList.Show();
            _formTelopList.BringToFront();
        }

        private void toolStripButtonInterruptProgram_Click(object sender, EventArgs e)
        {
            FormInterruptProgram dialog = new FormInterruptProgram();
            dialog.ShowDialog();
            dialog.Dispose();

            // ツリー更新
            treeView.RefreshTree();

            // 予定更新
            grid.SetScheduleData();
        }

        private void toolStripButtonInterruputTelop_Click(object sender, EventArgs e)
        {
            FormInterruptTelop dialog = new FormInterruptTelop();
            dialog.ShowDialog();
            dialog.Dispose();

            // ツリー更新
            treeView.RefreshTree();

            // 予定更新
            grid.SetScheduleData();
        }

        private void toolStripButtonMaintenance_Click(object sender, EventArgs e)
        {
            FormMaintenance dialog = new FormMaintenance();
            dialog.ShowDialog();
            dialog.Dispose();

            // 選択アイテムID保存
            ViewerData viewerData = null;
            // The cast is guarded because SelectedNode may be null or its Tag may not be a
            // ViewerData; either way viewerData stays null.
            try
            {
                viewerData = (ViewerData)treeView.SelectedNode.Tag;
            }
            catch { }

            // ツリー再作成
            treeView.SetClientList();
            // Rebuilding the tree loses the selection, so the first viewer is selected and the
            // saved viewer is then selected again by its ID.
            treeView.ExpandAll();

            // 先頭データ選択
            treeView.SelectFirstViewer();

            // 選択されていたら選択する
            if (viewerData != null)
            {
                treeView.SelectViewer(viewerData.ID);
            }

            // スケジュール更新
            grid.SetScheduleData();
        }

        private void treeView_ViewerSelect(object sender, ViewerSelectEventArgs e)
        {
            // Only a viewer selection re-enables the grid; choosing a client, group or client
            // group clears and disables it.
            grid.Enabled = true;
            grid.SetScheduleData(e.ViewerData);
        }

        private void treeView_TreeUpdate(object sender, EventArgs e)
        {
            ViewerData selectViewerData = null;
            // Null or non-viewer selections leave selectViewerData null, and the grid is reloaded
            // with that value.
            try { selectViewerData = (ViewerData)treeView.SelectedNode.Tag; }
            catch { }

            grid.SetScheduleData(selectViewerData);
        }

        private void toolStripButtonBroadcast_Click(object sender, EventArgs e)
        {
            // The button is disabled and the form repainted at once, because the broadcast runs on
            // the UI thread and would block painting until it ends.
            toolStripButtonBroadcast.Enabled = false;
            Refresh();

            // 全受信機に送る
            Broadcast send = new Broadcast();
            send.BroadcastAllViewer();

            // センターサーバの場合、ファイルを書き出す
            if (_db.IsCenterServer)
            {
                // A center server also writes broadcast files after the send.
                _db.ExportBroadcastFiles();
            }

            toolStripButtonBroadcast.Enabled = true;

            // 全受信機に送りました。
            ShowMessageBox.InformationMessage(_lang.GetMessage("BroadcastComplete"));

            // 操作ログ登録
            _db.InsertOperationLog(_lang.GetOperation("Broadcast"));
        }

        private void toolStripButtonEmergency_Click(object sender, EventArgs e)
        {
            FormEmergencyProgram dialog = new FormEmergencyProgram();
            dialog.ShowDialog();
            dialog.Dispose();

            treeView.RefreshTree();
        }

        private void toolStripButtonEmergencyStop_Click(object sender, EventArgs e)
        {
            FormEmergencyStop dialog = new FormEmergencyStop();
            dialog.ShowDialog();
            dialog.Dispose();

            treeView.RefreshTree();
        }

        private void toolStripButtonNextWeek_Click(object sender, EventArgs e)
        {
            // Reloads the grid starting seven days before the current ScheduleDate.
            grid.SetScheduleData(grid.ScheduleDate.AddDays(-7));
        }

        private void toolStripButtonPrevWeek_Click(object sender, EventArgs e)
        {
            // Reloads the grid starting seven days after the current ScheduleDate.
            grid.SetScheduleData(grid.ScheduleDate.AddDays(7));
        }

        private void toolStripButtonToday_Click(object sender, EventArgs e)
        {
            grid.SetScheduleData(DateTime.Today);
        }

        private void toolStripDateTimePicker_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            grid.SetScheduleData(e.Date.Date);
        }

        private void grid_DragEnter(object sender, DragEventArgs e)
        {
            // Program and telop data are both accepted; anything else is refused so the cursor
            // shows no drop.
            if (e.Data.GetDataPresent(typeof(ProgramData)))
            {
                e.Effect = DragDropEffects.All;
            }
            else if (e.Data.GetDataPresent(typeof(TelopData)))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void grid_DragDrop(object sender, DragEventArgs e)
        {
            // Repeats the DragEnter check, since a drop handler can still be reached with other
            // data.
            if (!e.Data.GetDataPresent(typeof(ProgramData)) && !e.Data.GetDataPresent(typeof(TelopData)))
            {
                return;
            }

            // マウス位置取得
            int dropX = e.X - this.Left - splitContainer.Left - splitContainer.Panel2.Left - grid.Left - SystemInformation.Border3DSize.Width;
            // Drop coordinates arrive in screen terms; subtracting the form, container and grid
            // offsets plus border and caption sizes turns them into grid coordinates for
            // ColumnAtPoint and RowAtPoint.
            int dropY = e.Y - this.Top - splitContainer.Top -  grid.Top - SystemInformation.CaptionHeight - SystemInformation.Border3DSize.Height;

            // x座標から時間取得
            int? selectColumn = grid.Columns.ColumnAtPoint(dropX);
            // Column 0 is the fixed hour header, so only columns 1 to ColumnsCount - 1 (1 to 24
            // with the designer's 25 columns) name an hour.
            if (selectColumn == null || selectColumn < 1 || selectColumn >= grid.ColumnsCount)
            {
                // 範囲外にドロップされた
                return;
            }

            // y座標から日付取得
            int? selectRow = grid.Rows.RowAtPoint(dropY);
            // Row 0 is the fixed header; rows 1 and up are days counted from ScheduleDate.
            if (selectRow == null || selectRow < 1 || selectRow >= grid.RowsCount)
            {
                // 範囲外にドロップされた
                return;
            }

            if (e.Data.GetDataPresent(typeof(ProgramData)))
            {
                ProgramScheduleData programScheduleData = new ProgramScheduleData();
                setDropScheduleData(programScheduleData, selectRow.Value, selectColumn.Value);

                // ProgramID is set after the shared fields, so the availability check sees the
                // full schedule.
                ProgramData programData = (ProgramData)e.Data.GetData(typeof(ProgramData));
                programScheduleData.ProgramID = programData.ID;

                // 更新可能確認
                if (!_db.IsUpdateProgramScheduleData(programScheduleData))
                {
                    ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleInsertCheckWarning"));
                    // Every failure returns before the final reload, so the grid is refreshed only
                    // after a successful insert.
                    return;
                }

                // スケジュール登録
                bool result = _db.InsertProgramScheduleData(programScheduleData);
                if (!result)
                {
                    ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleInsertError"));
                    return;
                }
            }
            else
            {
                TelopScheduleData telopScheduleData = new TelopScheduleData();
                setDropScheduleData(telopScheduleData, selectRow.Value, selectColumn.Value);
                
                TelopData telopData = (TelopData)e.Data.GetData(typeof(TelopData));
                // Telop drops follow the program path with the telop check, insert and messages.
                telopScheduleData.TelopID = telopData.ID;

                // 更新可能確認
                if (!_db.IsUpdateTelopScheduleData(telopScheduleData))
                {
                    ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopScheduleInsertCheckWarning"));
                    return;
                }

                // スケジュール登録
                bool result = _db.InsertTelopScheduleData(telopScheduleData);
                if (!result)
                {
                    ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopScheduleInsertError"));
                    return;
                }
            }

            // 番組予定取得
            grid.SetScheduleData();
        }

        /// <summary>
        /// ドロップ位置から登録情報を取得します。
        /// </summary>
        /// <param name="scheduleData">スケジュールデータ</param>
        /// <param name="selectRow">Y座標</param>
        /// <param name="selectColumn">X座標</param>
        private void setDropScheduleData(ScheduleData scheduleData, int selectRow, int selectColumn)
        {
            // 予定する日時
            DateTime startDate = grid.ScheduleDate.AddDays(selectRow - 1);
            // Start and end fall on the same day: row 1 is ScheduleDate, row 3 is ScheduleDate
            // plus two days.
            DateTime endDate = grid.ScheduleDate.AddDays(selectRow - 1);
            // Column c means hour c - 1 to c on a fixed date; the day lives in StartDate and
            // EndDate. Column 10 gives 09:00 to 10:00.
            DateTime startTime = new DateTime(2000, 1, 1, selectColumn - 1, 0, 0);
            DateTime endTime;
            try
            {
                // For column 24 the hour would be 24, which DateTime rejects with an exception.
                endTime = new DateTime(2000, 1, 1, selectColumn, 0, 0);
            }
            catch
            {
                // So the last column ends at 23:59 instead: column 24 gives 23:00 to 23:59.
                endTime = new DateTime(2000, 1, 1, 23, 59, 0);
            }

            scheduleData.StartDate = startDate;
            scheduleData.EndDate = endDate;
            scheduleData.StartTime = startTime;
            scheduleData.EndTime = endTime;
            scheduleData.ClientID = _db.ClientID;
            // All seven weekdays are set so the one-day range is not filtered out by day of week.
            scheduleData.Sunday = true;
            scheduleData.Monday = true;
            scheduleData.Tuesday = true;
            scheduleData.Wednesday = true;
            scheduleData.Thursday = true;
            scheduleData.Friday = true;
            scheduleData.Saturday = true;
            // The schedule targets only the viewer the grid is showing, and the client ID comes
            // from _db.
            scheduleData.ViewerList.Add(grid.ViewerData);
            scheduleData.SetPriority(false, false, false, false);
        }

        private void _formProgramList_ProgramUpdate(object sender, EventArgs e)
        {
            grid.SetScheduleData();
        }

        private void _formTelopList_TelopUpdate(object sender, EventArgs e)
        {
            grid.SetScheduleData();
        }

        private void treeView_ClientGroupSelect(object sender, ClientGroupSelectEventArgs e)
        {
            grid.ClearSchedule();
            grid.Enabled = false;
        }

        private void treeView_ClientSelect(object sender, ClientSelectEventArgs e)
        {
            grid.ClearSchedule();
            grid.Enabled = false;
        }

        private void treeView_GroupSelect(object sender, GroupSelectEventArgs e)
        {
            grid.ClearSchedule();
            grid.Enabled = false;
        }

        /// <summary>
        /// 未使用ファイルを削除する
        /// </summary>
        private void delete_no_used_files()
        {
            // コンテンツフォルダ内のファイル情報リスト
            DirectoryInfo dirInfo = new DirectoryInfo(_db.ContentsPath);
            // Only files directly in the contents folder are read; subfolders are not searched.
            FileInfo[] contentsFiles = dirInfo.GetFiles();

            // DBに登録されているコンテンツファイル情報リスト
            List<FileInfo> files = _db.GetAllContentsFiles();

            // 削除対象リスト
            List<string> deleteTargetFiles = new List<string>();

            for (int i = 0; i < contentsFiles.Length; i++)
            {
                // Files ending in .tmb are skipped here; each one is deleted beside its main file
                // below.
                if (contentsFiles[i].Extension == ".tmb") continue;

                // DBが持っているか
                bool foundDB = false;
                for (int j = 0; j < files.Count; j++)
                {
                    // The match is an exact, case-sensitive full-path comparison against every
                    // file the database lists, so a path that differs only in case counts as
                    // unused.
                    if (contentsFiles[i].FullName == files[j].FullName)
                    {
                        foundDB = true;
                        break;
                    }
                }

                // DBに登録されていない
                if (!foundDB)
                {
                    deleteTargetFiles.Add(contentsFiles[i].FullName);
                }
            }

            // 削除
            for (int i = 0; i < deleteTargetFiles.Count; i++)
            {
                // Each file has its own try, so one locked file does not stop the rest from being
                // deleted.
                try
                {
                    File.Delete(deleteTargetFiles[i]);
                    // The thumbnail is named by appending .tmb to the full name. File.Delete does
                    // not throw when that file is missing, but if the first delete fails this line
                    // is skipped.
                    File.Delete(deleteTargetFiles[i] + ".tmb");
                }
                catch { }
            }
        }
    }
}
