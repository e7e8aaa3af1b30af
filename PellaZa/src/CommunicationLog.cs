/*
 * Writes communication logs through one shared instance whose folder is the per-machine
 * communication log folder on the server share. Error hands the message to the base Error and also
 * appends a timestamped [ERROR] line to a separate daily error file.
 */
using System;
using System.Text;
using System.IO;
using ZalraRia.IO;

public class CommunicationLog : Log {
    public static CommunicationLog Instance
    {
        get { return _instance; }
    }
    private CommunicationLog()
    {
        ConfigData conf = ConfigData.Instance;
        DirPath = conf.ServerCommunicationLogDirectory.FullName;
    }
    public void Error(string sData)
    {
        base.Error(sData);
        // Appends to yyyy-MM-dd_error.log as UTF-8; any exception is caught and discarded, so a
        // failed write never leaves Error.
        try
        {
            string str,sFileName;
            DateTime t = DateTime.Now;
            str = t.ToString(_sFormat) + " [ERROR] " + sData;
            sFileName = System.DateTime.Now.ToString("yyyy-MM-dd") + "_error" + ".log";
            string sPath;
            sPath = Path.Combine(DirPath, sFileName);
            using (StreamWriter sw = new StreamWriter(sPath, true, System.Text.Encoding.UTF8))
            {
                sw.WriteLine(str);
                sw.Close();
            }
        }
        catch
        {
            ;
        }
    }
    public new void WriteLine(string text)
    {
        File = DateTime.Now.ToString("yyyy-MM-dd") + ".log";
        base.WriteLine(text);
    }

    private static CommunicationLog _instance = new CommunicationLog();
}
