/*
 * Runs one client's session over a TCP connection: a loop reads commands and answers each, sending
 * directory listings and files to the client or storing files it uploads. "connection" must come
 * first, since it looks up the client by ID and builds the ClientConstant whose paths later
 * commands use; before it, those commands fail on a null field and the exception ends the session.
 * Received log files are copied under the database root path and deleted, imported as play logs,
 * or replayed as parameterised operation-log inserts. Database queries and writes lock the shared
 * ProjectDatabase instance.
 */
using ZalraRia.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Net.Sockets;
using System.Text.RegularExpressions;

public class CenterServerProcess : TcpCommunication, IDisposable
{
    /// <summary>
    /// Set by the "connection" command; null until then.
    /// </summary>
    private ClientData _clientData;
    private ClientConstant _clientConstant;
    private ProjectDatabase _db = ProjectDatabase.Instance;

    public CenterServerProcess(TcpClient client) : base(client)
    {
        // A blocked send or receive on this client fails after 30000 ms, 30 seconds, which ends
        // the session instead of holding its thread.
        client.SendTimeout = 30000;
        client.ReceiveTimeout = 30000;
    }

    public void Dispose()
    {
        // CenterServer's using block calls this when the session ends by any path, closing the
        // connection.
        base.TcpClient.Close();
    }

    

    public void Communication()
    {
        var log = ProjectCommunicationLog.Instance;
        log.Info("Communication Start " + base._toName);
        string contentsFile;
        // The loop also ends on "disconnect", on any unrecognised command and on any uncaught
        // exception.
        while (base.connected)
        {
            CommandArg commandArg = base.receive_command();

            switch (commandArg.Command)
            {
                case "connection":
                    // An unknown client ID gives a null ClientData, which is turned into an
                    // exception that ends the session without a reply.
                    long clientId = UTIL.ToLong(commandArg.Param[0]);
                    lock (this._db)
                        this._clientData = this._db.GetClientData(clientId);

                    if (this._clientData == null)
                        throw new NullReferenceException();

                    this._clientConstant = new ClientConstant(clientId);
                    this._clientConstant.SetAliveFlag();

                    base.send_command(new CommandArg("CONNECTION", new string[1] { "OK" }));
                    break;
                case "disconnect":
                    log.Info("Communication Success " + base._toName);
                    return;
                case "get_normal_last_update":
                    this.send_last_update(this._clientConstant.BroadcastPath, "normal_last_update");
                    break;
                case "get_interrupt_last_update":
                    this.send_last_update(this._clientConstant.InterruptPath, "interrupt_last_update");
                    break;
                case "get_contents_file_list":
                    this.send_contents_file_list(this._clientConstant.BroadcastPath, "send_contents_file_list");
                    break;
                case "get_contents_file":
                    // Contents files come from the database's shared contents folder, not the
                    // client's own folders, and the requested name must resolve inside it.
                    contentsFile = combine_path(this._db.ContentsPath, commandArg.Param[0]);

                    try
                    {
                        base.send_file(new FileInfo(contentsFile), "send_contents_file");
                    }
                    catch (Exception ex)
                    {
                        log.Error("Send Failure " + this._fromName + " >>> " + this._toName + " " + UTIL.QT(Path.GetFileName(contentsFile)) + " " + ex.Message);
                        // The failure is logged with both endpoint names and rethrown, so the
                        // session ends.
                        throw ex;
                    }

                    log.Info("Send Success " + this._fromName + " >>> " + this._toName + " " + UTIL.QT(Path.GetFileName(contentsFile)));
                    break;
                case "get_broadcast_file_list":
                    this.send_broadcast_file_list(this._clientConstant.BroadcastPath, "send_broadcast_file_list");
                    break;
                case "get_broadcast_file":
                    base.send_file(new FileInfo(combine_path(this._clientConstant.BroadcastPath, commandArg.Param[0])), "send_broadcast_file");
                    break;
                case "get_interrupt_contents_file_list":
                    this.send_contents_file_list(this._clientConstant.InterruptPath, "send_interrupt_contents_file_list");
                    break;
                case "get_interrupt_broadcast_file_list":
                    this.send_broadcast_file_list(this._clientConstant.InterruptPath, "send_broadcast_file_list");
                    break;
                case "get_interrupt_broadcast_file":
                    base.send_file(new FileInfo(combine_path(this._clientConstant.InterruptPath, commandArg.Param[0])), "send_interrupt_broadcast_file");
                    break;
                case "send_playlog_file":
                    string playLogFile = combine_path(this._clientConstant.PlayLogPath, commandArg.Param[0]);
                    // Param[1] is the byte count passed to receive_file. The viewer ID is the file
                    // name with its last two extensions removed: "15.play.log" becomes "15.play"
                    // and then "15". A remainder that isn't a number makes Convert throw after the
                    // file is already stored.
                    base.receive_file(playLogFile, Convert.ToInt64(commandArg.Param[1]));
                    long viewerId = Convert.ToInt64(Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(playLogFile)));
                    lock (this._db)
                        this._db.ImportPlayLog(playLogFile, this._clientData.ID, viewerId);

                    break;
                case "send_server_communicationlog_file":
                    // Each log upload is first written to the client's temporary communication
                    // folder, then copied to its place and deleted by its handler.
                    string serverCommunicationLogFile = combine_path(this._clientConstant.CommunicationTemporaryPath, commandArg.Param[0]);
                    base.receive_file(serverCommunicationLogFile, Convert.ToInt64(commandArg.Param[1]));
                    this.recv_server_communicationlog_file(serverCommunicationLogFile);
                    break;
                case "send_viewer_communicationlog_file":
                    string viewerCommunicationLogFile = combine_path(this._clientConstant.CommunicationTemporaryPath, commandArg.Param[0]);
                    base.receive_file(viewerCommunicationLogFile, Convert.ToInt64(commandArg.Param[1]));
                    this.recv_viewer_communicationlog_file(viewerCommunicationLogFile);
                    break;
                case "send_broadcastlog_file":
                    string broadcastLogFile = combine_path(this._clientConstant.CommunicationTemporaryPath, commandArg.Param[0]);
                    base.receive_file(broadcastLogFile, Convert.ToInt64(commandArg.Param[1]));
                    this.recv_broadcastlog_file(broadcastLogFile);
                    break;
                case "send_operationlog_file":
                    string operationLogFile = combine_path(this._clientConstant.CommunicationTemporaryPath, commandArg.Param[0]);
                    base.receive_file(operationLogFile, Convert.ToInt64(commandArg.Param[1]));
                    this.recv_operationlog_file(operationLogFile);
                    break;
                case "send_sql_file":
                    string sqlFile = combine_path(this._clientConstant.ClientUpdate, commandArg.Param[0]);
                    // SQL files are only stored in the client's update folder; nothing here runs
                    // them.
                    base.receive_file(sqlFile, Convert.ToInt64(commandArg.Param[1]));
                    break;
                case "get_viewer_state_list":
                    // The viewer state list is read from the interrupt folder: the names of its
                    // *.viewer files without the extension.
                    this.send_viewer_state_list(this._clientConstant.InterruptPath, "send_viewer_state_list");
                    break;
                default:
                    return;
            }
            
        }
    }

    /// <summary>
    /// Resolves name against baseDir and refuses any result outside it, comparing
    /// case-insensitively with the full base path plus a trailing separator. For a base of C:\data,
    /// "a\b.txt" gives C:\data\a\b.txt, while "..\x" gives C:\x and throws; the trailing separator
    /// also keeps a sibling such as C:\data2 from passing. A rooted name replaces the base in
    /// Path.Combine, so it passes only if it lies inside. An empty or null base means the current
    /// directory.
    /// </summary>
    private static string combine_path(string baseDir, string name)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        string full = Path.GetFullPath(Path.Combine(root, name));
        string prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
        if (!full.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            throw new UnauthorizedAccessException("Invalid file name: " + name);
        return full;
    }

    private void send_last_update(string directoryPath, string command)
    {
        DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
        // The stamp sent is a file's name without its extension; with several *.lastupdate files,
        // whichever the file system lists first is used, and with none a fixed fallback stamp is
        // sent.
        FileInfo[] files = directoryInfo.GetFiles("*.lastupdate");
        string last_update;
        if (files.Length != 0)
            last_update = Path.GetFileNameWithoutExtension(files[0].Name);
        else
            last_update = "20000101000000";
        
        base.send_command(new CommandArg(command, new string[1] { last_update }));
    }

    private void send_contents_file_list(string directoryPath, string command)
    {
        DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
        // The list is the lines of file.list in the folder, sent unchanged; a missing file makes
        // OpenText throw, which ends the session.
        FileInfo fileListInfo = new FileInfo(Path.Combine(directoryInfo.FullName, "file.list"));
        var stringList = new List<string>();
        using (StreamReader streamReader = fileListInfo.OpenText())
        {
            while (!streamReader.EndOfStream)
                stringList.Add(streamReader.ReadLine());
        }

        base.send_command(new CommandArg(command, stringList.ToArray()));
    }

    private void send_broadcast_file_list(string directoryPath, string command)
    {
        DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
        // The names, with extensions, of the *.sql files in the folder.
        FileInfo[] files = directoryInfo.GetFiles("*.sql");
        string[] strArray = new string[files.Length];

        for (int index = 0; index < files.Length; ++index)
            strArray[index] = files[index].Name;
        
        base.send_command(new CommandArg(command, strArray));
    }

    private void send_viewer_state_list(string directoryPath, string command)
    {
        DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
        FileInfo[] files = directoryInfo.GetFiles("*.viewer");
        string[] strArray = new string[files.Length];

        for (int index = 0; index < files.Length; ++index)
            strArray[index] = Path.GetFileNameWithoutExtension(files[index].Name);
        
        base.send_command(new CommandArg(command, strArray));
    }

    private void recv_server_communicationlog_file(string receiveFile)
    {
        // Server communication logs land in log/communication/server/<client name> under the root
        // path, overwriting a file of the same name, and the uploaded copy is then deleted.
        string path = Path.Combine(this._db.RootPath, "log/communication/server");
        string dir = Path.Combine(path, this._clientData.Name);
        Directory.CreateDirectory(dir);
        File.Copy(receiveFile, Path.Combine(dir, Path.GetFileName(receiveFile)), true);
        UTIL.FileDelete(receiveFile);
    }

    private void recv_viewer_communicationlog_file(string receiveFile)
    {
        // The viewer ID is taken as for play logs, and the viewer's name from the database names
        // its folder under the client's folder.
        long viewerId = Convert.ToInt64(Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(receiveFile)));
        ViewerData data = null;
        lock (this._db)
            data = this._db.GetViewerData(viewerId);

        string path = Path.Combine(this._db.RootPath, "log/communication/viewer");
        string dir = Path.Combine(path, this._clientData.Name);
        string viewerDir = Path.Combine(dir, data.Name);
        Directory.CreateDirectory(viewerDir);

        string fileName = Path.GetFileName(receiveFile);
        // The stored name drops everything up to the first dot, the viewer ID: "15.comm.log" is
        // stored as "comm.log". A name without a dot gives IndexOf -1, so the whole name is kept.
        int index = fileName.IndexOf(".") + 1;
        string logName = fileName.Substring(index);

        File.Copy(receiveFile, Path.Combine(viewerDir, logName), true);
        
        UTIL.FileDelete(receiveFile);
    }

    private void recv_broadcastlog_file(string receiveFile)
    {
        // Broadcast logs go into the client's folder under log/communication/viewer, beside its
        // viewer folders.
        string path = Path.Combine(this._db.RootPath, "log/communication/viewer");
        string dir = Path.Combine(path, this._clientData.Name);
        Directory.CreateDirectory(dir);
        File.Copy(receiveFile, Path.Combine(dir, Path.GetFileName(receiveFile)), true);
        UTIL.FileDelete(receiveFile);
    }

    private void recv_operationlog_file(string receiveFile)
    {
        // The lock is held for the whole file, so its lines are inserted with no other thread's
        // database work in between.
        lock (this._db)
        {
            using (StreamReader streamReader = new StreamReader(receiveFile))
            {
                string sql;
                while ((sql = streamReader.ReadLine()) != null)
                {
                    if (!(sql.Trim() == ""))
                    {
                        object[] values;
                        string insert = operation_log_insert(sql, out values);
                        // Each line is its own transaction: a failure rolls back only that line
                        // and rethrows, so earlier lines stay committed, the rest aren't read and
                        // the file isn't deleted.
                        this._db.Transaction();
                        try
                        {
                            this._db.ExecuteSql(insert, values);
                            this._db.Commit();
                        }
                        catch
                        {
                            this._db.Rollback();
                            throw;
                        }
                    }
                }
            }
        }
        UTIL.FileDelete(receiveFile);
    }

    /// <summary>
    /// The only column names accepted in an operation-log insert, compared after trimming and
    /// lowercasing.
    /// </summary>
    private static readonly string[] operation_log_columns = { "client_id", "client_name", "user_id", "user_name", "operation", "operation_detail", "operation_datetime", "operation_result" };

    /// <summary>
    /// Reads one line of an operation log, the INSERT INTO D_OPERATIONLOG that
    /// ProjectDatabase.InsertOperationLog writes (its strings hold no commas), and returns the same
    /// insert with its values as parameters. Any other statement is refused.
    /// </summary>
    private static string operation_log_insert(string line, out object[] values)
    {
        // On a line that doesn't match, both groups are empty and split to one element each, so
        // the lengths agree and the Success test is what rejects it.
        Match match = Regex.Match(line, @"^\s*INSERT INTO D_OPERATIONLOG\s*\(([^)]*)\)\s*VALUES\s*\((.*)\)\s*$", RegexOptions.IgnoreCase);
        string[] columns = match.Groups[1].Value.Split(',');
        string[] texts = match.Groups[2].Value.Split(',');
        if (!match.Success || columns.Length != texts.Length)
            throw new FormatException("Invalid operation log: " + line);

        values = new object[texts.Length];
        string[] names = new string[texts.Length];
        for (int i = 0; i < texts.Length; i++)
        {
            columns[i] = columns[i].Trim().ToLower();
            string text = texts[i].Trim();
            if (Array.IndexOf(operation_log_columns, columns[i]) < 0)
                throw new FormatException("Invalid operation log: " + line);

            // A value in single quotes becomes a string with doubled quotes undone, NULL in any
            // case becomes null, and anything else must parse as a long, otherwise Parse throws.
            if (text.Length >= 2 && text.StartsWith("'") && text.EndsWith("'"))
                values[i] = text.Substring(1, text.Length - 2).Replace("''", "'");
            else if (text.ToLower() == "null")
                values[i] = null;
            else
                values[i] = long.Parse(text, CultureInfo.InvariantCulture);

            // operation_datetime must be quoted text in the form yyyy/MM/dd HH:mm:ss and becomes a
            // DateTime; an unquoted number there fails the string cast.
            if (columns[i] == "operation_datetime" && values[i] != null)
                values[i] = DateTime.ParseExact((string)values[i], "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            names[i] = "@p" + i;
        }
        // Example: "INSERT INTO D_OPERATIONLOG (client_id, user_name) VALUES (3, 'a''b')" returns
        // "INSERT INTO D_OPERATIONLOG (client_id, user_name) VALUES (@p0, @p1)" with values 3L and
        // "a'b", parameters numbered in column order.
        return "INSERT INTO D_OPERATIONLOG (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", names) + ")";
    }
}
