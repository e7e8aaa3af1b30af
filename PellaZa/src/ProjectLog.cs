/*
 * Provides one shared logger that writes into the configured log directory, in a file named after
 * the date on which the static instance is built, such as 20240105.log.
 */
using System;
using ZalraRia.IO;

/// <summary>
/// ファイルにログを出力するために使用するクラスを提供します。
/// </summary>
public class ProjectLog : Log
{
    /// <summary>
    /// LogのデフォルトFilePathを設定し、新しいインスタンスを初期化します。
    /// </summary>
    private ProjectLog()
    {
        ConfigData config = ConfigData.Instance;
        DirPath = config.LogDirectory.FullName;
        File = DateTime.Now.ToString("yyyyMMdd") + ".log";
    }
    private static ProjectLog _instance = new ProjectLog();
    public static ProjectLog Instance
    {
        get { return _instance; }
    }

}
