/*
 * Draws a week of broadcast schedule as label controls laid over a SourceGrid whose rows are days
 * and whose columns are hours, and keeps those labels in step with the database. SetScheduleData
 * loads program and telop entries from the day before the start date through the seventh day. It
 * splits entries that cross midnight into two labels and stores each day's fetched lists for later
 * comparison. set_controls then places every label in pixels from its times, its stacking slot and
 * the current scroll position, and runs again on scroll and resize. Dragging a label's edges
 * writes the new times back and reloads the week, and a ten-second timer reloads whenever the
 * stored lists no longer match the database.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using DevAge.Drawing;
using System.Collections.Generic;
using ZalraRia.Windows;
using System.ComponentModel;

namespace talvaria
{
	/// <summary>
	/// 指定日から１週間分の番組表をグリッド上に描画するユーザーコントロールです。
	/// </summary>
	public class ScheduleGrid : GridBase
	{
		/// <summary>
		/// Seven day rows sit below the header row. Every per-day array is sized one larger: index
		/// 0 holds the day before the start date, and index i holds the day shown in grid row i.
		/// </summary>
		private const int _nRows = 7;
		/// <summary>
		/// One column per hour, so the 24 columns after the header column cover a whole day: 60
		/// pixels each at one pixel per minute, 1440 pixels in all.
		/// </summary>
		private const int _nColumns = 24;
		/// <summary>
		/// These are slot offsets added to a label's stacking Position in get_control_bounds.
		/// Programs begin at a row's first slot, and telops begin four 18-pixel slots (72 pixels)
		/// lower.
		/// </summary>
		private const int _nProgramPosition = 0;
		private const int _nLabelPosition = 4;
		
		private ProjectDatabase _db;
		private ProjectLanguage _lang;
		private int _nHeaderColumnWidth;
		private int _nHeaderRowHeight;
		/// <summary>
		/// Pixels per minute, used to turn times into x positions. The scroll offsets in
		/// get_control_bounds and set_controls use a literal 60 per hidden column, which agrees
		/// with the column width only while this is 1.
		/// </summary>
		private int _nOneMinuteColumnWidth;
		private int _nRowHeight;
		private DateTime _startDate;
		private ViewerData _viewerData;
		private ToolTip toolTip;
		private IContainer components;

		/// <summary>
		/// デフォルトのインスタンスを初期化します。
		/// </summary>
		public ScheduleGrid()
		{
			_db = ProjectDatabase.Instance;
			_lang = ProjectLanguage.Instance;
			_nHeaderColumnWidth = 60;
			_nHeaderRowHeight = 18;
			_nOneMinuteColumnWidth = 1;
			_nRowHeight = 160;
			_startDate = DateTime.Today;

			// Eight lists, one per loaded day. Index 0 is filled only with the day before the
			// start date, so that its midnight-crossing entries can pass their second half to
			// index 1.
			_programLabelList = new List<ScheduleLabel>[_nRows + 1];
			_telopLabelList = new List<ScheduleLabel>[_nRows + 1];
			_timer = new Timer();
			_programScheduleDataPrev = new List<ProgramScheduleData>[_nRows + 1];
			_telopScheduleDataPrev = new List<TelopScheduleData>[_nRows + 1];

			InitializeComponent();

			// One header row and column plus 7 day rows and 24 hour columns. The width and height
			// handlers are hooked after sizing, so they lock every later change back to these
			// fixed sizes.
			Redim(_nRows + 1, _nColumns + 1);
			Columns.ColumnWidthChanged += Columns_ColumnWidthChanged;
			Rows.RowHeightChanged += Rows_RowHeightChanged;

			set_header();

			this[0, 0] = new SourceGrid.Cells.Header();
			Columns[0].Width = _nHeaderColumnWidth;
			for (int i = 1; i < ColumnsCount; i++)
			{
				// Column i shows hour i - 1, so column 1 is 00:00 and column 24 is 23:00.
				this[0, i] = new SourceGrid.Cells.Header((i - 1).ToString("00") + ":00");
				Columns[i].Width = _nOneMinuteColumnWidth * 60;
			}

			FixedColumns = 1;
			FixedRows = 1;

			for (int i = 1; i < RowsCount; i++)
			{
				for (int j = 1; j < ColumnsCount; j++)
				{
					// These empty cells only give the grid its lines and scroll extent; schedule
					// entries are separate child controls added in SetScheduleData.
					this[i, j] = new SourceGrid.Cells.Cell();
				}
			}

			for (int i = 0; i < _programLabelList.Length; i++)
			{
				_programLabelList[i] = new List<ScheduleLabel>();
				_telopLabelList[i] = new List<ScheduleLabel>();
			}

			// Polls every 10 seconds; _timer_Tick reloads only when isUpdate finds a difference
			// from the last loaded data.
			_timer.Interval = 10000;
			_timer.Tick += _timer_Tick;
			_timer.Start();
		}

		/// <summary>
		/// 現在の番組表が表示している日付を取得します。
		/// </summary>
		public DateTime ScheduleDate
		{
			get { return _startDate; }
		}

		/// <summary>
		/// 現在の番組表に対応する <see cref="talvaria.ViewerData">ViewerData</see> を取得します。
		/// </summary>
		public ViewerData ViewerData
		{
			get { return _viewerData; }
		}

		/// <summary>
		/// Snaps any width change back to the header width or to 60 times the per-minute width,
		/// because label x positions are computed from those fixed widths. The inequality check
		/// stops the reassignment once the width already matches.
		/// </summary>
		private void Columns_ColumnWidthChanged(object sender, ColumnInfoEventArgs e)
		{
			if (FixedColumns > e.Column.Index)
			{
				if (e.Column.Width != _nHeaderColumnWidth)
				{
					e.Column.Width = _nHeaderColumnWidth;
				}
			}
			else
			{
				if (e.Column.Width != _nOneMinuteColumnWidth * 60)
				{
					e.Column.Width = _nOneMinuteColumnWidth * 60;
				}
			}
		}

		/// <summary>
		/// Rows are locked the same way. Label tops are computed as index times _nRowHeight, so a
		/// resized row would misplace every label below it.
		/// </summary>
		private void Rows_RowHeightChanged(object sender, RowInfoEventArgs e)
		{
			if (FixedRows > e.Row.Index)
			{
				if (e.Row.Height != _nHeaderRowHeight)
				{
					e.Row.Height = _nHeaderRowHeight;
				}
			}
			else
			{
				if (e.Row.Height != _nRowHeight)
				{
					e.Row.Height = _nRowHeight;
				}
			}
		}

		/// <summary>
		/// Writes a date header for each day row, starting at _startDate. The format gives three
		/// lines: year, month/day, and the abbreviated day name in parentheses, whose text follows
		/// the current culture.
		/// </summary>
		private void set_header()
		{
			DateTime currentDate = _startDate;
			Rows[0].Height = _nHeaderRowHeight;
			for (int i = 1; i < RowsCount; i++)
			{
				this[i, 0] = new SourceGrid.Cells.Header(currentDate.ToString("yyyy\nMM/dd\n(ddd)"));
				this[i, 0].View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
				Rows[i].Height = _nRowHeight;
				currentDate = currentDate.AddDays(1);
			}
		}

		/// <summary>
		/// 番組表に描画されている番組表を消去します。
		/// </summary>
		public void ClearSchedule()
		{
			// Removed labels are released with their tooltips, so reloads do not pile them up.
			List<Control> removed = new List<Control>();
			for (int i = 0; i < _programLabelList.Length; i++)
			{
				// The lists are typed as ScheduleLabel, and each foreach casts to the kind that
				// SetScheduleData puts into that list.
				foreach (ProgramLabel label in _programLabelList[i])
				{
					this.Controls.Remove(label);
					toolTip.SetToolTip(label, null);
					removed.Add(label);
				}

				foreach (TelopLabel label in _telopLabelList[i])
				{
					this.Controls.Remove(label);
					toolTip.SetToolTip(label, null);
					removed.Add(label);
				}

				_programLabelList[i].Clear();
				_telopLabelList[i].Clear();
			}

			// A label being dragged or double-clicked raises the reload that ends here, so the
			// labels are disposed once that event has returned.
			if (IsHandleCreated)
				BeginInvoke((MethodInvoker)delegate { removed.ForEach(label => label.Dispose()); });
			else
				removed.ForEach(label => label.Dispose());
		}

		/// <summary>
		/// 番組表に表示する番組表データを指定した週の番組表を生成します。
		/// </summary>
		public void SetScheduleData()
		{
			// Reloads the current week and medium from the database; the timer tick uses this to
			// redraw.
			SetScheduleData(_startDate, _viewerData);
		}

		/// <summary>
		/// 指定した日から１週間の番組表を生成し描画します。
		/// </summary>
		/// <param name="startDate">生成する番組表の開始日付</param>
		public void SetScheduleData(DateTime startDate)
		{
			SetScheduleData(startDate, _viewerData);
		}

		/// <summary>
		/// 番組表に表示する番組表データを生成し描画します。
		/// </summary>
		/// <param name="viewerData">生成する番組表の放送媒体データ</param>
		public void SetScheduleData(ViewerData viewerData)
		{
			SetScheduleData(_startDate, viewerData);
		}

		/// <summary>
		/// 指定した日から１週間の番組表を生成し描画します。
		/// </summary>
		/// <param name="startDate">生成する番組表の開始日付</param>
		/// <param name="viewerData">生成する番組表の放送媒体データ</param>
		public void SetScheduleData(DateTime startDate, ViewerData viewerData)
		{
			// State is stored before the null check, so passing null clears the grid while
			// ScheduleDate and ViewerData still report the new values.
			_startDate = startDate;
			_viewerData = viewerData;

			set_header();
			Refresh();

			ClearSchedule();
			if (_viewerData == null)
			{
				return;
			}

			int itemCount = 0;
			// Both loops run from the day before startDate up to, but not including, startDate +
			// 7. That makes eight days, itemCount 0 through 7, matching the eight array slots.
			DateTime between = startDate.AddDays(_nRows);
			for (DateTime currentDate = startDate.AddDays(-1); currentDate < between; currentDate = currentDate.AddDays(1))
			{
				// Fresh lists replace the ones ClearSchedule has just emptied.
				_programLabelList[itemCount] = new List<ScheduleLabel>();
				_telopLabelList[itemCount] = new List<ScheduleLabel>();
				itemCount++;
			}

			itemCount = 0;
			for (DateTime currentDate = startDate.AddDays( -  1); currentDate < between; currentDate = currentDate.AddDays(1))
			{
				List<ProgramScheduleData> programScheduleDataList = _db.GetProgramScheduleList(currentDate, viewerData);
				// Stores the list as fetched, with midnight-crossing entries still single items,
				// so isUpdate can compare it against a fresh query.
				_programScheduleDataPrev[itemCount] = programScheduleDataList;
				foreach (ProgramScheduleData programScheduleData in programScheduleDataList)
				{
					// An entry crossing midnight becomes two labels built from clones of its data.
					// The first half stays in this day's list, and a second half with Day2 set
					// goes to the next day's list. For index 7 the second half is dropped because
					// no later row exists.
					if (!programScheduleData.OverDay)
					{
						ProgramLabel label = new ProgramLabel(programScheduleData);
						label.DataUpdate += programLabel_DataUpdate;
						label.PointMoving += programLabel_PointMoving;
						label.PointMoved += programLabel_PointMoved;
						this.Controls.Add(label);
						_programLabelList[itemCount].Add(label);
					}
					else
					{
						ProgramScheduleData day1 = (ProgramScheduleData)programScheduleData.Clone();
						ProgramLabel lbl = new ProgramLabel(day1);
						lbl.PointMoving += programLabel_PointMoving;
						lbl.PointMoved += programLabel_PointMoved;
						lbl.DataUpdate += programLabel_DataUpdate;
						this.Controls.Add(lbl);
						_programLabelList[itemCount].Add(lbl);

						if (itemCount + 1 < _programLabelList.Length)
						{
							ProgramScheduleData day2 = (ProgramScheduleData)programScheduleData.Clone();
							day2.Day2 = true;
							ProgramLabel label = new ProgramLabel(day2);
							label.PointMoving += programLabel_PointMoving;
							label.PointMoved += programLabel_PointMoved;
							label.DataUpdate += programLabel_DataUpdate;
							this.Controls.Add(label);
							_programLabelList[itemCount + 1].Add(label);
						}
					}
				}

				List<TelopScheduleData> telopScheduleDataList = _db.GetTelopScheduleList(currentDate, viewerData);
				_telopScheduleDataPrev[itemCount] = telopScheduleDataList;
				foreach (TelopScheduleData telopScheduleData in telopScheduleDataList)
				{
					if (!telopScheduleData.OverDay)
					{
						TelopLabel label = new TelopLabel(telopScheduleData);
						label.DataUpdate += telopLabel_DataUpdate;
						label.PointMoving += telopLabel_PointMoving;
						label.PointMoved += telopLabel_PointMoved;
						this.Controls.Add(label);
						_telopLabelList[itemCount].Add(label);
					}
					else
					{
						TelopScheduleData day1 = (TelopScheduleData)telopScheduleData.Clone();
						TelopLabel label_1 = new TelopLabel(day1);
						label_1.PointMoving += telopLabel_PointMoving;
						label_1.PointMoved += telopLabel_PointMoved;
						label_1.DataUpdate += telopLabel_DataUpdate;
						this.Controls.Add(label_1);
						_telopLabelList[itemCount].Add(label_1);

						// The bound reads the program list length, which equals the telop list
						// length since both arrays have _nRows + 1 slots.
						if (itemCount + 1 < _programLabelList.Length)
						{
							TelopScheduleData day2 = (TelopScheduleData)telopScheduleData.Clone();
							day2.Day2 = true;
							TelopLabel label = new TelopLabel(day2);
							label.PointMoving += telopLabel_PointMoving;
							label.PointMoved += telopLabel_PointMoved;
							label.DataUpdate += telopLabel_DataUpdate;
							this.Controls.Add(label);
							_telopLabelList[itemCount + 1].Add(label);
						}
					}
				}
				itemCount++;
			}

			// Positions and bounds are computed only after every day's labels are in their lists,
			// since a label's stacking slot depends on the others in its day.
			set_controls();
			Refresh();
		}

		/// <summary>
		/// While an edge is dragged, the offsets are applied to the label's data on each
		/// PointMoving. Nothing is written to the database until PointMoved.
		/// </summary>
		private void programLabel_PointMoving(object sender, PointMoveEventArgs e)
		{
			this.adjust_schedule_data(e);
		}

		private void programLabel_PointMoved(object sender, PointMoveEventArgs e)
		{
			ProgramLabel label = (ProgramLabel)sender;
			ProgramScheduleData t = (ProgramScheduleData)this.adjust_schedule_data(e);
			// The move is checked first and saved only if the check passes. Either way the week is
			// reloaded from the database, so a rejected or failed change gives way to the stored
			// times on screen.
			if (!_db.IsUpdateProgramScheduleData(t))
			{
				ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleUpdateCheckWarning"));
				
			}
			else
			{
				bool result = _db.UpdateProgramScheduleData(t);
				if (!result)
				{
					ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleUpdateError"));
				}
			}
			this.SetScheduleData(_startDate, _viewerData);
		}

		private void telopLabel_PointMoving(object sender, PointMoveEventArgs e)
		{
			this.adjust_schedule_data(e);
		}

		private void telopLabel_PointMoved(object sender, PointMoveEventArgs e)
		{
			TelopLabel label = (TelopLabel)sender;
			TelopScheduleData t = (TelopScheduleData)this.adjust_schedule_data(e);
			if (!_db.IsUpdateTelopScheduleData(t))
			{
				ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopScheduleUpdateCheckWarning"));
			}
			else
			{
				bool result = _db.UpdateTelopScheduleData(t);
				if (!result)
				{
					ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopScheduleUpdateError"));
				}
			}
			this.SetScheduleData(_startDate, _viewerData);

		}

		/// <summary>
		/// Converts the drag offsets to minutes by integer division: StartPoint moves the start
		/// earlier and EndPoint moves the end later, so negative values shrink the range. The
		/// event's data object itself is changed and returned.
		/// </summary>
		private ScheduleData adjust_schedule_data(PointMoveEventArgs e)
		{
			ScheduleData sd = e.ScheduleData;

			sd.StartTime = sd.StartTime.AddMinutes(-(e.StartPoint / _nOneMinuteColumnWidth));
			sd.EndTime = sd.EndTime.AddMinutes(e.EndPoint / _nOneMinuteColumnWidth);

			// With 1 pixel per minute and EndPoint 30, an end of 23:50 becomes 00:20 the next day.
			// Any end whose Day is past 1 is clamped to 23:59:59 on DateTime's minimum date, which
			// is 86399 seconds of ticks.
			if (sd.EndTime.Day > 1)
			{
				sd.EndTime = new DateTime(TimeSpan.FromSeconds(86399).Ticks);
			}

			return sd;
		}

		/// <summary>
		/// Any edit made through a label reloads the whole week rather than patching that one
		/// label.
		/// </summary>
		private void programLabel_DataUpdate(object sender, EventArgs e)
		{
			this.SetScheduleData(_startDate, _viewerData);
		}

		private void telopLabel_DataUpdate(object sender, EventArgs e)
		{
			this.SetScheduleData(_startDate, _viewerData);
		}

		/// <summary>
		/// Lays out the labels of rows 1 to 7; index 0 is skipped. Each label gets its stacking
		/// slot first, because its bounds depend on it, and then drag limits measured from its new
		/// Left.
		/// </summary>
		private void set_controls()
		{
			this.SuspendLayout();
			for (int rowPosition = 1; rowPosition <= _nRows; rowPosition++)
			{
				foreach (ProgramLabel label in _programLabelList[rowPosition])
				{
					label.Position = get_position(_programLabelList[rowPosition], label.ScheduleData);
					label.Bounds = get_control_bounds(label, rowPosition - 1, _nProgramPosition);
					// A drag may shrink a program to no less than 5 minutes of width, and a telop
					// to no less than 10.
					label.MinWidth = _nOneMinuteColumnWidth * 5;
					// LeftLimit is the negative distance back to the header column. RightLimit
					// reaches the x of the day's last minute, 1439 pixels minus the scrolled-off
					// pixels plus the header width. Unscrolled, with Left 150, these give -90 and
					// 1439 + 60 - 150 = 1349.
					label.LeftLimit = -(label.Left - _nHeaderColumnWidth);
					label.RightLimit = (_nOneMinuteColumnWidth * 60) * _nColumns - 1 - (Columns.FirstVisibleScrollableColumn.Value - 1) * 60 + _nHeaderColumnWidth - label.Left;
					// A label is hidden when it ends at or left of the header column, or when its
					// top lies above the control's top edge.
					label.Visible = label.Right > _nHeaderColumnWidth && label.Top >= 0;
					toolTip.SetToolTip(label, label.Text);
				}

				foreach (TelopLabel label in _telopLabelList[rowPosition])
				{
					label.Position = get_position(_telopLabelList[rowPosition], label.ScheduleData);
					label.Bounds = get_control_bounds(label, rowPosition - 1, _nLabelPosition);
					label.MinWidth = _nOneMinuteColumnWidth * 10;
					label.LeftLimit = -(label.Left - _nHeaderColumnWidth);
					label.RightLimit = (_nOneMinuteColumnWidth * 60) * _nColumns - 1 - (Columns.FirstVisibleScrollableColumn.Value - 1) * 60 + _nHeaderColumnWidth - label.Left;
					label.Visible = label.Right > _nHeaderColumnWidth && label.Top >= 0;
					toolTip.SetToolTip(label, label.Text);
				}
			}
			this.ResumeLayout();

			// From here on, OnResize lays the labels out again.
			_setData = true;
		}

		/// <summary>
		/// Returns the lowest slot, starting at 1, that no placed label in the same day holds while
		/// it overlaps this entry's start. Midnight-crossing halves are first cut to their own day
		/// on a fixed base date: the first half ends at 23:59:59, and the second starts at 00:00.
		/// </summary>
		private int get_position(List<ScheduleLabel> scheduleLabelList, ScheduleData scheduleData)
		{
			List<ScheduleLabel> labelList = new List<ScheduleLabel>();
			ScheduleData sd1 = (ScheduleData)scheduleData.Clone();
			if (sd1.OverDay)
			{
				if (sd1.Day1)
				{
					sd1.EndTime = new DateTime(2000, 1, 1, 23, 59, 59);
				}
				else
				{
					sd1.StartTime = new DateTime(2000, 1, 1, 0, 0, 0);
				}
			}

			foreach (ScheduleLabel label in scheduleLabelList)
			{
				ScheduleData sd2 = (ScheduleData)label.ScheduleData.Clone();
				if (sd2.OverDay)
				{
					if (sd2.Day1)
					{
						sd2.EndTime = new DateTime(2000, 1, 1, 23, 59, 59);
					}
					else
					{
						sd2.StartTime = new DateTime(2000, 1, 1, 0, 0, 0);
					}
				}
				// A label counts only if it is already placed (Position above 0), is not this
				// entry by ID, began at or before this start, and is still running then.
				if (label.Position > 0 && sd1.ID != sd2.ID && sd2.StartTime <= sd1.StartTime && sd2.EndTime > sd1.StartTime)
				{
					labelList.Add(label);
				}
			}

			// Tries slots 1 up to the number of overlapping labels and stops at the first one
			// unused; if all are taken, the loop ends at count + 1. Overlaps in slots 1 and 3 give
			// 2, overlaps in 1 and 2 give 3, and no overlaps give 1.
			int position;
			for (position = 1; position <= labelList.Count; position++)
			{
				bool bExisted = false;
				for (int i = 0; i < labelList.Count; i++)
				{
					if (labelList[i].Position == position)
					{
						bExisted = true;
						break;
					}
				}
				if (!bExisted) { break; }

			}

			return position;

		}

		/// <summary>
		/// Converts an entry's times to client pixels in day row index, counted from 0. Each hidden
		/// hour column shifts x by 60. With the first visible scrollable column at 9 (08:00), a
		/// 09:30–10:15 program has left 570 - 480 = 90 and right 615 - 480 = 135, so x is 150 and
		/// width 45.
		/// </summary>
		private Rectangle get_control_bounds(ScheduleLabel scheduleLabel, int index, int position)
		{
			ScheduleData sd = scheduleLabel.ScheduleData;
			int left = 0;
			int right = 0;
			int top = 0;

			try
			{
				if (!sd.OverDay)
				{
					left = (sd.StartTime.Hour * 60 + sd.StartTime.Minute) * _nOneMinuteColumnWidth - (Columns.FirstVisibleScrollableColumn.Value - 1) * 60;
					right = (sd.EndTime.Hour * 60 + sd.EndTime.Minute) * _nOneMinuteColumnWidth - (Columns.FirstVisibleScrollableColumn.Value - 1) * 60;
				}
				else if (sd.Day1)
				{
					// The first half of a midnight-crossing entry runs from its start to 23:59.
					// The second half, below, runs from 00:00 to its end.
					left = (sd.StartTime.Hour * 60 + sd.StartTime.Minute) * _nOneMinuteColumnWidth - (Columns.FirstVisibleScrollableColumn.Value - 1) * 60;
					right = (23 * 60 + 59) * _nOneMinuteColumnWidth - (Columns.FirstVisibleScrollableColumn.Value - 1) * 60;
				}
				else
				{
					left = -((Columns.FirstVisibleScrollableColumn.Value - 1) * 60);
					right = (sd.EndTime.Hour * 60 + sd.EndTime.Minute) * _nOneMinuteColumnWidth - (Columns.FirstVisibleScrollableColumn.Value - 1) * 60;
				}

				// A zero-length or reversed range still gets a width of 5 pixels.
				if (right - 5 <= left)
				{
					right = left + 5;
				}

				// The top is the row offset minus the scrolled-off rows, plus a 5-pixel margin,
				// plus 18 pixels per slot. Unscrolled in row index 0, a program in slot 2 sits 5 +
				// 18 = 23 pixels down, and a telop in slot 1 sits 5 + 4 * 18 = 77 pixels down.
				top = (index * _nRowHeight) - ((Rows.FirstVisibleScrollableRow.Value - 1) * _nRowHeight) + 5 + (scheduleLabel.Position + position - 1) * 18;
			}
			catch
			{
				// Any exception from the position lookups yields an empty rectangle at the
				// control's origin.
				return new Rectangle();
			}

			// Labels scrolled off to the left are pinned at the header edge; one that ends there
			// has no width left, and set_controls hides it by its Right.
			if (left < 0)
			{
				left = 0;
			}
			// The header column and row are added because labels are placed in the grid's own
			// client coordinates. Each label is 16 pixels tall inside its 18-pixel slot.
			return new Rectangle(_nHeaderColumnWidth + left, _nHeaderRowHeight + top, right - left, 16);
		}
		
		/// <summary>
		/// <see cref="Control.Resize"/> イベントを発生させます。
		/// </summary>
		/// <param name="e">イベントのデータを格納している <see cref="EventArgs"/> 。</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (_setData)
			{
				set_controls();
			}
		}

		/// <summary>
		/// <see cref="GridVirtual.VScrollPositionChanged"/> イベントを発生します。
		/// </summary>
		/// <param name="e">イベントのデータを格納している <see cref="SourceGrid.ScrollPositionChangedEventArgs"/> </param>
		protected override void OnVScrollPositionChanged(ScrollPositionChangedEventArgs e)
		{
			// Label bounds are computed from the first visible row and column, so each scroll
			// recomputes all of them.
			set_controls();
			base.OnVScrollPositionChanged(e);
		}

		/// <summary>
		/// <see cref="GridVirtual.HScrollPositionChanged"/> イベントを発生します。
		/// </summary>
		/// <param name="e">イベントのデータを格納している <see cref="SourceGrid.ScrollPositionChangedEventArgs"/> </param>
		protected override void OnHScrollPositionChanged(ScrollPositionChangedEventArgs e)
		{
			set_controls();
			base.OnHScrollPositionChanged(e);
		}
        /// <summary>
        /// These are the per-day label lists indexed as the _nRows comment describes; ClearSchedule
        /// empties them and SetScheduleData refills them.
        /// </summary>
        private List<ScheduleLabel>[] _programLabelList;
        private List<ScheduleLabel>[] _telopLabelList;
        private Timer _timer;
        /// <summary>
        /// Holds the lists last fetched for each day, which isUpdate compares against fresh
        /// queries.
        /// </summary>
        private List<ProgramScheduleData>[] _programScheduleDataPrev;
        private List<TelopScheduleData>[] _telopScheduleDataPrev;
        private bool _setData;

		/// <summary>
		/// The tooltip is created here, so it exists before any label is laid out. ShowAlways lets
		/// tooltips appear even when the form is not active.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();

			this.toolTip = new ToolTip(components);
			this.SuspendLayout();
		  
			// 
			// toolTip 
			// 
			this.toolTip.ShowAlways = true;
			// 
			// ScheduleGrid 
			// 
			this.ResumeLayout(false);
		}

		private void _timer_Tick(object sender, EventArgs e)
		{
			if (isUpdate())
			{
				SetScheduleData();
			}
		}

		/// <summary>
		/// Queries all eight days again and reports a change as soon as a day's count differs or a
		/// fetched entry has no stored entry with the same start, end and name. Edits to other
		/// fields go unseen. It runs on each tick with up to sixteen queries, and returns false
		/// while no medium is set.
		/// </summary>
		private bool isUpdate()
		{
			if (_viewerData == null)
			{
				return false;
			}

			int itemCount = 0;
			DateTime between = _startDate.AddDays(_nRows);
			for (DateTime currentDate = _startDate.AddDays(-1); currentDate < between; currentDate = currentDate.AddDays(1))
			{
				List<ProgramScheduleData> programScheduleDataList = _db.GetProgramScheduleList(currentDate, _viewerData);
				if (programScheduleDataList.Count != _programScheduleDataPrev[itemCount].Count)
				{
					return true;
				}
				foreach (ProgramScheduleData programScheduleData in programScheduleDataList)
				{
					bool update = false;
					foreach (ProgramScheduleData prev in _programScheduleDataPrev[itemCount])
					{
						if (programScheduleData.StartTime == prev.StartTime && programScheduleData.EndTime == prev.EndTime && programScheduleData.ProgramData.Name == prev.ProgramData.Name)
						{
							update = true;
							break;
						}
					}
					if (!update)
					{
						return true;
					}
				}

				List<TelopScheduleData> telopScheduleDataList = _db.GetTelopScheduleList(currentDate, _viewerData);
				if (telopScheduleDataList.Count != _telopScheduleDataPrev[itemCount].Count)
				{
					return true;
				}
				foreach (TelopScheduleData telopScheduleData in telopScheduleDataList)
				{
					bool update = false;
					foreach (TelopScheduleData prev in _telopScheduleDataPrev[itemCount])
					{
						if (telopScheduleData.StartTime == prev.StartTime && telopScheduleData.EndTime == prev.EndTime && telopScheduleData.TelopData.Name == prev.TelopData.Name)
						{
							update = true;
							break;
						}
					}
					if (!update)
					{
						return true;
					}
				}
				itemCount++;
			}
			return false;
		}
	}
}
