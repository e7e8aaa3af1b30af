/*
 * Appends timestamped lines to a text log file, which by default is a per-day file in a log folder
 * beside the executable. Info and Error prefix the current time and a level tag, then pass the
 * line to WriteLine. WriteLine takes a lock, so writers within this process take turns, and it
 * opens, appends to and closes the file for every line.
 */
using System;
using System.IO;
using System.Text;
using ZalraRia.Utility;

namespace ZalraRia.IO
{
    /// <summary>
    /// DirPath のフォルダの File に1行ずつ追記するログ。書き込みの失敗は無視する。
    /// </summary>
    public class Log
    {
        protected string _sFormat = "yyyy/MM/dd HH:mm:ss";
        private string _sDirPath = Path.Combine(UTIL.ExeDirPath(), "log");
        private string _sFile;
        private readonly object _lock = new object();

        public string DirPath
        {
            get { return _sDirPath; }
            set { _sDirPath = value; }
        }

        /// <summary>ログファイル名。未設定なら当日の日付のファイル</summary>
        public string File
        {
            // The name is worked out again on every write, so when no name is set, a process
            // running past midnight moves on to the next day's file.
            get { return _sFile ?? DateTime.Now.ToString("yyyy-MM-dd") + ".log"; }
            set { _sFile = value; }
        }

        public void Info(string sData)
        {
            WriteLine(DateTime.Now.ToString(_sFormat) + " [INFO] " + sData);
        }

        public void Error(string sData)
        {
            WriteLine(DateTime.Now.ToString(_sFormat) + " [ERROR] " + sData);
        }

        public void WriteLine(string sText)
        {
            lock (_lock)
            {
                try
                {
                    // The folder is created on every write, so a deleted folder or a newly set
                    // DirPath is made again; any IO failure ends in the empty catch below and the
                    // line is lost.
                    Directory.CreateDirectory(DirPath);
                    // The append flag true adds to an existing file, and UTF8Encoding(false)
                    // writes no byte order mark.
                    using (StreamWriter sw = new StreamWriter(Path.Combine(DirPath, File), true, new UTF8Encoding(false)))
                    {
                        sw.WriteLine(sText);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
