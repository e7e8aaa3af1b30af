/*
 * Accepts TCP connections on a port and gives each one its own thread, which runs a
 * CenterServerProcess session until it ends. A once-a-minute timer, started with the listener,
 * starts a worker that imports viewers' play logs into the database and copies recent
 * communication and broadcast logs under the database root path. ListenStart must come before
 * ListenStop. ListenStart creates the listener and starts the timer and the accept thread.
 * ListenStop stops them and aborts and joins each client thread still held in the list.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using ZalraRia.Diagnostics;
using ZalraRia.Utility;
using System.IO;
using ZalraRia.IO;

public class CenterServer
{
    private TcpListener _server;
    private Thread _threadAcceptClient;
    /// <summary>
    /// Session threads started by the accept loop; finished ones are pruned whenever a new
    /// connection is accepted.
    /// </summary>
    private List<Thread> _threadClients = new List<Thread>();
    /// <summary>
    /// The interval is 1000 * 60 ms, so the copy worker starts once a minute.
    /// </summary>
    private System.Timers.Timer _timer = new System.Timers.Timer(1000 * 60);

    public CenterServer()
    {
        // Created here but started only by ListenStart; a thread can be started just once, so
        // ListenStart can run only once per instance.
        this._threadAcceptClient = new Thread(new ThreadStart(this.acceptClient));
        this._threadAcceptClient.Name = "AcceptClientThread";
    }

    public void ListenStart(int portNum)
    {
        this._server = new TcpListener(IPAddress.Any, portNum);
        this._server.Start();

        this._timer.Elapsed += new System.Timers.ElapsedEventHandler(this._timer_tick);
        this._timer.Start();

        this._threadAcceptClient.Start();
    }

    public void ListenStop()
    {
        // A server that never started listening (its database did not connect) has nothing to stop.
        if (this._server == null)
            return;

        this._timer.Stop();

        this._threadAcceptClient.Abort();
        // Join waits until the accept thread has ended, so no new client thread is added to the
        // list while the loop below walks it.
        this._threadAcceptClient.Join();
        
        foreach (Thread thread in this._threadClients)
        {
            // Each thread is aborted and joined on its own; any exception is swallowed so the
            // remaining threads still get stopped.
            try
            {
                thread.Abort();
                thread.Join();
            }
            catch
            {
            }
        }

        this._server.Stop();
    }

    private void acceptClient()
    {
        ProjectCommunicationLog log = ProjectCommunicationLog.Instance;
        log.Info("Listen Start");

        try
        {
            while (true)
            {
                // Polling Pending with a 1 ms sleep means AcceptTcpClient is called only when a
                // connection is already waiting, so it returns at once instead of blocking.
                Thread.Sleep(1);

                if (!this._server.Pending())
                    continue;

                TcpClient tcp_client = this._server.AcceptTcpClient();
                Thread thread_client = new Thread(new ParameterizedThreadStart(this.communication_client));
                thread_client.Start(tcp_client);
                // Threads that have ended are dropped before the new one is added, so the list
                // doesn't keep every connection ever accepted.
                this._threadClients.RemoveAll(thread => !thread.IsAlive);
                this._threadClients.Add(thread_client);
            }
        }
        catch (ThreadAbortException e)
        {
            Console.WriteLine(e.Message);
        }

        log.Info("Listen End");
    }

    private void communication_client(object client)
    {
        TcpClient tcpClient = (TcpClient) client;
        Debug.WriteLine("[サーバ] 通信開始");

        try
        {
            // The using block disposes the session, closing its TcpClient, whether Communication
            // returns or throws; an exception ends only this connection and its message goes to
            // the console.
            using (CenterServerProcess process = new CenterServerProcess(tcpClient))
                process.Communication();
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }

        Debug.WriteLine("[サーバ] 通信終了");
    }

    private void _timer_tick(object sender, System.Timers.ElapsedEventArgs e)
    {
        // Each tick starts a new thread, so a slow pass can overlap the next one, which then waits
        // on the database lock below.
        Thread thread = new Thread(new ThreadStart(this.copyLocalFile));
        thread.Start();
    }

    private void copyLocalFile()
    {
        try
        {
            ProjectDatabase db = ProjectDatabase.Instance;
            // The connections' threads share this one database connection, and lock it too.
            lock (db)
            {
            List<ViewerData> viewer_list = db.GetViewerList(db.ClientID);

            foreach (ViewerData viewer in viewer_list)
            {
                ViewerConstant viewer_constant = new ViewerConstant(viewer);

                string[] playLogFiles = Directory.GetFiles(viewer_constant.PlayLogPath);
                foreach (string file in playLogFiles)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    // A file is deleted only after its import succeeds; if ImportPlayLog throws,
                    // the catch at the bottom ends the whole pass and the file is left for a later
                    // tick.
                    db.ImportPlayLog(fileInfo.FullName, db.ClientID, viewer.ID);
                    fileInfo.Delete();
                }

                string[] communicationLogFiles = Directory.GetFiles(viewer_constant.CommunicationLogPath);
                string localDir = Path.Combine(db.RootPath, "log/communication/viewer/" + db.GetClientData(db.ClientID).Name + "/" + viewer.Name);
                Directory.CreateDirectory(localDir);

                foreach (string file in communicationLogFiles)
                {
                    // The first ten characters of the name, space-padded when shorter, must parse
                    // as a date no older than one day before now. A name holding a date alone
                    // parses to that day's midnight, which is earlier than the same time
                    // yesterday, so in practice only files dated today or later are copied;
                    // unparseable names are skipped.
                    DateTime lastDate = DateTime.Now.AddDays(-1);
                    DateTime logDate;
                    if (!DateTime.TryParse(Path.GetFileName(file).PadRight(10).Substring(0, 10), out logDate) || logDate < lastDate)
                        continue;

                    string local_file = Path.Combine(localDir, Path.GetFileName(file));
                    // Overwriting lets a file copied on an earlier tick be replaced by its current
                    // content.
                    File.Copy(file, local_file, overwrite: true);
                }
            }

            ClientConstant clientConstant = new ClientConstant(db.ClientID);
            string[] broadcastLogFiles = Directory.GetFiles(clientConstant.BroadcastLogPath);

            // The client's broadcast logs go one level above its viewer folders, into the client's
            // own folder.
            string clientLocalDir = Path.Combine(db.RootPath, "log/communication/viewer/" + db.GetClientData(db.ClientID).Name);
            Directory.CreateDirectory(clientLocalDir);

            foreach (string file in broadcastLogFiles)
            {
                DateTime lastDate = DateTime.Now.AddDays(-1);
                DateTime logDate;
                if (!DateTime.TryParse(Path.GetFileName(file).PadRight(10).Substring(0, 10), out logDate) || logDate < lastDate)
                    continue;

                string local_file = Path.Combine(clientLocalDir, Path.GetFileName(file));
                File.Copy(file, local_file, overwrite: true);
            }
            }
        }
        catch (Exception e)
        {
            // Any failure, such as a missing log directory, ends this pass and is logged; the
            // timer starts the next pass a minute later.
            ProjectLog.Instance.Error(e.ToString());
        }
    }
}
