/*
 * Exits at once if another instance is running. Otherwise it logs to a file named for today's date
 * and starts the service. It then keeps the thread in a formless message loop, and it logs any
 * exception that escapes.
 */
using System;
using ZalraRia.IO;
using ZalraRia.Utility;

namespace talvariaClient
{
    static class Program
    {
        static void Main()
        {
            if (UTIL.IsPrevInstance()) return;

            ProjectLog log = ProjectLog.Instance;
            log.File = "center_client_" + DateTime.Today.ToString("yyyy-MM-dd") + ".log";

            try
            {
                using (ClientService client = new ClientService())
                {
                    client.OnStart();
                    System.Windows.Forms.Application.Run();
                }
            }
            catch (Exception e)
            {
                log.Error(e.ToString());
            }
        }
    }
}
