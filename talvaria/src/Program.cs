/*
 * Starts the application: it returns at once if another instance is running, checks the activation
 * key and password from the ini settings, and connects to the database. It then gets a user,
 * either anonymously or through the login dialog. Finally it runs the main form between login and
 * logout operation-log entries and disconnects.
 */
using System;
using talvaria;
using System.Windows.Forms;

using ZalraRia;
using ZalraRia.IO;
using ZalraRia.Database;

using ZalraRia.Utility;
using ZalraRia.Windows;
using ZalraRia.Windows.Forms;
using ZalraRia.Windows.Forms.Controls;
using Npgsql;

static class Program
{
	/// <summary>
	/// アプリケーションのメイン エントリ ポイントです。
	/// </summary>
	[STAThread]
	static void Main()
	{
		// Exits when IsPrevInstance returns true, before any singleton below is fetched.
		if( UTIL.IsPrevInstance() ) return;

		ProjectLog log = ProjectLog.Instance;
		ProjectIni ini = ProjectIni.Instance;
		ProjectDatabase database = ProjectDatabase.Instance;

		ProjectLanguage language = ProjectLanguage.Instance;

		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault( false );

		// 認証
		string key = ini.GetString( "ACTIVATION", "Key" );
		string passwd = ini.GetString( "ACTIVATION", "Password" );
		Activation activation = new Activation();
		// A failed activation ends the program before any database connection is tried.
		if( activation.IsActivation( key, passwd ) == false )
		{
			ShowMessageBox.ErrorMessage( language.GetMessage( "ActivationError" ) );
			return;
		}

		// DBに接続
		string connection = ini.GetString( "DATABASE", "ConnectionString");
		try
		{
			database.Connect( connection );
		}
		catch( Exception e )
		{
			// The connection error is both logged and shown, with the exception message appended.
			log.Error( language.GetMessage( "DBConnectionError" ) + " " + e.Message );
			ShowMessageBox.ErrorMessage( language.GetMessage( "DBConnectionError" ) + "\n" + e.Message );
			return;
		}

		// ログインダイアログでユーザIDを取得する
		int anonymous_login = UTIL.ToInt( database.GetSystemConfig( "anonymous_login" ) );
		LoginUserData UserData = LoginUserData.Instance;
		if( anonymous_login == 1 )
		{
			UserData.UserID = 0;
			UserData.UserName = "";
		}
		else
		{
			using( FormLogin form = new FormLogin() )
			{
				DialogResult ret = form.ShowDialog();
				// Any result other than Yes ends the program without writing a login entry.
				if( ret != DialogResult.Yes ) return;
				UserData.UserID = form.UserData.ID;
				UserData.UserName = form.UserData.Name;
			}
		}

		// The login entry is written after UserData is filled; the logout entry is written only
		// after FormMain's message loop returns.
		database.InsertOperationLog( language.GetOperation( "Login" ) );

		Application.Run( new FormMain() );

		database.InsertOperationLog( language.GetOperation( "Logout" ) );

		database.DisConnect();
	}
}
