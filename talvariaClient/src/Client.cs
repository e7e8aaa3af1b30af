/*
 * Runs the link to the center server on a single-shot timer. Each tick, under `lock(this)`, it
 * checks the stop flag, makes sure the shared database is connected, and starts a worker thread
 * that runs one `ClientProcess` session over TCP. The tick then waits for that thread and re-arms
 * the timer. `Stop` takes the same lock to set `_stopped`, then aborts and joins any running
 * session. Only after that does it close the timer and drop the database connection.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Data;
using Npgsql;
using ZalraRia.Utility;
using ZalraRia.IO;
using ZalraRia.Database;

public class Client
{
    private Thread _threadNormal;
    private System.Timers.Timer _timerNormal = new System.Timers.Timer();
    private ProjectDatabase _db = ProjectDatabase.Instance;
    private ProjectIni _ini = ProjectIni.Instance;
    private ProjectLog _log = ProjectLog.Instance;
    // Set by Stop, under the lock that a tick holds while it connects and starts its session.
    private bool _stopped;

    public Client()
    {
        _timerNormal.Elapsed += new ElapsedEventHandler(_timerNormal_Elapsed);
    }

    public void Start()
    {
        // The interval is in milliseconds and defaults to 60000. The timer is re-armed only after
        // a session ends, so this is the gap between sessions rather than a fixed period.
        _timerNormal.Interval = _ini.GetInt("CENTER_SERVER", "Interval", 60000);
        // With auto-reset off, a tick can never overlap a session that is still running.
        _timerNormal.AutoReset = false;
        _timerNormal.Start();
    }

    public void Stop()
    {
        lock (this)
        {
            _stopped = true;
            _timerNormal.Stop();
        }
        // `_threadNormal` is read after the lock is released so that a tick waiting in `Join` can
        // still finish. A running session is aborted and joined before the timer and database are
        // released.
        Thread thread = _threadNormal;
        if (thread != null)
        {
            thread.Abort();
            thread.Join();
        }
        _timerNormal.Close();
        _db.DisConnect();
    }

    ///////////////////////////////////////////////////////////////////

    private void _timerNormal_Elapsed(object sender, ElapsedEventArgs e)
    {
        Thread thread;
        lock (this)
        {
            // After Stop, a tick that was already due starts nothing.
            if (_stopped) return;

            // If the connect fails, the timer is restarted, so the next attempt comes one interval
            // later.
            bool result = db_connection();
            if (!result)
            {
                _timerNormal.Start();
                return;
            }

            thread = new Thread(new ThreadStart(communication));
            thread.Name = "server normal communication [" + DateTime.Now.ToLongTimeString() + "]";
            _threadNormal = thread;
            thread.Start();
        }
        // The join happens outside the lock so that `Stop` can take the lock, set `_stopped` and
        // abort this thread while the session runs.
        thread.Join();
        lock (this)
        {
            _threadNormal = null;
            // Once `Stop` has run, the timer is not re-armed.
            if (!_stopped) _timerNormal.Start();
        }
    }

    private void communication()
    {
        ProjectCommunicationLog comm = ProjectCommunicationLog.Instance;

        try
        {
            using (TcpClient tcpClient = new TcpClient())
            {
                string serverAddress = _ini.GetString("CENTER_SERVER", "Address", "");
                int serverPortNo = _ini.GetInt("CENTER_SERVER", "PortNo", 53010);
                try
                {
                    tcpClient.Connect(serverAddress, serverPortNo);
                    // The timeouts are set after `Connect`, so they limit each read and write of
                    // the session to 30 seconds.
                    tcpClient.SendTimeout = 30000;
                    tcpClient.ReceiveTimeout = 30000;
                }
                catch (Exception e)
                {
                    throw e;
                }
                comm.Info("Connect " + serverAddress + ":" + serverPortNo.ToString());

                using (ClientProcess client = new ClientProcess(tcpClient))
                {
                    client.Communication();
                }
                tcpClient.Close();
            }
        }
        catch (ThreadAbortException e)
        {
            // An abort from `Stop` is logged in both logs just like any other session failure.
            _log.Error(e.Message);
            comm.Error("Communication Failure " + e.Message);
        }
        catch (Exception e)
        {
            _log.Error(e.Message);
            comm.Error("Communication Failure " + e.Message);
        }
    }

    private bool db_connection()
    {
        // An existing connection is reused, so only the first tick, or one after a failed connect,
        // opens a new connection.
        if (_db.IsConnect) return true;

        ProjectIni ini = ProjectIni.Instance;
        string connectionString = ini.GetString("DATABASE", "ConnectionString");

        try
        {
            _db.Connect(connectionString);
        }
        catch (Exception e)
        {
            _log.Error(e.Message);
            return false;
        }
        return true;
    }
}
