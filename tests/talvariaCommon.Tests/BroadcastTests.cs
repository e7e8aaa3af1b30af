/*
 * Checks that broadcasting turns a viewer's program and telop schedules into the player's
 * schedule.list and telop.list files, sends the player a UDP message and logs the broadcast. Each
 * test gets a fresh database from TestDatabase, which Dispose drops. Both tests schedule tomorrow
 * at 9:00 so the schedules lie ahead. Lists are read back through PlayerLine, an alias that keeps
 * the player's line type apart from the program's ContentData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using ZalraRia.Socket.UDP;
using PlayerLine = ZALDEFEN.ContentsViewer.Content.ContentData;

public class BroadcastTests : IDisposable
{
    private readonly TestDatabase _database = new TestDatabase();
    private readonly ProjectDatabase _db = ProjectDatabase.Instance;

    public void Dispose()
    {
        _database.Dispose();
    }

    [Fact]
    public void AViewerGetsListsThePlayerReadsAndIsToldByUdp()
    {
        ViewerData viewer = Viewer();
        ProgramData program = MorningProgram();
        DateTime day = DateTime.Today.AddDays(1);
        Assert.True(_db.InsertProgramScheduleData(TestDatabase.Schedule(new ProgramScheduleData { ProgramID = program.ID }, viewer, day.AddHours(9), day.AddHours(9).AddMinutes(1))));
        TelopData telop = new TelopData { Name = "News", Text = "Hello", FontName = "Sans", FontSize = 24, BackColor = Color.Black, FontColor = Color.White, ScrollSpeed = 5 };
        Assert.True(_db.InsertTelopData(telop));
        TelopScheduleData telopSchedule = TestDatabase.Schedule(new TelopScheduleData { TelopID = telop.ID, Alignment = 2 }, viewer, day.AddHours(9), day.AddHours(9).AddMinutes(1));
        Assert.True(_db.InsertTelopScheduleData(telopSchedule));

        // The listener is opened on the player's port before broadcasting. Otherwise the message
        // could arrive with nobody receiving it. The handler sets received on the receiving
        // thread, and the loop below polls it every 50 ms for at most 5 seconds.
        UDPReceive receive = new UDPReceive(Broadcast.PlayerPort);
        string received = null;
        receive.OnReceive += (sender, e) => received = e.ToAsciiString();
        receive.Open();
        try
        {
            new Broadcast().BroadcastAllViewer();
            DateTime limit = DateTime.Now.AddSeconds(5);
            while (received == null && DateTime.Now < limit) Thread.Sleep(50);
        }
        finally
        {
            receive.Close();
        }
        Assert.Equal("GET_SCHEDULE", received);

        string directory = Path.Combine(_db.GetViewerRootPath("127.0.0.1"), "schedule");
        PlayerLine[] lines = File.ReadAllLines(Path.Combine(directory, "schedule.list")).Select(l => new PlayerLine(l)).ToArray();
        DateTime nine = day.AddHours(9);
        // The 60-second window holds 1.2 cycles of the 50-second Morning program: web 0–30 and
        // video 30–50. A second web item starts at 50 and is cut at the window's end, 60, instead
        // of running to 80. Param[1] is the web item's "1" and is empty for the video.
        Assert.Equal(new[]
        {
            nine + ",START,WEB,http://127.0.0.1/,1",
            nine.AddSeconds(30) + ",END,WEB,http://127.0.0.1/,1",
            nine.AddSeconds(30) + ",START,VIDEO,FULL,",
            nine.AddSeconds(50) + ",END,VIDEO,FULL,",
            nine.AddSeconds(50) + ",START,WEB,http://127.0.0.1/,1",
            nine.AddSeconds(60) + ",END,WEB,http://127.0.0.1/,1",
        }, lines.Select(l => l.ScheduleTime + "," + l.PlayMode + "," + l.ContentKey + "," + l.Param[0] + "," + l.Param[1]).ToArray());
        Assert.All(lines, l => Assert.Equal("Morning", l.Name));

        PlayerLine[] telopLines = File.ReadAllLines(Path.Combine(directory, "telop.list")).Select(l => new PlayerLine(l)).ToArray();
        // A telop gets two lines, at the start and the end of its window (9:00 and 9:01). The
        // first line's Param holds the text, font, size, both colours as ARGB integers, the scroll
        // speed and the schedule's Alignment of 2.
        Assert.Equal(new[] { nine, nine.AddMinutes(1) }, telopLines.Select(l => l.ScheduleTime).ToArray());
        Assert.Equal(new[] { "Hello", "Sans", "24", Color.Black.ToArgb().ToString(), Color.White.ToArgb().ToString(), "5", "2", "0" }, telopLines[0].Param);
        Assert.Equal("TELOP", telopLines[0].ContentKey);

        // One broadcast log row with this note is expected for the viewer. COUNT(*) comes back as
        // a long, hence 1L.
        Assert.Equal(1L, _database.Scalar("SELECT COUNT(*) FROM D_BROADCAST_LOG WHERE viewer_id = " + viewer.ID + " AND note = '成功'"));
    }

    [Fact]
    public void AStopScheduleTakesOverTheNormalProgramForItsWindow()
    {
        ViewerData viewer = Viewer();
        DateTime nine = DateTime.Today.AddDays(1).AddHours(9);
        Assert.True(_db.InsertProgramScheduleData(TestDatabase.Schedule(new ProgramScheduleData { ProgramID = MorningProgram().ID }, viewer, nine, nine.AddSeconds(150))));
        // A program with StopFlag set and no contents. It is scheduled from 70 to 120 seconds
        // inside the 0–150 Morning window, with a priority that differs from the all-false one
        // Schedule gives the normal schedule.
        ProgramData stop = new ProgramData { Name = "stop", StopFlag = true, ContentList = new List<ContentData>() };
        Assert.True(_db.InsertProgramData(stop));
        ProgramScheduleData stopSchedule = TestDatabase.Schedule(new ProgramScheduleData { ProgramID = stop.ID }, viewer, nine.AddSeconds(70), nine.AddSeconds(120));
        stopSchedule.SetPriority(true, false, false, false);
        Assert.True(_db.InsertProgramScheduleData(stopSchedule));

        new Broadcast().BroadcastViewer(viewer);

        string path = Path.Combine(_db.GetViewerRootPath("127.0.0.1"), "schedule", "schedule.list");
        // The web item runs from 50 until the stop window cuts it at 70. Nothing is listed for the
        // stop program itself. At 120 the web item resumes and ends at 130, the point it holds in
        // the 50-second cycle (120 is 20 s into the cycle that starts at 100). Video then fills
        // 130–150.
        Assert.Equal(new[]
        {
            "0,START,WEB", "30,END,WEB", "30,START,VIDEO", "50,END,VIDEO", "50,START,WEB", "70,END,WEB",
            "120,START,WEB", "130,END,WEB", "130,START,VIDEO", "150,END,VIDEO",
        }, File.ReadAllLines(path).Select(l => new PlayerLine(l)).Select(l => (l.ScheduleTime - nine).TotalSeconds + "," + l.PlayMode + "," + l.ContentKey).ToArray());
    }

    private ViewerData Viewer()
    {
        ViewerData viewer = new ViewerData { Name = "Entrance", IPAddress = "127.0.0.1", ClientID = 1 };
        Assert.True(_db.InsertViewerData(viewer));
        return viewer;
    }

    /// <summary>"Morning": a 30-second web page, then a 20-second video.</summary>
    private ProgramData MorningProgram()
    {
        ProgramData program = new ProgramData { Name = "Morning", ContentList = new List<ContentData>() };
        // Each pair gives Data[0] and Data[1]. An empty second value picks a 20-second video and
        // any other a 30-second web page, so the pairs make web (Order 1) then video (Order 2).
        foreach (string[] data in new[] { new[] { "http://127.0.0.1/", "1" }, new[] { "FULL", "" } })
        {
            ContentData content = new ContentData { ContentKindID = data[1] == "" ? ContentKind.Video : ContentKind.Web, PlayTime = data[1] == "" ? 20 : 30, Order = program.ContentList.Count + 1 };
            content.Data = new[] { data[0], data[1], "", "", "" };
            program.ContentList.Add(content);
        }
        Assert.True(_db.InsertProgramData(program));
        return program;
    }
}
