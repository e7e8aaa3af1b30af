/*
 * Carries out one session with the center server over an already connected socket, using the
 * request helpers of `TcpCommunication`. `Communication` first identifies this client by ID. It
 * then uploads communication, broadcast, viewer, play and operation logs. After that it downloads
 * normal and then interrupt broadcasts, and it ends with a disconnect command. Each broadcast step
 * compares the server's last-update value with the one kept in the ini file. The ini value is
 * written only after the import and the push to viewers succeed, so a failed step is retried next
 * session. Downloaded names pass through `combine_inside`, which keeps them inside the target
 * directory.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Timers;
using System.Net.Sockets;
using System.Data;
using Npgsql;
using ZalraRia.IO;
using ZalraRia.Utility;
using ZalraRia.Database;
using ZalraRia.Diagnostics;

public class ClientProcess : TcpCommunication, IDisposable
{
    private ProjectIni _ini = ProjectIni.Instance;
    private ProjectLog _log = ProjectLog.Instance;
    private ProjectDatabase _db = ProjectDatabase.Instance;

    public ClientProcess(TcpClient tcpClient)
        : base(tcpClient)
    {
    }

    public void Dispose()
    {
    }

    public void Communication()
    {
        get_data("connection", _db.ClientID.ToString());

        // No step catches its own errors here. An exception skips the remaining steps and the
        // disconnect, and it reaches `Client.communication`.
        process_communicationlog();
        process_playlog();
        process_operationlog();

        normal_communication();
        interrupt_communication();

        send_command(new CommandArg("disconnect"));
    }

    ////////////////////////////////////////////////////////////////////////////

    private void normal_communication()
    {
        string tableLastUpdate = get_data("get_normal_last_update");
        string iniLastUpdate = _ini.GetString("CENTER_SERVER", "NormalLastUpdate");

        // The values are compared as strings, and only a difference triggers the download.
        if (iniLastUpdate == tableLastUpdate) return;

        ProjectCommunicationLog comm = ProjectCommunicationLog.Instance;
        comm.Info("Normal broadcast");

        // Each download uses a fresh, randomly named directory under the exe's `temp` folder. The
        // `finally` block deletes it whatever happens.
        DirectoryInfo tempDir = new DirectoryInfo(Path.Combine(Path.Combine(UTIL.ExeDirPath(), "temp"), Path.GetRandomFileName()));
        try
        {
            tempDir.Create();

            string[] contentsFileList = get_file_list("get_contents_file_list");
            foreach (string file in contentsFileList)
            {
                FileInfo localFile = new FileInfo(combine_inside(_db.ContentsPath, file));
                // A contents file that already exists is not downloaded again, and it is not
                // compared with the server's copy.
                if (localFile.Exists) continue;

                try
                {
                    get_file(localFile, "get_contents_file");
                }
                catch (Exception e)
                {
                    comm.Error("Recv Failure " + _fromName + " <<< " + _toName + " " + UTIL.QT(localFile.Name) + " " + e.Message);
                    // The file name is logged before the rethrow. The rethrow abandons the whole
                    // broadcast and leaves `NormalLastUpdate` unchanged.
                    throw e;
                }
                comm.Info("Recv Success " + _fromName + " <<< " + _toName + " " + UTIL.QT(localFile.Name));
            }

            string[] broadcastFileList = get_file_list("get_broadcast_file_list");
            foreach (string file in broadcastFileList)
            {
                FileInfo localFile = new FileInfo(combine_inside(tempDir.FullName, file));
                // The directory starts empty, so a file exists here only if an earlier name in the
                // same list resolved to the same path.
                if (localFile.Exists) continue;

                get_file(localFile, "get_broadcast_file");
            }

            _db.ImportNormalBroadcastFiles(tempDir.FullName);
            Broadcast broadcast = new Broadcast();
            broadcast.BroadcastAllViewer();

            // This is reached only after import and push have succeeded, and the token is stored
            // exactly as the server sent it.
            _ini.SetString("CENTER_SERVER", "NormalLastUpdate", tableLastUpdate);
            comm.Info("Normal broadcast success");
        }
        catch (Exception e)
        {
            Debug.WriteLine(e.Message);
            throw e;
        }
        finally
        {
            tempDir.Delete(true);
        }
    }

    private void interrupt_communication()
    {
        string tableLastUpdate = get_data("get_interrupt_last_update");
        string iniLastUpdate = _ini.GetString("CENTER_SERVER", "InterruptLastUpdate");

        if (iniLastUpdate == tableLastUpdate) return;

        ProjectCommunicationLog comm = ProjectCommunicationLog.Instance;
        comm.Info("Interrupt broadcast");

        DirectoryInfo tempDir = new DirectoryInfo(Path.Combine(Path.Combine(UTIL.ExeDirPath(), "temp"), Path.GetRandomFileName()));
        try
        {
            tempDir.Create();

            string[] viewerStateList = get_file_list("get_viewer_state_list");
            // If the server lists no viewers, the method returns without updating
            // `InterruptLastUpdate`, so the next session checks again. The temp directory is still
            // deleted.
            if (viewerStateList.Length <= 0) return;

            string[] contentsFileList = get_file_list("get_interrupt_contents_file_list");
            foreach (string file in contentsFileList)
            {
                FileInfo localFile = new FileInfo(combine_inside(_db.ContentsPath, file));
                if (localFile.Exists) continue;

                try
                {
                    get_file(localFile, "get_contents_file");
                }
                catch (Exception e)
                {
                    comm.Error("Recv Failure " + _fromName + " <<< " + _toName + " " + UTIL.QT(localFile.Name) + " " + e.Message);
                    throw e;
                }
                comm.Info("Recv Success " + _fromName + " <<< " + _toName + " " + UTIL.QT(localFile.Name));
            }
            string[] broadcastFileList = get_file_list("get_interrupt_broadcast_file_list");
            foreach (string file in broadcastFileList)
            {
                FileInfo localFile = new FileInfo(combine_inside(tempDir.FullName, file));
                // Unlike the normal broadcast, an existing file is deleted and downloaded again.
                if (localFile.Exists) UTIL.FileDelete(localFile.FullName);
                get_file(localFile, "get_interrupt_broadcast_file");
            }
            _db.ImportInterruptBroadcastFiles(tempDir.FullName);
            foreach (string id in viewerStateList)
            {
                Broadcast broadcast = new Broadcast();
                // Each id must parse as a `long`; otherwise the exception aborts the step before
                // the ini value is saved. Only the listed viewers are pushed.
                broadcast.BroadcastViewer(_db.GetViewerData(long.Parse(id)));
            }

            _ini.SetString("CENTER_SERVER", "InterruptLastUpdate", tableLastUpdate);
            comm.Info("Interrupt broadcast success");
        }
        catch (Exception e)
        {
            Debug.WriteLine(e.Message);
            throw e;
        }
        finally
        {
            tempDir.Delete(true);
        }
    }

    private void process_communicationlog()
    {
        string lastSentFile = Path.Combine(_db.RootPath, @"log/communication/server/.lastSent");
        DateTime lastSentDate = DateTime.MinValue;
        // The last write time of the `.lastSent` marker records the previous upload. With no
        // marker, `DateTime.MinValue` lets every dated log through.
        if (File.Exists(lastSentFile)) lastSentDate = File.GetLastWriteTime(lastSentFile);

        string[] dir = Directory.GetFiles(Path.Combine(_db.RootPath, @"log/communication/server/"), "*.log");
        foreach (string file in dir)
        {
            FileInfo fsrc = new FileInfo(file);
            // Log names must start with a date of 10 characters, such as 2024-03-05_x.log; a log
            // with any other name is not sent.
            DateTime writeDate;
            if (!DateTime.TryParse(Path.GetFileNameWithoutExtension(file).PadRight(10).Substring(0, 10), out writeDate)) continue;
            // Both sides are cut to the date, so a log dated the day of the last upload is sent
            // again.
            if (writeDate.Date < lastSentDate.Date) continue;

            base.send_file(fsrc, "send_server_communicationlog_file");
        }
        // The marker is reached only once the loop has finished. It is recreated empty so that its
        // write time marks this upload.
        UTIL.FileDelete(lastSentFile);

        using (FileStream fs = File.Create(lastSentFile)) { }

        ClientConstant clientConst = new ClientConstant(_db.ClientID);

        string[] broadcastLogFile = Directory.GetFiles(clientConst.BroadcastLogPath);
        DirectoryInfo dirCommunicationViewer = new DirectoryInfo(Path.Combine(_db.RootPath, @"log/communication/viewer/"));
        dirCommunicationViewer.Create();
        foreach (string file in broadcastLogFile)
        {
            FileInfo fsrc = new FileInfo(file);
            DateTime writeDate = DateTime.Today.AddDays(-1);
            DateTime logDate;
            if (!DateTime.TryParse(Path.GetFileNameWithoutExtension(file).PadRight(10).Substring(0, 10), out logDate)) continue;

            // A copy under `log/communication/viewer` marks a log as sent. It is skipped only when
            // that copy exists and the log is dated before yesterday. For example, if today is day
            // D, a log from D-1 is resent every session, and a log from D-2 that has a copy is
            // not. A log with no copy is sent whatever its age.
            if (File.Exists(Path.Combine(dirCommunicationViewer.FullName, fsrc.Name)) && logDate < writeDate) continue;

            base.send_file(fsrc, "send_broadcastlog_file");
            fsrc.CopyTo(Path.Combine(dirCommunicationViewer.FullName, fsrc.Name), true);
        }

        List<ViewerData> viewerList = _db.GetViewerList(_db.ClientID);
        foreach (ViewerData data in viewerList)
        {
            ViewerConstant viewerConst = new ViewerConstant(data);

            string[] viewerLogFiles = Directory.GetFiles(viewerConst.CommunicationLogPath);
            DirectoryInfo dirViewerLog = new DirectoryInfo(Path.Combine(_db.RootPath, @"log/communication/viewer/" + data.Name));
            dirViewerLog.Create();
            foreach (string file in viewerLogFiles)
            {
                FileInfo fsrc = new FileInfo(file);
                // The viewer ID is prefixed to the uploaded copy, so same-named logs of different
                // viewers get different names.
                FileInfo fdst = new FileInfo(Path.Combine(viewerConst.TempPath, data.ID.ToString() + "." + fsrc.Name));

                DateTime writeDate = DateTime.Today.AddDays(-1);
                DateTime logDate;
                if (!DateTime.TryParse(Path.GetFileNameWithoutExtension(file).PadRight(10).Substring(0, 10), out logDate)) continue;

                // The same rule as for broadcast logs applies: logs from yesterday and today are
                // sent again, older ones only until they have a copy.
                if (File.Exists(Path.Combine(dirViewerLog.FullName, fsrc.Name)) && logDate < writeDate) continue;

                fsrc.CopyTo(fdst.FullName, true);
                base.send_file(fdst, "send_viewer_communicationlog_file");

                fdst.Delete();
                // The temp copy is removed, and the archived copy is refreshed so that later
                // sessions see the log as sent.
                fsrc.CopyTo(Path.Combine(dirViewerLog.FullName, fsrc.Name), true);
            }
        }
    }

    private void process_playlog()
    {
        List<ViewerData> viewerList = _db.GetViewerList(_db.ClientID);
        foreach (ViewerData data in viewerList)
        {
            ViewerConstant viewerConst = new ViewerConstant(data);

            string[] dir = Directory.GetFiles(viewerConst.PlayLogPath);
            foreach (string file in dir)
            {
                FileInfo fsrc = new FileInfo(file);
                FileInfo fdst = new FileInfo(Path.Combine(viewerConst.TempPath, data.ID.ToString() + "." + fsrc.Name));

                // Play logs have no date filter. Each one is uploaded, imported into the database,
                // then deleted along with its temp copy, so a log is sent once unless a step fails
                // first.
                fsrc.CopyTo(fdst.FullName, true);
                base.send_file(fdst, "send_playlog_file");
                _db.ImportPlayLog(fsrc.FullName, _db.ClientID, data.ID);
                fsrc.Delete();
                fdst.Delete();
            }
        }
    }

    private void process_operationlog()
    {
        ClientConstant cConst = new ClientConstant(_db.ClientID);
        string[] dir = Directory.GetFiles(cConst.OperationLogPath);
        foreach (string file in dir)
        {
            FileInfo fsrc = new FileInfo(file);
            base.send_file(fsrc, "send_operationlog_file");
            // An operation log is deleted right after its upload, so it is sent only once.
            fsrc.Delete();
        }
    }

    /// <summary>
    /// Resolves `name` under `baseDir` and throws `IOException` if the result falls outside it; an
    /// empty `baseDir` means the current directory. The check is a case-insensitive prefix match
    /// against the base path plus a separator. For example, with base `C:\app\contents`, the name
    /// `..\x` resolves to `C:\app\x` and is rejected. The name `.` resolves to `C:\app\contents`
    /// itself, which lacks the trailing separator and is also rejected.
    /// </summary>
    private static string combine_inside(string baseDir, string name)
    {
        string basePath = string.IsNullOrEmpty(baseDir) ? Directory.GetCurrentDirectory() : Path.GetFullPath(baseDir);
        string fullPath = Path.GetFullPath(Path.Combine(basePath, name));
        string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
        if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            throw new IOException("Invalid file name " + name);
        return fullPath;
    }
}
