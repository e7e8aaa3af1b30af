/*
 * Builds the time-stamped playlist for one scheduled day. Subclasses read a schedule row and pin
 * its start and end times to the schedule date. On first access, PlayList asks the subclass to
 * fill the window with PlayData entries and caches the result. Program schedules repeat their
 * contents, in order or shuffled, until the end time cuts the last item short. Telop schedules
 * produce a single entry covering the whole window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalraRia.Utility;

public class Weekday
{
    public bool Sunday;
    public bool Monday;
    public bool Tuesday;
    public bool Wednesday;
    public bool Thursday;
    public bool Friday;
    public bool Saturday;

    public Weekday()
    {
    }
}

/// <summary>
/// スケジュール再生データ
/// </summary>
public class SchedulePlayData
{
    /// <summary>ID</summary>
    public long ID;
    /// <summary>日付</summary>
    public DateTime ScheduleDate;
    /// <summary>開始時刻</summary>
    public DateTime StartTime;
    /// <summary>終了時刻</summary>
    public DateTime EndTime;
    /// <summary>優先度</summary>
    public Priority Priority;

    private List<PlayData> _playList;
    public List<PlayData> PlayList
    {
        get
        {
            // The base make_play_list returns null, so on a base instance nothing is cached and
            // every access calls it again.
            if(_playList == null)
                _playList = make_play_list();
            return _playList;
        }
    }
    protected virtual List<PlayData> make_play_list()
    {
        return null;
    }

    protected ProjectDatabase _db = ProjectDatabase.Instance;
}

/// <summary>
/// プログラムスケジュール再生データ
/// </summary>
public class ProgramSchedulePlayData : SchedulePlayData
{
    /// <summary>プログラムスケジュールID</summary>
    public long ProgramID;
    /// <summary>ランダム再生</summary>
    public bool RandomFlag;

    private List<ContentData> _contentList;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ProgramSchedulePlayData()
    { }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ProgramSchedulePlayData(IDataReader data)
    {
        ID			= UTIL.ToLong(data["program_schedule_id"]);
        ProgramID	= UTIL.ToLong(data["program_id"]);
        ScheduleDate = UTIL.ToDateTime(data["schedule_date"]);
        StartTime	= UTIL.ToDateTime(data["start_time"]);
        EndTime		= UTIL.ToDateTime(data["end_time"]);
        Priority	= (Priority)UTIL.ToInt(data["priority"]);
        RandomFlag  = UTIL.ToBoolean(data["random_flag"]);

        //「CHG S Navi-Manager対応」
        StartTime = DateTime.Parse(ScheduleDate.ToString("yyyy/MM/dd") + " " + StartTime.ToString("HH:mm:ss"));
        // The clock time comes from end_time, and its day of the month minus one counts as extra
        // days. For an end_time on the 2nd at 01:30, EndTime becomes the schedule date plus one
        // day and 1:30, so windows past midnight work.
        DateTime Date = DateTime.Parse(ScheduleDate.ToString("yyyy/MM/dd"));
        DateTime tmp = DateTime.Parse(EndTime.ToString("yyyy/MM/dd HH:mm:ss"));
        TimeSpan ts = new TimeSpan((tmp.Day -1), tmp.Hour, tmp.Minute, tmp.Second);
        EndTime = Date.AddSeconds(ts.TotalSeconds);
        //「CHG E Navi-Manager対応」
    }

    /// <summary>
    /// プログラム内容を参照する
    /// </summary>
    public List<ContentData> ContentList
    {
        get
        {
            if (_contentList == null)
                _contentList = _db.GetContentsList(ProgramID);
            return _contentList;
        }
    }

    /// <summary>
    /// 再生リストを作成する
    /// </summary>
    protected override List<PlayData> make_play_list()
    {
        List<PlayData> list = new List<PlayData>();

        List<ContentData> cList = ContentList;

        // No contents, or contents that all last 0 seconds, give an empty playlist rather than
        // looping forever.
        if(cList.Count <= 0 || cList.All(c => c.PlayTime <= 0))
            return list;

        // Entries are laid end to end from StartTime, each starting where the previous one ended.
        DateTime currentTime = StartTime;
        // Shuffling is used only with more than one content; a single content always plays in
        // sequence.
        if (RandomFlag && cList.Count > 1)
        {
            // The previous pick's ID carries across rounds, so the same content never plays twice
            // in a row, even where one shuffled round meets the next.
            long prevID = -1;
            int seed = Environment.TickCount;
            while(true)
            {
                // Each round starts from a fresh copy, and picks are removed from it, so every
                // content plays once per round.
                List<ContentData> lwkList = new List<ContentData>(cList);
                int count = cList.Count - 1;
                while (count >= 0)
                {
                    Random ran;
                    int index;
                    do
                    {
                        // ランダムにインデックスを決定
                        ran = new Random(seed++);
                        // A new Random with an incremented seed is made for each draw, so a redraw
                        // after a rejected pick uses a different sequence.
                        index = ran.Next(count + 1);
                    } while (lwkList[index].ID == prevID);
                    prevID = lwkList[index].ID;

                    // 再生リスト作成
                    ContentData content = lwkList[index];
                    // ランダムリストから選択したものを削除
                    lwkList.RemoveAt(index);

                    DateTime cst = currentTime;
                    // An entry that would pass EndTime is cut to end at EndTime, and the list is
                    // returned. With a 10:00 to 10:05 window and two 120-second contents, the
                    // entries are 10:00–10:02, 10:02–10:04 and 10:04–10:05.
                    DateTime cet = currentTime.AddSeconds(content.PlayTime);
                    //「ADD S Navi-Manager対応」
                    if (EndTime < cet)
                    {
                        //save to playlist
                        list.Add(new PlayData(cst, EndTime, content.ListString));
                        return list;
                    }
                    //「ADD E Navi-Manager対応」
                    list.Add(new PlayData(cst, cet, content.ListString));
                    currentTime = cet;
                    count--;
                }
            }
        }
        while(true)
        {
            foreach(ContentData content in cList)
            {
                DateTime cst = currentTime;
                // An entry that ends exactly at EndTime is kept whole, and the next content then
                // becomes a zero-length entry at EndTime.
                DateTime cet = currentTime.AddSeconds(content.PlayTime);
                //「ADD S Navi-Manager対応」
                if (EndTime < cet)
                {
                    list.Add(new PlayData(cst, EndTime, content.ListString));
                    return list;
                }
                //「ADD E Navi-Manager対応」
                list.Add(new PlayData(cst, cet, content.ListString));
                currentTime = cet;
            }
        }
    }
}

/// <summary>
/// テロップスケジュール再生データ
/// </summary>
public class TelopSchedulePlayData : SchedulePlayData
{
    /// <summary>テロップID</summary>
    public long TelopID;
    /// <summary>表示位置</summary>
    public int Align;
    /// <summary>点滅表示</summary>
    public bool BlinkFlag;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public TelopSchedulePlayData()
    { }

    /// <summary>
    /// コンストラクタ　Navi-Manager
    /// </summary>
    public TelopSchedulePlayData(IDataReader data)
    {
        ID			= UTIL.ToLong(data["telop_schedule_id"]);
        TelopID		= UTIL.ToLong(data["telop_id"]);
        ScheduleDate = UTIL.ToDateTime(data["schedule_date"]);
        StartTime	= UTIL.ToDateTime(data["start_time"]);
        EndTime		= UTIL.ToDateTime(data["end_time"]);
        Priority	= (Priority)UTIL.ToInt(data["priority"]);
        BlinkFlag	= UTIL.ToBoolean(data["blink_flag"]);
        Align		= UTIL.ToInt(data["telop_align"]);

        //「CHG S Navi-Manager対応」
        StartTime = DateTime.Parse(ScheduleDate.ToString("yyyy/MM/dd") + " " + StartTime.ToString("HH:mm:ss"));
        DateTime Date = DateTime.Parse(ScheduleDate.ToString("yyyy/MM/dd"));
        DateTime tmp = DateTime.Parse(EndTime.ToString("yyyy/MM/dd HH:mm:ss"));
        TimeSpan ts = new TimeSpan((tmp.Day - 1), tmp.Hour, tmp.Minute, tmp.Second);
        EndTime = Date.AddSeconds(ts.TotalSeconds);
        //「CHG E Navi-Manager対応」
    }

    /// <summary>
    /// 再生リストを作成する
    /// </summary>
    protected override List<PlayData> make_play_list()
    {
        List<PlayData> list = new List<PlayData>();
        // A telop fills the whole window with one entry; it is not repeated or split.
        list.Add(new PlayData(StartTime, EndTime, get_liststring()));
        return list;
    }

    /// <summary>
    /// リストスストリングを取得する
    /// </summary>
    private string get_liststring()
    {
        TelopData tData = _db.GetTelopData(TelopID);
        // The record is read afresh on each call. The blink value comes from the telop record, not
        // from this row's BlinkFlag, and the colours are written as ARGB integers.
        return UTIL.ToCommaText(
            tData.Name, "TELOP",
            tData.Text, tData.FontName, tData.FontSize.ToString(),
            tData.BackColor.ToArgb(), tData.FontColor.ToArgb(),
            tData.ScrollSpeed.ToString(),
            Align.ToString(), tData.BlinkFlag ? "1" : "0");
    }
}
