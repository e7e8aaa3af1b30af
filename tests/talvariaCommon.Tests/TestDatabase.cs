/*
 * Because ProjectDatabase.Instance holds one connection, only one TestDatabase is in use at a
 * time, and tests switch between several with Use. Dispose disconnects the instance, drops the
 * database and removes its root folder. Schedule fills the fields every schedule test needs.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Npgsql;

/// <summary>
/// A database of its own for each test, made from talvariaCommon's schema.sql on the local PostgreSQL,
/// with its own root_path; ProjectDatabase.Instance is connected to it.
/// </summary>
public class TestDatabase : IDisposable
{
    public const string Server = "Host=127.0.0.1;Port=5432;Username=talvaria;Password=talvaria";

    [DllImport("libc")]
    private static extern int umask(int mask);

    public readonly string Name;
    public readonly string ConnectionString;
    public readonly string RootPath;

    public TestDatabase(long clientID = 1)
    {
        // PostgreSQL writes the broadcast files (COPY TO) into folders that this process creates.
        umask(0);
        // Twelve lowercase hex digits after a letter prefix make a name PostgreSQL accepts
        // unquoted.
        Name = "talvaria_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        RootPath = Path.Combine(Path.GetTempPath(), Name);
        Execute(Server + ";Database=postgres", "CREATE DATABASE " + Name);
        ConnectionString = Server + ";Database=" + Name;
        Execute(ConnectionString, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
        Execute(ConnectionString, "UPDATE M_SYSTEM_CONFIG SET config_value = '" + RootPath + "' WHERE config_key = 'root_path'");
        // Client 1 keeps what schema.sql gives it. Any other ID becomes the configured client_id
        // and gets its own M_CLIENT row, sent as two statements in one command.
        if (clientID != 1)
        {
            Execute(ConnectionString, "UPDATE M_SYSTEM_CONFIG SET config_value = '" + clientID + "' WHERE config_key = 'client_id';"
                + "INSERT INTO M_CLIENT VALUES (" + clientID + ", 'CLIENT', 1, 0)");
        }
        Use();
    }

    /// <summary>Connects ProjectDatabase.Instance to this database.</summary>
    public void Use()
    {
        ProjectDatabase db = ProjectDatabase.Instance;
        if (db.IsConnect) db.DisConnect();
        db.Connect(ConnectionString);
    }

    public object Scalar(string sql)
    {
        using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
        {
            connection.Open();
            // PostgreSQL's COUNT(*) is a bigint, which Npgsql returns as a long, so tests compare
            // counts with 1L.
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection)) return command.ExecuteScalar();
        }
    }

    private static void Execute(string connectionString, string sql)
    {
        using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
        {
            connection.Open();
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection)) command.ExecuteNonQuery();
        }
    }

    public void Dispose()
    {
        if (ProjectDatabase.Instance.IsConnect) ProjectDatabase.Instance.DisConnect();
        // Idle pooled connections are closed first. WITH (FORCE) then ends any sessions still open
        // on the database, so the drop can go ahead.
        NpgsqlConnection.ClearAllPools();
        Execute(Server + ";Database=postgres", "DROP DATABASE IF EXISTS " + Name + " WITH (FORCE)");
        // The folder is not made by the constructor. A missing one raises
        // DirectoryNotFoundException, an IOException, so it is ignored like a locked or protected
        // one.
        try { Directory.Delete(RootPath, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
    }

    /// <summary>A schedule on every weekday, from start to end of start's day, for one viewer.</summary>
    public static T Schedule<T>(T schedule, ViewerData viewer, DateTime start, DateTime end) where T : ScheduleData
    {
        // Both dates are start's day, so the schedule covers one day. Tests that need more widen
        // EndDate afterwards.
        schedule.StartDate = start.Date;
        schedule.EndDate = start.Date;
        schedule.StartTime = start;
        schedule.EndTime = end;
        schedule.Sunday = schedule.Monday = schedule.Tuesday = schedule.Wednesday = true;
        schedule.Thursday = schedule.Friday = schedule.Saturday = true;
        schedule.SetPriority(false, false, false, false);
        schedule.ViewerList = new System.Collections.Generic.List<ViewerData> { viewer };
        return schedule;
    }
}
