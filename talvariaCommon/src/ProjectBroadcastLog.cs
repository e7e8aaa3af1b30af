/*
 * Writes this client's broadcast log through the shared Log base, into a directory taken from the
 * client's settings. Error also appends each message to a separate daily error file. The instance
 * is built once, when the class is first used, and its constructor needs the database's ClientID
 * at that point.
 */
using System;
using System.Text;
using ZalraRia.IO;
using System.IO;

public class ProjectBroadcastLog : Log
{
    /// <summary>
    /// The _db field initializer runs before the constructor body, so _db is already set when the
    /// constructor reads ClientID.
    /// </summary>
    private static ProjectBroadcastLog _instance = new ProjectBroadcastLog();
    private ProjectDatabase _db = ProjectDatabase.Instance;

    public static ProjectBroadcastLog Instance
    {
        get { return ProjectBroadcastLog._instance; }
    }

    private ProjectBroadcastLog()
    {
        ClientConstant clientConstant = new ClientConstant(_db.ClientID);
        string strDirPath = clientConstant.BroadcastLogPath;
        // The directory is created before logging begins; CreateDirectory does nothing if the
        // directory already exists.
        System.IO.Directory.CreateDirectory(strDirPath);
        base.DirPath = strDirPath;
    }

    /// <summary>
    /// This method hides the base Error, so callers holding a Log reference get only the base
    /// behaviour, without the extra file.
    /// </summary>
    public void Error(string sData)
    {
        base.Error(sData);
        // Any failure while writing the extra file is swallowed, so Error never throws from this
        // part.
        try
        {
            //書き込む文字列を作成する
            string stWriteString =
                DateTime.Now.ToString(_sFormat) + " [ERROR] " + sData;
            //書き込むファイル名の作成
            string sFileName = "";
            // The current date names the file, so errors go to one file per calendar day and the
            // file is appended to, not replaced.
            sFileName = System.DateTime.Now.ToString("yyyy-MM-dd")
                + "_error.log";
            string sLogFile = Path.Combine(DirPath, sFileName);
            //書き込むファイルと文字コードを指定
            using (StreamWriter objSw = new StreamWriter(sLogFile, true,
                System.Text.Encoding.UTF8))
            {
                //書き込む
                objSw.WriteLine(stWriteString);
                //ファイルを閉じる
                objSw.Close();
            }
        }
        catch
        { }
    }
}
