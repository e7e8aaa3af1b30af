using System.Threading;

/// <summary>
/// The tests' center server process: connects the center database given and listens on the port
/// given, as ServerService.OnStart does (without its start-up wait).
/// </summary>
public static class ServerHost
{
    public static void Main(string[] args)
    {
        ProjectDatabase.Instance.Connect(args[0]);
        new CenterServer().ListenStart(int.Parse(args[1]));
        Thread.Sleep(Timeout.Infinite);
    }
}
