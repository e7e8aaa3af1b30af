/*
 * Holds schedules: a date range, a daily time window, weekday flags and a priority, with program
 * and telop variants that load their linked record and viewer list on demand. Setters normalise
 * values: dates keep only the day, and times are moved onto one fixed base day. This is why an end
 * time not after the start time is read as the next day. Priority maps to different meanings on a
 * center server and on a client, using ProjectDatabase.IsCenterServer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZalraRia.Utility;

public abstract class ScheduleData : System.ICloneable
{
	public long ID;
	public long ClientID;

	private DateTime _startDate;
	private DateTime _endDate;
	private DateTime _startTime;
	private DateTime _endTime;

	public bool Monday;
	public bool Tuesday;
	public bool Wednesday;
	public bool Thursday;
	public bool Friday;
	public bool Saturday;
	public bool Sunday;

	public Priority Priority;

	protected List<ViewerData> _viewerList;

	protected ProjectDatabase _db = ProjectDatabase.Instance;
	/// <summary>
	/// Times are stored on this fixed day, so only the time of day takes part in comparisons.
	/// </summary>
	DateTime _baseDateTime = new DateTime( 2000, 1, 1 );
	private bool _day1 = true;

	public ScheduleData()
	{ }

	public ScheduleData(IDataReader data)
	{
		ClientID  = UTIL.ToLong(  data[ "client_id"  ] );
		StartDate = UTIL.ToDateTime( data[ "start_date"  ] );
		EndDate	  = UTIL.ToDateTime( data[ "end_date"    ] );
		StartTime = UTIL.ToDateTime( data[ "start_time"  ] );
		EndTime   = UTIL.ToDateTime( data[ "end_time"    ] );
		Sunday    = UTIL.ToBoolean(  data[ "sunday"      ] );
		Monday    = UTIL.ToBoolean(  data[ "monday"      ] );
		Tuesday   = UTIL.ToBoolean(  data[ "tuesday"     ] );
		Wednesday = UTIL.ToBoolean(  data[ "wednesday"   ] );
		Thursday  = UTIL.ToBoolean(  data[ "thursday"    ] );
		Friday    = UTIL.ToBoolean(  data[ "friday"      ] );
		Saturday  = UTIL.ToBoolean(  data[ "saturday"    ] );
		Priority  = (Priority)UTIL.ToInt( data[ "priority" ] );
	}

	public virtual DateTime StartDate
	{
		get { return _startDate; }
		// The time part is dropped, so for example 14:30 on some day is stored as midnight of that
		// day.
		set { _startDate = value.Date; }
	}

	public virtual DateTime EndDate
	{
		get { return _endDate; }
		set { _endDate = value.Date; }
	}

	public virtual DateTime StartTime
	{
		get { return _startTime; }
		set
		{
			// Only TimeOfDay is kept. For example, any value at 22:00 is stored as the base day at
			// 22:00.
			_startTime = _baseDateTime.Date.AddTicks( value.TimeOfDay.Ticks );
		}
	}

	public virtual DateTime EndTime
	{
		get
		{
			// This uses the raw fields. Start 22:00 and end 02:00 give the base day plus one at
			// 02:00. Equal times also roll over, which makes a 24-hour window.
			if( _startTime < _endTime )
			{
				return _endTime;
			}
			else
			{
				// 日跨ぎ設定の場合
				return _endTime.AddDays( 1 );
			}
		}
		set
		{
			_endTime = _baseDateTime.Date.AddTicks( value.TimeOfDay.Ticks );
		}
	}

	public bool OverDay
	{
		// The rule matches the EndTime getter: true exactly when the getter adds a day.
		get { return _endTime <= _startTime; }
	}

	public bool Day1
	{
		get { return _day1; }
		set
		{
			_day1 = value;
		}
	}

	public bool Day2
	{
		// Day1 and Day2 are two views of one flag; setting either one changes both.
		get { return !_day1; }
		set
		{
			_day1 = !value;
		}
	}

	public virtual List<ViewerData> ViewerList
	{
		get { return _viewerList; }
		set { _viewerList = value; }
	}

	public bool Emergency
	{
		get {
            // On a center server, Emergency is always false, whatever the priority.
            if (_db.IsCenterServer)
            {
                return false;
            }
			return this.Priority == Priority.Emergency;
		}
	}

	public bool Interrupt
	{
		get
		{
            // The server and client interrupt values are distinct, so a schedule counts as
            // interrupting only on the side whose value it holds.
            if (_db.IsCenterServer)
            {
                return this.Priority == Priority.InterruptServer;
            }
            return this.Priority == Priority.InterruptClient;
		}
	}

	public bool EditLock
	{
		get
		{
			return this.Priority == Priority.LockServer;
		}
	}

    public object Clone()
    {
        // The copy is shallow: the clone shares the original's cached viewer list and loaded
        // records until one side replaces them.
        return this.MemberwiseClone();
    }

	public void SetPriority(bool stop_flag, bool emergency_flag, bool interrupt_flag, bool lock_flag)
	{
        // The flags are checked in a fixed order, so stop beats emergency, then interrupt, then
        // lock. For example, emergency and lock together give Emergency.
        if (_db.IsCenterServer)
        {
            if (stop_flag)
            {
                this.Priority = Priority.Stop;
                return;
            }
            if (emergency_flag)
            {
                this.Priority = Priority.Emergency;
                return;
            }
            if (interrupt_flag)
            {
                this.Priority = Priority.InterruptServer;
                return;
            }
            if (lock_flag)
            {
                this.Priority = Priority.LockServer;
                return;
            }
            this.Priority = Priority.NormalServer;
            return;
        }
        // On a client, lock_flag is ignored, and with no other flag set the result is
        // NormalClient.
        if (stop_flag)
        {
            this.Priority = Priority.Stop;
            return;
        }
        if (emergency_flag)
        {
            this.Priority = Priority.Emergency;
            return;
        }
        if (interrupt_flag)
        {
            this.Priority = Priority.InterruptClient;
            return;
        }
        this.Priority = Priority.NormalClient;
	}

    public override string ToString()
    {
        return "";
    }
}

public class ProgramScheduleData : ScheduleData
{
    public long ProgramID;

	private ProgramData _programData;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ProgramScheduleData()
    { }

    /// <summary>
    /// The base constructor reads the shared columns and leaves ID unset, so ID must be assigned
    /// here before the viewer list is loaded with it.
    /// </summary>
    public ProgramScheduleData(IDataReader data)
		: base( data )
	{
		ID				  = UTIL.ToLong(  data[ "program_schedule_id" ] );
   		ProgramID         = UTIL.ToLong(  data[ "program_id"   ] );

		_viewerList = _db.GetProgramScheduleViewerList( ID );
	}

	public ProgramData ProgramData
	{
		get
		{
			// The program record is fetched on first access and cached, so ToString triggers a
			// database read the first time.
			if( _programData == null )
				_programData = _db.GetProgramData( ProgramID );
			return _programData;
		}
	}

	public override List<ViewerData> ViewerList
	{
		get
		{
			// A schedule built with the default constructor has no list yet, so it loads here on
			// first access.
			if( _viewerList == null )
				_viewerList = _db.GetProgramScheduleViewerList( ID );
			return _viewerList;
		}
	}

	public override string ToString()
	{
		return ProgramData.Name;
    }
}

public class TelopScheduleData : ScheduleData
{
   	public long TelopID;

    private TelopData _telopData;
    public int Alignment;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public TelopScheduleData()
    { }

    public TelopScheduleData(IDataReader data)
		: base( data )
	{
		ID				  = UTIL.ToLong(  data[ "telop_schedule_id" ] );
	    TelopID           = UTIL.ToLong(  data[ "telop_id"     ] );
		Alignment = UTIL.ToInt(data["telop_align"]);
		// Alignment is read from telop_align before the viewer list is loaded, just as the program
		// variant does.
		_viewerList = _db.GetTelopScheduleViewerList( ID );
	}

	public TelopData TelopData
	{
		get
		{
			if( _telopData == null )
				_telopData = _db.GetTelopData( TelopID );
			return _telopData;
		}
	}

	public override List<ViewerData> ViewerList
	{
		get
		{
			if( _viewerList == null )
				_viewerList = _db.GetTelopScheduleViewerList( ID );
			return _viewerList;
		}
	}

	public override string ToString()
	{
		// The first call loads the telop record from the database.
		return TelopData.Name;
	}
 
}
//end of file
