/*
 * Shows a PowerPoint content item. Load keeps the contents directory from the setting data, and
 * Start needs it to resolve the file named by the first content parameter. Start turns .ppt and
 * .pptx files into show-format copies, opens the result through the shell, keeps the process and
 * then sets up the display. Stop kills that kept process.
 */
using System;
using ZalraRia.Hardware.Display;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using ZALDEFEN.ContentsViewer.Content;

namespace ZALDEFEN.ContentsViewer.Content
{
    public class ContentInfo : ContentBase, IContent
    {
        /// <summary>
        /// Key handed to the base class and also returned by Key.
        /// </summary>
        private const string _sKey = "POWERPOINT";
        /// <summary>
        /// Indexes into ContentData.Param: 0 is the file name relative to the contents directory,
        /// and 1 is the name returned by GetDataName.
        /// </summary>
        private const int idxContentFile = 0;
        private const int idxRealFileName = 1;

        /// <summary>
        /// Empty, because this content type declares no parameter names.
        /// </summary>
        private readonly string[] _sParamNames = new string[0];
        private DirectoryInfo _dirContents = null;

        private Process _proc = null;

        public ContentInfo()
            : base(_sKey)
        {}

        #region オーバーライド

        #region プロパティ

        public string Key
        {
            get { return _sKey; }
        }

        public string[] ParamNames
        {
            get { return _sParamNames; }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// ロードを行います.
        /// </summary>
        /// <param name="data">データ</param>
        public override void Load(ContentSettingData data)
        {
            base.Load(data);
            // Start combines paths with this directory, so Load has to run before any Start.
            _dirContents = (DirectoryInfo)data.Param["ContentsDirectory"];
        }

        /// <summary>
        /// アンロードを行います.
        /// </summary>
        public override void UnLoad()
        {
            base.UnLoad();
        }

        public void Start(ContentData data)
        {
            string sContentFilePath = Path.Combine(_dirContents.FullName, data.Param[idxContentFile]);

            FileInfo fileContentFile = new FileInfo(sContentFilePath);
            FileInfo file = null;
            switch (fileContentFile.Extension.ToUpper())
            {
                case ".PPT":
                    // A copy is made with the show extension appended, for example "talk.ppt"
                    // becomes "talk.ppt.pps" beside the original, and it is overwritten on every
                    // Start.
                    file = new FileInfo(fileContentFile.FullName + ".pps");
                    File.Copy(fileContentFile.FullName, file.FullName, true);
                    break;
                // Show files are opened in place, with no copy.
                case ".PPS":
                    file = fileContentFile;
                    break;
                case ".PPTX":
                    file = new FileInfo(fileContentFile.FullName + ".ppsx");
                    File.Copy(fileContentFile.FullName, file.FullName, true);
                    break;
                case ".PPSX":
                    file = fileContentFile;
                    break;
                default:
                    // Any other file is opened as it is, by the program the shell gives it.
                    file = fileContentFile;
                    break;
            }
            // The process is kept so that Stop can end this slideshow; the one from an earlier
            // Start is released first.
            if (_proc != null) _proc.Dispose();
            _proc = Process.Start(file.FullName);

            if (_display != null)
            {
                try
                {
                    // Power, input and aspect are set in that order; a failure skips the remaining
                    // steps but leaves the started show running.
                    _display.Power(true);
                    _display.Input(EnumInput.SlotA);
                    _display.Display(EnumDisplay.Wide);
                }
                catch
                {
                    // 何もしない
                }
            }
        }
        public void Stop()
        {
            try
            {
                // Any failure here is swallowed, including when no process was kept or it has
                // already exited.
                _proc.Kill();
            }
            catch { }
        }

        public string[] GetFileNames(ContentData data)
        {
            // One entry, at the same index the content file has in Param.
            string[] asFileNames = new string[1];
            asFileNames[idxContentFile] = data.Param[idxContentFile];
            return asFileNames;
        }

        public string GetDataName(ContentData data)
        {
            return data.Param[idxRealFileName];
        }
        #endregion

        #endregion

        #region プライベートメソッド
        #endregion
    }
}
