using System;
using System.Windows.Forms;
using ZALDEFEN.PellaZa;

/// <summary>
/// The tests' player process: with the settings file given, it opens the player's window as Main does
/// after the licence check.
/// </summary>
public static class PlayerHost
{
    [STAThread]
    public static void Main(string[] args)
    {
        ConfigData.Instance.File = args[0];
        Application.Run(new FormBackGround());
    }
}
