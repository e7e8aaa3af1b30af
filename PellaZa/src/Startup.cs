/*
 * Entry point that quits when another instance is already running, and checks the activation key
 * and password read from the config. It then runs the background form's message loop, logging the
 * start, the end and any exception that escapes the loop.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ZalraRia;
using ZalraRia.Utility;
using ZalraRia.Windows;
using ZALDEFEN.PellaZa;

/// <summary>
/// 起動処理を行う。
/// </summary>
public class Startup {
    /// <summary>
    /// アプリケーションのメインエントリポイントです。
    /// </summary>
    [STAThread]
    public static void Main() {
        if (UTIL.IsPrevInstance()) return; // 二重起動チェック

        ConfigData config = ConfigData.Instance;
        ProjectLog log = ProjectLog.Instance;

        string sActKey = config.GetString("ACTIVATION", "Key");
        string sActCode = config.GetString("ACTIVATION", "Password");
        Activation act = new Activation();
        if (!act.IsActivation(sActKey, sActCode)) {
            log.Error("Activation Error");
            ShowMessageBox.ErrorMessage("Activation Error");
            return;
        }

        log.Info("APPLICATION START");
        // Moves the pointer to the top-right edge of the primary screen, where x equals the screen
        // width and y is 0.
        System.Windows.Forms.Cursor.Position = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, 0);
        try {
            Application.Run(new FormBackGround());
        }
        catch (Exception ex) {
            log.Error(ex.Message + " [" + ex.StackTrace + "]");
            ShowMessageBox.ErrorMessage(ex.Message);
        }
        log.Info("APPLICATION END");
        // Exit code 0 is used even after an exception, and the process ends even if other
        // foreground threads are still running.
        Environment.Exit(0); // プロセス終了
    }
}
