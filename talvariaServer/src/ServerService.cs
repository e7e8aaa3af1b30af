/*
 * Starts and stops the center server as a service: OnStart connects the database, waits, then
 * listens on the configured port; OnStop, Dispose and a system shutdown each stop listening.
 */
using System;
using ZalraRia.Diagnostics;
using ZalraRia.IO;
using ZalraRia.Utility;
using Microsoft.Win32;

public class ServerService : IDisposable
{
    private ProjectIni _ini = ProjectIni.Instance;
    private CenterServer _centerServer = new CenterServer();

    public void Dispose()
    { 
        this.OnStop();
    }

    /// <summary>
    /// サービスの開始時に呼ばれます。
    /// </summary>
    public void OnStart()
    {
        ProjectLog log = ProjectLog.Instance;

        ProjectDatabase db = ProjectDatabase.Instance;
        string connectionString = this._ini.GetString("DATABASE", "ConnectionString");
        try
        {
            db.Connect(connectionString);
        }
        catch (Exception e)
        {
            log.Error(e.Message);
            // A failed connection is logged and rethrown, so listening never starts.
            throw;
        }

        // Waits 120000 ms, two minutes, before listening.
        System.Threading.Thread.Sleep(120000);
        
        SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);
        // 53010 is passed as the default port.
        int portNo = this._ini.GetInt("CENTER_SERVER", "PortNo", 53010);
        this._centerServer.ListenStart(portNo);
    }

    public void OnStop()
    {
        this._centerServer.ListenStop();
    }

    private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
    {
        if (e.Reason == SessionEndReasons.SystemShutdown)
        {
            this.OnStop();
        }
    }

}
