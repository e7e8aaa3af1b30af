/*
 * Gives play logs a daily file name and exposes two shared instances rooted in log\playlog\content
 * and log\playlog\telop under the startup folder, each folder created through ConfigData.
 */
using System;
using ZalraRia.IO;
using System.IO;

public class PlayLog : Log{
    public new void WriteLine(string text)
    {
        // Set on each call, so writes after midnight go to the new day's yyyy-MM-dd.log.
        File = DateTime.Now.ToString("yyyy-MM-dd") + ".log";
        base.WriteLine(text);
    }
}

public class PlayContentLog : PlayLog
{
    public static PlayContentLog Instance
    {
        get { return _instance; }
    }

    private PlayContentLog()
    {
        ConfigData conf = ConfigData.Instance;
        DirPath = conf.PlayContentLogDirectory.FullName;
    }
    private static PlayContentLog _instance = new PlayContentLog();
}

public class PlayTelopLog : PlayLog
{
    public static PlayTelopLog Instance
    {
        get { return _instance; }
    }

    private PlayTelopLog()
    {
        ConfigData conf = ConfigData.Instance;
        DirPath = conf.PlayTelopLogDirectory.FullName;
    }
   private static PlayTelopLog _instance = new PlayTelopLog();
}
