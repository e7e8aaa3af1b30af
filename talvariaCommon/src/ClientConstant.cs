/*
 * Gives the working folders for one client and one viewer under paths from the database object,
 * creating each folder the first time it is asked for. ClientConstant also keeps an alive file
 * whose write time marks the client's last contact. ViewerConstant follows the player's own folder
 * layout, which is why Broadcast writes schedules through it.
 */
using System;
using System.IO;

/// <summary>
/// クライアントごとのフォルダ（root_path/client/クライアントID 以下）。参照時にフォルダを作成する
/// </summary>
public class ClientConstant
{
    /// <summary>最後の接続からこの時間内ならクライアントは稼働中とみなす</summary>
    private static readonly TimeSpan AliveSpan = TimeSpan.FromMinutes(5);

    /// <summary>
    /// Root folder for this client, from the database object.
    /// </summary>
    private string _root;

    public ClientConstant(long clientID)
    {
        _root = ProjectDatabase.Instance.GetClientRootPath(clientID);
        // Creates the client root when the object is made, so the alive file can be written
        // straight away.
        Directory.CreateDirectory(_root);
    }

    private string folder(string name)
    {
        string path = Path.Combine(_root, name);
        // Does nothing if the folder exists, so every property read is a check that creates the
        // folder if needed.
        Directory.CreateDirectory(path);
        return path;
    }

    public string BroadcastPath { get { return folder("broadcast"); } }
    public string BroadcastTemporaryPath { get { return folder("broadcast_temp"); } }
    public string InterruptPath { get { return folder("interrupt"); } }
    public string InterruptTemporaryPath { get { return folder("interrupt_temp"); } }
    public string OperationLogPath { get { return folder("operationlog"); } }
    public string BroadcastLogPath { get { return folder("broadcastlog"); } }
    public string PlayLogPath { get { return folder("playlog"); } }
    public string CommunicationTemporaryPath { get { return folder("communication_temp"); } }
    public string ClientUpdate { get { return folder("update"); } }

    private string AliveFile { get { return Path.Combine(_root, "alive"); } }

    /// <summary>クライアントの接続を記録する</summary>
    public void SetAliveFlag()
    {
        // The timestamp text is written, but IsAlive only looks at the file's write time.
        File.WriteAllText(AliveFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
    }

    /// <summary>最近接続があったか</summary>
    public bool IsAlive()
    {
        // Example: written 4 minutes ago counts as alive; 5 minutes or more, or no file at all,
        // does not.
        return File.Exists(AliveFile) && DateTime.Now - File.GetLastWriteTime(AliveFile) < AliveSpan;
    }
}

/// <summary>
/// ビューワごとのフォルダ（root_path/viewer/IPアドレス 以下、プレイヤーの ServerDirectory と同じ構成）
/// </summary>
public class ViewerConstant
{
    /// <summary>
    /// Root folder for the viewer's IP address. It isn't created here; creating a subfolder creates
    /// any missing parents.
    /// </summary>
    private string _root;

    public ViewerConstant(ViewerData viewerData)
    {
        // The folder is found by the viewer's IP address, so viewers that share an address share a
        // folder.
        _root = ProjectDatabase.Instance.GetViewerRootPath(viewerData.IPAddress);
    }

    private string folder(string name)
    {
        string path = Path.Combine(_root, name);
        Directory.CreateDirectory(path);
        return path;
    }

    public string SchedulePath { get { return folder("schedule"); } }
    public string PlayLogPath { get { return folder("playlog"); } }
    public string CommunicationLogPath { get { return folder("communicationlog"); } }
    public string TempPath { get { return folder("temp"); } }
}
