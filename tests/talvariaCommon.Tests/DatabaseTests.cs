/*
 * Exercises ProjectDatabase against a fresh PostgreSQL database per test. It covers create, read,
 * update and delete of programs, telops, schedules, clients, groups and viewers, plus the schedule
 * clash check, login, operation and play logs. It also covers exporting broadcast files and
 * importing them at a client. AddViewer and AddProgram build the rows most tests start from, and
 * the inserts fill in the IDs that later rows and queries refer to.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

public class DatabaseTests : IDisposable
{
    private readonly TestDatabase _database = new TestDatabase();
    private readonly ProjectDatabase _db = ProjectDatabase.Instance;

    public void Dispose()
    {
        _database.Dispose();
    }

    /// <summary>A client with one group and one viewer, as the maintenance screen adds them.</summary>
    private ViewerData AddViewer(long clientGroupID = 1)
    {
        // Each insert fills in the new row's ID, which the next row refers to. The client group
        // stays 1 unless a test passes one it made.
        ClientData client = new ClientData { Name = "Shop", ClientGroupID = clientGroupID };
        Assert.True(_db.InsertClientData(client));
        GroupData group = new GroupData { Name = "Floor", ClientID = client.ID };
        Assert.True(_db.InsertGroupData(group));
        ViewerData viewer = new ViewerData { Name = "Entrance", IPAddress = "127.0.0.1", ClientID = client.ID, GroupID = group.ID };
        Assert.True(_db.InsertViewerData(viewer));
        return viewer;
    }

    private static ContentData Content(ContentKind kind, int seconds, params string[] data)
    {
        ContentData content = new ContentData { ContentKindID = kind, PlayTime = seconds };
        // CopyTo writes into the Data array the new ContentData already holds. The loop then
        // blanks every slot after the given values up to index 4. A web item thus gets its URL and
        // "1" followed by three empty strings.
        data.CopyTo(content.Data, 0);
        for (int i = data.Length; i < 5; i++) content.Data[i] = "";
        return content;
    }

    private ProgramData AddProgram(string name)
    {
        ProgramData program = new ProgramData { Name = name };
        program.ContentList = new List<ContentData> { Content(ContentKind.Web, 30, "http://127.0.0.1/", "1"), Content(ContentKind.Video, 20, "FULL") };
        program.ContentList[0].Order = 1;
        program.ContentList[1].Order = 2;
        Assert.True(_db.InsertProgramData(program));
        return program;
    }

    [Fact]
    public void ProgramsWithContentsAndTelopsAreInsertedReadUpdatedAndDeleted()
    {
        ProgramData program = AddProgram("Morning");
        ProgramData read = _db.GetProgramData(program.ID);
        Assert.Equal("Morning", read.Name);
        Assert.Equal(new[] { "http://127.0.0.1/", "FULL" }, read.ContentList.Select(c => c.Data[0]).ToArray());
        Assert.Equal(ContentKind.Video, read.ContentList[1].ContentKindID);
        Assert.Contains(_db.GetProgramList(true), p => p.ID == program.ID);

        read.Name = "Evening";
        // Dropping the video and updating shows that UpdateProgramData replaces the stored
        // contents rather than only adding to them.
        read.ContentList.RemoveAt(1);
        Assert.True(_db.UpdateProgramData(read));
        ProgramData updated = _db.GetProgramData(program.ID);
        Assert.Equal("Evening", updated.Name);
        Assert.Single(updated.ContentList);

        TelopData telop = new TelopData { Name = "News", Text = "Hello", FontName = "Sans", FontSize = 24, BackColor = Color.Black, FontColor = Color.White, ScrollSpeed = 5, BlinkFlag = true };
        Assert.True(_db.InsertTelopData(telop));
        TelopData telopRead = _db.GetTelopData(telop.ID);
        Assert.Equal("Hello", telopRead.Text);
        // Colours are compared as ARGB integers. A Color rebuilt from a stored value does not
        // equal a named colour such as Color.White under Color's own equality.
        Assert.Equal(Color.White.ToArgb(), telopRead.FontColor.ToArgb());
        Assert.True(telopRead.BlinkFlag);
        telopRead.Text = "Bye";
        Assert.True(_db.UpdateTelopData(telopRead));
        Assert.Equal("Bye", _db.GetTelopData(telop.ID).Text);

        Assert.True(_db.DeleteProgramData(program.ID));
        // Deleting a program also removes its contents, so the contents list for its ID is empty.
        Assert.Null(_db.GetProgramData(program.ID));
        Assert.Empty(_db.GetContentsList(program.ID));
        Assert.True(_db.DeleteTelopData(telop.ID));
        Assert.Null(_db.GetTelopData(telop.ID));
    }

    [Fact]
    public void SchedulesAreListedForTheirDayAndASecondOneAtTheSameTimeIsRefused()
    {
        ViewerData viewer = AddViewer();
        ProgramData program = AddProgram("Morning");
        DateTime day = DateTime.Today.AddDays(3);
        ProgramScheduleData schedule = TestDatabase.Schedule(new ProgramScheduleData { ProgramID = program.ID }, viewer, day.AddHours(9), day.AddHours(10));
        // IsUpdateProgramScheduleData is the clash check. It passes for the first 9:00–10:00
        // schedule before it is stored. Once the first is stored, it fails for a 9:00–11:00 one
        // for the same viewer on the same day, and it passes again for the next day.
        Assert.True(_db.IsUpdateProgramScheduleData(schedule));
        Assert.True(_db.InsertProgramScheduleData(schedule));
        // The list is chosen by the day asked for. Three days ahead finds the schedule, but the
        // fourth day does not, because Schedule makes it a single-day schedule.
        Assert.Equal(new[] { schedule.ID }, _db.GetProgramScheduleList(day, viewer).Select(s => s.ID).ToArray());
        Assert.Empty(_db.GetProgramScheduleList(day.AddDays(1), viewer));
        Assert.False(_db.IsUpdateProgramScheduleData(TestDatabase.Schedule(new ProgramScheduleData { ProgramID = program.ID }, viewer, day.AddHours(9), day.AddHours(11))));
        Assert.True(_db.IsUpdateProgramScheduleData(TestDatabase.Schedule(new ProgramScheduleData { ProgramID = program.ID }, viewer, day.AddDays(1).AddHours(9), day.AddDays(1).AddHours(10))));

        TelopData telop = new TelopData { Name = "News", Text = "Hello", FontName = "Sans", FontSize = 24, ScrollSpeed = 5 };
        Assert.True(_db.InsertTelopData(telop));
        TelopScheduleData telopSchedule = TestDatabase.Schedule(new TelopScheduleData { TelopID = telop.ID }, viewer, day.AddHours(9), day.AddHours(10));
        Assert.True(_db.IsUpdateTelopScheduleData(telopSchedule));
        Assert.True(_db.InsertTelopScheduleData(telopSchedule));
        Assert.Equal(new[] { telopSchedule.ID }, _db.GetTelopScheduleList(day, viewer).Select(s => s.ID).ToArray());
        Assert.False(_db.IsUpdateTelopScheduleData(TestDatabase.Schedule(new TelopScheduleData { TelopID = telop.ID }, viewer, day.AddHours(9), day.AddHours(11))));
        Assert.True(_db.IsUpdateTelopScheduleData(TestDatabase.Schedule(new TelopScheduleData { TelopID = telop.ID }, viewer, day.AddDays(1).AddHours(9), day.AddDays(1).AddHours(10))));

        Assert.True(_db.DeleteProgramScheduleData(schedule));
        Assert.Empty(_db.GetProgramScheduleList(day, viewer));
    }

    [Fact]
    public void ClientsGroupsAndViewersAreAddedRenamedAndDeletedWithTheirChildren()
    {
        ClientGroupData clientGroup = new ClientGroupData { Name = "East" };
        Assert.True(_db.InsertClientGroupData(clientGroup));
        ViewerData viewer = AddViewer(clientGroup.ID);
        ClientData client = _db.GetClientData(viewer.ClientID);
        Assert.Equal(clientGroup.ID, client.ClientGroupID);

        clientGroup.Name = "West";
        client.Name = "Market";
        viewer.Name = "Exit";
        Assert.True(_db.UpdateClientGroupData(clientGroup) && _db.UpdateClientData(client) && _db.UpdateViewerData(viewer));
        Assert.Equal("West", _db.GetClientGroupList().Single(g => g.ID == clientGroup.ID).Name);
        Assert.Equal("Market", _db.GetClientData(client.ID).Name);
        Assert.Equal("Exit", _db.GetViewerData(viewer.ID).Name);

        ProgramScheduleData schedule = TestDatabase.Schedule(new ProgramScheduleData { ProgramID = AddProgram("Morning").ID }, viewer, DateTime.Today.AddHours(9), DateTime.Today.AddHours(10));
        Assert.True(_db.InsertProgramScheduleData(schedule));
        // Deleting the client group empties the client's groups and viewers, and the schedule's
        // viewer list.
        Assert.True(_db.DeleteClientGroupData(_db.GetClientGroupList().Single(g => g.ID == clientGroup.ID)));
        Assert.DoesNotContain(_db.GetClientGroupList(), g => g.ID == clientGroup.ID);
        Assert.Empty(_db.GetGroupList(client.ID));
        Assert.Empty(_db.GetViewerList(client.ID));
        Assert.Empty(_db.GetProgramScheduleViewerList(schedule.ID));
    }

    [Fact]
    public void AuthenticationAcceptsTheSeededUserOnly()
    {
        // admin/admin is the user the schema seeds. A wrong password and an unknown name are both
        // refused.
        Assert.True(_db.Authentication("admin", "admin"));
        Assert.False(_db.Authentication("admin", "wrong"));
        Assert.False(_db.Authentication("nobody", "admin"));
    }

    [Fact]
    public void OperationLogRowsAreWrittenAndRead()
    {
        // The user ID and name are set before logging, and the row read back carries this user
        // name.
        LoginUserData.Instance.UserID = 1;
        LoginUserData.Instance.UserName = "admin";
        _db.InsertOperationLog("Login", true);
        // The query covers today through today, so today's row is the only one. A range from three
        // to two days back finds none.
        OperationLogData log = _db.GetOperationLog(1, DateTime.Today, DateTime.Today).Single();
        Assert.Equal("Login", log.Operation);
        Assert.Equal("CENTER", log.ClientName);
        Assert.Equal("admin", log.UserName);
        Assert.Equal(1, log.OperationResult);
        Assert.Empty(_db.GetOperationLog(1, DateTime.Today.AddDays(-3), DateTime.Today.AddDays(-2)));
    }

    [Fact]
    public void PlayLogFilesBecomeRowsThatTheLogQueriesSum()
    {
        ViewerData viewer = AddViewer();
        string file = Path.Combine(_database.RootPath, "2026-12-10.log");
        // Lines are START and END pairs in time order. END is padded to START's width, a blank
        // line sits between pairs, and the last START, for b.jpg, never ends.
        File.WriteAllLines(file, new[]
        {
            "2026/12/10 10:00:00,START,Morning,PICTURE,a.jpg",
            "2026/12/10 10:00:30,END  ,Morning,PICTURE,a.jpg",
            "",
            "2026/12/10 10:00:30,START,Morning,WEB,http://127.0.0.1/",
            "2026/12/10 10:01:00,END  ,Morning,WEB,http://127.0.0.1/",
            "2026/12/10 10:01:00,START,Morning,PICTURE,a.jpg",
            "2026/12/10 10:01:10,END  ,Morning,PICTURE,a.jpg",
            "2026/12/10 10:02:00,START,Morning,PICTURE,b.jpg",
        });
        _db.ImportPlayLog(file, viewer.ClientID, viewer.ID);

        DateTime day = new DateTime(2026, 12, 10);
        // Only complete pairs count. 30 s of a.jpg, 30 s of the web page and 10 s more of a.jpg
        // make 70 s for Morning, while b.jpg's open START adds nothing.
        ProgramPlayLogData program = _db.GetProgramPlayLog(viewer.ClientID, viewer.ID, "", day, day).Single();
        Assert.Equal("Morning", program.ProgramName);
        Assert.Equal(70, program.PlayTime);
        // Zero IDs and an empty name still return this import's rows, totalled per content: a.jpg
        // 30 + 10 = 40 s, and the web page 30 s.
        List<ContentPlayLogData> contents = _db.GetContentPlayLog(0, 0, "", day, day);
        Assert.Equal(new[] { "a.jpg:40", "http://127.0.0.1/:30" }, contents.Select(c => c.ContentData + ":" + c.PlayTime).ToArray());
        Assert.Empty(_db.GetProgramPlayLog(0, 0, "Evening", day, day));
    }

    [Fact]
    public void BroadcastFilesExportedAtTheCenterAreImportedByTheClient()
    {
        ViewerData viewer = AddViewer();
        ProgramData program = AddProgram("Morning");
        ProgramScheduleData schedule = TestDatabase.Schedule(new ProgramScheduleData { ProgramID = program.ID }, viewer, DateTime.Today.AddHours(9), DateTime.Today.AddHours(10));
        // EndDate is widened to two days ahead, so tomorrow, which the client side reads below,
        // still lies inside the schedule.
        schedule.EndDate = DateTime.Today.AddDays(2);
        Assert.True(_db.InsertProgramScheduleData(schedule));
        // The export writes per-table .sql files into the folder that the client's constants give
        // as its broadcast path.
        _db.ExportBroadcastFiles();
        string exported = _db.GetClientConstant(viewer.ClientID).BroadcastPath;
        Assert.True(File.Exists(Path.Combine(exported, "D_PROGRAM.sql")));

        // A second database is set up as that client. Its constructor switches
        // ProjectDatabase.Instance to it, so the import and the reads below run on the client
        // side.
        using (TestDatabase client = new TestDatabase(viewer.ClientID))
        {
            _db.ImportNormalBroadcastFiles(exported);
            ProgramData imported = _db.GetProgramData(program.ID);
            Assert.Equal("Morning", imported.Name);
            Assert.Equal(2, imported.ContentList.Count);
            ViewerData clientViewer = _db.GetViewerData(viewer.ID);
            Assert.Equal("Entrance", clientViewer.Name);
            ProgramScheduleData importedSchedule = _db.GetProgramScheduleList(DateTime.Today.AddDays(1), clientViewer).Single();
            Assert.Equal(program.ID, importedSchedule.ProgramID);
            Assert.Equal(9, importedSchedule.StartTime.Hour);
            // Instance is pointed back at this test's own database before the client database is
            // disposed.
            _database.Use();
        }
    }
}
