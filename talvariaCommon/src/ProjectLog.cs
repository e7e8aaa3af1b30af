using ZalraRia.IO;

/// <summary>
/// アプリケーションログ（実行ファイルのフォルダの log）
/// </summary>
public class ProjectLog : Log
{
    private static ProjectLog _instance = new ProjectLog();

    public static ProjectLog Instance
    {
        get { return ProjectLog._instance; }
    }

    private ProjectLog()
    {
    }
}

/// <summary>
/// センターサーバとの通信ログ（root_path/log/communication/server の日付ファイル）
/// </summary>
public class ProjectCommunicationLog : Log
{
    private static ProjectCommunicationLog _instance;

    public static ProjectCommunicationLog Instance
    {
        get
        {
            if (_instance == null) _instance = new ProjectCommunicationLog();
            return _instance;
        }
    }

    private ProjectCommunicationLog()
    {
        DirPath = System.IO.Path.Combine(ProjectDatabase.Instance.RootPath, "log", "communication", "server");
        System.IO.Directory.CreateDirectory(DirPath);
    }
}
