/*
 * Reads the program's INI settings through one shared instance whose file sits next to the
 * executable and is named after the process with an .ini extension. Each property calls the base
 * reader again on every get, supplying a default where the key may be absent. Directory properties
 * build paths either under the startup folder or under the configured server folder, and each of
 * them except ServerDirectory creates its folder on every get, so callers can write into the
 * result at once. The file-path properties go through those directory getters, so reading a path
 * also creates its folder.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using ZalraRia.IO;
using ZalraRia.Utility;

public class ConfigData : IniAccess {
    /// <summary>
    /// The constructor is private and only _instance calls it, so every reader shares the INI path
    /// fixed when the type is initialized.
    /// </summary>
    private ConfigData() : base(Path.Combine(UTIL.ExeDirPath(), UTIL.ProcessName() + ".ini")) {
    }
    private static ConfigData _instance = new ConfigData();

    #region セクション名
    /// <summary>
    /// セクション名。
    /// </summary>
    private const string SECTION_DEBUG = "DEBUG";
    private const string SECTION_SYSTEM = "SYSTEM";
    private const string SECTION_CONTENT = "CONTENT";
    private const string SECTION_DISPLAY = "DISPLAY";
    private const string SECTION_TELOP = "TELOP";
    private const string SECTION_SOCKET = "SOCKET";
    #endregion

    #region キー名
    /// <summary>
    /// キー名。
    /// </summary>
    private const string KEY_DEBUG_MODE = "DebugMode";

    private const string KEY_DATA_DIRECTORY = "DataDirectory";
    private const string KEY_SERVER_DIRECTORY = "ServerDirectory";
    private const string KEY_SYSTEM_ONLINE = "Online";
    private const string KEY_SYSTEM_UPDATE_CHECK_INTERVAL = "UpdateCheckInterval";

    private const string KEY_CONTENT_COUNT = "ContentCount";
    private const string KEY_CONTENT_KEY = "ContentKey{0}";

    /// <summary>
    /// Both port keys are named PortNo; they are kept apart only by their sections, DISPLAY and
    /// SOCKET.
    /// </summary>
    private const string KEY_DISPLAY_PORT = "PortNo";
    private const string KEY_DISPLAY_MODEL = "ModelName";

    private const string KEY_TELOP_HEIGHT = "Height";
    private const string KEY_SOCKET_PORT = "PortNo";
    #endregion

    #region プロパティ
    public static ConfigData Instance {
        get { return _instance; }
    }

    public bool DebugMode
    {
        get
        {
            return GetBoolean(SECTION_DEBUG, KEY_DEBUG_MODE, false);
        }
    }
    public bool Online
    {
        get
        {
            return base.GetBoolean(SECTION_SYSTEM, KEY_SYSTEM_ONLINE, true);
        }
    }
    public int UpdateCheckInterval
    {
        get
        {
            return base.GetInt(SECTION_SYSTEM, KEY_SYSTEM_UPDATE_CHECK_INTERVAL, 60000);
        }
    }

    /// <summary>
    /// 配信サーバの出力先ディレクトリ
    /// </summary>
    public DirectoryInfo ServerDirectory
    {
        get
        {
            // Unlike the other directory getters, this one neither supplies a default nor creates
            // the folder; every Server* path below is built on the value read here.
            string path = GetString(SECTION_SYSTEM, KEY_SERVER_DIRECTORY);
            DirectoryInfo dir = new DirectoryInfo(path);
            return dir;
        }
    }
    /// <summary>
    /// 配信サーバの出力先ディレクトリ(コンテンツ)
    /// </summary>
    public DirectoryInfo ServerContentsDataDirectory
    {
        get
        {
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(ServerDirectory.FullName, "contents"));
            dir.Create();
            return dir;
        }
    }
    /// <summary>
    /// 配信サーバの出力先ディレクトリ(スケジュールリスト)
    /// </summary>
    public DirectoryInfo ServerSchedulesListDirectory
    {
        get
        {
            // An empty or missing IPAddress in the System section falls back to the text of
            // UTIL.LocalIPAddress, and that text names the per-machine subfolder, so a server
            // folder D:\srv yields D:\srv\viewer\<ip>\schedule.
            string ipaddr = GetString("System", "IPAddress", "");
            if (ipaddr == "")
            {
                ipaddr = UTIL.LocalIPAddress().ToString();
            }
            // The trailing separator on viewer\ does not change the result, since Path.Combine
            // joins the next part onto it without adding another.
            String tmpDir = Path.Combine(ServerDirectory.FullName, "viewer\\");
            tmpDir = Path.Combine(tmpDir, ipaddr);

            DirectoryInfo dir = new DirectoryInfo(Path.Combine(tmpDir, "schedule"));
            dir.Create();
            return dir;
        }
    }
    /// <summary>
    /// 配信サーバの出力先ディレクトリ(動作ログ)
    /// </summary>
    public DirectoryInfo ServerPlayListDirectory
    {
        get
        {
            // Same per-machine resolution as the schedule folder, ending in playlog instead.
            string ipaddr = GetString("System", "IPAddress", "");
            if (ipaddr == "")
            {
                ipaddr = UTIL.LocalIPAddress().ToString();
            }
            String tmpDir = Path.Combine(ServerDirectory.FullName, "viewer\\");
            tmpDir = Path.Combine(tmpDir, ipaddr);

            DirectoryInfo dir = new DirectoryInfo(Path.Combine(tmpDir, "playlog"));
            dir.Create();
            return dir;
        }
    }
    /// <summary>
    /// 配信サーバの出力先ディレクトリ(通信ログ)
    /// </summary>
    public DirectoryInfo ServerCommunicationLogDirectory
    {
        get
        {
            // Same per-machine layout; CommunicationLog writes here, so its constructor touches the
            // server share.
            string ipaddr = GetString("System", "IPAddress", "");
            if (ipaddr == "")
            {
                ipaddr = UTIL.LocalIPAddress().ToString();
            }
            String tmpDir = Path.Combine(ServerDirectory.FullName, "viewer\\");
            tmpDir = Path.Combine(tmpDir, ipaddr);

            DirectoryInfo dir = new DirectoryInfo(Path.Combine(tmpDir, "communicationlog"));
            dir.Create();
            return dir;
        }
    }
    /// <summary>
    /// 配信サーバの出力先ファイル(スケジュールリスト)
    /// </summary>
    public string ServerScheduleListPath
    {
        get
        {
            // Reading this path creates ServerDirectory\viewer\<ip>\schedule as a side effect of
            // the directory getter; telop.list lives in the same folder.
            return Path.Combine(ServerSchedulesListDirectory.FullName, "schedule.list");
        }
    }
    /// <summary>
    /// 配信サーバの出力先ファイル(テロップリスト)
    /// </summary>
    public string ServerTelopListPath
    {
        get
        {
            return Path.Combine(ServerSchedulesListDirectory.FullName, "telop.list");
        }
    }
    /// <summary>
    /// データディレクトリ
    /// </summary>
    public DirectoryInfo DataDirectory {
        get {
            // The value defaults to data and is taken relative to the startup folder; an absolute
            // value replaces the startup folder, because Path.Combine returns the second argument
            // when it is rooted.
            string path = GetString(SECTION_SYSTEM, KEY_DATA_DIRECTORY, "data");
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(System.Windows.Forms.Application.StartupPath, path));
            dir.Create();
            return dir;
        }
    }

    /// <summary>
    /// ログディレクトリ(再生コンテンツ)
    /// </summary>
    public DirectoryInfo PlayContentLogDirectory {
        get {
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(System.Windows.Forms.Application.StartupPath, @"log\playlog\content"));
            dir.Create();
            return dir;
        }
    }
    /// <summary>
    /// ログディレクトリ(再生テロップ)
    /// </summary>
    public DirectoryInfo PlayTelopLogDirectory {
        get {
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(System.Windows.Forms.Application.StartupPath, @"log\playlog\telop"));
            dir.Create();
            return dir;
        }
    }
    /// <summary>
    /// ログディレクトリ
    /// </summary>
    public DirectoryInfo LogDirectory {
        get {
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(System.Windows.Forms.Application.StartupPath, @"log"));
            dir.Create();
            return dir;
        }
    }

    /// <summary>
    /// コンテンツの数
    /// </summary>
    public int ContentCount {
        get {
            return base.GetNumber(SECTION_CONTENT, KEY_CONTENT_COUNT, 0);
        }
    }

    /// <summary>
    /// コンテンツのキーリスト
    /// </summary>
    public string[] ContentKeys {
        get {
            // ContentCount is read once so the array size and loop bound agree; for a count of 3
            // the keys ContentKey1, ContentKey2 and ContentKey3 fill slots 0 to 2, and a missing
            // key yields an empty string. A count of 0 gives an empty array, and a negative count
            // makes the array allocation throw OverflowException.
            int count = ContentCount;
            string[] ret = new string[count];
            for (int i = 0 ; i < count ; i++) {
                string key = string.Format(KEY_CONTENT_KEY, i + 1);
                ret[i] = base.GetString(SECTION_CONTENT,key,"");
            }
            return ret;
        }
    }
    /// <summary>
    /// テロップの高さ
    /// </summary>
    public int TelopHeight {
        get {
            return base.GetNumber(SECTION_TELOP, KEY_TELOP_HEIGHT, 100);
        }
    }

    /// <summary>
    /// ディスプレイのポート番号。
    /// UARTのポート番号。
    /// </summary>
    public int DisplayPort {
        get {
            return base.GetNumber(SECTION_DISPLAY, KEY_DISPLAY_PORT, 1);
        }
    }
    /// <summary>
    /// ディスプレイのモデル名
    /// RS232にて処理される信号が切り替わる
    /// </summary>
    public string ModelName {
        get {
            // An empty string is returned when no model is configured; DisplayModel below returns
            // this same value.
            return base.GetString(SECTION_DISPLAY, KEY_DISPLAY_MODEL, "");
        }
    }
    /// <summary>
    /// ソケット通信に使用するポート番号
    /// </summary>
    public int SocketPort {
        get {
            return base.GetNumber(SECTION_SOCKET, KEY_SOCKET_PORT, 10000);
        }
    }
    public string DisplayModel
    {
        get
        {
            return ModelName;
        }
    }

    public DirectoryInfo ContentsDataDirectory {
        get {
            // Local counterparts of the server folders: contents and schedules are created under
            // DataDirectory, which its own getter creates first.
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(DataDirectory.FullName, "contents"));
            dir.Create();
            return dir;
        }
    }
    public DirectoryInfo SchedulesListDirectory {
        get {
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(DataDirectory.FullName, "schedules"));
            dir.Create();
            return dir;
        }
    }
    public string ScheduleListPath {
        get {
            return Path.Combine(SchedulesListDirectory.FullName, "schedule.list");
        }
    }

    public string TelopListPath
    {
        get {
            return Path.Combine(SchedulesListDirectory.FullName, "telop.list");
        }
    }
    #endregion
}
