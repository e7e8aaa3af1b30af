/*
 * A label shows a schedule's time span and text, and its attached Resizer lets the user drag the
 * label's edges. Each resize step and the final resize become pixel offsets that are raised as
 * PointMoving and PointMoved, along with a clone of the schedule. Handlers may change that clone,
 * and the label then redraws its text from it. Escape cancels the drag and restores the text from
 * the unchanged ScheduleData. Derived labels call OnDataUpdate after editing to raise DataUpdate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalraRia.Windows.Forms.Controls;


public class ScheduleLabel : Label
{
	protected Resizer _resizer;

	public event EventHandler DataUpdate;

	public ScheduleData ScheduleData;
	public int Position;

	public delegate void PointMoveEventHandler(object sender, PointMoveEventArgs e);

	public event PointMoveEventHandler PointMoving;
	public event PointMoveEventHandler PointMoved;

	protected ProjectDatabase _db = ProjectDatabase.Instance;
	protected ProjectLanguage _lang = ProjectLanguage.Instance;

	public ScheduleLabel(ScheduleData scheduleData)
	{
		Visible = false;

		ScheduleData = scheduleData;

		BorderStyle = BorderStyle.FixedSingle;

		TextAlign = ContentAlignment.MiddleLeft;

		set_text(ScheduleData);

		// The flag is true only for this client's own schedules that do not run over the day.
		bool resize = ScheduleData.ClientID==_db.ClientID && !ScheduleData.OverDay;

		_resizer = new Resizer(this, resize);

		_resizer.Resized += new Resizer.ResizerResizeEventHandler(_resizer_Resized);
		_resizer.Resizing += new Resizer.ResizerResizeEventHandler(_resizer_Resizing);
	}

	public int MinWidth
	{
		set{_resizer.MinWidth = value;}
	}
	public int LeftLimit
	{
		set{_resizer.LeftLimit = value;}
	}
	public int RightLimit
	{
		set{_resizer.RightLimit = value;}
	}
	// Methods
	protected void OnDataUpdate()
	{
		if(DataUpdate != null)
		{
			// Subscribers receive null rather than an EventArgs instance.
			DataUpdate(this, null);
		}
	}

	protected void _resizer_Resizing(object sender, ResizerResizeEventArgs e)
	{
		OnPointMoving(ScheduleData, e);
		// Focusing the label lets an Escape key press during the drag reach OnKeyPress.
		this.Focus();
	}

	protected void _resizer_Resized(object sender, ResizerResizeEventArgs e)
	{
		OnPointMoved(ScheduleData, e);
	}

	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		// 27 is the Escape character.
		if(e.KeyChar == 27)
		{
			_resizer.Cancel();
			// The text shown during the drag comes from the clone, so it is rebuilt from the
			// original schedule.
			set_text(ScheduleData);
		}

		base.OnKeyPress (e);
	}

	protected void OnPointMoving(ScheduleData scheduleData, ResizerResizeEventArgs e)
	{
		if(PointMoving == null)
		{
			// With no subscriber, the text is not updated and no refresh happens.
			return;
		}

		// Positive values mean that edge moved outward: Left 100→80 gives start 20, Right 180→200
		// gives end 20.
		int start = e.FirstRectangle.Left - e.MoveRectangle.Left;
		int end = e.MoveRectangle.Right - e.FirstRectangle.Right;

		PointMoveEventArgs ee = new PointMoveEventArgs(scheduleData, start, end);
		PointMoving(this, ee);
		// Shows times a handler may have adjusted on the clone, while ScheduleData itself stays
		// unchanged here.
		set_text(ee.ScheduleData);
		Refresh();
	}

	protected void OnPointMoved(ScheduleData scheduleData, ResizerResizeEventArgs e)
	{
		if(PointMoved == null)
		{
			return;
		}

		int start = e.FirstRectangle.Left - e.MoveRectangle.Left;
		int end = e.MoveRectangle.Right - e.FirstRectangle.Right;
		
		PointMoveEventArgs ee = new PointMoveEventArgs(scheduleData, start, end);
		PointMoved(this, ee);
		set_text(ee.ScheduleData);
		Refresh();
	}

	protected void set_text(ScheduleData scheduleData)
	{// 表示文字列セット
		// Produces text such as "09:00 - 10:30  " followed by the schedule's string form.
		Text = scheduleData.StartTime.ToString("HH:mm") + " - " + scheduleData.EndTime.ToString("HH:mm") + "  " + scheduleData;
	}
}
