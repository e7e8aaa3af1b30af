/*
 * Runs one server instance: logs to a file named by start date, starts ServerService, then blocks
 * in a formless message loop until disposal.
 */
using System;
using ZalraRia.IO;
using ZalraRia.Utility;

class Program
{
    static void Main()
    {
        if (UTIL.IsPrevInstance())
            return;

        ProjectLog log = ProjectLog.Instance;
        log.File = "center_server_" + DateTime.Today.ToString("yyyy-MM-dd") + ".log";

        using (ServerService serverService = new ServerService())
        {
            serverService.OnStart();
            System.Windows.Forms.Application.Run();
        }
    }
}
