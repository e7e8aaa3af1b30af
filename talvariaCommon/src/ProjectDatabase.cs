/*
 * Serves as the single data access object for the application, built on the DatabaseUtil helpers
 * for Npgsql; it reads this site's client id and storage root from M_SYSTEM_CONFIG in Connect.
 * Public methods that change data call private SQL builders between Transaction and Commit. On an
 * exception they call Rollback, log the message and return false, so the private helpers can be
 * chained inside one caller's transaction. Broadcast data moves between sites as per-table
 * PostgreSQL COPY files: the export methods write one set per client into a temporary folder that
 * then replaces the output folder. The import methods load those files into TEMP_ tables and merge
 * them into the live tables in dependency order. Schedules are expanded into one day row per
 * matching weekday, and the IsUpdate checks use those rows to reject conflicting start times and
 * overlapping intervals.
 */
using System;
using System.Collections.Generic;
using ZalraRia.Database;
using Npgsql;
using System.IO;
using System.Data;
using ZalraRia.Utility;
using System.Drawing;

/// <summary>
/// Only one instance exists, because the constructor is private and the static field creates it
/// once. Every caller therefore shares whatever state Connect set up on it.
/// </summary>
public class ProjectDatabase : DatabaseUtil<NpgsqlConnection, NpgsqlCommand, IDataReader, NpgsqlTransaction>
{
    /// <summary>
    /// Created when the type is first used, but unusable for data access until Connect has run on
    /// it.
    /// </summary>
    private static ProjectDatabase _instance = new ProjectDatabase();
    /// <summary>
    /// Shared log written by the catch blocks; only the exception message is recorded, not the
    /// stack trace.
    /// </summary>
    private ProjectLog _log = ProjectLog.Instance;

    /// <summary>
    /// Id of the site this process runs as, read from config key client_id. The value 1 makes
    /// IsCenterServer true and changes the last digit GetSequence appends. It is also stamped onto
    /// new programs, telops and schedules by the Insert methods.
    /// </summary>
    private long _client_id;
    /// <summary>
    /// Storage root from config key root_path; the three folder fields below are derived from it in
    /// Connect and stay null until then.
    /// </summary>
    private string _root_path;
    private string _contents_path;
    private string _client_root;
    private string _viewer_broadcasts_path;

    /// <summary>
    /// Private so the static _instance is the only object; all fields keep their defaults (client
    /// id 0, null paths) until Connect runs.
    /// </summary>
    private ProjectDatabase()
    {
    }

    public static ProjectDatabase Instance { get { return _instance; } }

    /// <summary>
    /// Order matters here. base.Connect must open the connection before GetSystemConfig can query
    /// M_SYSTEM_CONFIG, and the derived folders can only be combined once root_path is known.
    /// </summary>
    public override void Connect(string sConnection)
    {
        base.Connect(sConnection);

        // GetSystemConfig returns an empty string when the key has no row; UTIL.ToLong and
        // UTIL.ToString then convert the config text.
        _client_id = UTIL.ToLong(GetSystemConfig("client_id"));
        _root_path = UTIL.ToString(GetSystemConfig("root_path"));

        // Example: a root_path R gives R/contents, R/client and R/viewer, joined with the platform
        // separator by Path.Combine.
        _contents_path = Path.Combine(_root_path, "contents");
        _client_root = Path.Combine(_root_path, "client");
        _viewer_broadcasts_path = Path.Combine(_root_path, "viewer");

        // Directory.CreateDirectory does nothing for a folder that already exists, so calling
        // Connect again on a prepared root leaves existing files untouched.
        Directory.CreateDirectory(_root_path);
        Directory.CreateDirectory(_contents_path);
        Directory.CreateDirectory(_client_root);
        Directory.CreateDirectory(_viewer_broadcasts_path);
    }

    // プログラム削除
    public bool DeleteProgramData(long programID)
    {
        // Becomes true only after every delete ran and Commit returned; any exception rolls back
        // all of them, logs the message and leaves false.
        bool result = false;

        try
        {
            // One transaction covers schedules, contents and the program row, so a failure
            // part-way is rolled back as a whole instead of leaving a partly removed program.
            Transaction();

            // スケジュールのデータを削除する

            List<ProgramScheduleData> list = GetProgramScheduleListByProgramID(programID);
            // Children go first: each schedule loses its day rows and viewer links before its
            // D_PROGRAM_SCHEDULE row. The program's contents follow, then the program itself.
            foreach (ProgramScheduleData data in list)
            {
                delete_program_schedule_data(data);
            }

            // コンテンツのデータを削除する
            delete_content_list(programID);

            // プログラムのデータを削除する
            {
                // The program row is removed outright, unlike clients, groups and viewers, which
                // are only flagged through delete_flag.
                SqlDelete sql = new SqlDelete("D_PROGRAM");
                sql.WhereSql = "program_id = " + UTIL.ToString(programID);
                ExecuteSql(sql.Sql);

                // Commit sits inside the block, so result turns true only when Commit returned
                // without throwing.
                Commit();
                result = true;
            }
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // コンテンツ一覧を削除する
    private void delete_content_list(long programID)
    {
        // コンテンツのデータを削除する
        SqlDelete sql = new SqlDelete("D_CONTENT");
        // Removes every content row of the program and opens no transaction of its own. It serves
        // deletion, the delete-then-reinsert in UpdateProgramData and the clearing step in
        // import_program_data.
        sql.WhereSql = "program_id = " + UTIL.ToString(programID);
        ExecuteSql(sql.Sql);

    }


    // テロップ削除
    public bool DeleteTelopData(long telopID)
    {
        bool result = false;

        try
        {
            // Same shape as DeleteProgramData, but telops have no content rows, so only the
            // schedules and the telop row are removed.
            Transaction();

            // スケジュールのデータを削除する

            List<TelopScheduleData> list = GetTelopScheduleListByTelopID(telopID);
            // Each telop schedule is removed with its day rows and viewer links before the D_TELOP
            // row that it references.
            foreach (TelopScheduleData data in list)
            {
                delete_telop_schedule_data(data);
            }

            // テロップのデータを削除する
            {
                SqlDelete sql = new SqlDelete("D_TELOP");
                sql.WhereSql = "telop_id = " + UTIL.ToString(telopID);
                ExecuteSql(sql.Sql);

                // As in the program case, success is reported only after Commit returned.
                Commit();
                result = true;
            }
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // プログラムスケジュール削除
    public bool DeleteProgramScheduleData(ProgramScheduleData scheduleData)
    {
        // Wraps delete_program_schedule_data in a transaction of its own; code that already runs
        // inside a transaction calls the private helper directly instead.
        bool result = false;

        try
        {
            Transaction();
            delete_program_schedule_data(scheduleData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    /// <summary>
    /// Deletes one schedule child-first: its D_PROGRAM_SCHEDULE_DAY rows, its viewer links, then
    /// the schedule row. Only scheduleData.ID is read from the object.
    /// </summary>
    private void delete_program_schedule_data(ProgramScheduleData scheduleData)
    {
        delete_program_schedule_day(scheduleData);
        delete_program_schedule_viewer(scheduleData);

        SqlDelete sql = new SqlDelete("D_PROGRAM_SCHEDULE");
        sql.WhereSql = "program_schedule_id = " + UTIL.ToString(scheduleData.ID);
        ExecuteSql(sql.Sql);
    }

    private void delete_program_schedule_day(ProgramScheduleData scheduleData)
    {
        SqlDelete sql = new SqlDelete("D_PROGRAM_SCHEDULE_DAY");
        sql.WhereSql = "program_schedule_id = " + UTIL.ToString(scheduleData.ID);
        ExecuteSql(sql.Sql);
    }

    private void delete_program_schedule_viewer(ProgramScheduleData scheduleData)
    {
        // Drops every viewer link of the schedule, whichever viewer it points to.
        SqlDelete sql = new SqlDelete("L_PROGRAM_SCHEDULE_VIEWER");
        sql.WhereSql = "program_schedule_id = " + UTIL.ToString(scheduleData.ID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// Removes the link rows matching both the schedule id and the viewer id; the CRLF only splits
    /// the WHERE text across two lines.
    /// </summary>
    private void delete_program_schedule_viewer(long programScheduleID, long viewerID)
    {
        SqlDelete sql = new SqlDelete("L_PROGRAM_SCHEDULE_VIEWER");
        sql.WhereSql = "program_schedule_id = " + UTIL.ToString(programScheduleID) + UTIL.CRLF +
                       "  AND  viewer_id = " + UTIL.ToString(viewerID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// Removes the viewer from every program schedule, normal or interrupt, matching on viewer_id
    /// alone.
    /// </summary>
    private void delete_program_schedule_viewer(ViewerData viewerData)
    {
        SqlDelete sql = new SqlDelete("L_PROGRAM_SCHEDULE_VIEWER");
        sql.WhereSql = " viewer_id = " + UTIL.ToString(viewerData.ID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// Detaches the listed viewers from this site's current interrupt program schedules in one
    /// transaction; false means the whole detach was rolled back.
    /// </summary>
    public bool DeleteInterruptProgramScheduleViewer_FromViewer(List<ViewerData> viewerList)
    {
        bool result = false;

        try
        {
            Transaction();
            delete_interrupt_program_schedule_viewer_from_viewer(viewerList);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    /// <summary>
    /// Single-viewer adapter so delete_viewer_data can reuse the list version inside the caller's
    /// transaction.
    /// </summary>
    private void delete_interrupt_program_schedule_viewer_from_viewer(ViewerData viewerData)
    {
        List<ViewerData> list = new List<ViewerData>();
        list.Add(viewerData);

        delete_interrupt_program_schedule_viewer_from_viewer(list);
    }

    /// <summary>
    /// Only schedules whose ClientID equals this site's id are touched. For each listed viewer, the
    /// inner loop looks for it in the schedule's ViewerList and deletes the matching link.
    /// </summary>
    private void delete_interrupt_program_schedule_viewer_from_viewer(List<ViewerData> viewerList)
    {
        // GetInterruptProgramScheduleList keeps only schedules whose end time of day is still
        // later than the current time, so interrupts that already ended today are not visited.
        List<ProgramScheduleData> filterList = GetInterruptProgramScheduleList();

        foreach (ScheduleData scheduleData in filterList)
        {
            // クライアントIDで絞り込む
            if (scheduleData.ClientID == this.ClientID)
            {
                foreach (ViewerData data in viewerList)
                {
                    foreach (ViewerData viewerData in scheduleData.ViewerList)
                    {
                        if (data.ID == viewerData.ID)
                        {
                            // break stops scanning the schedule's viewer list after the first
                            // match. The delete matches on both ids, so it removes every link row
                            // with that pair, even when the viewer appears twice in the list.
                            delete_program_schedule_viewer(scheduleData.ID, data.ID);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same client filter and matching as the interrupt variant, written inline inside the
    /// transaction. It works over GetStopProgramScheduleList, which applies no end-time filter.
    /// </summary>
    public bool DeleteStopProgramScheduleViewer_FromViewer(List<ViewerData> viewerList)
    {
        bool result = false;

        try
        {
            Transaction();

            List<ProgramScheduleData> filterList = GetStopProgramScheduleList();

            foreach (ScheduleData scheduleData in filterList)
            {
                // クライアントIDで絞り込む
                if (scheduleData.ClientID == this.ClientID)
                {
                    foreach (ViewerData data in viewerList)
                    {
                        foreach (ViewerData viewerData in scheduleData.ViewerList)
                        {
                            if (data.ID == viewerData.ID)
                            {
                                // Links are removed per schedule and viewer pair, so other viewers
                                // of the same stop schedule keep their links.
                                delete_program_schedule_viewer(scheduleData.ID, data.ID);
                                break;
                            }
                        }
                    }
                }
            }

            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    /// <summary>
    /// Telop counterpart of DeleteInterruptProgramScheduleViewer_FromViewer, removing rows from
    /// L_TELOP_SCHEDULE_VIEWER in one transaction.
    /// </summary>
    public bool DeleteInterruptTelopScheduleViewer_FromViewer(List<ViewerData> viewerList)
    {
        bool result = false;

        try
        {
            Transaction();
            delete_interrupt_telop_schedule_viewer_from_viewer(viewerList);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    private void delete_interrupt_telop_schedule_viewer_from_viewer(ViewerData viewerData)
    {
        List<ViewerData> list = new List<ViewerData>();
        list.Add(viewerData);

        delete_interrupt_telop_schedule_viewer_from_viewer(list);
    }

    private void delete_interrupt_telop_schedule_viewer_from_viewer(List<ViewerData> viewerList)
    {
        // Uses the same end-time filter as the program variant through
        // GetInterruptTelopScheduleList, then the same client check and viewer matching.
        List<TelopScheduleData> filterList = GetInterruptTelopScheduleList();

        foreach (ScheduleData scheduleData in filterList)
        {
            // クライアントIDで絞り込む
            if (scheduleData.ClientID == this.ClientID)
            {
                foreach (ViewerData data in viewerList)
                {
                    foreach (ViewerData viewerData in scheduleData.ViewerList)
                    {
                        if (data.ID == viewerData.ID)
                        {
                            // Deletes only the link for this telop schedule and viewer pair.
                            delete_telop_schedule_viewer(scheduleData.ID, data.ID);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes interrupt program schedules whose end moment has passed, together with their
    /// programs. Each delete runs in its own transaction, so one failure does not stop the
    /// remaining schedules.
    /// </summary>
    public void DeletePastInterruptProgramSchedule()
    {
        // The list already excludes schedules whose end time of day is not later than now. A
        // schedule therefore reaches the test below only when its end time is still ahead today,
        // and it counts as past only when its end date lies before today.
        List<ProgramScheduleData> list = GetInterruptProgramScheduleList();

        foreach (ProgramScheduleData data in list)
        {
            DateTime date;
            date = data.EndDate;
            // The end moment is the date part of EndDate plus the time of day of EndTime. Example:
            // an EndDate carrying any time part with EndTime 18:30 gives that date at 18:30; the
            // schedule is past only if this is earlier than DateTime.Now.
            date = new DateTime(date.Date.Ticks + data.EndTime.TimeOfDay.Ticks);

            if (date < DateTime.Now)
            {
                // The program id is saved before the schedule is deleted; the program is removed
                // only when the schedule delete committed.
                long programID = data.ProgramID;
                bool result = DeleteProgramScheduleData(data);

                if (result == true)
                {
                    // DeleteProgramData also removes any other schedules of the same program, and
                    // its result is not checked here.
                    DeleteProgramData(programID);
                }
            }
        }
    }

    /// <summary>
    /// Telop counterpart of DeletePastInterruptProgramSchedule, with the same end-moment rule and
    /// the same two-transaction sequence.
    /// </summary>
    public void DeletePastInterruptTelopSchedule()
    {
        List<TelopScheduleData> list = GetInterruptTelopScheduleList();

        foreach (TelopScheduleData data in list)
        {
            DateTime date;
            date = data.EndDate;
            date = new DateTime(date.Date.Ticks + data.EndTime.TimeOfDay.Ticks);

            if (date < DateTime.Now)
            {
                long telopID = data.TelopID;
                bool result = DeleteTelopScheduleData(data);

                if (result == true)
                {
                    DeleteTelopData(telopID);
                }
            }
        }
    }

    // テロップスケジュール削除
    public bool DeleteTelopScheduleData(TelopScheduleData scheduleData)
    {
        bool result = false;

        try
        {
            // Wraps delete_telop_schedule_data in a transaction of its own and returns false after
            // a rollback on any exception.
            Transaction();
            delete_telop_schedule_data(scheduleData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }
        return result;
    }

    /// <summary>
    /// Child-first delete of one telop schedule: day rows, then viewer links, then the
    /// D_TELOP_SCHEDULE row, all keyed by scheduleData.ID.
    /// </summary>
    private void delete_telop_schedule_data(TelopScheduleData scheduleData)
    {
        delete_telop_schedule_day(scheduleData);
        delete_telop_schedule_viewer(scheduleData);

        SqlDelete sql = new SqlDelete("D_TELOP_SCHEDULE");
        sql.WhereSql = "telop_schedule_id = " + UTIL.ToString(scheduleData.ID);
        ExecuteSql(sql.Sql);
    }

    private void delete_telop_schedule_day(TelopScheduleData scheduleData)
    {
        SqlDelete sql = new SqlDelete("D_TELOP_SCHEDULE_DAY");
        sql.WhereSql = "telop_schedule_id = " + UTIL.ToString(scheduleData.ID);
        ExecuteSql(sql.Sql);
    }

    private void delete_telop_schedule_viewer(TelopScheduleData scheduleData)
    {
        // Drops every viewer link of the telop schedule, whichever viewer it points to.
        SqlDelete sql = new SqlDelete("L_TELOP_SCHEDULE_VIEWER");
        sql.WhereSql = "telop_schedule_id = " + UTIL.ToString(scheduleData.ID);
        ExecuteSql(sql.Sql);
    }

    private void delete_telop_schedule_viewer(long telopScheduleID, long viewerID)
    {
        SqlDelete sql = new SqlDelete("L_TELOP_SCHEDULE_VIEWER");
        sql.WhereSql = "telop_schedule_id = " + UTIL.ToString(telopScheduleID) + UTIL.CRLF +
                       "  AND  viewer_id = " + UTIL.ToString(viewerID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// Removes the viewer from every telop schedule, matching on viewer_id only.
    /// </summary>
    private void delete_telop_schedule_viewer(ViewerData viewerData)
    {
        SqlDelete sql = new SqlDelete("L_TELOP_SCHEDULE_VIEWER");
        sql.WhereSql = " viewer_id = " + UTIL.ToString(viewerData.ID);
        ExecuteSql(sql.Sql);
    }

    // ユーザ情報削除
    public bool DeleteUserData(UserData userData)
    {
        bool result = false;

        try
        {
            Transaction();

            // ユーザ情報を削除する
            {
                // User rows are removed outright by user_id; no other rows are touched by this
                // method.
                SqlDelete sql = new SqlDelete("M_USER");
                sql.WhereSql = "user_id = " + UTIL.ToString(userData.ID);
                ExecuteSql(sql.Sql);

                Commit();
                result = true;
            }
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // クライアントグループ情報削除
    public bool DeleteClientGroupData(ClientGroupData clientGroupData)
    {
        // Flags as deleted, in one transaction, the client group, its clients, their groups and
        // those groups' viewers. Only entries present in the passed ClientList, GroupList and
        // ViewerList are handled; nothing is looked up from the database.
        bool result = false;

        try
        {
            Transaction();

            // クライアント情報を削除する
            foreach (ClientData clientData in clientGroupData.ClientList)
            {
                // Each group is handled before its client, so the group's viewers are detached
                // from schedules and flagged first.
                foreach (GroupData groupData in clientData.GroupList)
                {
                    delete_group_data(groupData);
                }
                delete_client_data(clientData);
            }

            // クライアントグループ情報を削除する
            {
                // Soft delete: setting delete_flag to 1 keeps the row, and GetClientGroupList
                // hides it because it filters on delete_flag = 0.
                SqlUpdate sql = new SqlUpdate("M_CLIENT_GROUP");
                sql.SetValue("delete_flag", 1);
                sql.WhereSql = "client_group_id = " + UTIL.ToString(clientGroupData.ID);
                ExecuteSql(sql.Sql);

                Commit();
                result = true;
            }
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // クライアント情報削除
    public bool DeleteClientData(ClientData clientData)
    {
        bool result = false;

        try
        {
            // Same cascade as one iteration of DeleteClientGroupData: each listed group with its
            // viewers, then the client row. All of them are flagged rather than removed.
            Transaction();

            // グループ情報を削除する
            foreach (GroupData groupData in clientData.GroupList)
            {
                delete_group_data(groupData);
            }

            // クライアント情報を削除する
            delete_client_data(clientData);

            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    private void delete_client_data(ClientData clientData)
    {
        // クライアント情報を削除する
        SqlUpdate sql = new SqlUpdate("M_CLIENT");
        // Soft-deletes the client; GetClientList and GetClientData stop returning it because both
        // filter on delete_flag = 0.
        sql.SetValue("delete_flag", 1);
        sql.WhereSql = "client_id = " + UTIL.ToString(clientData.ID);
        ExecuteSql(sql.Sql);
    }

    // グループ情報削除
    public bool DeleteGroupData(GroupData groupData)
    {
        bool result = false;

        try
        {
            // Public transactional wrapper around delete_group_data, returning false after a
            // rollback on any exception.
            Transaction();
            delete_group_data(groupData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    private void delete_group_data(GroupData groupData)
    {
        // ビューワー情報を削除する
        foreach (ViewerData viewerData in groupData.ViewerList)
        {
            // The group's listed viewers are handled first; each loses its schedule links and is
            // flagged before the group row changes.
            delete_viewer_data(viewerData);
        }

        // グループ情報を削除する
        {
            // A group flagged here is later skipped by import_group_data, so imported data cannot
            // overwrite it on this site.
            SqlUpdate sql = new SqlUpdate("M_GROUP");
            sql.SetValue("delete_flag", 1);
            sql.WhereSql = "group_id = " + UTIL.ToString(groupData.ID);
            ExecuteSql(sql.Sql);
        }
    }

    // ビューワー情報削除
    public bool DeleteViewerData(ViewerData viewerData)
    {
        bool result = false;

        try
        {
            // Public transactional wrapper around delete_viewer_data.
            Transaction();
            delete_viewer_data(viewerData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    /// <summary>
    /// Removes the viewer from all program and telop schedule links, then flags its M_VIEWER row. A
    /// flagged viewer is later skipped by import_viewer_data.
    /// </summary>
    private void delete_viewer_data(ViewerData viewerData)
    {
        // スケジュールのビューワー情報を削除する
        delete_program_schedule_viewer(viewerData);
        delete_telop_schedule_viewer(viewerData);
        delete_interrupt_program_schedule_viewer_from_viewer(viewerData);
        delete_interrupt_telop_schedule_viewer_from_viewer(viewerData);

        // ビューワー情報を削除する
        {
            SqlUpdate sql = new SqlUpdate("M_VIEWER");
            sql.SetValue("delete_flag", 1);
            sql.WhereSql = "viewer_id = " + UTIL.ToString(viewerData.ID);
            ExecuteSql(sql.Sql);
        }
    }

    // 放送ファイルの出力
    public void ExportBroadcastFiles()
    {
        // ファイルのリストを作るＳＱＬの書式文字列を作る
        string fileListSql = make_file_list_sql();

        // テーブルをエキスポートするデータを作る
        ExportData[] exportDatas = make_export_data();

        // クライアントの一覧を作る
        List<ClientData> clientList = GetClientList();

        // 一つずつエキスポート処理を行う
        {
            // The file list SQL, the table extracts and the client list are built once and reused
            // for every client; the {0} placeholders are filled per client inside
            // export_broadcast_files.
            ClientConstant constant;

            foreach (ClientData clientData in clientList)
            {
                // The site's own client is skipped. GetClientList returns only this site's own
                // client when it is not the center server, so only the center server ends up
                // exporting anything here.
                if (ClientID != clientData.ID)
                {
                    // 定数情報を取得する
                    constant = GetClientConstant(clientData.ID);

                    // Normal broadcast data is assembled in the client's BroadcastTemporaryPath
                    // and moved to BroadcastPath only after every table file and the marker were
                    // written.
                    export_broadcast_files(fileListSql, exportDatas, clientData,
                        new DirectoryInfo(constant.BroadcastTemporaryPath),
                        new DirectoryInfo(constant.BroadcastPath));
                }
            }
        }
    }

    // 放送ファイルの出力
    public void ExportInterruptBroadcastFiles()
    {
        // ファイルのリストを作るＳＱＬの書式文字列を作る
        string fileListSql = make_interrupt_file_list_sql();

        // テーブルをエキスポートするデータを作る
        ExportData[] exportDatas = make_interrupt_export_data();

        // クライアントの一覧を作る
        List<ClientData> clientList = GetClientList();

        // 一つずつエキスポート処理を行う
        {
            // Interrupt variant: built from the V_INTERRUPT_* views and written through
            // InterruptTemporaryPath into InterruptPath, with the same skip of the site's own
            // client.
            ClientConstant constant;

            foreach (ClientData clientData in clientList)
            {
                if (ClientID != clientData.ID)
                {
                    // 定数情報を取得する
                    constant = GetClientConstant(clientData.ID);

                    export_broadcast_files(fileListSql, exportDatas, clientData,
                        new DirectoryInfo(constant.InterruptTemporaryPath),
                        new DirectoryInfo(constant.InterruptPath));
                }
            }
        }
    }

    /// <summary>
    /// Produces one client's export set inside tempDirectory: file.list, one COPY file per
    /// ExportData entry and an empty time-stamp marker. The folder is then moved over
    /// outputDirectory. Exceptions are only logged, so the caller's loop carries on with the next
    /// client. A failure before the final delete leaves the previous output folder in place.
    /// </summary>
    private void export_broadcast_files(string fileListSql,
                                        ExportData[] exportDatas,
                                        ClientData clientData,
                                        DirectoryInfo tempDirectory,
                                        DirectoryInfo outputDirectory)
    {
        try
        {
            // テンポラリ用のディレクトリを再作成する
            if (tempDirectory.Exists)
            {
                // The temporary folder is deleted recursively and recreated, so no files from an
                // earlier, possibly partial, run remain beside the new ones.
                tempDirectory.Delete(true);
            }
            tempDirectory.Create();

            // ファイル一覧を作る
            make_file_list(tempDirectory, fileListSql, clientData.ID);

            // テーブルを出力する
            for (int i = 0; i < exportDatas.Length; i++)
            {
                // Entries are written in array order, one COPY statement each, so a failing table
                // stops the remaining ones for this client.
                ExportData exportData = exportDatas[i];
                string sql;
                string copyFilePath;

                // コピーファイルパス
                copyFilePath = Path.Combine(tempDirectory.FullName, exportData.TableName + ".sql");
                // The path goes into an E'' escape string, where PostgreSQL reads a backslash as
                // an escape character, so each backslash is doubled first. Example: dir\M_USER.sql
                // becomes dir\\M_USER.sql in the SQL text.
                copyFilePath = copyFilePath.Replace(@"\", @"\\");

                // 出力sql
                sql = "COPY (" + UTIL.CRLF + String.Format(exportData.SQL, Convert.ToString(clientData.ID)) + UTIL.CRLF + ") TO E" + UTIL.QT(copyFilePath);

                // The statement is echoed to the console before it runs; for client 21 and M_USER
                // it reads COPY ( SELECT * FROM M_USER WHERE client_id = 21 ) TO E plus the quoted
                // path. COPY TO a file is written by the PostgreSQL server process, so the
                // temporary folder must be reachable and writable from the database host.
                Console.WriteLine(sql);

                // 出力
                ExecuteSql(sql);
            }

            // lastupdateファイルを作成する
            string path = Path.Combine(tempDirectory.FullName, DateTime.Now.ToString("yyyyMMddHHmmss") + ".lastupdate");
            // An empty file named by the 14-digit local time stamp yyyyMMddHHmmss plus
            // .lastupdate, created only after every table COPY succeeded.
            using (FileStream fs = File.Create(path))
            {
            }

            // 出力先フォルダを作成する
            if (outputDirectory.Exists)
            {
                // The old output folder is removed before MoveTo because DirectoryInfo.MoveTo
                // throws when the destination already exists; MoveTo also needs both folders on
                // the same volume.
                outputDirectory.Delete(true);
            }
            tempDirectory.MoveTo(outputDirectory.FullName);
        }
        catch (Exception ex)
        {
            _log.Error(ex.Message);
        }
    }

    /// <summary>
    /// Builds the 13 per-table extracts for normal broadcasts. Each SQL keeps a {0} placeholder for
    /// the client id. TableName becomes the .sql file name and, on import, the suffix of the TEMP_
    /// table it is loaded into.
    /// </summary>
    private ExportData[] make_export_data()
    {
        ExportData[] exportDatas = new ExportData[13];
        exportDatas[0] = new ExportData("M_USER",
                                        "SELECT * FROM M_USER" + UTIL.CRLF +
                                        " WHERE client_id = {0}");
        exportDatas[1] = new ExportData("M_CLIENT",
                                        "SELECT * FROM M_CLIENT" + UTIL.CRLF +
                                        " WHERE client_id = {0}");
        exportDatas[2] = new ExportData("M_GROUP",
                                        "SELECT * FROM M_GROUP" + UTIL.CRLF +
                                        " WHERE client_id = {0}");
        exportDatas[3] = new ExportData("M_VIEWER",
                                        "SELECT * FROM M_VIEWER" + UTIL.CRLF +
                                        " WHERE client_id = {0}");
        // Exports only links of this client's viewers whose schedule has at least one day row from
        // yesterday (CURRENT_DATE - 1) onward, so fully expired schedules drop out of the set.
        exportDatas[4] = new ExportData("L_PROGRAM_SCHEDULE_VIEWER",
                                        "SELECT * FROM L_PROGRAM_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        " WHERE viewer_id in " + UTIL.CRLF +
                                        "	(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "  AND  program_schedule_id in " + UTIL.CRLF +
                                        "	(SELECT DISTINCT program_schedule_id FROM D_PROGRAM_SCHEDULE_DAY WHERE schedule_date >= (CURRENT_DATE - 1))");            // 同時再生ビューワーも対象
        exportDatas[5] = new ExportData("L_TELOP_SCHEDULE_VIEWER",
                                        "SELECT * FROM L_TELOP_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        " WHERE viewer_id in " + UTIL.CRLF +
                                        "	(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "  AND  telop_schedule_id in " + UTIL.CRLF +
                                        "	(SELECT DISTINCT telop_schedule_id FROM D_TELOP_SCHEDULE_DAY WHERE schedule_date >= (CURRENT_DATE - 1))");

        // Schedules, day rows, programs and contents below repeat the same viewer-and-date
        // subquery, so each exported child row belongs to a link row exported above.
        exportDatas[6] = new ExportData("D_PROGRAM_SCHEDULE",
                                        "SELECT * FROM D_PROGRAM_SCHEDULE" + UTIL.CRLF +
                                        " WHERE program_schedule_id in (" + UTIL.CRLF +
                                        "	SELECT program_schedule_id FROM L_PROGRAM_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "	 WHERE viewer_id in " + UTIL.CRLF +
                                        "		(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "	  AND  program_schedule_id in " + UTIL.CRLF +
                                        "		(SELECT DISTINCT program_schedule_id FROM D_PROGRAM_SCHEDULE_DAY WHERE schedule_date >= (CURRENT_DATE - 1)))");        // 同時再生ビューワーも対象

        // Every day row of a selected schedule is exported, including days before yesterday; only
        // the choice of schedules depends on the date.
        exportDatas[7] = new ExportData("D_PROGRAM_SCHEDULE_DAY",
                                        "SELECT * FROM D_PROGRAM_SCHEDULE_DAY" + UTIL.CRLF +
                                        " WHERE program_schedule_id in (" + UTIL.CRLF +
                                        "	SELECT program_schedule_id FROM L_PROGRAM_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "	 WHERE viewer_id in " + UTIL.CRLF +
                                        "		(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "	  AND  program_schedule_id in " + UTIL.CRLF +
                                        "		(SELECT DISTINCT program_schedule_id FROM D_PROGRAM_SCHEDULE_DAY WHERE schedule_date >= (CURRENT_DATE - 1)))");        // 同時再生ビューワーも対象

        // Programs are reached through D_PROGRAM_SCHEDULE, so a program with no current schedule
        // on this client's viewers is not exported.
        exportDatas[8] = new ExportData("D_PROGRAM",
                                        "SELECT * FROM D_PROGRAM" + UTIL.CRLF +
                                        " WHERE program_id in (" + UTIL.CRLF +
                                        "	SELECT program_id FROM D_PROGRAM_SCHEDULE" + UTIL.CRLF +
                                        "	 WHERE program_schedule_id in (" + UTIL.CRLF +
                                        "		SELECT program_schedule_id FROM L_PROGRAM_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "		 WHERE viewer_id in " + UTIL.CRLF +
                                        "			(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "		  AND  program_schedule_id in " + UTIL.CRLF +
                                        "			(SELECT DISTINCT program_schedule_id FROM D_PROGRAM_SCHEDULE_DAY WHERE schedule_date >= (CURRENT_DATE - 1)))" + UTIL.CRLF + // 同時再生ビューワーも対象
                                        "	)");

        // Contents follow their program by program_id, giving the importer the full content list
        // of each exported program.
        exportDatas[9] = new ExportData("D_CONTENT",
                                        "SELECT * FROM D_CONTENT" + UTIL.CRLF +
                                        " WHERE program_id in (" + UTIL.CRLF +
                                        "	SELECT program_id FROM D_PROGRAM_SCHEDULE" + UTIL.CRLF +
                                        "	 WHERE program_schedule_id in (" + UTIL.CRLF +
                                        "		SELECT program_schedule_id FROM L_PROGRAM_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "		 WHERE viewer_id in " + UTIL.CRLF +
                                        "			(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "		  AND  program_schedule_id in " + UTIL.CRLF +
                                        "			(SELECT DISTINCT program_schedule_id FROM D_PROGRAM_SCHEDULE_DAY WHERE schedule_date >= (CURRENT_DATE - 1)))" + UTIL.CRLF + // 同時再生ビューワーも対象
                                        "	)");

        // The telop tables follow the same chain as the program tables: link rows, then schedules,
        // day rows and telops selected through this client's viewers and day rows from yesterday
        // on.
        exportDatas[10] = new ExportData("D_TELOP_SCHEDULE",
                                        "SELECT * FROM D_TELOP_SCHEDULE" + UTIL.CRLF +
                                        " WHERE telop_schedule_id in (" + UTIL.CRLF +
                                        "	SELECT telop_schedule_id FROM L_TELOP_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "	 WHERE viewer_id in " + UTIL.CRLF +
                                        "		(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "	  AND  telop_schedule_id in " + UTIL.CRLF +
                                        "		(SELECT DISTINCT telop_schedule_id FROM D_TELOP_SCHEDULE_DAY WHERE schedule_date >= (CURRENT_DATE - 1))" + UTIL.CRLF +
                                        ")");                                        // 同時再生ビューワーも対象

        exportDatas[11] = new ExportData("D_TELOP_SCHEDULE_DAY",
                                        "SELECT * FROM D_TELOP_SCHEDULE_DAY" + UTIL.CRLF +
                                        " WHERE telop_schedule_id in (" + UTIL.CRLF +
                                        "	SELECT telop_schedule_id FROM L_TELOP_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "	 WHERE viewer_id in " + UTIL.CRLF +
                                        "		(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "	  AND  telop_schedule_id in " + UTIL.CRLF +
                                        "		(SELECT DISTINCT telop_schedule_id FROM D_TELOP_SCHEDULE_DAY WHERE schedule_date >= (CURRENT_DATE - 1))" + UTIL.CRLF +
                                        ")");                                        // 同時再生ビューワーも対象

        exportDatas[12] = new ExportData("D_TELOP",
                                        "SELECT * FROM D_TELOP" + UTIL.CRLF +
                                        " WHERE telop_id in (" + UTIL.CRLF +
                                        "	SELECT telop_id FROM D_TELOP_SCHEDULE" + UTIL.CRLF +
                                        "	 WHERE telop_schedule_id in (" + UTIL.CRLF +
                                        "		SELECT telop_schedule_id FROM L_TELOP_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "		 WHERE viewer_id in " + UTIL.CRLF +
                                        "			(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "		  AND  telop_schedule_id in " + UTIL.CRLF +
                                        "			(SELECT DISTINCT telop_schedule_id FROM D_TELOP_SCHEDULE_DAY WHERE schedule_date >= (CURRENT_DATE - 1))" + UTIL.CRLF +
                                        "	)" + UTIL.CRLF +
                                        ")");                                        // 同時再生ビューワーも対象

        return exportDatas;
    }

    /// <summary>
    /// Returns a format string that lists the distinct content_data_1 values of content kind 1 for
    /// programs scheduled on this client's viewers. It filters on the schedule's end_date from
    /// yesterday on, not on day rows as the table extracts do. Kind 1 is the same filter
    /// GetAllContentsFiles uses to map content_data_1 to files under ContentsPath.
    /// </summary>
    private string make_file_list_sql()
    {
        return
            "SELECT DISTINCT D_CONTENT.content_data_1 FROM D_PROGRAM_SCHEDULE, L_PROGRAM_SCHEDULE_VIEWER, D_PROGRAM, D_CONTENT, M_VIEWER " + UTIL.CRLF +
            " WHERE D_PROGRAM_SCHEDULE.program_schedule_id = L_PROGRAM_SCHEDULE_VIEWER.program_schedule_id " + UTIL.CRLF +
            "  AND  D_PROGRAM_SCHEDULE.program_id = D_PROGRAM.program_id " + UTIL.CRLF +
            "  AND  L_PROGRAM_SCHEDULE_VIEWER.viewer_id = M_VIEWER.viewer_id " + UTIL.CRLF +
            "  AND  D_PROGRAM.program_id = D_CONTENT.program_id " + UTIL.CRLF +
            "  AND  D_PROGRAM_SCHEDULE.end_date >= (CURRENT_DATE - 1) " + UTIL.CRLF +   // 昨日以降の日付のみ対象のファイルを作る
            "  AND  D_CONTENT.content_kind_id = 1 " + UTIL.CRLF +
            "  AND  M_VIEWER.client_id = {0}";
    }

    /// <summary>
    /// Nine extracts for interrupt broadcasts. Users, clients, groups and viewers are not included.
    /// Schedules, programs and telops are read through the V_INTERRUPT_* views filtered on end_date
    /// from yesterday on.
    /// </summary>
    private ExportData[] make_interrupt_export_data()
    {
        ExportData[] exportDatas = new ExportData[9];

        // Program links are chosen through V_INTERRUPT_STOP_PROGRAM_SCHEDULE and telop links
        // through V_INTERRUPT_TELOP_SCHEDULE.
        exportDatas[0] = new ExportData("L_PROGRAM_SCHEDULE_VIEWER",
                                        "SELECT * FROM L_PROGRAM_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        " WHERE viewer_id in " + UTIL.CRLF +
                                        "	(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "  AND  program_schedule_id in " + UTIL.CRLF +
                                        "	(SELECT DISTINCT program_schedule_id FROM V_INTERRUPT_STOP_PROGRAM_SCHEDULE WHERE end_date >= (CURRENT_DATE - 1))");            // 同時再生ビューワーも対象
        exportDatas[1] = new ExportData("L_TELOP_SCHEDULE_VIEWER",
                                        "SELECT * FROM L_TELOP_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        " WHERE viewer_id in " + UTIL.CRLF +
                                        "	(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "  AND  telop_schedule_id in " + UTIL.CRLF +
                                        "	(SELECT DISTINCT telop_schedule_id FROM V_INTERRUPT_TELOP_SCHEDULE WHERE end_date >= (CURRENT_DATE - 1))");

        // Rows come from the view but the file is named D_PROGRAM_SCHEDULE, so the importer loads
        // them into TEMP_D_PROGRAM_SCHEDULE like normal schedule rows. COPY text is positional, so
        // the view's columns must line up with that table.
        exportDatas[2] = new ExportData("D_PROGRAM_SCHEDULE",
                                        "SELECT * FROM V_INTERRUPT_STOP_PROGRAM_SCHEDULE" + UTIL.CRLF +
                                        " WHERE program_schedule_id in (" + UTIL.CRLF +
                                        "	SELECT program_schedule_id FROM L_PROGRAM_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "	 WHERE viewer_id in " + UTIL.CRLF +
                                        "		(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "	  AND  program_schedule_id in " + UTIL.CRLF +
                                        "	(SELECT DISTINCT program_schedule_id FROM V_INTERRUPT_STOP_PROGRAM_SCHEDULE WHERE end_date >= (CURRENT_DATE - 1)))");        // 同時再生ビューワーも対象

        exportDatas[3] = new ExportData("D_PROGRAM_SCHEDULE_DAY",
                                        "SELECT * FROM D_PROGRAM_SCHEDULE_DAY" + UTIL.CRLF +
                                        " WHERE program_schedule_id in (" + UTIL.CRLF +
                                        "	SELECT program_schedule_id FROM L_PROGRAM_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "	 WHERE viewer_id in " + UTIL.CRLF +
                                        "		(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "	  AND  program_schedule_id in " + UTIL.CRLF +
                                        "	(SELECT DISTINCT program_schedule_id FROM V_INTERRUPT_STOP_PROGRAM_SCHEDULE WHERE end_date >= (CURRENT_DATE - 1)))");        // 同時再生ビューワーも対象

        // Programs come from V_INTERRUPT_STOP_PROGRAM but are written as D_PROGRAM, with the same
        // positional column rule for the later COPY FROM.
        exportDatas[4] = new ExportData("D_PROGRAM",
                                        "SELECT * FROM V_INTERRUPT_STOP_PROGRAM" + UTIL.CRLF +
                                        " WHERE program_id in (" + UTIL.CRLF +
                                        "	SELECT program_id FROM V_INTERRUPT_STOP_PROGRAM_SCHEDULE" + UTIL.CRLF +
                                        "	 WHERE program_schedule_id in (" + UTIL.CRLF +
                                        "		SELECT program_schedule_id FROM L_PROGRAM_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "		 WHERE viewer_id in " + UTIL.CRLF +
                                        "			(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "		  AND  program_schedule_id in " + UTIL.CRLF +
                                        "			(SELECT DISTINCT program_schedule_id FROM V_INTERRUPT_STOP_PROGRAM_SCHEDULE WHERE end_date >= (CURRENT_DATE - 1)))" + UTIL.CRLF + // 同時再生ビューワーも対象
                                        "	)");

        exportDatas[5] = new ExportData("D_CONTENT",
                                        "SELECT * FROM D_CONTENT" + UTIL.CRLF +
                                        " WHERE program_id in (" + UTIL.CRLF +
                                        "	SELECT program_id FROM V_INTERRUPT_STOP_PROGRAM_SCHEDULE" + UTIL.CRLF +
                                        "	 WHERE program_schedule_id in (" + UTIL.CRLF +
                                        "		SELECT program_schedule_id FROM L_PROGRAM_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "		 WHERE viewer_id in " + UTIL.CRLF +
                                        "			(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "		  AND  program_schedule_id in " + UTIL.CRLF +
                                        "			(SELECT DISTINCT program_schedule_id FROM V_INTERRUPT_STOP_PROGRAM_SCHEDULE WHERE end_date >= (CURRENT_DATE - 1)))" + UTIL.CRLF + // 同時再生ビューワーも対象
                                        "	)");

        exportDatas[6] = new ExportData("D_TELOP_SCHEDULE",
                                        "SELECT * FROM V_INTERRUPT_TELOP_SCHEDULE" + UTIL.CRLF +
                                        " WHERE telop_schedule_id in (" + UTIL.CRLF +
                                        "	SELECT telop_schedule_id FROM L_TELOP_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "	 WHERE viewer_id in " + UTIL.CRLF +
                                        "		(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "	  AND  telop_schedule_id in " + UTIL.CRLF +
                                        "		(SELECT DISTINCT telop_schedule_id FROM V_INTERRUPT_TELOP_SCHEDULE WHERE end_date >= (CURRENT_DATE - 1))" + UTIL.CRLF +
                                        ")");                                        // 同時再生ビューワーも対象

        exportDatas[7] = new ExportData("D_TELOP_SCHEDULE_DAY",
                                        "SELECT * FROM D_TELOP_SCHEDULE_DAY" + UTIL.CRLF +
                                        " WHERE telop_schedule_id in (" + UTIL.CRLF +
                                        "	SELECT telop_schedule_id FROM L_TELOP_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "	 WHERE viewer_id in " + UTIL.CRLF +
                                        "		(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "	  AND  telop_schedule_id in " + UTIL.CRLF +
                                        "		(SELECT DISTINCT telop_schedule_id FROM V_INTERRUPT_TELOP_SCHEDULE WHERE end_date >= (CURRENT_DATE - 1))" + UTIL.CRLF +
                                        ")");                                        // 同時再生ビューワーも対象

        // Telops come from V_INTERRUPT_TELOP and are written as D_TELOP, so they merge through
        // import_telop_data like normal telops.
        exportDatas[8] = new ExportData("D_TELOP",
                                        "SELECT * FROM V_INTERRUPT_TELOP" + UTIL.CRLF +
                                        " WHERE telop_id in (" + UTIL.CRLF +
                                        "	SELECT telop_id FROM V_INTERRUPT_TELOP_SCHEDULE" + UTIL.CRLF +
                                        "	 WHERE telop_schedule_id in (" + UTIL.CRLF +
                                        "		SELECT telop_schedule_id FROM L_TELOP_SCHEDULE_VIEWER" + UTIL.CRLF +
                                        "		 WHERE viewer_id in " + UTIL.CRLF +
                                        "			(SELECT viewer_id FROM M_VIEWER WHERE client_id = {0})" + UTIL.CRLF +
                                        "		  AND  telop_schedule_id in " + UTIL.CRLF +
                                        "			(SELECT DISTINCT telop_schedule_id FROM V_INTERRUPT_TELOP_SCHEDULE WHERE end_date >= (CURRENT_DATE - 1))" + UTIL.CRLF +
                                        "	)" + UTIL.CRLF +
                                        ")");                                        // 同時再生ビューワーも対象

        return exportDatas;
    }

    /// <summary>
    /// Interrupt counterpart of make_file_list_sql. It joins V_INTERRUPT_PROGRAM_SCHEDULE and
    /// V_INTERRUPT_PROGRAM instead of the base tables and uses the same end_date, kind and client
    /// filters.
    /// </summary>
    private string make_interrupt_file_list_sql()
    {
        return
            "SELECT DISTINCT D_CONTENT.content_data_1 FROM V_INTERRUPT_PROGRAM_SCHEDULE, L_PROGRAM_SCHEDULE_VIEWER, V_INTERRUPT_PROGRAM, D_CONTENT, M_VIEWER " + UTIL.CRLF +
            " WHERE V_INTERRUPT_PROGRAM_SCHEDULE.program_schedule_id = L_PROGRAM_SCHEDULE_VIEWER.program_schedule_id " + UTIL.CRLF +
            "  AND  V_INTERRUPT_PROGRAM_SCHEDULE.program_id = V_INTERRUPT_PROGRAM.program_id " + UTIL.CRLF +
            "  AND  L_PROGRAM_SCHEDULE_VIEWER.viewer_id = M_VIEWER.viewer_id " + UTIL.CRLF +
            "  AND  V_INTERRUPT_PROGRAM.program_id = D_CONTENT.program_id " + UTIL.CRLF +
            "  AND  V_INTERRUPT_PROGRAM_SCHEDULE.end_date >= (CURRENT_DATE - 1) " + UTIL.CRLF +   // 昨日以降の日付のみ対象のファイルを作る
            "  AND  D_CONTENT.content_kind_id = 1 " + UTIL.CRLF +
            "  AND  M_VIEWER.client_id = {0}";
    }

    /// <summary>
    /// Writes file.list into the temporary folder with one content file name per line, taken from
    /// the format SQL run for this client.
    /// </summary>
    private void make_file_list(DirectoryInfo directoryInfo, string sql, long clientID)
    {
        // ファイル一覧を取り出す
        string[] fileList = get_client_file_list(sql, clientID);

        // ファイルに書き出す
        {
            // CreateText overwrites an existing file and writes UTF-8; an empty query result still
            // produces an empty file.list.
            FileInfo fileInfo = new FileInfo(Path.Combine(directoryInfo.FullName, "file.list"));

            using (StreamWriter file = fileInfo.CreateText())
            {
                foreach (string fileName in fileList)
                {
                    file.WriteLine(fileName);
                }
            }
        }
    }

    /// <summary>
    /// Fills the {0} placeholder with the client id, reads column 0 of each row and returns the
    /// values as an array in reader order. The (string) cast throws when a value is DBNull.
    /// </summary>
    private string[] get_client_file_list(string sql, long clientID)
    {
        List<string> list = new List<string>();
        string fixSql;

        // SQL文作成
        fixSql = String.Format(sql, Convert.ToString(clientID));

        // ファイルリスト取得
        IDataReader reader = OpenCursor(fixSql);
        while (reader.Read())
        {
            string file = (string)reader[0];
            list.Add(file);
        }
        reader.Close();

        return list.ToArray();
    }

    // データの取り込み
    public void ImportNormalBroadcastFiles(string directoryName)
    {
        try
        {
            // One transaction covers loading the files, clearing the schedules they replace and
            // merging. Unlike the bool-returning methods, a failure is logged, rolled back and
            // then rethrown to the caller.
            Transaction();

            // Loads each present COPY file into its TEMP_ table; the live tables are not changed
            // by this step.
            import_files(directoryName);

            // Deletes, with their day and viewer rows, the normal schedules of client 1 (the id
            // IsCenterServer treats as the center server) ending yesterday or later. Schedules
            // missing from the imported set therefore stay gone after the merge.
            delete_program_schedule_by_endday(DateTime.Today.AddDays(-1), 1);
            delete_telop_schedule_by_endday(DateTime.Today.AddDays(-1), 1);

            // The merge runs after the clean-up, so re-imported schedules are inserted afresh
            // rather than removed again.
            import_data();

            Commit();
        }
        catch (Exception ex)
        {
            _log.Error(ex.Message);
            Rollback();
            throw;
        }
    }

    // データの取り込み
    public void ImportInterruptBroadcastFiles(string directoryName)
    {
        try
        {
            Transaction();

            // Loads the interrupt files into the TEMP_ tables; the same eleven table names are
            // tried as for the normal import.
            import_files(directoryName);

            // Before merging, this step and the next two delete stop schedules owned by other
            // sites, and interrupt program and telop schedules with server priority. The imported
            // interrupt set takes their place.
            delete_program_schedule_by_serverstop();
            delete_program_schedule_by_serverinterrupt();
            delete_telop_schedule_by_serverinterrupt();

            import_data();

            Commit();
        }
        catch
        {
            // Rolls back and rethrows without logging, unlike the normal import.
            Rollback();
            throw;
        }
    }


    // データの取り込み
    private void import_data()
    {
        // Users, clients, groups and viewers are merged before programs, contents, telops and
        // schedules. Contents must come after programs because import_program_data clears each
        // imported program's contents. Schedules come last so their day and viewer rows are
        // rebuilt once the schedule rows exist.
        import_user_data();
        import_client_data();
        import_group_data();
        import_viewer_data();
        import_program_data();
        import_content_data();
        import_telop_data();
        import_program_schedule_data();
        import_telop_schedule_data();
    }

    private ImportData[] make_import_data()
    {
        // Eleven tables are loaded; the export's two *_SCHEDULE_DAY files are not read.
        // import_program_schedule_data and import_telop_schedule_data regenerate day rows from
        // each schedule's dates and weekday flags instead.
        ImportData[] importDatas = new ImportData[11];
        importDatas[0] = new ImportData("M_USER");
        importDatas[1] = new ImportData("M_CLIENT");
        importDatas[2] = new ImportData("M_GROUP");
        importDatas[3] = new ImportData("M_VIEWER");
        importDatas[4] = new ImportData("L_PROGRAM_SCHEDULE_VIEWER");
        importDatas[5] = new ImportData("L_TELOP_SCHEDULE_VIEWER");
        importDatas[6] = new ImportData("D_PROGRAM_SCHEDULE");
        importDatas[7] = new ImportData("D_PROGRAM");
        importDatas[8] = new ImportData("D_CONTENT");
        importDatas[9] = new ImportData("D_TELOP_SCHEDULE");
        importDatas[10] = new ImportData("D_TELOP");

        return importDatas;
    }

    /// <summary>
    /// A missing file is skipped without touching its TEMP_ table. An existing file replaces that
    /// table's rows through COPY FROM, which the PostgreSQL server reads from its own filesystem.
    /// </summary>
    private void import_files(string directoryName)
    {
        try
        {
            DirectoryInfo directory = new DirectoryInfo(directoryName);
            ImportData[] importDatas = make_import_data();

            foreach (ImportData importData in importDatas)
            {
                string copyFilePath = Path.Combine(directoryName, importData.TableName + ".sql");
                if(File.Exists(copyFilePath))
                {
                    // Backslashes are doubled for the E'' escape string, as in
                    // export_broadcast_files.
                    copyFilePath = copyFilePath.Replace(@"\", @"\\");

                    string sql;

                    // テンポラリテーブルを空にする
                    sql = "DELETE FROM TEMP_" + importData.TableName;
                    // The TEMP_ table is emptied first so COPY adds only this file's rows.
                    ExecuteSql(sql);

                    // ファイルの内容をテンポラリテーブルへコピーする
                    sql = "COPY TEMP_" + importData.TableName + UTIL.CRLF +
                        " FROM E" + UTIL.QT(copyFilePath);
                    ExecuteSql(sql);
                }
            }
        }
        catch (Exception ex)
        {
            _log.Error(ex.Message);
            // Rethrown after logging so the caller's transaction rolls back.
            throw ex;
        }
    }

    private void import_user_data()
    {
        // Rows are read in id order and each is inserted or updated by user_id.
        IDataReader reader = OpenCursor("SELECT * FROM TEMP_M_USER order by user_id");

        while (reader.Read())
        {
            UserData userData = new UserData(reader);

            // Insert or Update 分岐処理
            if (!IsExistUser(userData))
            {
                // 該当データなし -> インサートする
                insert_user_data(userData);
            }
            else
            {
                // 該当データあり -> アップデートする
                update_user_data(userData);
            }
        }

        // Emptying TEMP_M_USER after the merge means a later import without a users file finds the
        // table empty.
        reader.Close();

        // テンポラリのデータを削除する
        ExecuteSql("DELETE FROM TEMP_M_USER");
    }

    // クライアントデータⅠ行取り込み
    private void import_client_data()
    {
        // Upserts by client_id. update_client_data changes only name and delete_flag, so an
        // imported client_group_id is applied only when the client is new here.
        IDataReader reader = OpenCursor("SELECT * FROM TEMP_M_CLIENT order by client_id");

        while (reader.Read())
        {
            ClientData clientData = new ClientData(reader);

            // Insert or Update 分岐処理
            if (!IsExistClient(clientData))
            {
                // 該当データなし -> インサートする
                insert_client_data(clientData);
            }
            else
            {
                // 該当データあり -> アップデートする
                update_client_data(clientData);
            }
        }

        reader.Close();

        // テンポラリのデータを削除する
        ExecuteSql("DELETE FROM TEMP_M_CLIENT");
    }

    // グループデータⅠ行取り込み
    private void import_group_data()
    {
        IDataReader reader = OpenCursor("SELECT * FROM TEMP_M_GROUP order by group_id");

        while (reader.Read())
        {
            GroupData groupData = new GroupData(reader);

            // Groups this site has flagged deleted are left alone, so a local soft delete wins
            // over the imported copy. Other groups are inserted, or have their name and flag
            // updated.
            if (!is_delete_group(groupData.ID))
            {
                // Insert or Update 分岐処理
                if (!IsExistGroup(groupData))
                {
                    // 該当データなし -> インサートする
                    insert_group_data(groupData);
                }
                else
                {
                    // 該当データあり -> アップデートする
                    update_group_data(groupData);
                }
            }
        }

        reader.Close();

        // テンポラリのデータを削除する
        ExecuteSql("DELETE FROM TEMP_M_GROUP");
    }

    // ビューワーデータⅠ行取り込み
    private void import_viewer_data()
    {
        IDataReader reader = OpenCursor("SELECT * FROM TEMP_M_VIEWER order by viewer_id");

        while (reader.Read())
        {
            ViewerData viewerData = new ViewerData(reader);

            // Same rule as for groups: locally flagged viewers are skipped. An existing viewer
            // gets name, address and flag updated, while its client and group stay as first
            // inserted.
            if (!is_delete_viewer(viewerData.ID))
            {
                // Insert or Update 分岐処理
                if (!IsExistViewer(viewerData))
                {
                    // 該当データなし -> インサートする
                    insert_viewer_data(viewerData);
                }
                else
                {
                    // 該当データあり -> アップデートする
                    update_viewer_data(viewerData);
                }
            }
        }

        reader.Close();

        // テンポラリのデータを削除する
        ExecuteSql("DELETE FROM TEMP_M_VIEWER");
    }

    // プログラムデータⅠ行取り込み
    private void import_program_data()
    {
        IDataReader reader = OpenCursor("SELECT * FROM TEMP_D_PROGRAM order by program_id");

        while (reader.Read())
        {
            // Each program is upserted by id and then loses all its content rows, so
            // import_content_data can insert the imported contents without checking for existing
            // ones. An update keeps the local stop_flag because update_program_data does not write
            // it.
            ProgramData programData = new ProgramData(reader);
            // Insert or Update 分岐処理
            if (!IsExistProgram(programData))
            {
                // 該当データなし -> インサートする
                insert_program_data(programData);
            }
            else
            {
                // 該当データあり -> アップデートする
                update_program_data(programData);
            }

            // コンテンツも削除しておく
            delete_content_list(programData.ID);
        }

        reader.Close();

        // テンポラリのデータを削除する
        ExecuteSql("DELETE FROM TEMP_D_PROGRAM");
    }

    //  コンテンツデータⅠ行取り込み
    private void import_content_data()
    {
        IDataReader reader = OpenCursor("SELECT * FROM TEMP_D_CONTENT order by content_id");

        while (reader.Read())
        {
            // Contents are inserted as read, relying on import_program_data having cleared the
            // contents of every imported program.
            ContentData contentData = new ContentData(reader);
            insert_content_data(contentData);
        }

        reader.Close();

        // テンポラリのデータを削除する
        ExecuteSql("DELETE FROM TEMP_D_CONTENT");
    }

    // テロップデータⅠ行取り込み
    private void import_telop_data()
    {
        IDataReader reader = OpenCursor("SELECT * FROM TEMP_D_TELOP order by telop_id");

        while (reader.Read())
        {
            // Telops are upserted by telop_id; an update rewrites every column except the id.
            TelopData telopData = new TelopData(reader);
            // Insert or Update 分岐処理
            if (!IsExistTelop(telopData))
            {
                // 該当データなし -> インサートする
                insert_telop_data(telopData);
            }
            else
            {
                // 該当データあり -> アップデートする
                update_telop_data(telopData);
            }
        }

        reader.Close();

        // テンポラリのデータを削除する
        ExecuteSql("DELETE FROM TEMP_D_TELOP");
    }

    // プログラムスケジュールデータⅠ行取り込み
    private void import_program_schedule_data()
    {
        IDataReader reader = OpenCursor("SELECT * FROM TEMP_D_PROGRAM_SCHEDULE order by program_schedule_id");

        while (reader.Read())
        {
            // Each schedule is upserted, then its day rows are rebuilt from dates and weekday
            // flags. Its viewer links are replaced by the rows loaded into
            // TEMP_L_PROGRAM_SCHEDULE_VIEWER for that schedule id.
            ProgramScheduleData scheduleData = new ProgramScheduleData(reader);
            // Insert or Update 分岐処理
            if (!IsExistProgramSchedule(scheduleData))
            {
                // 該当データなし -> インサートする
                insert_program_schedule_data(scheduleData);
            }
            else
            {
                // 該当データあり -> アップデートする
                update_program_schedule_data(scheduleData);
            }

            // スケジュールの日、ビューワーは一度削除してからインサートする
            delete_program_schedule_day(scheduleData);
            // Day rows are regenerated locally by insert_program_schedule_day, since the export's
            // day file is not loaded.
            insert_program_schedule_day(scheduleData);
            // Existing links are removed before the imported ones go in, so links the imported set
            // no longer contains do not remain.
            delete_program_schedule_viewer(scheduleData);

            import_program_schedule_viewer(scheduleData.ID);
        }

        reader.Close();

        // テンポラリのデータを削除する
        ExecuteSql("DELETE FROM TEMP_D_PROGRAM_SCHEDULE");
    }

    // テロップスケジュールデータⅠ行取り込み
    private void import_telop_schedule_data()
    {
        IDataReader reader = OpenCursor("SELECT * FROM TEMP_D_TELOP_SCHEDULE order by telop_schedule_id");

        while (reader.Read())
        {
            // Telop counterpart of the schedule merge, including day regeneration and link
            // replacement from TEMP_L_TELOP_SCHEDULE_VIEWER.
            TelopScheduleData scheduleData = new TelopScheduleData(reader);
            // Insert or Update 分岐処理
            if (!IsExistTelopSchedule(scheduleData))
            {
                // 該当データなし -> インサートする
                insert_telop_schedule_data(scheduleData);
            }
            else
            {
                // 該当データあり -> アップデートする
                update_telop_schedule_data(scheduleData);
            }

            // スケジュールの日、ビューワーは一度削除してからインサートする
            delete_telop_schedule_day(scheduleData);
            insert_telop_schedule_day(scheduleData);
            delete_telop_schedule_viewer(scheduleData);

            import_telop_schedule_viewer(scheduleData.ID);
        }

        reader.Close();

        // テンポラリのデータを削除する
        ExecuteSql("DELETE FROM TEMP_D_TELOP_SCHEDULE");
    }

    // プログラムスケジュールビューワー１行取り込み
    private void import_program_schedule_viewer(long programScheduleID)
    {
        // Copies the schedule's link rows with INSERT ... SELECT *, which depends on the TEMP_
        // table having the same column order as L_PROGRAM_SCHEDULE_VIEWER.
        ExecuteSql("INSERT INTO L_PROGRAM_SCHEDULE_VIEWER" + UTIL.CRLF +
                   " SELECT * FROM TEMP_L_PROGRAM_SCHEDULE_VIEWER " + UTIL.CRLF +
                   "  WHERE program_schedule_id = " + UTIL.ToString(programScheduleID));

        ExecuteSql(" SELECT * FROM TEMP_L_PROGRAM_SCHEDULE_VIEWER " + UTIL.CRLF +
                   "  WHERE program_schedule_id = " + UTIL.ToString(programScheduleID));
    }

    // テロップスケジュールビューワー１行取り込み
    private void import_telop_schedule_viewer(long telopScheduleID)
    {
        // Telop link rows are copied the same way from TEMP_L_TELOP_SCHEDULE_VIEWER.
        ExecuteSql("INSERT INTO L_TELOP_SCHEDULE_VIEWER" + UTIL.CRLF +
                   " SELECT * FROM TEMP_L_TELOP_SCHEDULE_VIEWER " + UTIL.CRLF +
                   "  WHERE telop_schedule_id = " + UTIL.ToString(telopScheduleID));

        ExecuteSql(" SELECT * FROM L_TELOP_SCHEDULE_VIEWER " + UTIL.CRLF +
                   "  WHERE telop_schedule_id = " + UTIL.ToString(telopScheduleID));
    }

    // 指定日以降に終了するスケジュールを削除する
    private void delete_program_schedule_by_endday(DateTime date, long clientID)
    {
        string sql;
        // Selects normal schedules of the given client whose end_date is on or after date.
        // Example: date one day back, written as yyyy/MM/dd, keeps schedules that ended two or
        // more days ago.
        sql = "SELECT * FROM V_NORMAL_PROGRAM_SCHEDULE " + UTIL.CRLF +
              " WHERE end_date >= " + UTIL.DBQT(date.ToString("yyyy/MM/dd")) + UTIL.CRLF +
              "  AND  client_id = " + clientID;

        IDataReader reader = OpenCursor(sql);

        while (reader.Read())
        {
            ProgramScheduleData scheduleData = new ProgramScheduleData(reader);
            // Each matching schedule is removed child-first through delete_program_schedule_data
            // inside the caller's transaction.
            delete_program_schedule_data(scheduleData);
        }

        reader.Close();
    }

    // 指定日以降に終了するスケジュールを削除する
    private void delete_telop_schedule_by_endday(DateTime date, long clientID)
    {
        string sql;
        // Telop counterpart: the same date and client filter over V_NORMAL_TELOP_SCHEDULE.
        sql = "SELECT * FROM V_NORMAL_TELOP_SCHEDULE " + UTIL.CRLF +
              " WHERE end_date >= " + UTIL.DBQT(date.ToString("yyyy/MM/dd")) + UTIL.CRLF +
              "  AND  client_id = " + clientID;

        IDataReader reader = OpenCursor(sql);

        while (reader.Read())
        {
            TelopScheduleData scheduleData = new TelopScheduleData(reader);
            delete_telop_schedule_data(scheduleData);
        }

        reader.Close();
    }

    private void delete_program_schedule_by_serverstop()
    {
        // GetStopProgramScheduleList applies no time filter, so every stop schedule of other sites
        // is cleared.
        List<ProgramScheduleData> scheduleDatas = GetStopProgramScheduleList();

        foreach (ProgramScheduleData scheduleData in scheduleDatas)
        {
            // 自分のクライアントの番組は削除しない
            if (scheduleData.ClientID != ClientID)
            {
                delete_program_schedule_data(scheduleData);
            }
        }
    }

    private void delete_program_schedule_by_serverinterrupt()
    {
        // Only interrupt schedules with Priority.InterruptServer whose end time of day is still
        // later than now are removed, because GetInterruptProgramScheduleList(priority) applies
        // that time filter.
        List<ProgramScheduleData> scheduleDatas = GetInterruptProgramScheduleList(Priority.InterruptServer);

        foreach (ProgramScheduleData scheduleData in scheduleDatas)
        {
            delete_program_schedule_data(scheduleData);
        }
    }

    private void delete_telop_schedule_by_serverinterrupt()
    {
        // Telop counterpart with the same priority and end-time filter.
        List<TelopScheduleData> scheduleDatas = GetInterruptTelopScheduleList(Priority.InterruptServer);

        foreach (TelopScheduleData scheduleData in scheduleDatas)
        {
            delete_telop_schedule_data(scheduleData);
        }
    }

    private void delete_program_schedule_server_interrupt()
    {
        // Performs the same deletion as delete_program_schedule_by_serverinterrupt.
        List<ProgramScheduleData> scheduleDatas = GetInterruptProgramScheduleList(Priority.InterruptServer);

        foreach (ProgramScheduleData scheduleData in scheduleDatas)
        {
            delete_program_schedule_data(scheduleData);
        }
    }

    private void delete_telop_schedule_server_interrupt()
    {
        // Performs the same deletion as delete_telop_schedule_by_serverinterrupt.
        List<TelopScheduleData> scheduleDatas = GetInterruptTelopScheduleList(Priority.InterruptServer);

        foreach (TelopScheduleData scheduleData in scheduleDatas)
        {
            delete_telop_schedule_data(scheduleData);
        }
    }

    // プレイログの取込み
    public void ImportPlayLog(string file, long clientID, long viewerID)
    {
        // The whole log is read into memory first so each START line can be compared with the line
        // after it; LogLine parses each record.
        List<LogLine> lines = new List<LogLine>();

        // ファイル全体を一つのリストに入れておく
        using (StreamReader sr = new StreamReader(file))
        {
            // Peek returns -1 at the end of the stream, which ends the loop.
            while (sr.Peek() >= 0)
            {
                string sLine = sr.ReadLine();
                LogLine line = new LogLine(sLine);

                // Lines whose program name is SCHEDULE are dropped before pairing, so they never
                // sit between a START and its END.
                if (line.ProgramName != "SCHEDULE")
                {
                    lines.Add(line);
                }
            }
        }

        // リストを読みこんでＤＢに書き込む
        for (int i = 0; i < lines.Count; i++)
        {
            // STARTならば次はENDになっていなければならない
            if (lines[i].Mode == "START")
            {
                // The bounds check keeps a START on the last line from reading past the list; such
                // a START is ignored.
                if ((i + 1) < lines.Count)
                {
                    // A pair is accepted only when the next line is END for the same program and
                    // content. Otherwise the START is dropped and the loop moves to the next line,
                    // which may itself be a START.
                    if ((lines[i + 1].Mode == "END") && (lines[i].ProgramName == lines[i + 1].ProgramName) &&
                        (lines[i].ContentData == lines[i + 1].ContentData))
                    {
                        ContentPlayLogData playLogData = new ContentPlayLogData();
                        playLogData.ClientID = clientID;
                        playLogData.ViewerID = viewerID;
                        playLogData.ProgramName = lines[i].ProgramName;
                        playLogData.ContentData = lines[i].ContentData;
                        playLogData.StartTime = lines[i].LogTime;
                        playLogData.EndTime = lines[i + 1].LogTime;

                        // Example: START at 10:00:00 and END at 10:05:30 give 330 seconds; the int
                        // cast drops fractions.
                        TimeSpan time = playLogData.EndTime - playLogData.StartTime;
                        playLogData.PlayTime = (int)time.TotalSeconds;

                        // InsertPlayLog opens its own transaction per pair and its false result is
                        // not checked, so one failed row does not stop the others.
                        InsertPlayLog(playLogData);

                        // 終点を参照したので終点の次から読み直す
                        i++;
                    }
                }
            }
        }
    }

    // プログラム更新
    public bool UpdateProgramData(ProgramData programData)
    {
        bool result = false;

        try
        {
            // update_program_data writes name, client and the interrupt, emergency and random
            // flags, but not stop_flag.
            Transaction();
            update_program_data(programData);

            // コンテンツはいったん削除してから入れなおす
            delete_content_list(programData.ID);
            // Contents are deleted and inserted again with fresh ids from GetSequence, so content
            // ids change on every update. The caller's ContentData objects receive the new ID and
            // ProgramID.
            for (int i = 0; i < programData.ContentList.Count; i++)
            {
                ContentData contentData = programData.ContentList[i];
                contentData.ID = GetSequence("content_id");
                contentData.ProgramID = programData.ID;
                insert_content_data(contentData);
            }

            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    /// <summary>
    /// Updates one content row in place, writing all five data columns whatever the kind; Data must
    /// hold at least five entries or indexing throws.
    /// </summary>
    private void update_content_data(ContentData contentData)
    {
        SqlUpdate sql = new SqlUpdate("D_CONTENT");
        sql.SetValue("program_id", contentData.ProgramID);
        sql.SetValue("content_kind_id", (int)contentData.ContentKindID);
        sql.SetValue("content_order", contentData.Order);
        sql.SetValue("content_playtime", contentData.PlayTime);
        sql.SetValue("content_data_1", contentData.Data[0]);
        sql.SetValue("content_data_2", contentData.Data[1]);
        sql.SetValue("content_data_3", contentData.Data[2]);
        sql.SetValue("content_data_4", contentData.Data[3]);
        sql.SetValue("content_data_5", contentData.Data[4]);
        sql.WhereSql = "content_id = " + UTIL.ToString(contentData.ID);
        ExecuteSql(sql.Sql);
    }

    // テロップ更新
    public bool UpdateTelopData(TelopData telopData)
    {
        bool result = false;

        try
        {
            // Public transactional wrapper around update_telop_data.
            Transaction();
            update_telop_data(telopData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // プログラムスケジュール更新
    public bool UpdateProgramScheduleData(ProgramScheduleData scheduleData)
    {
        bool result = false;

        try
        {
            // Rewrites the schedule row, regenerates its day rows from the new dates and weekday
            // flags, and replaces its viewer links, all in one transaction.
            Transaction();
            update_program_schedule_data(scheduleData);

            // スケジュールの日、ビューワーは一度削除してからインサートする
            delete_program_schedule_day(scheduleData);
            insert_program_schedule_day(scheduleData);
            delete_program_schedule_viewer(scheduleData);
            // Links come from the caller's ViewerList here, whereas the import path copies them
            // from the TEMP_ table.
            insert_program_schedule_viewer(scheduleData);

            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // テロップスケジュール更新
    public bool UpdateTelopScheduleData(TelopScheduleData scheduleData)
    {
        bool result = false;

        try
        {
            // Telop counterpart: the schedule row, including telop_align, its day rows and its
            // viewer links are rewritten together.
            Transaction();
            update_telop_schedule_data(scheduleData);

            // スケジュールの日、ビューワーは一度削除してからインサートする
            delete_telop_schedule_day(scheduleData);
            insert_telop_schedule_day(scheduleData);
            delete_telop_schedule_viewer(scheduleData);
            insert_telop_schedule_viewer(scheduleData);

            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // ユーザ更新
    public bool UpdateUserData(UserData userData)
    {
        bool result = false;

        try
        {
            // Public transactional wrapper around update_user_data.
            Transaction();
            update_user_data(userData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // クライアントグループ更新
    public bool UpdateClientGroupData(ClientGroupData clientGroupData)
    {
        bool result = false;

        try
        {
            // Public transactional wrapper around update_client_group_data.
            Transaction();
            update_client_group_data(clientGroupData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // クライアント更新
    public bool UpdateClientData(ClientData clientData)
    {
        bool result = false;

        try
        {
            // Public transactional wrapper around update_client_data for an unchanged id.
            Transaction();
            update_client_data(clientData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }
    /// <summary>
    /// Overload that can renumber a client: the row whose id is clientID receives clientData.ID as
    /// its new client_id, along with name and flag.
    /// </summary>
    public bool UpdateClientData(ClientData clientData , long clientID)
    {
        bool result = false;

        try
        {
            Transaction();
            // Example: clientID 21 with clientData.ID 31 moves the M_CLIENT row from 21 to 31;
            // other tables storing 21 are not changed here.
            update_client_data(clientData, clientID);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // グループ更新
    public bool UpdateGroupData(GroupData groupData)
    {
        bool result = false;

        try
        {
            Transaction();
            update_group_data(groupData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // ビューワー更新
    public bool UpdateViewerData(ViewerData viewerData)
    {
        bool result = false;

        try
        {
            Transaction();
            update_viewer_data(viewerData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // システム設定情報の更新
    public bool UpdateSystemConfig(string key, string value)
    {
        bool result = false;

        try
        {
            Transaction();

            // Only an existing key row is updated; a key without a row changes nothing and the
            // method still returns true.
            SqlUpdate sql = new SqlUpdate("M_SYSTEM_CONFIG");
            sql.SetValue("config_value", value);
            sql.WhereSql = "config_key = " + UTIL.QT(key);
            ExecuteSql(sql.Sql);

            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    /// <summary>
    /// Overwrites name, password, client and grant; Grant is stored as its integer enum value.
    /// </summary>
    private void update_user_data(UserData userData)
    {
        SqlUpdate sql = new SqlUpdate("M_USER");
        sql.SetValue("user_name", userData.Name);
        sql.SetValue("user_password", userData.Password);
        sql.SetValue("client_id", userData.ClientID);
        sql.SetValue("user_grant", (int)userData.Grant);
        sql.WhereSql = "user_id = " + UTIL.ToString(userData.ID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// client_group_id is set to its own value, which leaves it unchanged; name and flag carry the
    /// real update.
    /// </summary>
    public void update_client_group_data(ClientGroupData clientGroupData)
    {
        SqlUpdate sql = new SqlUpdate("M_CLIENT_GROUP");
        sql.SetValue("client_group_id", clientGroupData.ID);
        sql.SetValue("client_group_name", clientGroupData.Name);
        sql.SetValue("delete_flag", clientGroupData.DeleteFlag);
        sql.WhereSql = "client_group_id = " + UTIL.ToString(clientGroupData.ID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// Only name and delete_flag change; client_group_id is written only by insert_client_data.
    /// </summary>
    public void update_client_data(ClientData clientData)
    {
        SqlUpdate sql = new SqlUpdate("M_CLIENT");
        sql.SetValue("client_name", clientData.Name);
        sql.SetValue("delete_flag", clientData.DeleteFlag);
        sql.WhereSql = "client_id = " + UTIL.ToString(clientData.ID);
        ExecuteSql(sql.Sql);
    }

    public void update_client_data(ClientData clientData, long clientID)
    {
        SqlUpdate sql = new SqlUpdate("M_CLIENT");
        sql.SetValue("client_id", clientData.ID);
        sql.SetValue("client_name", clientData.Name);
        sql.SetValue("delete_flag", clientData.DeleteFlag);
        sql.WhereSql = "client_id = " + UTIL.ToString(clientID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// Only name and delete_flag change; this path cannot move a group to another client.
    /// </summary>
    public void update_group_data(GroupData groupData)
    {
        SqlUpdate sql = new SqlUpdate("M_GROUP");
        sql.SetValue("group_name", groupData.Name);
        sql.SetValue("delete_flag", groupData.DeleteFlag);
        sql.WhereSql = "group_id = " + UTIL.ToString(groupData.ID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// Writes name, address and flag, leaving client_id, group_id and status as stored.
    /// </summary>
    public void update_viewer_data(ViewerData viewerData)
    {
        SqlUpdate sql = new SqlUpdate("M_VIEWER");
        sql.SetValue("viewer_name", viewerData.Name);
        sql.SetValue("viewer_address", viewerData.IPAddress);
        sql.SetValue("delete_flag", viewerData.DeleteFlag);
        sql.WhereSql = "viewer_id = " + UTIL.ToString(viewerData.ID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// stop_flag is not written, so an update keeps the stored stop flag, while insert_program_data
    /// sets it.
    /// </summary>
    private void update_program_data(ProgramData programData)
    {
        SqlUpdate sql = new SqlUpdate("D_PROGRAM");
        sql.SetValue("program_name", programData.Name);
        sql.SetValue("client_id", programData.ClientID);
        sql.SetValue("interrupt_flag", programData.InterruptFlag);
        sql.SetValue("emergency_flag", programData.EmergencyFlag);
        sql.SetValue("random_flag", programData.RandomFlag);
        sql.WhereSql = "program_id = " + UTIL.ToString(programData.ID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// Colors are stored as Win32 integers through ColorTranslator.ToWin32, which keeps red, green
    /// and blue but drops alpha. Example: pure red gives 255 and pure blue gives 16711680.
    /// </summary>
    private void update_telop_data(TelopData telopData)
    {
        SqlUpdate sql = new SqlUpdate("D_TELOP");
        sql.SetValue("telop_name", telopData.Name);
        sql.SetValue("client_id", telopData.ClientID);
        sql.SetValue("telop_text", telopData.Text);
        sql.SetValue("font_name", telopData.FontName);
        sql.SetValue("font_size", telopData.FontSize);
        sql.SetValue("back_color", ColorTranslator.ToWin32(telopData.BackColor));
        sql.SetValue("font_color", ColorTranslator.ToWin32(telopData.FontColor));
        sql.SetValue("scroll_speed", telopData.ScrollSpeed);
        sql.SetValue("interrupt_flag", telopData.InterruptFlag);
        sql.SetValue("blink_flag", telopData.BlinkFlag);
        sql.WhereSql = "telop_id = " + UTIL.ToString(telopData.ID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// client_id is not rewritten; Priority is stored as its integer enum value and each weekday
    /// flag in its own column.
    /// </summary>
    private void update_program_schedule_data(ProgramScheduleData scheduleData)
    {
        SqlUpdate sql = new SqlUpdate("D_PROGRAM_SCHEDULE");
        sql.SetValue("program_id", scheduleData.ProgramID);
        sql.SetValue("start_date", scheduleData.StartDate);
        sql.SetValue("end_date", scheduleData.EndDate);
        sql.SetValue("start_time", scheduleData.StartTime);
        sql.SetValue("end_time", scheduleData.EndTime);
        sql.SetValue("sunday", scheduleData.Sunday);
        sql.SetValue("monday", scheduleData.Monday);
        sql.SetValue("tuesday", scheduleData.Tuesday);
        sql.SetValue("wednesday", scheduleData.Wednesday);
        sql.SetValue("thursday", scheduleData.Thursday);
        sql.SetValue("friday", scheduleData.Friday);
        sql.SetValue("saturday", scheduleData.Saturday);
        sql.SetValue("priority", (int)scheduleData.Priority);
        sql.WhereSql = "program_schedule_id = " + UTIL.ToString(scheduleData.ID);
        ExecuteSql(sql.Sql);
    }

    /// <summary>
    /// Same columns as the program schedule update, plus telop_align.
    /// </summary>
    private void update_telop_schedule_data(TelopScheduleData scheduleData)
    {
        SqlUpdate sql = new SqlUpdate("D_TELOP_SCHEDULE");
        sql.SetValue("telop_id", scheduleData.TelopID);
        sql.SetValue("telop_align", scheduleData.Alignment);
        sql.SetValue("start_date", scheduleData.StartDate);
        sql.SetValue("end_date", scheduleData.EndDate);
        sql.SetValue("start_time", scheduleData.StartTime);
        sql.SetValue("end_time", scheduleData.EndTime);
        sql.SetValue("sunday", scheduleData.Sunday);
        sql.SetValue("monday", scheduleData.Monday);
        sql.SetValue("tuesday", scheduleData.Tuesday);
        sql.SetValue("wednesday", scheduleData.Wednesday);
        sql.SetValue("thursday", scheduleData.Thursday);
        sql.SetValue("friday", scheduleData.Friday);
        sql.SetValue("saturday", scheduleData.Saturday);
        sql.SetValue("priority", (int)scheduleData.Priority);
        sql.WhereSql = "telop_schedule_id = " + UTIL.ToString(scheduleData.ID);
        ExecuteSql(sql.Sql);
    }

    // プログラム情報登録
    public bool InsertProgramData(ProgramData programData)
    {
        bool result = false;

        try
        {
            Transaction();

            // The id is drawn before any insert so the contents can reference it. The program is
            // stamped with this site's client id whatever the caller set.
            programData.ID = GetSequence("program_id");
            programData.ClientID = _client_id;

            // プログラム
            insert_program_data(programData);

            // コンテンツ一覧登録
            for (int i = 0; i < programData.ContentList.Count; i++)
            {
                ContentData contentData = programData.ContentList[i];
                contentData.ProgramID = programData.ID;
                // Content ids are drawn one per item after its ProgramID is set, all within the
                // same transaction as the program.
                contentData.ID = GetSequence("content_id");

                insert_content_data(contentData);
            }

            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // テロップ情報登録
    public bool InsertTelopData(TelopData telopData)
    {
        bool result = false;

        try
        {
            Transaction();

            // The telop gets a sequence id and this site's client id before insertion, overriding
            // any values the caller set.
            telopData.ID = GetSequence("telop_id");
            telopData.ClientID = _client_id;

            // テロップ
            insert_telop_data(telopData);

            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // プログラムスケジュール情報登録
    public bool InsertProgramScheduleData(ProgramScheduleData scheduleData)
    {
        bool result = false;

        try
        {
            Transaction();

            // Schedule row, day rows and viewer links are inserted under one new id in one
            // transaction, and the schedule is owned by this site through _client_id.
            scheduleData.ID = GetSequence("program_schedule_id");
            scheduleData.ClientID = _client_id;

            // プログラムスケジュール、日、ビューワー
            insert_program_schedule_data(scheduleData);
            insert_program_schedule_day(scheduleData);
            insert_program_schedule_viewer(scheduleData);

            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // プログラムスケジュール実行日登録
    public void insert_program_schedule_day(ProgramScheduleData scheduleData)
    {
        // Walks every calendar date from StartDate to EndDate inclusive, ignoring time parts, and
        // inserts a day row for each date whose weekday flag is set. Example: a Monday-to-Sunday
        // range with only the Monday and Wednesday flags yields two rows. An EndDate before
        // StartDate yields none.
        for (DateTime date = scheduleData.StartDate.Date;
             date <= scheduleData.EndDate.Date; date = date.AddDays(1))
        {
            if (is_insert_weekday(scheduleData, date))
            {
                SqlInsert sql = new SqlInsert("D_PROGRAM_SCHEDULE_DAY");
                sql.SetValue("program_schedule_id", scheduleData.ID);
                sql.SetValue("schedule_date", date.Date);
                ExecuteSql(sql.Sql);
            }
        }
    }

    // プログラムスケジュールビューワー割当登録
    public void insert_program_schedule_viewer(ProgramScheduleData scheduleData)
    {
        // Each entry in ViewerList, duplicates included, issues its own INSERT; an empty list
        // leaves the schedule with no viewers.
        foreach (ViewerData viewerData in scheduleData.ViewerList)
        {
            SqlInsert sql = new SqlInsert("L_PROGRAM_SCHEDULE_VIEWER");
            sql.SetValue("program_schedule_id", scheduleData.ID);
            sql.SetValue("viewer_id", viewerData.ID);
            ExecuteSql(sql.Sql);
        }
    }

    // テロップスケジュール情報登録
    public bool InsertTelopScheduleData(TelopScheduleData scheduleData)
    {
        bool result = false;

        try
        {
            Transaction();
            // Same sequence as InsertProgramScheduleData, with ids from the telop schedule
            // sequence.
            scheduleData.ID = GetSequence("telop_schedule_id");
            scheduleData.ClientID = _client_id;

            // テロップスケジュール、日、ビューワー
            insert_telop_schedule_data(scheduleData);
            insert_telop_schedule_day(scheduleData);
            insert_telop_schedule_viewer(scheduleData);

            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // テロップスケジュール実行日登録
    public void insert_telop_schedule_day(TelopScheduleData scheduleData)
    {
        // Same date walk as insert_program_schedule_day, writing D_TELOP_SCHEDULE_DAY rows.
        for (DateTime date = scheduleData.StartDate.Date;
             date <= scheduleData.EndDate.Date; date = date.AddDays(1))
        {
            if (is_insert_weekday(scheduleData, date))
            {
                SqlInsert sql = new SqlInsert("D_TELOP_SCHEDULE_DAY");
                sql.SetValue("telop_schedule_id", scheduleData.ID);
                sql.SetValue("schedule_date", date.Date);
                ExecuteSql(sql.Sql);
            }
        }
    }

    // テロップスケジュールビューワー割当登録
    public void insert_telop_schedule_viewer(TelopScheduleData scheduleData)
    {
        // One D_TELOP_SCHEDULE_VIEWER row per listed viewer.
        foreach (ViewerData viewerData in scheduleData.ViewerList)
        {
            SqlInsert sql = new SqlInsert("L_TELOP_SCHEDULE_VIEWER");
            sql.SetValue("telop_schedule_id", scheduleData.ID);
            sql.SetValue("viewer_id", viewerData.ID);
            ExecuteSql(sql.Sql);
        }
    }

    // スケジュールのスケジュール日への割当が必要かを調べる
    // 指定されたスケジュールの割り当て日が必要ならば true そうでなければ false
    private bool is_insert_weekday(ScheduleData scheduleData, DateTime checkDate)
    {
        // Maps DayOfWeek to the matching flag. result starts false, so a value outside the seven
        // cases returns false. The IsUpdate checks use the same mapping.
        bool result = false;

        // 割り当てが必要な曜日かを調べる
        switch (checkDate.DayOfWeek)
        {
            case DayOfWeek.Sunday:
                result = scheduleData.Sunday;
                break;
            case DayOfWeek.Monday:
                result = scheduleData.Monday;
                break;
            case DayOfWeek.Tuesday:
                result = scheduleData.Tuesday;
                break;
            case DayOfWeek.Wednesday:
                result = scheduleData.Wednesday;
                break;
            case DayOfWeek.Thursday:
                result = scheduleData.Thursday;
                break;
            case DayOfWeek.Friday:
                result = scheduleData.Friday;
                break;
            case DayOfWeek.Saturday:
                result = scheduleData.Saturday;
                break;
        }

        return result;
    }

    // ユーザ情報登録
    public bool InsertUserData(UserData userData)
    {
        bool result = false;

        try
        {
            Transaction();
            // User ids also come from GetSequence, so they end in 0 on the center server and in 1
            // elsewhere.
            userData.ID = GetSequence("user_id");
            insert_user_data(userData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // クライアントグループ情報登録
    public bool InsertClientGroupData(ClientGroupData clientGroupData)
    {
        bool result = false;

        try
        {
            Transaction();

            clientGroupData.ID = GetSequence("client_group_id");
            // A new client group starts undeleted whatever flag the caller set.
            clientGroupData.DeleteFlag = false;
            insert_client_group_data(clientGroupData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // クライアント情報登録
    public bool InsertClientData(ClientData clientData)
    {
        bool result = false;

        try
        {
            Transaction();

            clientData.ID = GetSequence("client_id");
            // A new client starts undeleted; client_group_id is taken from the caller's object.
            clientData.DeleteFlag = false;
            insert_client_data(clientData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // グループ情報登録
    public bool InsertGroupData(GroupData groupData)
    {
        bool result = false;

        try
        {
            Transaction();
            // Only the id is assigned here; the group keeps the caller's ClientID and DeleteFlag.
            groupData.ID = GetSequence("group_id");
            insert_group_data(groupData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    // ビューワー情報登録
    public bool InsertViewerData(ViewerData viewerData)
    {
        bool result = false;

        try
        {
            Transaction();
            // Only the id is assigned here; client, group, address and flag come from the caller.
            viewerData.ID = GetSequence("viewer_id");
            insert_viewer_data(viewerData);
            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }


    /// <summary>
    /// Inserts one D_PLAYLOG row in its own transaction, with an id from the playlog sequence.
    /// </summary>
    public bool InsertPlayLog(ContentPlayLogData playLogData)
    {
        bool result = false;

        try
        {
            Transaction();

            SqlInsert sql = new SqlInsert("D_PLAYLOG");
            sql.SetValue("playlog_id", GetSequence("playlog_id"));
            sql.SetValue("client_id", playLogData.ClientID);
            sql.SetValue("viewer_id", playLogData.ViewerID);
            sql.SetValue("program_name", playLogData.ProgramName);
            sql.SetValue("content_data", playLogData.ContentData);
            sql.SetValue("start_time", playLogData.StartTime);
            sql.SetValue("end_time", playLogData.EndTime);
            TimeSpan time = playLogData.EndTime - playLogData.StartTime;
            // play_seconds is the full TotalSeconds of EndTime minus StartTime, fractions
            // included, rather than playLogData.PlayTime.
            sql.SetValue("play_seconds", time.TotalSeconds);
            ExecuteSql(sql.Sql);

            Commit();
            result = true;
        }
        catch (Exception ex)
        {
            Rollback();
            _log.Error(ex.Message);
        }

        return result;
    }

    private void insert_user_data(UserData userData)
    {
        // user_grant receives the integer value of the Grant enum.
        SqlInsert sql = new SqlInsert("M_USER");
        sql.SetValue("user_id", userData.ID);
        sql.SetValue("user_name", userData.Name);
        sql.SetValue("user_password", userData.Password);
        sql.SetValue("client_id", userData.ClientID);
        sql.SetValue("user_grant", (int)userData.Grant);
        ExecuteSql(sql.Sql);
    }

    private void insert_client_group_data(ClientGroupData clientGroupData)
    {
        SqlInsert sql = new SqlInsert("M_CLIENT_GROUP");
        sql.SetValue("client_group_id", clientGroupData.ID);
        sql.SetValue("client_group_name", clientGroupData.Name);
        sql.SetValue("delete_flag", clientGroupData.DeleteFlag);
        ExecuteSql(sql.Sql);
    }

    private void insert_client_data(ClientData clientData)
    {
        // client_group_id is written only here, not by update_client_data.
        SqlInsert sql = new SqlInsert("M_CLIENT");
        sql.SetValue("client_id", clientData.ID);
        sql.SetValue("client_name", clientData.Name);
        sql.SetValue("client_group_id", clientData.ClientGroupID);
        sql.SetValue("delete_flag", clientData.DeleteFlag);
        ExecuteSql(sql.Sql);
    }

    private void insert_group_data(GroupData groupData)
    {
        SqlInsert sql = new SqlInsert("M_GROUP");
        sql.SetValue("group_id", groupData.ID);
        sql.SetValue("group_name", groupData.Name);
        sql.SetValue("client_id", groupData.ClientID);
        sql.SetValue("delete_flag", groupData.DeleteFlag);
        ExecuteSql(sql.Sql);
    }

    private void insert_viewer_data(ViewerData viewerData)
    {
        // status is set to 1 on insert and is not changed by update_viewer_data.
        SqlInsert sql = new SqlInsert("M_VIEWER");
        sql.SetValue("viewer_id", viewerData.ID);
        sql.SetValue("client_id", viewerData.ClientID);
        sql.SetValue("group_id", viewerData.GroupID);
        sql.SetValue("viewer_name", viewerData.Name);
        sql.SetValue("viewer_address", viewerData.IPAddress);
        sql.SetValue("status", 1);
        sql.SetValue("delete_flag", viewerData.DeleteFlag);
        ExecuteSql(sql.Sql);
    }

    private void insert_program_data(ProgramData programData)
    {
        // stop_flag is written only on insert; updates keep it.
        SqlInsert sql = new SqlInsert("D_PROGRAM");
        sql.SetValue("program_id", programData.ID);
        sql.SetValue("program_name", programData.Name);
        sql.SetValue("client_id", programData.ClientID);
        sql.SetValue("interrupt_flag", programData.InterruptFlag);
        sql.SetValue("emergency_flag", programData.EmergencyFlag);
        sql.SetValue("stop_flag", programData.StopFlag);
        sql.SetValue("random_flag", programData.RandomFlag);
        ExecuteSql(sql.Sql);
    }

    private void insert_content_data(ContentData contentData)
    {
        SqlInsert sql = new SqlInsert("D_CONTENT");
        sql.SetValue("content_id", contentData.ID);
        sql.SetValue("program_id", contentData.ProgramID);
        sql.SetValue("content_kind_id", (int)contentData.ContentKindID);
        sql.SetValue("content_order", contentData.Order);
        sql.SetValue("content_playtime", contentData.PlayTime);

        // Which data columns are filled depends on the kind. Other kinds get only the common
        // columns, and unset data columns take the table default.
        switch (contentData.ContentKindID)
        {
            case ContentKind.File:
                sql.SetValue("content_data_1", contentData.Data[0]);
                // For file contents, Data[0] is the stored name under ContentsPath and
                // content_data_2 keeps only the source file's name without its folder. Example: a
                // source path dir\clip.mp4 stores clip.mp4.
                sql.SetValue("content_data_2", Path.GetFileName(contentData.Data[1]));
                if (contentData.UploadFlag)
                {
                    // File.Copy without overwrite throws when the target exists or the source is
                    // missing, which aborts the caller's transaction. A file already copied is not
                    // removed again on rollback.
                    File.Copy(contentData.Data[1], Path.Combine(_contents_path, contentData.Data[0]));
                }
                break;
            case ContentKind.Web:
                // Web contents store both data values unchanged.
                sql.SetValue("content_data_1", contentData.Data[0]);
                sql.SetValue("content_data_2", contentData.Data[1]);
                break;
            case ContentKind.Video:
                // Video contents store only the first data value.
                sql.SetValue("content_data_1", contentData.Data[0]);
                break;
        }

        ExecuteSql(sql.Sql);
    }

    private void insert_telop_data(TelopData telopData)
    {
        // Same Win32 color encoding as update_telop_data.
        SqlInsert sql = new SqlInsert("D_TELOP");
        sql.SetValue("telop_id", telopData.ID);
        sql.SetValue("telop_name", telopData.Name);
        sql.SetValue("client_id", telopData.ClientID);
        sql.SetValue("telop_text", telopData.Text);
        sql.SetValue("font_name", telopData.FontName);
        sql.SetValue("font_size", telopData.FontSize);
        sql.SetValue("back_color", ColorTranslator.ToWin32(telopData.BackColor));
        sql.SetValue("font_color", ColorTranslator.ToWin32(telopData.FontColor));
        sql.SetValue("scroll_speed", telopData.ScrollSpeed);
        sql.SetValue("interrupt_flag", telopData.InterruptFlag);
        sql.SetValue("blink_flag", telopData.BlinkFlag);
        ExecuteSql(sql.Sql);
    }

    private void insert_program_schedule_data(ProgramScheduleData scheduleData)
    {
        // client_id comes from the data object: InsertProgramScheduleData sets it to this site,
        // while imported rows keep the exporting site's value.
        SqlInsert sql = new SqlInsert("D_PROGRAM_SCHEDULE");
        sql.SetValue("program_schedule_id", scheduleData.ID);
        sql.SetValue("program_id", scheduleData.ProgramID);
        sql.SetValue("client_id", scheduleData.ClientID);
        sql.SetValue("start_date", scheduleData.StartDate);
        sql.SetValue("end_date", scheduleData.EndDate);
        sql.SetValue("start_time", scheduleData.StartTime);
        sql.SetValue("end_time", scheduleData.EndTime);
        sql.SetValue("sunday", scheduleData.Sunday);
        sql.SetValue("monday", scheduleData.Monday);
        sql.SetValue("tuesday", scheduleData.Tuesday);
        sql.SetValue("wednesday", scheduleData.Wednesday);
        sql.SetValue("thursday", scheduleData.Thursday);
        sql.SetValue("friday", scheduleData.Friday);
        sql.SetValue("saturday", scheduleData.Saturday);
        sql.SetValue("priority", (int)scheduleData.Priority);
        ExecuteSql(sql.Sql);
    }

    private void insert_telop_schedule_data(TelopScheduleData scheduleData)
    {
        // Same rule for client_id as in insert_program_schedule_data, plus telop_align.
        SqlInsert sql = new SqlInsert("D_TELOP_SCHEDULE");
        sql.SetValue("telop_schedule_id", scheduleData.ID);
        sql.SetValue("telop_id", scheduleData.TelopID);
        sql.SetValue("client_id", scheduleData.ClientID);
        sql.SetValue("telop_align", scheduleData.Alignment);
        sql.SetValue("start_date", scheduleData.StartDate);
        sql.SetValue("end_date", scheduleData.EndDate);
        sql.SetValue("start_time", scheduleData.StartTime);
        sql.SetValue("end_time", scheduleData.EndTime);
        sql.SetValue("sunday", scheduleData.Sunday);
        sql.SetValue("monday", scheduleData.Monday);
        sql.SetValue("tuesday", scheduleData.Tuesday);
        sql.SetValue("wednesday", scheduleData.Wednesday);
        sql.SetValue("thursday", scheduleData.Thursday);
        sql.SetValue("friday", scheduleData.Friday);
        sql.SetValue("saturday", scheduleData.Saturday);
        sql.SetValue("priority", (int)scheduleData.Priority);
        ExecuteSql(sql.Sql);
    }

    // 操作履歴を登録
    public void InsertOperationLog(string operationLog)
    {
        // Shorthand for a successful operation with no parameter.
        InsertOperationLog(operationLog, true);
    }

    // 操作履歴を登録
    public void InsertOperationLog(string operationLog, string param1)
    {
        // Shorthand for a successful operation with one parameter.
        InsertOperationLog(operationLog, param1, true);
    }

    // 操作履歴を登録
    public void InsertOperationLog(string operationLog, string param1, bool success)
    {
        // The parameter is appended in brackets. Example: operation Save with param1 42 gives the
        // text Save [42].
        InsertOperationLog(operationLog + " [" + param1 + "]", success);
    }

    // 操作履歴を登録
    public void InsertOperationLog(string operationLog, bool success)
    {

        // Runs outside any transaction of its own. ClientName comes from GetClientData, which
        // returns null for a missing or flagged client, so this site's M_CLIENT row must exist
        // with delete_flag 0.
        OperationLogData opLog = new OperationLogData();

        opLog.ClientID = this.ClientID;
        opLog.ClientName = this.GetClientData(this.ClientID).Name;
        // User id and name come from the LoginUserData singleton, so the log records whoever is
        // logged in on this process.
        opLog.UserID = LoginUserData.Instance.UserID;
        opLog.UserName = LoginUserData.Instance.UserName;
        opLog.Operation = operationLog;
        opLog.OperationDetail = operationLog;
        opLog.OperationDateTime = DateTime.Now;

        SqlInsert sql = new SqlInsert("D_OPERATIONLOG");
        sql.SetValue("client_id", opLog.ClientID);
        sql.SetValue("client_name", opLog.ClientName);
        sql.SetValue("user_id", opLog.UserID);
        sql.SetValue("user_name", opLog.UserName);
        sql.SetValue("operation", opLog.Operation);
        sql.SetValue("operation_detail", opLog.OperationDetail);
        sql.SetValue("operation_datetime", opLog.OperationDateTime);
        // Success is stored as 1 and failure as 0.
        sql.SetValue("operation_result", success ? 1 : 0);
        ExecuteSql(sql.Sql);

        // サーバー以外は集計用のログファイルも出力しておく
        if (!this.IsCenterServer)
        {
            // On sites other than the center server, the same INSERT text is also appended to a
            // .sql file named by the 14-digit local time stamp under the client's
            // OperationLogPath. Calls within the same second append to one file.
            ClientConstant clientConstant = new ClientConstant(this.ClientID);
            string file_name = System.IO.Path.Combine(clientConstant.OperationLogPath, DateTime.Now.ToString("yyyyMMddHHmmss") + ".sql");

            System.IO.StreamWriter sw = new System.IO.StreamWriter(file_name, true);
            try
            {
                string outLogText = sql.Sql;
                // Line breaks in the generated SQL become spaces, so each statement occupies
                // exactly one line of the file.
                outLogText = outLogText.Replace("\n", " ");
                outLogText = outLogText.Replace("\r", " ");
                sw.WriteLine(outLogText);
            }
            finally
            {
                // finally closes the writer even when WriteLine throws.
                sw.Close();
            }
        }
    }

    // 指定された期間に実行されるプログラムスケジュールの
    // リストを作成する
    public List<ProgramSchedulePlayData> GetProgramSchedulePlayList(DateTime startDate, DateTime endDate, ViewerData viewerData)
    {
        // Dates are compared as yyyy/MM/dd text, so time parts of startDate and endDate are
        // ignored and both ends are inclusive.
        string sStartDate = startDate.ToString("yyyy/MM/dd");
        string sEndDate = endDate.ToString("yyyy/MM/dd");

        List<ProgramSchedulePlayData> results = new List<ProgramSchedulePlayData>();
        // Returns one row per schedule day, linked viewer and program, leaving out schedules whose
        // start and end times are equal. Rows are sorted by date, start time, priority, then end
        // time.
        string sql =

"SELECT * FROM  " + UTIL.CRLF +
"    D_PROGRAM, " + UTIL.CRLF +
"    D_PROGRAM_SCHEDULE,  " + UTIL.CRLF +
"    D_PROGRAM_SCHEDULE_DAY, " + UTIL.CRLF +
"    L_PROGRAM_SCHEDULE_VIEWER " + UTIL.CRLF +

" WHERE D_PROGRAM_SCHEDULE.program_schedule_id = D_PROGRAM_SCHEDULE_DAY.program_schedule_id " + UTIL.CRLF +
"  AND  D_PROGRAM_SCHEDULE.program_schedule_id = L_PROGRAM_SCHEDULE_VIEWER.program_schedule_id " + UTIL.CRLF +
"  AND  D_PROGRAM_SCHEDULE.program_id = D_PROGRAM.program_id " + UTIL.CRLF +
"  AND  D_PROGRAM_SCHEDULE_DAY.schedule_date >= " + UTIL.QT(sStartDate) + UTIL.CRLF +
"  AND  D_PROGRAM_SCHEDULE_DAY.schedule_date <= " + UTIL.QT(sEndDate) + UTIL.CRLF +
"  AND  L_PROGRAM_SCHEDULE_VIEWER.viewer_id = " + viewerData.ID.ToString() + UTIL.CRLF +
"  AND  D_PROGRAM_SCHEDULE.start_time <> D_PROGRAM_SCHEDULE.end_time " + UTIL.CRLF +// 開始と終了時刻が同じものは含めない
" ORDER BY D_PROGRAM_SCHEDULE_DAY.schedule_date, D_PROGRAM_SCHEDULE.start_time, D_PROGRAM_SCHEDULE.priority, D_PROGRAM_SCHEDULE.end_time ";

        // Each joined row is turned into a ProgramSchedulePlayData in query order.
        IDataReader reader = OpenCursor(sql);

        while (reader.Read())
        {
            ProgramSchedulePlayData scheduleData = new ProgramSchedulePlayData(reader);
            results.Add(scheduleData);
        }

        reader.Close();

        return results;
    }

    // 指定された期間に実行されるテロップスケジュールの
    // リストを作成する
    public List<TelopSchedulePlayData> GetTelopSchedulePlayList(DateTime startDate, DateTime endDate, ViewerData viewerData)
    {
        // Telop counterpart of GetProgramSchedulePlayList, with the same inclusive text-date range
        // and the same ordering.
        string sStartDate = startDate.ToString("yyyy/MM/dd");
        string sEndDate = endDate.ToString("yyyy/MM/dd");

        List<TelopSchedulePlayData> results = new List<TelopSchedulePlayData>();
        string sql =

"SELECT * FROM  " + UTIL.CRLF +
"    D_TELOP,  " + UTIL.CRLF +
"    D_TELOP_SCHEDULE,  " + UTIL.CRLF +
"    D_TELOP_SCHEDULE_DAY, " + UTIL.CRLF +
"    L_TELOP_SCHEDULE_VIEWER " + UTIL.CRLF +

" WHERE D_TELOP_SCHEDULE.telop_schedule_id = D_TELOP_SCHEDULE_DAY.telop_schedule_id " + UTIL.CRLF +
"  AND  D_TELOP_SCHEDULE.telop_schedule_id = L_TELOP_SCHEDULE_VIEWER.telop_schedule_id " + UTIL.CRLF +
"  AND  D_TELOP_SCHEDULE.telop_id = D_TELOP.telop_id " + UTIL.CRLF +
"  AND  D_TELOP_SCHEDULE_DAY.schedule_date >= " + UTIL.QT(sStartDate) + UTIL.CRLF +
"  AND  D_TELOP_SCHEDULE_DAY.schedule_date <= " + UTIL.QT(sEndDate) + UTIL.CRLF +
"  AND  L_TELOP_SCHEDULE_VIEWER.viewer_id = " + viewerData.ID.ToString() + UTIL.CRLF +
"  AND  D_TELOP_SCHEDULE.start_time <> D_TELOP_SCHEDULE.end_time " + UTIL.CRLF +// 開始と終了時刻が同じものは含めない
" ORDER BY D_TELOP_SCHEDULE_DAY.schedule_date, D_TELOP_SCHEDULE.start_time, D_TELOP_SCHEDULE.priority, D_TELOP_SCHEDULE.end_time ";

        // Each joined row is turned into a TelopSchedulePlayData in query order.
        IDataReader reader = OpenCursor(sql);

        while (reader.Read())
        {
            TelopSchedulePlayData scheduleData = new TelopSchedulePlayData(reader);
            results.Add(scheduleData);
        }

        reader.Close();

        return results;
    }

    /// <summary>
    /// True only when the configured client id is 1; this decides the GetSequence suffix, the user
    /// and client list filters and operation log file output.
    /// </summary>
    public bool IsCenterServer { get { return _client_id == 1; } }

    public string RootPath { get { return _root_path; } }

    /// <summary>
    /// Example: client 21 gives the client folder under the root plus 21.
    /// </summary>
    public string GetClientRootPath(long clientID)
    {
        return Path.Combine(_client_root, clientID.ToString());
    }

    /// <summary>
    /// The IP address text is used as the folder name under the viewer folder, as given.
    /// </summary>
    public string GetViewerRootPath(string ipAddress)
    {
        return Path.Combine(_viewer_broadcasts_path, ipAddress);
    }

    public string ContentsPath { get { return _contents_path; } }

    /// <summary>
    /// A new ClientConstant is built on each call; nothing is cached.
    /// </summary>
    public ClientConstant GetClientConstant(long clientID)
    {
        return new ClientConstant(clientID);
    }

    public string ViewerBroadcastFilesPath { get { return _viewer_broadcasts_path; } }

    public long ClientID { get { return _client_id; } }

    // 認証処理
    public bool Authentication(string userName, string password)
    {
        // True when at least one M_USER row matches the user name and password and belongs to this
        // site's client id; users of other sites cannot log in here.
        string sql =

"SELECT * FROM M_USER " + UTIL.CRLF +

" WHERE M_USER.user_name      = " + UTIL.DBQT(userName) + UTIL.CRLF +
"  AND  M_USER.user_password  = " + UTIL.DBQT(password) + UTIL.CRLF +
"  AND  M_USER.client_id      = " + UTIL.ToString(_client_id);

        IDataReader reader = OpenCursor(sql);
        bool result = false;

        result = reader.Read();

        reader.Close();

        return result;
    }

    // データ更新が可能かを調べる
    // プログラムスケジュール
    public bool IsUpdateProgramScheduleData(ProgramScheduleData scheduleData)
    {   // スケジュールの対象となる各日
        // Returns false at the first conflict. It checks each scheduled date, then each listed
        // viewer in turn, with two checks per date and viewer.
        for (DateTime date = scheduleData.StartDate.Date;
            date <= scheduleData.EndDate.Date;
            date = date.AddDays(1))
        {   // 割当が必要なスケジュール日のみを対象とする
            if (is_insert_weekday(scheduleData, date))
            {   // 同時に再生するビューワーごとに調べる
                foreach (ViewerData viewerData in scheduleData.ViewerList)
                {
                    // 同時に再生するビューワーはスケジュールのみを見るのでスタートとエンドが同じ時刻のスケジュールは無視しているが、
                    // 画面上で入力できる場合と、時刻逆転を回避しているため、この場合は除いている）
                    string sql =
"SELECT V_NORMAL_PROGRAM_SCHEDULE.* FROM V_NORMAL_PROGRAM_SCHEDULE, D_PROGRAM_SCHEDULE_DAY, L_PROGRAM_SCHEDULE_VIEWER " + UTIL.CRLF +
" WHERE V_NORMAL_PROGRAM_SCHEDULE.program_schedule_id = D_PROGRAM_SCHEDULE_DAY.program_schedule_id " + UTIL.CRLF +
"  AND  V_NORMAL_PROGRAM_SCHEDULE.program_schedule_id = L_PROGRAM_SCHEDULE_VIEWER.program_schedule_id " + UTIL.CRLF +
"  AND  D_PROGRAM_SCHEDULE_DAY.schedule_date = " + UTIL.DBQT(date.ToString("yyyy/MM/dd")) + UTIL.CRLF +
"  AND  to_char(V_NORMAL_PROGRAM_SCHEDULE.start_time, 'HH24:MI:SS') = " + UTIL.DBQT(scheduleData.StartTime.ToString("HH:mm:ss")) + UTIL.CRLF +
"  AND  V_NORMAL_PROGRAM_SCHEDULE.program_schedule_id != " + UTIL.ToString(scheduleData.ID) + UTIL.CRLF +
"  AND  L_PROGRAM_SCHEDULE_VIEWER.viewer_id = " + UTIL.ToString(viewerData.ID);

                    // First check: another normal schedule on the same date and viewer starting at
                    // the same HH:mm:ss is a conflict, whichever client owns it. Example: an
                    // existing 09:00:00 start blocks any new 09:00:00 start for that viewer and
                    // day.
                    IDataReader reader = OpenCursor(sql);
                    bool exists = reader.Read();
                    reader.Close();

                    if (exists == true)
                    {
                        return false;
                    }

                    // 自分自身のデータと時刻がかぶっていないかを調べる

                    // 終了時刻が開始時刻よりも小さい場合は終了時刻を
                    // 翌日の時刻とみなして、日付も翌日に進めて比較できるようにする
                    ScheduleDateTime checkDateTime = new ScheduleDateTime();
                    // The candidate interval is built on the checked date; an end earlier than the
                    // start rolls into the next day. Example: 23:00 to 01:00 becomes that date at
                    // 23:00 to the next day at 01:00. Equal times give an empty interval.
                    checkDateTime.StartDateTime = date.Date.Add(scheduleData.StartTime.TimeOfDay);
                    checkDateTime.EndDateTime = date.Date.Add(scheduleData.EndTime.TimeOfDay);

                    if (checkDateTime.EndDateTime < checkDateTime.StartDateTime)
                    {
                        checkDateTime.EndDateTime = checkDateTime.EndDateTime.AddDays(1);
                    }

                    // 同時に再生するビューワーはスケジュールのみを見るのでスタートとエンドが同じ時刻のスケジュールは無視しているが、
                    // 画面上で入力できる場合と、時刻逆転を回避しているため、この場合は除いている）
                    sql =
"SELECT V_NORMAL_PROGRAM_SCHEDULE.*, D_PROGRAM_SCHEDULE_DAY.* FROM V_NORMAL_PROGRAM_SCHEDULE, D_PROGRAM_SCHEDULE_DAY, L_PROGRAM_SCHEDULE_VIEWER " + UTIL.CRLF +
" WHERE V_NORMAL_PROGRAM_SCHEDULE.program_schedule_id = D_PROGRAM_SCHEDULE_DAY.program_schedule_id " + UTIL.CRLF +
"  AND  V_NORMAL_PROGRAM_SCHEDULE.program_schedule_id = L_PROGRAM_SCHEDULE_VIEWER.program_schedule_id " + UTIL.CRLF +
"  AND  V_NORMAL_PROGRAM_SCHEDULE.client_id = " + UTIL.ToString(scheduleData.ClientID) + UTIL.CRLF + // 他のクライアントのデータと時刻がぶかないように１日の前後を探す。
"  AND  D_PROGRAM_SCHEDULE_DAY.schedule_date >= " + UTIL.DBQT(date.AddDays(-1).ToString("yyyy/MM/dd")) + UTIL.CRLF +
"  AND  D_PROGRAM_SCHEDULE_DAY.schedule_date <= " + UTIL.DBQT(date.AddDays(1).ToString("yyyy/MM/dd")) + UTIL.CRLF +
"  AND  L_PROGRAM_SCHEDULE_VIEWER.viewer_id = " + UTIL.ToString(viewerData.ID) + UTIL.CRLF +
"  AND  V_NORMAL_PROGRAM_SCHEDULE.program_schedule_id != " + UTIL.ToString(scheduleData.ID) + UTIL.CRLF +
" ORDER BY D_PROGRAM_SCHEDULE_DAY.schedule_date, V_NORMAL_PROGRAM_SCHEDULE.start_time, V_NORMAL_PROGRAM_SCHEDULE.end_time";

                    // The second query loads this client's other normal schedules for the viewer
                    // from the day before to the day after, so intervals crossing midnight from
                    // either side are seen. Rows are sorted by date, start and end.
                    reader = OpenCursor(sql);
                    List<ScheduleDateTime> scheduleTimeList = new List<ScheduleDateTime>();

                    while (reader.Read())
                    {
                        ScheduleDateTime scheduleDateTime = new ScheduleDateTime();
                        DateTime scheduleDate = UTIL.ToDateTime(reader["schedule_date"]).Date;

                        scheduleDateTime.StartDateTime = scheduleDate.Add(UTIL.ToDateTime(reader["start_time"]).TimeOfDay);
                        // Existing intervals roll into the next day when the end is at or before
                        // the start. An equal start and end therefore counts as a full 24 hours
                        // here, whereas the candidate rolls only when its end is strictly earlier.
                        scheduleDateTime.EndDateTime = scheduleDate.Add(UTIL.ToDateTime(reader["end_time"]).TimeOfDay);

                        // 終了時刻が開始時刻よりも小さい場合は終了時刻を
                        // 翌日の時刻とみなして、日付も翌日に進めて比較できるようにする
                        if (scheduleDateTime.EndDateTime <= scheduleDateTime.StartDateTime)
                        {
                            scheduleDateTime.EndDateTime = scheduleDateTime.EndDateTime.AddDays(1);
                        }
                        scheduleTimeList.Add(scheduleDateTime);
                    }

                    reader.Close();

                    // スケジュールの時刻が指定された時刻と重なっていないか
                    // また、昇順になっているかを調べる
                    DateTime lastEnddate = DateTime.MinValue;

                    // Only existing intervals overlapping the candidate are compared. The test
                    // uses <= on the existing end, so a candidate starting exactly when an
                    // existing one ends still counts as overlapping it.
                    for (int i = 0; i < scheduleTimeList.Count; i++)
                    {
                        // 重なっていないか
                        if ((checkDateTime.StartDateTime <= scheduleTimeList[i].EndDateTime)
                            && (checkDateTime.EndDateTime > scheduleTimeList[i].StartDateTime))
                        {
                            // 昇順になっているか
                            // new.start < last.end
                            if (lastEnddate > scheduleTimeList[i].StartDateTime)
                            {
                                // Example: candidate 10:00-11:00 with existing 09:30-10:30 and
                                // 10:15-10:45 fails here at the second interval, since 10:15 is
                                // before 10:30. A single existing 09:30-10:30 passes.
                                return false;
                            }

                            // lastEnddate advances only over overlapping intervals, so
                            // non-overlapping ones in between do not affect the ordering test.
                            lastEnddate = scheduleTimeList[i].EndDateTime;
                        }
                    }
                }
            }
        }

        // Also reached when no date matches a weekday flag or ViewerList is empty, since no check
        // runs then.
        return true;
    }

    // データ更新が可能かを調べる
    // テロップスケジュール
    public bool IsUpdateTelopScheduleData(TelopScheduleData scheduleData)
    {   // スケジュールの対象となる各日

        // Runs the same two checks as IsUpdateProgramScheduleData against V_NORMAL_TELOP_SCHEDULE,
        // D_TELOP_SCHEDULE_DAY and L_TELOP_SCHEDULE_VIEWER.
        for (DateTime date = scheduleData.StartDate.Date;
            date <= scheduleData.EndDate.Date;
            date = date.AddDays(1))
        {   // 割当が必要なスケジュール日のみを対象とする
            if (is_insert_weekday(scheduleData, date))
            {   // 同時に再生するビューワーごとに調べる
                foreach (ViewerData viewerData in scheduleData.ViewerList)
                {
                    // 同時に再生するビューワーはスケジュールのみを見るのでスタートとエンドが同じ時刻のスケジュールは無視しているが、
                    // 画面上で入力できる場合と、時刻逆転を回避しているため、この場合は除いている）
                    string sql =
"SELECT V_NORMAL_TELOP_SCHEDULE.* FROM V_NORMAL_TELOP_SCHEDULE, D_TELOP_SCHEDULE_DAY, L_TELOP_SCHEDULE_VIEWER " + UTIL.CRLF +
" WHERE V_NORMAL_TELOP_SCHEDULE.telop_schedule_id = D_TELOP_SCHEDULE_DAY.telop_schedule_id " + UTIL.CRLF +
"  AND  V_NORMAL_TELOP_SCHEDULE.telop_schedule_id = L_TELOP_SCHEDULE_VIEWER.telop_schedule_id " + UTIL.CRLF +
"  AND  D_TELOP_SCHEDULE_DAY.schedule_date = " + UTIL.DBQT(date.ToString("yyyy/MM/dd")) + UTIL.CRLF +
"  AND  to_char(V_NORMAL_TELOP_SCHEDULE.start_time, 'HH24:MI:SS') = " + UTIL.DBQT(scheduleData.StartTime.ToString("HH:mm:ss")) + UTIL.CRLF +
"  AND  V_NORMAL_TELOP_SCHEDULE.telop_schedule_id != " + UTIL.ToString(scheduleData.ID) + UTIL.CRLF +
"  AND  L_TELOP_SCHEDULE_VIEWER.viewer_id = " + UTIL.ToString(viewerData.ID);

                    // Same-start-time check for telops, again across all clients.
                    IDataReader reader = OpenCursor(sql);
                    bool exists = reader.Read();
                    reader.Close();

                    if (exists == true)
                    {
                        return false;
                    }

                    // 自分自身のデータと時刻がかぶっていないかを調べる
                    // 終了時刻が開始時刻よりも小さい場合は終了時刻を
                    // 翌日の時刻とみなして、日付も翌日に進めて比較できるようにする
                    ScheduleDateTime checkDateTime = new ScheduleDateTime();
                    // Candidate interval with the same midnight roll as the program check.
                    checkDateTime.StartDateTime = date.Date.Add(scheduleData.StartTime.TimeOfDay);
                    checkDateTime.EndDateTime = date.Date.Add(scheduleData.EndTime.TimeOfDay);

                    if (checkDateTime.EndDateTime < checkDateTime.StartDateTime)
                    {
                        checkDateTime.EndDateTime = checkDateTime.EndDateTime.AddDays(1);
                    }

                    // 同時に再生するビューワーはスケジュールのみを見るのでスタートとエンドが同じ時刻のスケジュールは無視しているが、
                    // 画面上で入力できる場合と、時刻逆転を回避しているため、この場合は除いている）
                    sql =
"SELECT V_NORMAL_TELOP_SCHEDULE.*, D_TELOP_SCHEDULE_DAY.* FROM V_NORMAL_TELOP_SCHEDULE, D_TELOP_SCHEDULE_DAY, L_TELOP_SCHEDULE_VIEWER " + UTIL.CRLF +
" WHERE V_NORMAL_TELOP_SCHEDULE.telop_schedule_id = D_TELOP_SCHEDULE_DAY.telop_schedule_id " + UTIL.CRLF +
"  AND  V_NORMAL_TELOP_SCHEDULE.telop_schedule_id = L_TELOP_SCHEDULE_VIEWER.telop_schedule_id " + UTIL.CRLF +
"  AND  V_NORMAL_TELOP_SCHEDULE.client_id = " + UTIL.ToString(scheduleData.ClientID) + UTIL.CRLF + // 他のクライアントのデータと時刻がぶかないように１日の前後を探す。
"  AND  D_TELOP_SCHEDULE_DAY.schedule_date >= " + UTIL.DBQT(date.AddDays(-1).ToString("yyyy/MM/dd")) + UTIL.CRLF +
"  AND  D_TELOP_SCHEDULE_DAY.schedule_date <= " + UTIL.DBQT(date.AddDays(1).ToString("yyyy/MM/dd")) + UTIL.CRLF +
"  AND  L_TELOP_SCHEDULE_VIEWER.viewer_id = " + UTIL.ToString(viewerData.ID) + UTIL.CRLF +
"  AND  V_NORMAL_TELOP_SCHEDULE.telop_schedule_id != " + UTIL.ToString(scheduleData.ID) + UTIL.CRLF +
" ORDER BY D_TELOP_SCHEDULE_DAY.schedule_date, V_NORMAL_TELOP_SCHEDULE.start_time, V_NORMAL_TELOP_SCHEDULE.end_time";

                    // Loads this client's other telop intervals for the viewer over the three-day
                    // window.
                    reader = OpenCursor(sql);
                    List<ScheduleDateTime> scheduleTimeList = new List<ScheduleDateTime>();

                    while (reader.Read())
                    {
                        ScheduleDateTime scheduleDateTime = new ScheduleDateTime();
                        DateTime scheduleDate = UTIL.ToDateTime(reader["schedule_date"]).Date;

                        scheduleDateTime.StartDateTime = scheduleDate.Add(UTIL.ToDateTime(reader["start_time"]).TimeOfDay);
                        scheduleDateTime.EndDateTime = scheduleDate.Add(UTIL.ToDateTime(reader["end_time"]).TimeOfDay);

                        // 終了時刻が開始時刻よりも小さい場合は終了時刻を
                        // 翌日の時刻とみなして、日付も翌日に進めて比較できるようにする
                        if (scheduleDateTime.EndDateTime <= scheduleDateTime.StartDateTime)
                        {
                            scheduleDateTime.EndDateTime = scheduleDateTime.EndDateTime.AddDays(1);
                        }
                        scheduleTimeList.Add(scheduleDateTime);
                    }

                    reader.Close();

                    // テロップスケジュールの時刻が指定された時刻と重なっていないか
                    // また、昇順になっているかを調べる
                    DateTime lastEnddate = DateTime.MinValue;

                    // Same overlap and ordering test as the program check.
                    for (int i = 0; i < scheduleTimeList.Count; i++)
                    {
                        // 重なっていないか
                        if ((checkDateTime.StartDateTime <= scheduleTimeList[i].EndDateTime)
                            && (checkDateTime.EndDateTime > scheduleTimeList[i].StartDateTime))
                        {
                            // 昇順になっているか
                            // new.start < last.end
                            if (lastEnddate > scheduleTimeList[i].StartDateTime)
                            {
                                return false;
                            }

                            lastEnddate = scheduleTimeList[i].EndDateTime;
                        }
                    }
                }
            }
        }
        return true;
    }

    // ユーザ名が存在するかチェック
    public bool IsExistUserName(UserData userData)
    {
        // Excludes the user's own id, so keeping a user's current name does not count as a clash
        // with itself.
        string sql =

"SELECT * FROM M_USER " + UTIL.CRLF +
" WHERE M_USER.user_name = " + UTIL.DBQT(userData.Name) + UTIL.CRLF +
"  AND  M_USER.user_id <> " + UTIL.ToString(userData.ID);

        IDataReader reader = OpenCursor(sql);
        bool exists = reader.Read();

        reader.Close();
        return exists;
    }

    // ユーザが存在するかチェック
    public bool IsExistUser(UserData userData)
    {
        // Used by import_user_data to choose between insert and update.
        string sql =

"SELECT * FROM M_USER " + UTIL.CRLF +
" WHERE M_USER.user_id = " + UTIL.ToString(userData.ID);

        IDataReader reader = OpenCursor(sql);
        bool exists = reader.Read();

        reader.Close();
        return exists;
    }

    // クライアントが存在するかチェック
    public bool IsExistClient(ClientData clientData)
    {
        // Used by import_client_data; flagged clients still count as existing here.
        string sql =

"SELECT * FROM M_CLIENT " + UTIL.CRLF +
" WHERE M_CLIENT.client_id = " + UTIL.ToString(clientData.ID);

        IDataReader reader = OpenCursor(sql);
        bool exists = reader.Read();

        reader.Close();
        return exists;
    }

    // グループが存在するかチェック
    public bool IsExistGroup(GroupData groupData)
    {
        // Used by import_group_data; flagged groups are filtered earlier by is_delete_group.
        string sql =

"SELECT * FROM M_GROUP " + UTIL.CRLF +
" WHERE M_GROUP.group_id = " + UTIL.ToString(groupData.ID);

        IDataReader reader = OpenCursor(sql);
        bool exists = reader.Read();

        reader.Close();
        return exists;
    }

    // ビューワーが存在するかチェック
    public bool IsExistViewer(ViewerData viewerData)
    {
        string sql =

"SELECT * FROM M_VIEWER " + UTIL.CRLF +
" WHERE M_VIEWER.viewer_id = " + UTIL.ToString(viewerData.ID);

        IDataReader reader = OpenCursor(sql);
        bool exists = reader.Read();

        reader.Close();
        return exists;
    }

    // プログラムが存在するかチェック
    public bool IsExistProgram(ProgramData programData)
    {
        // Used by import_program_data to choose between insert and update.
        string sql =

"SELECT * FROM D_PROGRAM " + UTIL.CRLF +
" WHERE D_PROGRAM.program_id = " + UTIL.ToString(programData.ID);

        IDataReader reader = OpenCursor(sql);
        bool exists = reader.Read();

        reader.Close();
        return exists;
    }

    // テロップが存在するかチェック
    public bool IsExistTelop(TelopData telopData)
    {
        string sql =

"SELECT * FROM D_TELOP " + UTIL.CRLF +
" WHERE D_TELOP.telop_id = " + UTIL.ToString(telopData.ID);

        IDataReader reader = OpenCursor(sql);
        bool exists = reader.Read();

        reader.Close();
        return exists;
    }

    // プログラムスケジュールが存在するかチェック
    public bool IsExistProgramSchedule(ProgramScheduleData programScheduleData)
    {
        // Used by import_program_schedule_data to choose between insert and update.
        string sql =

"SELECT * FROM D_PROGRAM_SCHEDULE " + UTIL.CRLF +
" WHERE D_PROGRAM_SCHEDULE.program_schedule_id = " + UTIL.ToString(programScheduleData.ID);

        IDataReader reader = OpenCursor(sql);
        bool exists = reader.Read();

        reader.Close();
        return exists;
    }

    // プログラムスケジュールが存在するかチェック
    public bool IsExistProgramScheduleByProgramID(long programID)
    {
        // Loads all schedules of the program just to count them; true when at least one
        // D_PROGRAM_SCHEDULE row references it.
        List<ProgramScheduleData> list = GetProgramScheduleListByProgramID(programID);

        return list.Count > 0;
    }

    // テロップスケジュールが存在するかチェック
    public bool IsExistTelopSchedule(TelopScheduleData telopScheduleData)
    {
        string sql =

"SELECT * FROM D_TELOP_SCHEDULE " + UTIL.CRLF +
" WHERE D_TELOP_SCHEDULE.telop_schedule_id = " + UTIL.ToString(telopScheduleData.ID);

        IDataReader reader = OpenCursor(sql);
        bool exists = reader.Read();

        reader.Close();
        return exists;
    }

    // テロップスケジュールが存在するかチェック
    public bool IsExistTelopScheduleByTelopID(long telopID)
    {
        // Loads all schedules of the telop and returns true when there is at least one.
        List<TelopScheduleData> list = GetTelopScheduleListByTelopID(telopID);

        return list.Count > 0;
    }

    // グループが削除対象かチェック
    private bool is_delete_group(long groupID)
    {
        // True only when the group exists locally and is flagged; a group absent here returns
        // false and can be inserted by the import.
        bool result = false;
        string sql =
"SELECT * FROM M_GROUP " + UTIL.CRLF +
" WHERE group_id = " + UTIL.ToString(groupID) +
"  AND  delete_flag = 1";

        IDataReader reader = OpenCursor(sql);
        result = reader.Read();

        reader.Close();

        return result;
    }

    // ビューワーが削除対象かチェック
    private bool is_delete_viewer(long viewerID)
    {
        // True only when the viewer exists locally and is flagged; an absent viewer returns false
        // and can be inserted by the import.
        bool result = false;
        string sql =
"SELECT * FROM M_VIEWER " + UTIL.CRLF +
" WHERE viewer_id = " + UTIL.ToString(viewerID) +
"  AND  delete_flag = 1";

        IDataReader reader = OpenCursor(sql);
        result = reader.Read();

        reader.Close();

        return result;
    }

    // ユーザ情報取得
    public UserData GetUser(string userName)
    {
        // Returns an empty UserData rather than null when no user of this site has that name; with
        // several matches, the first row read is returned.
        UserData resultData = new UserData();
        string sql =

"SELECT * FROM M_USER" + UTIL.CRLF +
" WHERE user_name = " + UTIL.DBQT(userName) + UTIL.CRLF +
"  AND  client_id = " + UTIL.ToString(_client_id);

        IDataReader reader = OpenCursor(sql);
        if (reader.Read())
        {
            resultData = new UserData(reader);
        }

        reader.Close();
        return resultData;
    }

    // ユーザ一覧取得
    public List<UserData> GetUserList()
    {
        List<UserData> resultList = new List<UserData>();
        string sql = "SELECT * FROM M_USER" + UTIL.CRLF;

        // The center server sees users of all clients; other sites see only their own.
        if (!IsCenterServer)
        {
            sql += UTIL.CRLF + " WHERE client_id = " + UTIL.ToString(_client_id);
        }

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            UserData data = new UserData(reader);
            resultList.Add(data);
        }

        reader.Close();
        return resultList;
    }

    // クライアントグループのリストを取得する
    public List<ClientGroupData> GetClientGroupList()
    {
        List<ClientGroupData> resultList = new List<ClientGroupData>();
        // Lists only client groups not flagged deleted.
        string sql = "SELECT * FROM M_CLIENT_GROUP " + UTIL.CRLF +
                     " WHERE delete_flag = 0";

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ClientGroupData data = new ClientGroupData(reader);
            resultList.Add(data);
        }

        reader.Close();
        return resultList;
    }

    // クライアントのリストを取得する
    public List<ClientData> GetClientList(long clientGroupID)
    {
        List<ClientData> resultList = new List<ClientData>();
        // Lists the undeleted clients of one client group.
        string sql = "SELECT * FROM M_CLIENT " + UTIL.CRLF +
                     " WHERE delete_flag = 0" + UTIL.CRLF +
                     "  AND  client_group_id = " + UTIL.ToString(clientGroupID);

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ClientData data = new ClientData(reader);
            resultList.Add(data);
        }

        reader.Close();
        return resultList;
    }

    // クライアントのリストを取得する
    public List<ClientData> GetClientList()
    {
        List<ClientData> resultList = new List<ClientData>();
        string sql = "SELECT * FROM M_CLIENT " + UTIL.CRLF +
                     " WHERE delete_flag = 0";

        // Skipping the filter on the center server is what lets ExportBroadcastFiles reach every
        // client.
        if (!IsCenterServer)
        {
            sql += UTIL.CRLF + "  AND  client_id = " + UTIL.ToString(_client_id);
        }

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ClientData data = new ClientData(reader);
            resultList.Add(data);
        }

        reader.Close();
        return resultList;
    }

    // クライアント情報を取得する
    public ClientData GetClientData(long clientID)
    {
        // Returns null when the client is missing or flagged deleted.
        ClientData clientData = null;
        string sql = "SELECT * FROM M_CLIENT " + UTIL.CRLF +
                     " WHERE delete_flag = 0" + UTIL.CRLF +
                     "  AND  client_id = " + UTIL.ToString(clientID);

        IDataReader reader = OpenCursor(sql);

        if (reader.Read())
        {
            clientData = new ClientData(reader);
        }

        reader.Close();
        return clientData;
    }

    // グループの一覧を取得する
    public List<GroupData> GetGroupList(long clientID)
    {
        List<GroupData> resultList = new List<GroupData>();
        // No delete_flag filter is added here; whatever V_GROUP returns for the client is listed.
        string sql = "SELECT * FROM V_GROUP "
                     + UTIL.CRLF + " WHERE client_id = " + UTIL.ToString(clientID);

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            GroupData data = new GroupData(reader);
            resultList.Add(data);
        }

        reader.Close();
        return resultList;
    }

    // ビューワーの一覧を取得する
    public List<ViewerData> GetViewerList()
    {
        List<ViewerData> resultList = new List<ViewerData>();
        // Ordered by client, then group; viewers within a group come in database order.
        string sql = "SELECT * FROM V_VIEWER "
                     + UTIL.CRLF + " ORDER BY client_id, group_id";

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ViewerData data = new ViewerData(reader);
            resultList.Add(data);
        }

        reader.Close();
        return resultList;
    }

    // ビューワーの一覧を取得する
    public List<ViewerData> GetViewerList(long clientID)
    {
        List<ViewerData> resultList = new List<ViewerData>();
        // Same as the overload without arguments, restricted to one client.
        string sql = "SELECT * FROM V_VIEWER "
                     + UTIL.CRLF
                     + " WHERE client_id = " + UTIL.ToString(clientID)
                     + " ORDER BY client_id, group_id";

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ViewerData data = new ViewerData(reader);
            resultList.Add(data);
        }

        reader.Close();
        return resultList;
    }

    // ビューワーの一覧を取得する
    public List<ViewerData> GetViewerList(long clientID, long groupID)
    {
        List<ViewerData> resultList = new List<ViewerData>();
        // Restricted to one client and one group; the ORDER BY still lists client and group.
        string sql = "SELECT * FROM V_VIEWER "
            + UTIL.CRLF
            + " WHERE client_id = " + UTIL.ToString(clientID)
            + UTIL.CRLF
            + "  AND  group_id  = " + UTIL.ToString(groupID)
            + " ORDER BY client_id, group_id";

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ViewerData data = new ViewerData(reader);
            resultList.Add(data);
        }

        reader.Close();
        return resultList;
    }

    // ビューワー情報を取得する
    public ViewerData GetViewerData(long viewerID)
    {
        // Returns null when V_VIEWER has no row for the id.
        ViewerData viewerData = null;
        string sql = "SELECT * FROM V_VIEWER " + UTIL.CRLF +
                     " WHERE viewer_id = " + UTIL.ToString(viewerID);

        IDataReader reader = OpenCursor(sql);

        if (reader.Read())
        {
            viewerData = new ViewerData(reader);
        }

        reader.Close();
        return viewerData;
    }

    // プログラムの一覧を取得する
    public List<ProgramData> GetProgramList(bool localClient)
    {
        List<ProgramData> resultList = new List<ProgramData>();
        // With localClient false, every program V_NORMAL_PROGRAM returns is listed, whatever its
        // client; results are ordered by program_id.
        string sql = "SELECT * FROM V_NORMAL_PROGRAM " + UTIL.CRLF;

        if (localClient)
        {
            sql += " WHERE client_id = " + UTIL.ToString(_client_id);
        }
        
        sql += " ORDER BY program_id";// program_id順で表示

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ProgramData data = new ProgramData(reader);
            resultList.Add(data);
        }

        reader.Close();
        return resultList;
    }

    // プログラムの情報を取得する
    public ProgramData GetProgramData(long programID)
    {
        ProgramData resultData = null;
        // Reads D_PROGRAM directly rather than a view; returns null when the id is unknown.
        string sql = "SELECT * FROM D_PROGRAM "
            + UTIL.CRLF + " WHERE program_id = " + UTIL.ToString(programID);

        IDataReader reader = OpenCursor(sql);
        if(reader.Read())
        {
            resultData = new ProgramData(reader);
        }
        reader.Close();
        return resultData;
    }

    // 緊急連絡プログラムを取得する
    public ProgramData GetEmergencyProgramData()
    {
        ProgramData resultData = null;
        // Returns only the first row read. With several flagged programs and no ORDER BY, the
        // database decides which comes back; the result is null when none is flagged.
        string sql = "SELECT * FROM D_PROGRAM "
            + UTIL.CRLF + " WHERE emergency_flag = 1";

        IDataReader reader = OpenCursor(sql);
        if (reader.Read())
        {
            resultData = new ProgramData(reader);
        }
        reader.Close();
        return resultData;
    }
    // 緊急Stopプログラムを取得する
    public ProgramData GetStopProgramData()
    {
        ProgramData resultData = null;
        // Same first-row rule as GetEmergencyProgramData, using stop_flag.
        string sql = "SELECT * FROM D_PROGRAM "
            + UTIL.CRLF + " WHERE stop_flag = 1";

        IDataReader reader = OpenCursor(sql);
        if (reader.Read())
        {
            resultData = new ProgramData(reader);
        }
        reader.Close();
        return resultData;
    }

    // プログラムのコンテンツリストを取得する
    public List<ContentData> GetContentsList(long programID)
    {
        List<ContentData> resultList = new List<ContentData>();
        // The join with D_PROGRAM only restricts the rows to the given program; contents come back
        // in content_order.
        string sql = "SELECT * FROM D_PROGRAM, D_CONTENT "
                     + UTIL.CRLF + " WHERE D_PROGRAM.program_id = D_CONTENT.program_id "
                     + UTIL.CRLF + "  AND  D_PROGRAM.program_id = " + UTIL.ToString(programID)
                     + UTIL.CRLF + " ORDER BY content_order";

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ContentData data = new ContentData(reader);
            resultList.Add(data);
        }

        reader.Close();
        return resultList;
    }

    // テロップの一覧を取得する
    public List<TelopData> GetTelopList(bool localClient)
    {
        List<TelopData> resultList = new List<TelopData>();
        // Same filtering and id ordering as GetProgramList, over V_NORMAL_TELOP.
        string sql = "SELECT * FROM V_NORMAL_TELOP " + UTIL.CRLF;

        if (localClient)
        {
            sql += " WHERE client_id = " + UTIL.ToString(_client_id);
        }

        sql += " ORDER BY telop_id";// telop_id順で表示

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            TelopData data = new TelopData(reader);
            resultList.Add(data);
        }

        reader.Close();
        return resultList;
    }

    // テロップの情報を取得する
    public TelopData GetTelopData(long telopID)
    {
        TelopData resultData = null;
        // Returns null when the id is unknown.
        string sql = "SELECT * FROM D_TELOP "
            + UTIL.CRLF + " WHERE telop_id = " + UTIL.ToString(telopID);

        IDataReader reader = OpenCursor(sql);
        if (reader.Read())
        {
            resultData = new TelopData(reader);
        }
        reader.Close();

        return resultData;
    }

    // プログラムスケジュールの一覧を取得する
    public List<ProgramScheduleData> GetProgramScheduleList(DateTime scheduleDate, ViewerData viewerData)
    {
        List<ProgramScheduleData> resultList = new List<ProgramScheduleData>();
        // Returns normal schedules that have a day row on scheduleDate and a link to the viewer,
        // ordered by start time, then priority.
        string sql =
"SELECT V_NORMAL_PROGRAM_SCHEDULE.* FROM V_NORMAL_PROGRAM_SCHEDULE, D_PROGRAM_SCHEDULE_DAY, L_PROGRAM_SCHEDULE_VIEWER " + UTIL.CRLF +
" WHERE V_NORMAL_PROGRAM_SCHEDULE.program_schedule_id = D_PROGRAM_SCHEDULE_DAY.program_schedule_id " + UTIL.CRLF +
"  AND  V_NORMAL_PROGRAM_SCHEDULE.program_schedule_id = L_PROGRAM_SCHEDULE_VIEWER.program_schedule_id " + UTIL.CRLF +
"  AND  D_PROGRAM_SCHEDULE_DAY.schedule_date = " + UTIL.DBQT(scheduleDate.ToString("yyyy/MM/dd HH:mm:ss")) + UTIL.CRLF +
"  AND  L_PROGRAM_SCHEDULE_VIEWER.viewer_id = " + UTIL.ToString(viewerData.ID) + UTIL.CRLF +
" ORDER BY V_NORMAL_PROGRAM_SCHEDULE.start_time, V_NORMAL_PROGRAM_SCHEDULE.priority";

        IDataReader reader = OpenCursor(sql);

        while (reader.Read())
        {
            ProgramScheduleData scheduleData = new ProgramScheduleData(reader);
            resultList.Add(scheduleData);
        }

        reader.Close();
        return resultList;
    }

    // プログラムIDでプログラムスケジュールのリストを取得する
    public List<ProgramScheduleData> GetProgramScheduleListByProgramID(long programID)
    {
        List<ProgramScheduleData> resultList = new List<ProgramScheduleData>();
        // Reads every schedule of the program from the base table, interrupt ones included.
        string sql = "SELECT * FROM D_PROGRAM_SCHEDULE"
                   + UTIL.CRLF + " WHERE D_PROGRAM_SCHEDULE.program_id = " + UTIL.ToString(programID);

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ProgramScheduleData scheduleData = new ProgramScheduleData(reader);
            resultList.Add(scheduleData);
        }

        reader.Close();
        return resultList;
    }

    // 割込スケジュールの一覧を取得する
    public List<ProgramScheduleData> GetInterruptProgramScheduleList()
    {
        List<ProgramScheduleData> resultList = new List<ProgramScheduleData>();
        // end_time is compared as HH24:MI:SS text with the current time; zero-padded 24-hour text
        // sorts like the clock. Example: an end of 14:30:00 is kept at 09:05:00 and dropped at
        // 15:00:00. The date is not checked here.
        string sql =
"SELECT * FROM V_INTERRUPT_PROGRAM_SCHEDULE " + UTIL.CRLF +
" WHERE to_char(end_time, 'hh24:mi:ss') > " + UTIL.DBQT(DateTime.Now.ToString("HH:mm:ss")) + UTIL.CRLF +
" ORDER BY start_time, priority";

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ProgramScheduleData scheduleData = new ProgramScheduleData(reader);
            resultList.Add(scheduleData);
        }

        reader.Close();

        return resultList;
    }

    // 停止スケジュールの一覧を取得する
    public List<ProgramScheduleData> GetStopProgramScheduleList()
    {
        List<ProgramScheduleData> resultList = new List<ProgramScheduleData>();
        // No time or date filter: every row of V_STOP_PROGRAM_SCHEDULE is returned.
        string sql = "SELECT * FROM V_STOP_PROGRAM_SCHEDULE" ;

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ProgramScheduleData scheduleData = new ProgramScheduleData(reader);
            resultList.Add(scheduleData);
        }

        reader.Close();

        return resultList;
    }

    // 指定された優先度の割込スケジュールの一覧を取得する
    public List<ProgramScheduleData> GetInterruptProgramScheduleList(Priority priority)
    {
        List<ProgramScheduleData> resultList = new List<ProgramScheduleData>();
        // Same end-time filter as the overload without a priority, also restricted to one priority
        // value.
        string sql =
"SELECT * FROM V_INTERRUPT_PROGRAM_SCHEDULE " + UTIL.CRLF +
" WHERE to_char(end_time, 'hh24:mi:ss') > " + UTIL.DBQT(DateTime.Now.ToString("HH:mm:ss")) + UTIL.CRLF +
"  AND  priority = " + UTIL.ToString((int)priority) + UTIL.CRLF +
" ORDER BY V_INTERRUPT_PROGRAM_SCHEDULE.start_time, V_INTERRUPT_PROGRAM_SCHEDULE.priority";

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ProgramScheduleData scheduleData = new ProgramScheduleData(reader);
            resultList.Add(scheduleData);
        }

        reader.Close();

        return resultList;
    }

    // 緊急スケジュールの情報を取得する
    public ProgramScheduleData GetEmergencyProgramScheduleData()
    {
        ProgramScheduleData resultData = null;
        // Returns the first row of V_EMERGENCY_PROGRAM_SCHEDULE, or null when the view is empty.
        string sql = "SELECT * FROM V_EMERGENCY_PROGRAM_SCHEDULE";

        IDataReader reader = OpenCursor(sql);
        if (reader.Read())
        {
            resultData = new ProgramScheduleData(reader);
        }
        reader.Close();
        return resultData;
    }


    // テロップスケジュールの一覧を取得する
    public List<TelopScheduleData> GetTelopScheduleList(DateTime scheduleDate, ViewerData viewerData)
    {
        List<TelopScheduleData> resultList = new List<TelopScheduleData>();
        // Telop counterpart of GetProgramScheduleList, with the same date, viewer and ordering
        // rules.
        string sql =
"SELECT V_NORMAL_TELOP_SCHEDULE.* FROM V_NORMAL_TELOP_SCHEDULE, D_TELOP_SCHEDULE_DAY, L_TELOP_SCHEDULE_VIEWER " + UTIL.CRLF +
" WHERE V_NORMAL_TELOP_SCHEDULE.telop_schedule_id = D_TELOP_SCHEDULE_DAY.telop_schedule_id " + UTIL.CRLF +
"  AND  V_NORMAL_TELOP_SCHEDULE.telop_schedule_id = L_TELOP_SCHEDULE_VIEWER.telop_schedule_id " + UTIL.CRLF +
"  AND  D_TELOP_SCHEDULE_DAY.schedule_date = " + UTIL.DBQT(scheduleDate.ToString("yyyy/MM/dd HH:mm:ss")) + UTIL.CRLF +
"  AND  L_TELOP_SCHEDULE_VIEWER.viewer_id = " + UTIL.ToString(viewerData.ID) + UTIL.CRLF +
" ORDER BY V_NORMAL_TELOP_SCHEDULE.start_time, V_NORMAL_TELOP_SCHEDULE.priority";

        IDataReader reader = OpenCursor(sql);

        while (reader.Read())
        {
            TelopScheduleData scheduleData = new TelopScheduleData(reader);
            resultList.Add(scheduleData);
        }

        reader.Close();
        return resultList;
    }

    // テロップIDでテロップスケジュールのリストを取得する
    public List<TelopScheduleData> GetTelopScheduleListByTelopID(long telopID)
    {
        List<TelopScheduleData> resultList = new List<TelopScheduleData>();
        // Reads every schedule of the telop from the base table.
        string sql = "SELECT * FROM D_TELOP_SCHEDULE"
                   + UTIL.CRLF + " WHERE D_TELOP_SCHEDULE.telop_id = " + UTIL.ToString(telopID);

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            TelopScheduleData scheduleData = new TelopScheduleData(reader);
            resultList.Add(scheduleData);
        }

        reader.Close();
        return resultList;
    }

    // 割込スケジュールの一覧を取得する
    public List<TelopScheduleData> GetInterruptTelopScheduleList()
    {
        List<TelopScheduleData> resultList = new List<TelopScheduleData>();
        // Same text comparison of end time with the current time as the program version.
        string sql =
"SELECT * FROM V_INTERRUPT_TELOP_SCHEDULE " + UTIL.CRLF +
" WHERE to_char(end_time, 'hh24:mi:ss') > " + UTIL.DBQT(DateTime.Now.ToString("HH:mm:ss")) + UTIL.CRLF +
" ORDER BY V_INTERRUPT_TELOP_SCHEDULE.start_time, V_INTERRUPT_TELOP_SCHEDULE.priority";

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            TelopScheduleData scheduleData = new TelopScheduleData(reader);
            resultList.Add(scheduleData);
        }

        reader.Close();

        return resultList;
    }

    // 指定された優先度の割込スケジュールの一覧を取得する
    public List<TelopScheduleData> GetInterruptTelopScheduleList(Priority priority)
    {
        List<TelopScheduleData> resultList = new List<TelopScheduleData>();
        // End-time filter plus a single priority value.
        string sql =
"SELECT * FROM V_INTERRUPT_TELOP_SCHEDULE " + UTIL.CRLF +
" WHERE to_char(end_time, 'hh24:mi:ss') > " + UTIL.DBQT(DateTime.Now.ToString("HH:mm:ss")) + UTIL.CRLF +
"  AND  priority = " + UTIL.ToString((int)priority) + UTIL.CRLF +
" ORDER BY V_INTERRUPT_TELOP_SCHEDULE.start_time, V_INTERRUPT_TELOP_SCHEDULE.priority";

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            TelopScheduleData scheduleData = new TelopScheduleData(reader);
            resultList.Add(scheduleData);
        }

        reader.Close();

        return resultList;
    }

    // プログラムスケジュールの情報を取得する
    public ProgramScheduleData GetProgramScheduleData(long scheduleID)
    {
        ProgramScheduleData resultData = null;
        // Returns null when the schedule id is unknown.
        string sql = "SELECT * FROM D_PROGRAM_SCHEDULE "
            + UTIL.CRLF + " WHERE program_schedule_id = " + UTIL.ToString(scheduleID);

        IDataReader reader = OpenCursor(sql);
        if (reader.Read())
        {
            resultData = new ProgramScheduleData(reader);
        }
        reader.Close();
        return resultData;
    }

    // テロップスケジュールの情報を取得する
    public TelopScheduleData GetTelopScheduleData(long scheduleID)
    {
        TelopScheduleData resultData = null;
        // Returns null when the schedule id is unknown.
        string sql = "SELECT * FROM D_TELOP_SCHEDULE "
            + UTIL.CRLF + " WHERE telop_schedule_id = " + UTIL.ToString(scheduleID);

        IDataReader reader = OpenCursor(sql);
        if (reader.Read())
        {
            resultData = new TelopScheduleData(reader);
        }
        reader.Close();

        return resultData;
    }

    // プログラムスケジュールのビューワー情報を取得する
    public List<ViewerData> GetProgramScheduleViewerList(long scheduleID)
    {
        List<ViewerData> resultList = new List<ViewerData>();
        // Viewers come from V_VIEWER, so link rows whose viewer the view does not return are
        // dropped by the join.
        string sql =
"SELECT V_VIEWER.* FROM L_PROGRAM_SCHEDULE_VIEWER, V_VIEWER " + UTIL.CRLF +
" WHERE L_PROGRAM_SCHEDULE_VIEWER.viewer_id = V_VIEWER.viewer_id " + UTIL.CRLF +
"  AND  L_PROGRAM_SCHEDULE_VIEWER.program_schedule_id = " + UTIL.ToString(scheduleID);

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ViewerData viewerData = new ViewerData(reader);
            resultList.Add(viewerData);
        }

        reader.Close();
        return resultList;
    }

    // テロップスケジュールのビューワー情報を取得する
    public List<ViewerData> GetTelopScheduleViewerList(long scheduleID)
    {
        List<ViewerData> resultList = new List<ViewerData>();
        // Same join for telop schedules.
        string sql =
"SELECT V_VIEWER.* FROM L_TELOP_SCHEDULE_VIEWER, V_VIEWER " + UTIL.CRLF +
" WHERE L_TELOP_SCHEDULE_VIEWER.viewer_id = V_VIEWER.viewer_id " + UTIL.CRLF +
"  AND  L_TELOP_SCHEDULE_VIEWER.telop_schedule_id = " + UTIL.ToString(scheduleID);

        IDataReader reader = OpenCursor(sql);
        while (reader.Read())
        {
            ViewerData viewerData = new ViewerData(reader);
            resultList.Add(viewerData);
        }

        reader.Close();
        return resultList;
    }

    // プログラム再生ログを取得する
    public List<ProgramPlayLogData> GetProgramPlayLog(long clientID, long viewerID, string programName, DateTime dateStart, DateTime dateEnd)
    {
        // Sums play_seconds per client, viewer and program name. A clientID or viewerID of 0 or
        // less drops that filter, and programName matches anywhere in the name through LIKE with %
        // on both sides.
        string sql =
"SELECT " + UTIL.CRLF +
"	D_PLAYLOG.client_id AS client_id, M_CLIENT.client_name AS client_name, D_PLAYLOG.viewer_id AS viewer_id, M_VIEWER.viewer_name AS viewer_name, D_PLAYLOG.program_name, SUM(play_seconds) AS playtime FROM D_PLAYLOG, M_CLIENT, M_VIEWER " + UTIL.CRLF +
" WHERE D_PLAYLOG.client_id = M_CLIENT.client_id " + UTIL.CRLF +
"  AND  D_PLAYLOG.viewer_id = M_VIEWER.viewer_id " + UTIL.CRLF;

        if (clientID > 0)
        {
            sql += "  AND  D_PLAYLOG.client_id = " + clientID.ToString() + UTIL.CRLF;
        }

        if (viewerID > 0)
        {
            sql += "  AND  D_PLAYLOG.viewer_id = " + viewerID.ToString() + UTIL.CRLF;
        }

        // The range runs from midnight of dateStart to midnight after dateEnd. start_time must be
        // on or after the first and end_time on or before the second. Example: the same day for
        // both covers exactly that day, and a play crossing the closing midnight is left out.
        sql += 
"  AND  start_time >= " + UTIL.QT(dateStart.ToString("yyyy-MM-dd") + " 00:00:00") + UTIL.CRLF +
"  AND  end_time   <= " + UTIL.QT(dateEnd.AddDays(1).ToString("yyyy-MM-dd") + " 00:00:00") + UTIL.CRLF +
"  AND  D_PLAYLOG.program_name LIKE " + UTIL.DBQT("%" + programName + "%") + UTIL.CRLF +
" GROUP BY D_PLAYLOG.client_id, M_CLIENT.client_name, D_PLAYLOG.viewer_id, M_VIEWER.viewer_name, D_PLAYLOG.program_name" + UTIL.CRLF +
" ORDER BY D_PLAYLOG.client_id, D_PLAYLOG.viewer_id, D_PLAYLOG.program_name";

        List<ProgramPlayLogData> results = new List<ProgramPlayLogData>();

        IDataReader reader = OpenCursor(sql);

        while (reader.Read())
        {
            ProgramPlayLogData playLogData = new ProgramPlayLogData(reader);
            results.Add(playLogData);
        }

        reader.Close();

        return results;
    }

    // 操作履歴を取得する
    public List<OperationLogData> GetOperationLog(long clientID, DateTime dateStart, DateTime dateEnd)
    {
        List<OperationLogData> results = new List<OperationLogData>();
        // Same midnight-to-midnight range as the play logs, with entries exactly at the closing
        // midnight included. Results are sorted newest first.
        string sql =
"SELECT * FROM D_OPERATIONLOG " + UTIL.CRLF +
" WHERE operation_datetime >= " + UTIL.QT(dateStart.ToString("yyyy-MM-dd") + " 00:00:00") + UTIL.CRLF +
"  AND  operation_datetime <= " + UTIL.QT(dateEnd.AddDays(1).ToString("yyyy-MM-dd") + " 00:00:00") + UTIL.CRLF;

        // A clientID of 0 or less returns entries of every client.
        if (clientID > 0)
        {
            sql += "  AND  client_id = " + UTIL.ToString(clientID) + UTIL.CRLF;
        }

        sql += " ORDER BY operation_datetime desc";

        IDataReader reader = OpenCursor(sql);

        while (reader.Read())
        {
            OperationLogData playLogData = new OperationLogData(reader);
            results.Add(playLogData);
        }

        reader.Close();

        return results;
    }

    // コンテンツ再生ログを取得する
    public List<ContentPlayLogData> GetContentPlayLog(long clientID, long viewerID, string contentsName, DateTime dateStart, DateTime dateEnd)
    {
        // Like GetProgramPlayLog, but grouped additionally by content_data, with contentsName
        // matched anywhere in content_data.
        string sql =
"SELECT " + UTIL.CRLF +
"	D_PLAYLOG.client_id AS client_id, M_CLIENT.client_name AS client_name, D_PLAYLOG.viewer_id AS viewer_id, M_VIEWER.viewer_name AS viewer_name, D_PLAYLOG.program_name, D_PLAYLOG.content_data, SUM(play_seconds) AS playtime FROM D_PLAYLOG, M_CLIENT, M_VIEWER " + UTIL.CRLF +
" WHERE D_PLAYLOG.client_id = M_CLIENT.client_id " + UTIL.CRLF +
"  AND  D_PLAYLOG.viewer_id = M_VIEWER.viewer_id " + UTIL.CRLF;

        if (clientID > 0)
        {
            sql += "  AND  D_PLAYLOG.client_id = " + clientID.ToString() + UTIL.CRLF;
        }

        if (viewerID > 0)
        {
            sql += "  AND  D_PLAYLOG.viewer_id = " + viewerID.ToString() + UTIL.CRLF;
        }

        sql +=
"  AND  start_time >= " + UTIL.QT(dateStart.ToString("yyyy-MM-dd") + " 00:00:00") + UTIL.CRLF +
"  AND  end_time   <= " + UTIL.QT(dateEnd.AddDays(1).ToString("yyyy-MM-dd") + " 00:00:00") + UTIL.CRLF +
"  AND  D_PLAYLOG.content_data LIKE " + UTIL.DBQT("%" + contentsName + "%") + UTIL.CRLF +
" GROUP BY D_PLAYLOG.client_id, M_CLIENT.client_name, D_PLAYLOG.viewer_id, M_VIEWER.viewer_name, D_PLAYLOG.program_name, D_PLAYLOG.content_data" + UTIL.CRLF +
" ORDER BY D_PLAYLOG.client_id, D_PLAYLOG.viewer_id, D_PLAYLOG.program_name, D_PLAYLOG.content_data";

        List<ContentPlayLogData> results = new List<ContentPlayLogData>();

        IDataReader reader = OpenCursor(sql);

        while (reader.Read())
        {
            ContentPlayLogData playLogData = new ContentPlayLogData(reader);
            results.Add(playLogData);
        }

        reader.Close();

        return results;
    }

    // システム制御情報の制御内容を得る
    public string GetSystemConfig(string key)
    {
        // Returns an empty string when the key has no row; the (string) cast throws when
        // config_value is DBNull.
        string result = "";
        string sql = "SELECT * FROM M_SYSTEM_CONFIG "
                     + UTIL.CRLF + " WHERE config_key = " + UTIL.DBQT(key);

        IDataReader reader = OpenCursor(sql);

        if (reader.Read())
        {
            result = (string)reader["config_value"];
        }
        reader.Close();

        return result;
    }

    // シーケンスの番号を得る
    public long GetSequence(string key)
    {
        // シーケンス名を得る
        string sequenceName = "sequence_" + key;

        // 番号を得る
        string sql = "SELECT NEXTVAL('" + sequenceName + "') AS sequence_id";

        // Each key maps to a PostgreSQL sequence named sequence_ plus the key. NEXTVAL advances it
        // even when the surrounding transaction is later rolled back, so gaps in ids are normal.
        IDataReader reader = OpenCursor(sql);
        reader.Read();
        long result = Convert.ToInt64(reader["sequence_id"]);
        reader.Close();

        // クライアントごとの数列を作る
        result = IsCenterServer ? (result * 10) : (result * 10 + 1);

        // The raw value is multiplied by ten; the center server adds 0 and other sites add 1, so
        // ids made on the center server never equal ids made elsewhere. Example: NEXTVAL 57 gives
        // 570 on the center server and 571 elsewhere.
        return result;
    }

    // ビューワーIDから所属グループのIDを取得する
    public long GetGroupID(long viewerID)
    {
        // Returns 0 when the viewer is unknown; the (long) unboxing throws unless group_id comes
        // back as a 64-bit integer.
        long result = 0;
        string sql =
"SELECT * FROM M_VIEWER " + UTIL.CRLF +
" WHERE M_VIEWER.viewer_id = " + viewerID.ToString();

        IDataReader reader = OpenCursor(sql);

        if (reader.Read())
        {
            result = (long)reader["group_id"];
        }

        reader.Close();
        return result;
    }

    // 放送ログの記録
    public void SetBroadcastLog(long viewerID, bool success)
    {
        // One of two fixed note texts is chosen by success. The time is DateTime.Now.ToString() in
        // the current culture's format, which the database must parse, and viewer_id is passed as
        // quoted text. No transaction is opened here.
        string note = success ? "成功" : "失敗";

        string sql =
                "INSERT INTO D_BROADCAST_LOG " + UTIL.CRLF +
                " (broadcast_datetime, viewer_id, note) " + UTIL.CRLF +
                " VALUES " + UTIL.CRLF +
                " (" + UTIL.QT(DateTime.Now.ToString()) + ", " + UTIL.CRLF +
                        UTIL.QT(viewerID.ToString()) + ", " + UTIL.CRLF +
                        UTIL.QT(note) + ")";

        ExecuteSql(sql);
    }

    public List<FileInfo> GetAllContentsFiles()
    {
        // Builds a FileInfo under ContentsPath for each content row of kind 1 without checking
        // that the file exists; a name used by several rows appears once per row.
        List<FileInfo> resultList = new List<FileInfo>();

        string sql = "SELECT * FROM D_CONTENT" + UTIL.CRLF +
                     " WHERE content_kind_id = 1";

        IDataReader reader = OpenCursor(sql);

        while (reader.Read())
        {
            string file_name = UTIL.ToString(reader["content_data_1"]);
            resultList.Add(new FileInfo(Path.Combine(this.ContentsPath, file_name)));
        }

        reader.Close();

        return resultList;
    }

    /// <summary>
    /// Pairs a table name, used for the COPY file name, with a SELECT format string holding a {0}
    /// client id placeholder.
    /// </summary>
    private class ExportData
    {
        public string TableName;
        public string SQL;

        public ExportData(string tableName, string sql)
        {
            TableName = tableName;
            SQL = sql;
        }
    }

    /// <summary>
    /// Names a table whose file TableName.sql is loaded into the table TEMP_ plus that name.
    /// </summary>
    private class ImportData
    {
        public string TableName;

        public ImportData(string tableName)
        {
            TableName = tableName;
        }
    }

    /// <summary>
    /// Parses one comma-separated play log record: field 0 is the time, 1 the mode, 2 the program
    /// name and 4 the content data; field 3 is not read.
    /// </summary>
    private class LogLine
    {
        public DateTime LogTime;
        public string Mode;
        public string ProgramName;
        public string ContentData;

        public LogLine(string sLine)
        {
            // A plain split on commas, so a comma inside a field shifts the later fields. Example:
            // t, START, P, x, clip gives Mode START, ProgramName P and ContentData clip.
            string[] values = sLine.Split(new char[] { ',' });

            // 値の前後の空白を削除する
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = values[i].Trim();
            }

            // Field 0 is converted for every line, even one with no other fields.
            this.LogTime = UTIL.ToDateTime(values[0]);

            // 空行や項目の足りない行は START / END にならないので取り込まれない
            if (values.Length > 2)
            {
                this.Mode = UTIL.ToString(values[1]);
                this.ProgramName = UTIL.ToString(values[2]);
            }

            // Lines with fewer than five fields leave ContentData null. A START and END pair both
            // missing it still match in ImportPlayLog, because null equals null.
            if (values.Length > 4)
            {
                ContentData = UTIL.ToString(values[4]);
            }
        }
    }

    /// <summary>
    /// Holds one interval with full dates attached, so intervals crossing midnight compare
    /// correctly in the IsUpdate checks.
    /// </summary>
    private class ScheduleDateTime
    {
        public DateTime StartDateTime;
        public DateTime EndDateTime;

    }

}
