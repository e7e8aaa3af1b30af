/*
 * Wraps `Client` for the process lifetime. It starts the client and also stops it when Windows
 * reports a system shutdown. `Dispose` stops it as well, so `Stop` can run twice.
 */
using System;
using System.Runtime;
using Microsoft.Win32;
using ZalraRia.IO;
using ZalraRia.Diagnostics;

public class ClientService : IDisposable
{
    private ProjectIni _ini = ProjectIni.Instance;
    private Client _centerClient = new Client();

    public ClientService()
    {
    }

    public void Dispose()
    {
        OnStop();
    }

    public void OnStart()
    {
        SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);
        _centerClient.Start();
    }

    public void OnStop()
    {
        _centerClient.Stop();
    }

    private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
    {
        // A plain logoff does not stop the client; only a system shutdown does.
        if (e.Reason == SessionEndReasons.SystemShutdown) OnStop();
    }
}
