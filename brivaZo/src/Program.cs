/*
 * Starts the log viewer. It stops at once if another instance is running, then names a log file
 * after today's date. It checks the activation key and password from the ini file and connects to
 * the database. A login dialog appears unless the anonymous_login setting is 1. The main viewer
 * form then runs, and the database is disconnected once it closes.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ZalraRia.IO;
using ZalraRia.Windows;
using ZalraRia.Database;
using ZalraRia;

using Npgsql;

using ZalraRia.Utility;


public static class Program
{
    [STAThread]
    static void Main()
    {
        if (UTIL.IsPrevInstance())
            return;

        ProjectLog log = ProjectLog.Instance;
        ProjectIni ini = ProjectIni.Instance;
        ProjectDatabase database = ProjectDatabase.Instance;
        ProjectLanguage language = ProjectLanguage.Instance;

        log.File = "talvaria_" + DateTime.Today.ToString("yyyy-MM-dd") + ".log";

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        //프로그램 사용 권한 체크
        string sAt_key = ini.GetString("ACTIVATION", "Key");
        string sAt_pw = ini.GetString("ACTIVATION", "Password");

        Activation active = new Activation();
        // A failed activation check shows a localized error and ends before any database work.
        if (!active.IsActivation(sAt_key, sAt_pw))
        {
            ShowMessageBox.ErrorMessage(language.GetMessage("ActivationError"));
            return;
        }

        //DB연결
        string sConnectionString = ini.GetString("DATABASE", "ConnectionString");

        try
        {
            database.Connect(sConnectionString);
        }
        catch (Exception ex)
        {
            log.Error(language.GetMessage("DBConnectionError") + " " + ex.Message);
            ShowMessageBox.ErrorMessage(language.GetMessage("DBConnectionError") + "\n" + ex.Message);
            return;
        }

        // Any value other than 1, including a missing or non-numeric setting converted by
        // UTIL.ToInt, requires a login.
        int nAnonymous = UTIL.ToInt(database.GetSystemConfig("anonymous_login"));
        if (nAnonymous != 1)
        {
            using (FormLogin loginForm = new FormLogin())
            {
                DialogResult result = loginForm.ShowDialog();
                // Only a Yes result continues, so closing or cancelling the dialog ends the
                // program.
                if (result != DialogResult.Yes)
                    return;
            }
        }

        Application.Run(new FormLogViewer());

        database.DisConnect();
    }
}
