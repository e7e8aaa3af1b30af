using System;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;
using ZalraRia;
using ZalraRia.Database;
using ZalraRia.Hardware.Display;
using ZalraRia.IO;
using ZalraRia.Socket.UDP;
using ZalraRia.Utility;

public class LibraryTests
{
    static string RepoRoot()
    {
        // Walks up from the test binaries; the tests must run below a folder holding
        // Directory.Build.props.
        DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Directory.Build.props"))) dir = dir.Parent;
        return dir.FullName;
    }

    [Fact]
    public void IniAccessReadsAndWritesThroughTheStandIn()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
        string longPath = new string('d', 300);
        // Surrounding spaces and quotes around a value are dropped on read, and a 300-character
        // value is read back in full.
        File.WriteAllText(path, "; comment\n[Database]\n  Name = \"signage\" \nPort=5432\nFlag=true\nSize=3000000000\nSince=not a date\nPath=" + longPath + "\n\n[Other]\nKeep=1\n");
        try
        {
            IniAccess ini = new IniAccess(path);
            Assert.Equal("signage", ini.GetString("DATABASE", "name"));
            Assert.Equal("none", ini.GetString("DATABASE", "Missing", "none"));
            Assert.Equal("none", ini.GetString("NoSection", "Name", "none"));
            Assert.Equal(5432, ini.GetInt("database", "PORT", 0));
            Assert.Equal(7, ini.GetNumber("database", "Missing", 7));
            Assert.True(ini.GetBoolean("Database", "Flag", false));
            Assert.False(ini.GetBoolean("Database", "Missing", false));
            Assert.Equal(3000000000L, ini.GetLong("Database", "Size"));
            // A value that is not a date gives the supplied default.
            Assert.Equal(new DateTime(2026, 1, 2), ini.GetDateTime("Database", "Since", new DateTime(2026, 1, 2)));
            Assert.Equal(longPath, ini.GetString("Database", "Path"));

            Assert.True(ini.SetString("database", "NAME", "other"));
            Assert.True(ini.SetNumber("Database", "Count", 3));
            Assert.True(ini.SetString("New", "Key", "value"));
            Assert.Equal("other", ini.GetString("Database", "Name"));
            Assert.Equal(3, ini.GetInt("Database", "Count", 0));
            Assert.Equal("value", ini.GetString("new", "key"));
            string text = File.ReadAllText(path);
            Assert.Contains("; comment", text);
            Assert.Contains("Port=5432", text);
            Assert.Contains("[Other]\nKeep=1", text);
            // A new key goes into its own section, ahead of the next section header.
            Assert.True(text.IndexOf("Count=3") < text.IndexOf("[Other]"));

            string created = path + ".new.ini";
            // Writing to a missing file creates it.
            new IniAccess(created).SetString("S", "K", "v");
            Assert.Equal("v", new IniAccess(created).GetString("s", "k"));
            File.Delete(created);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void SqlBuildersWriteEachValueType()
    {
        SqlInsert insert = new SqlInsert("m_program");
        insert.SetValue("name", "it's a,b");
        insert.SetValue("seconds", 30);
        insert.SetValue("id", 5L);
        insert.SetValue("flag", true);
        insert.SetValue("created", new DateTime(2026, 12, 13, 9, 5, 0));
        insert.SetValue("memo", null);
        insert.SetValue("updated", "coalesce(null, now())", true);
        // Quotes are doubled and commas become full-width commas. Booleans are written as 1 or 0,
        // dates as yyyy/MM/dd HH:mm:ss, and null unquoted. A true third argument writes the text
        // as a raw expression.
        Assert.Equal("INSERT INTO m_program\n(name, seconds, id, flag, created, memo, updated)\n VALUES \n('it''s a，b', 30, 5, 1, '2026/12/13 09:05:00', null, coalesce(null, now()))", insert.Sql);

        SqlUpdate update = new SqlUpdate("m_program", "id = 5");
        update.SetValue("flag", false);
        update.SetValue("name", "x");
        Assert.Equal("UPDATE m_program\n SET flag = 0, name = 'x'\n WHERE id = 5", update.Sql);

        Assert.Equal("DELETE FROM m_program WHERE id = 5", new SqlDelete("m_program", "id = 5").Sql.Replace("\n", ""));
    }

    [Fact]
    public void UdpSendArrivesThroughUdpReceive()
    {
        // A random port in 47000–47999 keeps concurrent runs from colliding.
        int port = 47000 + new Random().Next(1000);
        UDPReceive receive = new UDPReceive(port);
        string received = null;
        ManualResetEvent done = new ManualResetEvent(false);
        receive.OnReceive += (sender, e) => { received = e.ToAsciiString(); done.Set(); };
        receive.Open();
        // A receiver closed and opened again receives on a new socket.
        receive.Close();
        receive.Open();
        try
        {
            new UDPSend().Send("GET_SCHEDULE", "127.0.0.1", port);
            Assert.True(done.WaitOne(5000));
            Assert.Equal("GET_SCHEDULE", received);
        }
        finally
        {
            receive.Close();
        }
    }

    [Fact]
    public void ScheduleTimerFiresWithItsDataAtItsTime()
    {
        ScheduleTimer<string> timer = new ScheduleTimer<string>();
        DateTime at = DateTime.Now.AddMilliseconds(300);
        DateTime firedAt = DateTime.MinValue;
        string data = null;
        ManualResetEvent done = new ManualResetEvent(false);
        int fired = 0;
        timer.OnSchedule += (sender, e) => { firedAt = DateTime.Now; data = e.Data; fired++; done.Set(); };
        // A second Start before the first time replaces the first schedule.
        timer.Start(DateTime.Now.AddMilliseconds(200), "program 0");
        timer.Start(at, "program 1");
        Assert.True(done.WaitOne(5000));
        Assert.Equal("program 1", data);
        Assert.True(firedAt >= at);
        // The extra wait shows the replaced schedule never fires.
        Thread.Sleep(300);
        Assert.Equal(1, fired);
    }

    [Fact]
    public void EachDisplayPluginIsFoundByItsName()
    {
        string dir = Path.Combine(RepoRoot(), "bin", "PellaZa", "dll", "plasma");
        foreach (string name in new[] { "MDT402S", "PN465", "TH_42PHD6_LANNENIX", "NONE", "TH_42PHD6" })
        {
            IPlasmaDisplay display = PlasmaDisplay.GetPlasmaDisplay(dir, name);
            Assert.NotNull(display);
            Assert.Equal(name, display.Name);
        }
        Assert.Null(PlasmaDisplay.GetPlasmaDisplay(dir, "UNKNOWN"));
        Assert.Null(PlasmaDisplay.GetPlasmaDisplay(dir, ""));

        IPlasmaDisplay none = PlasmaDisplay.GetPlasmaDisplay(dir, "NONE");
        // NONE reports success without any hardware.
        Assert.True(none.Open(1) && none.Power(true) && none.Input(EnumInput.PC));
        // A display whose port did not open reports each command as failed.
        foreach (string name in new[] { "MDT402S", "PN465", "TH_42PHD6" })
        {
            IPlasmaDisplay display = PlasmaDisplay.GetPlasmaDisplay(dir, name);
            // Port 99 is not expected to open.
            Assert.False(display.Open(99, new ZalraRia.IO.Ports.PortSetting(9600)));
            Assert.False(display.Power(true));
        }
    }

    [Fact]
    public void ActivationRefusesAnEmptyAndAWrongKey()
    {
        Activation activation = new Activation();
        Assert.False(activation.IsActivation("", ""));
        Assert.False(activation.IsActivation("000000000000", "12345678"));
    }

    [Fact]
    public void UtilConversionsDoNotThrowOnEmptyValues()
    {
        Assert.Equal(0, UTIL.ToLong(""));
        Assert.Equal(0, UTIL.ToInt(DBNull.Value));
        Assert.Equal(12, UTIL.ToLong("12"));
        Assert.False(UTIL.ToBoolean(DBNull.Value));
        Assert.True(UTIL.ToBoolean(1));
        Assert.Equal(DateTime.MinValue, UTIL.ToDateTime(""));
        Assert.Equal("", UTIL.ToString(null));
        Assert.Equal("'a''b'", UTIL.DBQT("a'b"));
        // A null becomes an empty field, and every value, the last included, is followed by a
        // comma.
        Assert.Equal("a,1,", UTIL.ToCommaText("a", 1, null));
    }
}
