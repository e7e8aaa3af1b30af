/*
 * Runs the center server and client exchanges end to end. Three databases stand for the center, a
 * client ID the center lacks (999), and client 20. The center gets a viewer, a program with an
 * uploaded picture and a web page, and normal and interrupt schedules, and exports both broadcast
 * sets. The client gets an ini naming the center's port, a play log and an operation log.
 * ServerHost runs in a separate mono process on the center database. Afterwards both sides are
 * checked: the downloaded program, file and schedules, the ini timestamps, the emptied play-log
 * folder and the rows the center received.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class SyncTests
{
    private const long ClientID = 20;

    private static ContentData Content(ContentKind kind, string data0, string data1)
    {
        ContentData content = new ContentData { ContentKindID = kind, Order = 1, PlayTime = 30 };
        content.Data = new[] { data0, data1, "", "", "" };
        return content;
    }

    /// <summary>
    /// Normal schedules run 1:00–2:59 and interrupt ones 23:00–23:59, from today to tomorrow. An
    /// interrupt sets only the third priority flag.
    /// </summary>
    private static ProgramScheduleData Schedule(long programID, ViewerData viewer, bool interrupt)
    {
        ProgramScheduleData schedule = new ProgramScheduleData { ProgramID = programID, StartDate = DateTime.Today, EndDate = DateTime.Today.AddDays(1) };
        schedule.StartTime = DateTime.Today.AddHours(interrupt ? 23 : 1);
        schedule.EndTime = DateTime.Today.AddHours(interrupt ? 23 : 2).AddMinutes(59);
        schedule.Sunday = schedule.Monday = schedule.Tuesday = schedule.Wednesday = schedule.Thursday = schedule.Friday = schedule.Saturday = true;
        schedule.SetPriority(false, false, interrupt, false);
        schedule.ViewerList = new List<ViewerData> { viewer };
        return schedule;
    }

    /// <summary>One exchange of the client with the center, as Client.communication runs it.</summary>
    private static void Exchange(int port)
    {
        // The communication log's folder, which the program's single communication log makes.
        Directory.CreateDirectory(Path.Combine(ProjectDatabase.Instance.RootPath, "log", "communication", "server"));
        using (TcpClient tcpClient = new TcpClient())
        {
            tcpClient.Connect("127.0.0.1", port);
            // Thirty-second timeouts keep a stalled exchange from hanging the test.
            tcpClient.SendTimeout = tcpClient.ReceiveTimeout = 30000;
            using (ClientProcess client = new ClientProcess(tcpClient))
            {
                client.Communication();
            }
        }
    }

    [Fact]
    public void TheClientUploadsLogsAndDownloadsTheCentersBroadcasts()
    {
        // The port is picked at random from 43000–43999.
        int port = 43000 + new Random().Next(1000);
        ProjectDatabase db = ProjectDatabase.Instance;
        // Each constructor connects Instance to its own database, so afterwards it points at the
        // client's until center.Use below.
        using (TestDatabase center = new TestDatabase())
        using (TestDatabase unknown = new TestDatabase(999))
        using (TestDatabase client = new TestDatabase(ClientID))
        {
            // The center: the client site with a viewer, a program with a picture and a web page,
            // its schedule and an interrupt, exported for the client.
            center.Use();
            center.Scalar("INSERT INTO M_CLIENT VALUES (" + ClientID + ", 'CLIENT', 1, 0)");
            GroupData group = new GroupData { Name = "Floor", ClientID = ClientID };
            db.InsertGroupData(group);
            ViewerData viewer = new ViewerData { Name = "Shop", IPAddress = "127.0.0.1", ClientID = ClientID, GroupID = group.ID };
            db.InsertViewerData(viewer);
            string picture = Path.Combine(center.RootPath, "映像 1.png");
            // 300,000 bytes cycling through 0–255, under a name with non-ASCII characters and a
            // space. The final byte-for-byte comparison checks the copy that arrives as
            // contents/up_0001.png, the name given in Data[0].
            File.WriteAllBytes(picture, Enumerable.Range(0, 300000).Select(i => (byte)i).ToArray());
            ProgramData program = new ProgramData { Name = "Morning", ContentList = new List<ContentData> { Content(ContentKind.File, "up_0001.png", picture), Content(ContentKind.Web, "http://127.0.0.1/", "0") } };
            // Only the picture is flagged for upload. Its Data[1] is the source path at the
            // center.
            program.ContentList[0].UploadFlag = true;
            program.ContentList[1].Order = 2;
            Assert.True(db.InsertProgramData(program));
            Assert.True(db.InsertProgramScheduleData(Schedule(program.ID, viewer, false)));
            // The normal set is exported before the interrupt program is added, and
            // ExportInterruptBroadcastFiles writes the interrupt set afterwards.
            db.ExportBroadcastFiles();
            ProgramData interrupt = new ProgramData { Name = "News", InterruptFlag = true, ContentList = new List<ContentData> { Content(ContentKind.Web, "http://127.0.0.1/news", "0") } };
            Assert.True(db.InsertProgramData(interrupt));
            Assert.True(db.InsertProgramScheduleData(Schedule(interrupt.ID, viewer, true)));
            db.ExportInterruptBroadcastFiles();
            // An empty file named after the viewer ID is placed in the client's interrupt folder
            // at the center.
            File.WriteAllText(Path.Combine(db.GetClientConstant(ClientID).InterruptPath, viewer.ID + ".viewer"), "");

            // The client site: its settings, a play log of its viewer and an operation log.
            client.Use();
            string ini = Path.Combine(client.RootPath, "talvariaClient.ini");
            File.WriteAllText(ini, "[CENTER_SERVER]\nAddress=127.0.0.1\nPortNo=" + port + "\n");
            // ProjectIni reads the client's settings from this file. The exchanges later store the
            // last-update keys checked at the end.
            ProjectIni.Instance.File = ini;
            string playLog = Path.Combine(client.RootPath, "viewer", "127.0.0.1", "playlog");
            Directory.CreateDirectory(playLog);
            File.WriteAllLines(Path.Combine(playLog, "2026-12-10.log"), new[] { "2026/12/10 10:00:00,START,Morning,WEB,http://127.0.0.1/", "2026/12/10 10:00:30,END  ,Morning,WEB,http://127.0.0.1/" });
            LoginUserData.Instance.UserID = 1;
            LoginUserData.Instance.UserName = "admin";

            // Runs this test assembly under mono with ServerHost, passing the center's connection
            // string and the port as its two arguments.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(ServerHost).Assembly.Location + "\" \"" + center.ConnectionString + "\" " + port);
            start.UseShellExecute = false;
            using (Process server = Process.Start(start))
            {
                try
                {
                    // Waits up to 100 × 100 ms, about ten seconds, for the server to accept
                    // connections. If it never does, the exchanges below fail.
                    for (int i = 0; i < 100 && !listening(port); i++) Thread.Sleep(100);

                    // A client ID that the center does not know ends its exchange and nothing else.
                    unknown.Use();
                    // unknown.Use points the client at the database configured as client 999,
                    // which has no M_CLIENT row at the center.
                    Assert.ThrowsAny<IOException>(() => Exchange(port));

                    // The first exchange brings the viewers down; the next one uploads their play logs.
                    client.Use();
                    // The operation log is written on the client database before the first
                    // exchange. The center later holds exactly one Login row for client 20.
                    db.InsertOperationLog("Login", true);
                    Exchange(port);
                    // A viewer log whose name holds no date is not sent, and the rest still is.
                    File.WriteAllText(Path.Combine(new ViewerConstant(viewer).CommunicationLogPath, "notes.log"), "");
                    Exchange(port);
                }
                finally
                {
                    // Killing the server in finally keeps a failed assertion from leaving the
                    // process running.
                    server.Kill();
                }
            }

            ProgramData imported = db.GetProgramData(program.ID);
            Assert.Equal("Morning", imported.Name);
            Assert.Equal(File.ReadAllBytes(picture), File.ReadAllBytes(Path.Combine(client.RootPath, "contents", "up_0001.png")));
            Assert.Single(db.GetProgramScheduleList(DateTime.Today, db.GetViewerData(viewer.ID)));
            Assert.Single(db.GetInterruptProgramScheduleList());
            Assert.Contains("Morning", File.ReadAllText(Path.Combine(client.RootPath, "viewer", "127.0.0.1", "schedule", "schedule.list")));
            Assert.NotEqual("", ProjectIni.Instance.GetString("CENTER_SERVER", "NormalLastUpdate"));
            Assert.NotEqual("", ProjectIni.Instance.GetString("CENTER_SERVER", "InterruptLastUpdate"));
            // Sent play logs are removed from the viewer's playlog folder, and the two-line log
            // becomes a single row at the center.
            Assert.Empty(Directory.GetFiles(playLog));

            Assert.Equal(1L, center.Scalar("SELECT COUNT(*) FROM D_PLAYLOG WHERE client_id = " + ClientID + " AND viewer_id = " + viewer.ID));
            Assert.Equal(1L, center.Scalar("SELECT COUNT(*) FROM D_OPERATIONLOG WHERE client_id = " + ClientID + " AND operation = 'Login'"));
        }
    }

    private static bool listening(int port)
    {
        try
        {
            // A refused connection throws SocketException, which means nothing is listening yet.
            using (TcpClient probe = new TcpClient()) { probe.Connect("127.0.0.1", port); }
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }
}
