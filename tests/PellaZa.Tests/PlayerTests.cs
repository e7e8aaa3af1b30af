using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZALDEFEN.ContentsViewer.Content;
using ZALDEFEN.PellaZa;

public class PlayerTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own folder tree, which Dispose removes.
    /// </summary>
    private readonly string _root = Path.Combine(Path.GetTempPath(), "pellaza_test_" + Guid.NewGuid().ToString("N").Substring(0, 8));
    private readonly string _server;
    private readonly string _data;
    /// <summary>
    /// A random port in 41000–41999 keeps concurrent runs from colliding.
    /// </summary>
    private readonly int _port = 41000 + new Random().Next(1000);

    public PlayerTests()
    {
        _server = Path.Combine(_root, "server");
        _data = Path.Combine(_root, "data");
        Directory.CreateDirectory(Path.Combine(_server, "contents"));
        Directory.CreateDirectory(ListDirectory);
        // The shipped settings, pointed at this test's folders.
        string ini = Path.Combine(_root, "PellaZa.ini");
        // Each Replace must match the shipped line exactly; otherwise that setting keeps its
        // shipped value.
        File.WriteAllText(ini, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PellaZa.ini"))
            .Replace("ServerDirectory=/tmp/talvaria/root", "ServerDirectory=" + _server)
            .Replace("DataDirectory=data", "DataDirectory=" + _data)
            .Replace("PortNo=10000", "PortNo=" + _port));
        ConfigData.Instance.File = ini;
    }

    public void Dispose()
    {
        Directory.Delete(_root, true);
    }

    /// <summary>
    /// The server-side list folder of the viewer at 127.0.0.1.
    /// </summary>
    private string ListDirectory { get { return Path.Combine(_server, "viewer", "127.0.0.1", "schedule"); } }

    private static string At(int seconds)
    {
        // Same pattern as the time field of a list line.
        return DateTime.Now.AddSeconds(seconds).ToString("yyyy/MM/dd HH:mm:ss");
    }

    private void WriteLists(string[] schedule, string[] telop)
    {
        File.WriteAllLines(Path.Combine(ListDirectory, "schedule.list"), schedule);
        File.WriteAllLines(Path.Combine(ListDirectory, "telop.list"), telop);
    }

    /// <summary>Runs the player in a child process until done returns true.</summary>
    private void RunPlayer(Func<bool> done)
    {
        System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("mono",
            "\"" + typeof(PlayerHost).Assembly.Location + "\" \"" + ConfigData.Instance.File + "\"");
        start.UseShellExecute = false;
        // Makes Mono resolve paths without regard to case or separator style.
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (System.Diagnostics.Process player = System.Diagnostics.Process.Start(start))
        {
            // The player gets at most 20 seconds and is killed if still running; the test's
            // assertions then decide the outcome.
            DateTime limit = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < limit && !player.HasExited) Thread.Sleep(200);
            if (!player.HasExited) player.Kill();
        }
    }

    [Fact]
    public void AListLineIsParsedAndFiredAtItsTime()
    {
        string list = Path.Combine(_data, "test.list");
        Directory.CreateDirectory(_data);
        string time = At(2);
        // A line that does not parse is skipped and the lines after it still count.
        File.WriteAllLines(list, new[] { "broken", time + ",START,Morning,WEB, http://127.0.0.1/ ,1", "" });
        // The item fires 2 seconds after now, and the wait allows 10.
        ProjectScheduler scheduler = new ProjectScheduler(list);
        ContentData fired = null;
        DateTime firedAt = DateTime.MinValue;
        scheduler.OnSchedule += (sender, e) => { firedAt = DateTime.Now; fired = e.Data; };
        scheduler.Get();
        scheduler.Start();
        DateTime limit = DateTime.Now.AddSeconds(10);
        while (fired == null && DateTime.Now < limit) Thread.Sleep(50);
        scheduler.Stop();

        Assert.NotNull(fired);
        Assert.Equal(DateTime.Parse(time), fired.ScheduleTime);
        // The item must not fire before its scheduled time.
        Assert.True(firedAt >= fired.ScheduleTime);
        Assert.Equal(new[] { "START", "Morning", "WEB" }, new[] { fired.PlayMode, fired.Name, fired.ContentKey });
        Assert.Equal(new[] { "http://127.0.0.1/", "1" }, fired.Param);
    }

    [Fact]
    public void EachContentPluginIsFoundByItsKey()
    {
        foreach (string key in new[] { "VIDEO", "SCHEDULE", "MOVIE", "PICTURE", "POWERPOINT", "TELOP", "WEB" })
        {
            IContent content = Contents.GetContent(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dll", "contents"), key);
            Assert.NotNull(content);
            Assert.Equal(key, content.Key);
        }
        // A key with no plugin in the folder returns null, not an exception.
        Assert.Null(Contents.GetContent(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dll", "contents"), "FLASH"));
    }

    [Fact]
    public void VideoWebAndTelopItemsStartOnTheirPlainInput()
    {
        string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dll", "contents");
        // A video item without parameters starts in the default display mode.
        Contents.GetContent(dir, "VIDEO").Start(new ContentData(At(0) + ",START,Morning,VIDEO"));

        // A web item whose address is no web URL shows the error page.
        using (Form parent = new Form())
        {
            IContent web = Contents.GetContent(dir, "WEB");
            ContentSettingData settings = new ContentSettingData();
            settings.Param["ParentForm"] = parent;
            settings.Param["ErrorHomepage"] = "error.html";
            web.Load(settings);
            web.Start(new ContentData(At(0) + ",START,Morning,WEB,no address,0"));
            web.Stop();

            // A telop in the middle sits halfway down the player's window, wherever that is.
            parent.SetBounds(0, 100, 400, 300);
            IContent telop = Contents.GetContent(dir, "TELOP");
            ContentSettingData telopSettings = new ContentSettingData();
            foreach (string name in telop.ParamNames) telopSettings.Param[name] = "1";
            telopSettings.Param["ParentForm"] = parent;
            telop.Load(telopSettings);
            telop.Start(new ContentData(At(0) + ",START,News,TELOP,Hello,Sans,12,#000080,#FFFFFF,1,1,0"));
            Form banner = (Form)telop;
            // Integer division, e.g. a 40-pixel banner in a 300-pixel window at y 100 gives Top =
            // 100 + 130 = 230.
            Assert.Equal(100 + (300 - banner.Height) / 2, banner.Top);
            telop.Stop();
        }
    }

    [Fact]
    public void TheDownloadTakesTheListsAndOnlyTheFilesTheyName()
    {
        File.WriteAllText(Path.Combine(_server, "contents", "up_0001.png"), "picture");
        File.WriteAllText(Path.Combine(_server, "contents", "up_0002.wmv"), "movie");
        // Neither file below may survive the download: unused.png is named by no list, and old.png
        // is only local.
        File.WriteAllText(Path.Combine(_server, "contents", "unused.png"), "unused");
        Directory.CreateDirectory(Path.Combine(_data, "contents"));
        File.WriteAllText(Path.Combine(_data, "contents", "old.png"), "old");
        // All items lie an hour or more ahead, so nothing plays during the run.
        WriteLists(new[]
        {
            At(3600) + ",START,Morning,PICTURE,up_0001.png,shop.png",
            At(3660) + ",END,Morning,PICTURE,up_0001.png,shop.png",
            At(3660) + ",START,Morning,MOVIE,up_0002.wmv,promo.wmv",
            At(3720) + ",END,Morning,MOVIE,up_0002.wmv,promo.wmv",
        }, new[] { At(3600) + ",START,News,TELOP,Hello,Sans,24,-16777216,-1,5,2,0" });

        string local = Path.Combine(_data, "schedules", "telop.list");
        // The run ends once telop.list exists locally; by then the contents are expected to be in
        // place too.
        RunPlayer(() => File.Exists(local));

        Assert.Equal(new[] { "up_0001.png", "up_0002.wmv" }, Directory.GetFiles(Path.Combine(_data, "contents")).Select(Path.GetFileName).OrderBy(n => n).ToArray());
        Assert.Equal(File.ReadAllText(Path.Combine(ListDirectory, "schedule.list")), File.ReadAllText(Path.Combine(_data, "schedules", "schedule.list")));
        Assert.Equal(File.ReadAllText(Path.Combine(ListDirectory, "telop.list")), File.ReadAllText(local));
    }

    [Fact]
    public void APlayedItemWritesItsStartAndEndLineAndAnUnstartedEndWritesNone()
    {
        string playLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "playlog", "content", DateTime.Today.ToString("yyyy-MM-dd") + ".log");
        if (File.Exists(playLog)) File.Delete(playLog);
        // An older day's play log is moved to the server once an item ends.
        Directory.CreateDirectory(Path.GetDirectoryName(playLog));
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(playLog), "2026-01-01.log"), "old");
        File.WriteAllText(Path.Combine(_server, "contents", "up_0001.png"), "picture");
        // The Night END has no START, so it must write no line.
        WriteLists(new[]
        {
            At(-60) + ",END,Night,WEB,http://127.0.0.1/,0",
            At(3) + ",START,Morning,WEB,http://127.0.0.1/,0",
            At(4) + ",END,Morning,WEB,http://127.0.0.1/,0",
        }, new string[0]);
        // A configured plugin that is not installed is left out; the others still play.
        ConfigData.Instance.SetString("CONTENT", "ContentCount", "8");
        ConfigData.Instance.SetString("CONTENT", "ContentKey8", "FLASH");

        RunPlayer(() => File.Exists(playLog) && File.ReadAllLines(playLog).Length >= 2);

        string[] lines = File.ReadAllLines(playLog);
        // Exactly two lines confirms the unstarted END wrote nothing.
        Assert.Equal(2, lines.Length);
        string[] start = lines[0].Split(',');
        string[] end = lines[1].Split(',');
        Assert.Equal(new[] { "START", "Morning", "WEB", "http://127.0.0.1/" }, start.Skip(1).ToArray());
        // END is padded with two spaces to the width of START.
        Assert.Equal(new[] { "END  ", "Morning", "WEB", "http://127.0.0.1/" }, end.Skip(1).ToArray());
        Assert.True(DateTime.Parse(end[0]) >= DateTime.Parse(start[0]));
        // The older day's log is moved, not copied.
        Assert.True(File.Exists(Path.Combine(_server, "viewer", "127.0.0.1", "playlog", "2026-01-01.log")));
        Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(playLog), "2026-01-01.log")));
    }
}
