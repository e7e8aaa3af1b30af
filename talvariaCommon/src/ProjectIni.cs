using System.IO;
using ZalraRia.IO;
using ZalraRia.Utility;

/// <summary>
/// 実行ファイルと同じフォルダの「プロセス名.ini」
/// </summary>
public class ProjectIni : IniAccess
{
    private static ProjectIni _instance = new ProjectIni();

    public static ProjectIni Instance
    {
        get { return ProjectIni._instance; }
    }

    private ProjectIni()
        : base(Path.Combine(UTIL.ExeDirPath(), UTIL.ProcessName() + ".ini"))
    {
    }
}
