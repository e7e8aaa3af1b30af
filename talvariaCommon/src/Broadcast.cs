/*
 * Sends each player (viewer) a week of schedule starting the day before. Program and telop
 * schedules are read for that period, parts covered by a schedule with a smaller priority value
 * are cut out, and the results are written as START/END event lines into the viewer's schedule
 * folder. A UDP message then tells the player to fetch them, and the success or failure is
 * recorded in the broadcast log and in the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZalraRia.Socket.UDP;

/// <summary>
/// 受信機（プレイヤー）へのスケジュール配信。
/// root_path/viewer/IPアドレス/schedule に schedule.list と telop.list を書き、UDP の GET_SCHEDULE で知らせる。
/// </summary>
public class Broadcast
{
    /// <summary>プレイヤーが GET_SCHEDULE を待つ UDP ポート（プレイヤーの既定値）</summary>
    public const int PlayerPort = 10000;
    /// <summary>配信する日数（今日から。日跨ぎのため前日分も含める）</summary>
    private const int BroadcastDays = 7;

    /// <summary>
    /// Gives the viewer list, the schedules and the broadcast-log writes.
    /// </summary>
    private ProjectDatabase _db = ProjectDatabase.Instance;

    /// <summary>
    /// 自クライアントの全受信機に配信する
    /// </summary>
    public void BroadcastAllViewer()
    {
        foreach (ViewerData viewerData in _db.GetViewerList(_db.ClientID))
        {
            BroadcastViewer(viewerData);
        }
    }

    /// <summary>
    /// 受信機に配信する
    /// </summary>
    public void BroadcastViewer(ViewerData viewerData)
    {
        if (viewerData == null) return;

        ProjectBroadcastLog log = ProjectBroadcastLog.Instance;
        // Name with the IP address in brackets, used only in log messages.
        string viewerName = viewerData.Name + " [" + viewerData.IPAddress + "]";
        try
        {
            // The period runs from yesterday to seven days from today, a span of eight days.
            DateTime startDate = DateTime.Today.AddDays(-1);
            DateTime endDate = DateTime.Today.AddDays(BroadcastDays);

            List<PlayData> programList = play_list(_db.GetProgramSchedulePlayList(startDate, endDate, viewerData));
            List<PlayData> telopList = play_list(_db.GetTelopSchedulePlayList(startDate, endDate, viewerData));

            string scheduleDirectory = new ViewerConstant(viewerData).SchedulePath;
            // Both files are written before the UDP notice, so a player that reacts to it finds
            // them in place.
            write_list(Path.Combine(scheduleDirectory, "schedule.list"), programList);
            write_list(Path.Combine(scheduleDirectory, "telop.list"), telopList);

            // The send is inside the try, so a send failure is logged as a failed broadcast too.
            new UDPSend().Send("GET_SCHEDULE", viewerData.IPAddress, PlayerPort);

            _db.SetBroadcastLog(viewerData.ID, true);
            log.Info("Broadcast " + viewerName);
        }
        catch (Exception ex)
        {
            log.Error("Broadcast " + viewerName + " " + ex.Message);
            // This has its own try so that a database error while recording the failure is logged
            // and not thrown.
            try { _db.SetBroadcastLog(viewerData.ID, false); }
            catch (Exception dbEx) { log.Error(dbEx.Message); }
        }
    }

    /// <summary>
    /// スケジュールの再生リストを集める。優先度の値が小さいスケジュールの時間帯（StartTime～EndTime）と重なる部分は除く
    /// </summary>
    private List<PlayData> play_list(IEnumerable<SchedulePlayData> scheduleList)
    {
        // Each schedule is cut against every schedule with a smaller Priority value, in turn.
        // Schedules with equal priority don't cut each other, and the input is looped over twice,
        // so it must give the same items each time.
        List<PlayData> playList = new List<PlayData>();
        foreach (SchedulePlayData scheduleData in scheduleList)
        {
            List<PlayData> items = scheduleData.PlayList;
            foreach (SchedulePlayData higher in scheduleList)
            {
                if (higher.Priority >= scheduleData.Priority) continue;
                List<PlayData> rest = new List<PlayData>();
                foreach (PlayData item in items)
                {
                    // Items that only touch the higher window at an edge, e.g. ending exactly at
                    // its start, are kept whole.
                    if (item.EndDateTime <= higher.StartTime || higher.EndTime <= item.StartDateTime)
                    {
                        rest.Add(item);
                        continue;
                    }
                    // 重なる前の部分は上位の開始で終わり、残りは上位の終了から再開する
                    if (item.StartDateTime < higher.StartTime) rest.Add(new PlayData(item.StartDateTime, higher.StartTime, item.ListString));
                    // Example: an item from 10:00 to 12:00 under a higher window from 11:00 to
                    // 11:30 becomes 10:00–11:00 and 11:30–12:00. An item fully inside the window
                    // adds nothing and is dropped.
                    if (higher.EndTime < item.EndDateTime) rest.Add(new PlayData(higher.EndTime, item.EndDateTime, item.ListString));
                }
                items = rest;
            }
            playList.AddRange(items);
        }
        return playList;
    }

    /// <summary>
    /// 再生リストを「時刻,START|END,名前,キー,パラメータ...」の行で時刻順に書く。同じ時刻では END を START より先にする
    /// </summary>
    private void write_list(string path, List<PlayData> playList)
    {
        // Each play becomes two timed lines, one START and one END.
        List<KeyValuePair<DateTime, string>> lines = new List<KeyValuePair<DateTime, string>>();
        foreach (PlayData playData in playList)
        {
            // 長さ 0 の再生は書かない（START と END が同時刻になり順序が決まらない）
            if (playData.StartDateTime >= playData.EndDateTime) continue;
            lines.Add(new KeyValuePair<DateTime, string>(playData.StartDateTime, "START," + playData.ListString));
            lines.Add(new KeyValuePair<DateTime, string>(playData.EndDateTime, "END," + playData.ListString));
        }

        // 安定な並べ替え：時刻、END を先に、元の順
        List<int> order = new List<int>();
        for (int i = 0; i < lines.Count; i++) order.Add(i);
        // List.Sort is not stable, so ties fall back to the original index and the order stays
        // fixed.
        order.Sort((a, b) =>
        {
            int result = lines[a].Key.CompareTo(lines[b].Key);
            // The operands are reversed, so true (END) sorts before false. Example: A ends at
            // 11:00 and B starts at 11:00, giving "END,A" before "START,B".
            if (result == 0) result = lines[b].Value.StartsWith("END").CompareTo(lines[a].Value.StartsWith("END"));
            return result != 0 ? result : a.CompareTo(b);
        });

        StringBuilder text = new StringBuilder();
        foreach (int i in order)
        {
            // Each line reads like "yyyy/MM/dd HH:mm:ss,START,name,key,…" and ends with CRLF.
            text.Append(lines[i].Key.ToString("yyyy/MM/dd HH:mm:ss")).Append(',').Append(lines[i].Value).Append("\r\n");
        }
        // The file is overwritten as UTF-8 without a byte-order mark.
        File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
    }
}
