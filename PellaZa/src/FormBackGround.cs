/*
 * Runs a full-screen signage player window that loads content plugins and a telop plugin, then
 * plays the entries raised by two ProjectScheduler instances, one reading the contents list and
 * one the telop list. A schedule reload runs on a worker thread in start_schedule. It can first
 * mirror media and list files from a server directory, then reloads both schedulers, stops on the
 * form's thread whatever no longer matches, and restarts the schedulers. Reloads start when the
 * form is first shown, when a UDP command arrives, and when a timer finds that the list file
 * timestamps differ from the server copies. Playback state lives in _playContent, _playTelop and
 * _startLog, which the start and stop methods keep in step. Stopping a content item writes its
 * START and END lines to the play log and moves finished play-log files to the server.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Threading;

using ZalraRia.Windows.Forms;
using ZalraRia.Utility;

using ZALDEFEN.ContentsViewer.Content;

namespace ZALDEFEN.PellaZa
{
    public class FormBackGround : Form
    {
        /// <summary>
        /// Shared singletons; the constructor reads content keys, list paths, display model and
        /// port, and the socket port from _config.
        /// </summary>
        private ConfigData _config = ConfigData.Instance;
        private ProjectLog _log = ProjectLog.Instance;

        /// <summary>
        /// Id passed to Hotkey.Regist and matched in _hotkey_HotkeyEnter; the two must agree for
        /// Escape to close the form.
        /// </summary>
        private const int HOTKEY_APPLICATION_END = 1;

        private ZalraRia.Windows.Forms.Hotkey _hotkey = new ZalraRia.Windows.Forms.Hotkey();

        /// <summary>
        /// Stays null when no display driver is returned or opening it throws; every use below
        /// checks for null first.
        /// </summary>
        private ZalraRia.Hardware.Display.IPlasmaDisplay _display = null;

        /// <summary>
        /// Plugins keyed by content key, with the telop plugin also stored here under "TELOP"; a
        /// Hashtable returns null for a missing key, so a lookup of an unknown key yields null
        /// instead of throwing.
        /// </summary>
        private Hashtable _hashContent = new Hashtable();
        private Hashtable _hashTelop = new Hashtable();

        private ProjectScheduler _contentsScheduler = null;
        private ProjectScheduler _telopScheduler = null;

        /// <summary>
        /// Entries now playing, or null; equal_content uses them to skip a repeated START, and
        /// start_schedule uses them to decide what to stop.
        /// </summary>
        private ContentData _playContent = null;
        private ContentData _playTelop = null;

        private ZalraRia.Socket.UDP.UDPReceive _udpReceive = null;
        /// <summary>
        /// Set while start_schedule runs, so overlapping reload requests are dropped.
        /// </summary>
        private bool _bStartingSchedule = false;

        private string _sTelop = "TELOP";
        /// <summary>
        /// Pending START line of the play log for the current non-SCHEDULE content; stop_contents
        /// writes it with the matching END line and resets it to empty, so an empty value means no
        /// pair is open.
        /// </summary>
        private string _startLog = "";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer tmrUpdateCheck;

        public FormBackGround()
        {
            // Builds the plugins, schedulers, display, hotkey and UDP listener in that order; the
            // first schedule reload waits for FormBackGround_Shown.
            InitializeComponent();

            string[] contentKeys = _config.ContentKeys;
            IContent content;
            foreach (string contentKey in contentKeys)
            {
                // A plugin that fails to load is logged and left out; the others still load.
                try
                {
                    content = Contents.GetContent("dll\\contents", contentKey);
                    _hashContent[contentKey] = content;
                }
                catch (Exception ex)
                {
                    _log.Error(ex.Message);
                }
            }

            {
                // Stored in the same table as the content plugins, so start_telop and stop_telop
                // find it only when a telop entry's ContentKey is "TELOP".
                IContent telop = Contents.GetContent("dll\\contents", _sTelop);
                _hashContent[_sTelop] = telop;
            }

            // One scheduler per list file; each raises OnSchedule with a ContentData, and its
            // handler dispatches on PlayMode.
            _contentsScheduler = new ProjectScheduler(_config.ScheduleListPath);
            _telopScheduler = new ProjectScheduler(_config.TelopListPath);
            _contentsScheduler.OnSchedule += new ProjectScheduler.OnScheduleEventHandler(_contents_OnSchedule);
            _telopScheduler.OnSchedule += new ProjectScheduler.OnScheduleEventHandler(_telop_OnSchedule);
            _contentsScheduler.SynchronizingObject = this;
            _telopScheduler.SynchronizingObject = this;

            try
            {
                // The display is opened before load_contents runs, because each content plugin
                // receives it through ContentSettingData.
                _display = ZalraRia.Hardware.Display.PlasmaDisplay.GetPlasmaDisplay("dll\\plasma", _config.DisplayModel);
                if (_display != null)
                {
                    _display.Open(_config.DisplayPort);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
            }


            // Plugins are loaded here, but nothing plays until start_schedule starts the
            // schedulers.
            load_contents();
            load_telop();

            // ホットキー
            _hotkey.SynchronizingObject = this;
            _hotkey.HotkeyEnter += new ZalraRia.Windows.Forms.Hotkey.HotkeyEventHandler(_hotkey_HotkeyEnter);
            // Escape with no modifier keys.
            _hotkey.Regist(HOTKEY_APPLICATION_END, false, false, false, Keys.Escape);

            // UDP通信
            _udpReceive = new ZalraRia.Socket.UDP.UDPReceive(_config.SocketPort);
            _udpReceive.SynchronizingObject = this;
            _udpReceive.OnReceive += new ZalraRia.Socket.UDP.UDPReceive.OnReceiveEventHandler(_udpReceive_OnReceive);
            // Opened last, once the plugins and schedulers its commands reload are in place.
            _udpReceive.Open();
        }

        private void FormBackGround_Load(object sender, EventArgs e)
        {
            // In DebugMode the form is a resizable 300 by 300 window at (300, 300); otherwise it
            // is borderless and covers the primary screen from its top-left corner.
            if (_config.DebugMode)
            {
                this.FormBorderStyle = FormBorderStyle.Sizable;

                this.Left = 300;
                this.Top = 300;
                this.Height = 300;
                this.Width = 300;
            }
            else
            {
                this.FormBorderStyle = FormBorderStyle.None;

                this.Left = 0;
                this.Top = 0;
                this.Height = Screen.PrimaryScreen.Bounds.Height;
                this.Width = Screen.PrimaryScreen.Bounds.Width;
            }
        }
        private void FormBackGround_Shown(object sender, EventArgs e)
        {
            // The first reload runs on a worker thread because start_schedule sleeps and may copy
            // files; it calls Invoke on this form, which needs the window handle that exists once
            // the form is shown.
            Thread thread = new Thread(new ThreadStart(start_schedule));
            thread.Name = "start_schedule";
            thread.Start();

            // Replaces the designer's 60000 ms interval with the configured value before the first
            // tick.
            tmrUpdateCheck.Interval = _config.UpdateCheckInterval;
            tmrUpdateCheck.Start();
        }
        private void FormBackGround_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The UDP listener and hotkey go first so no new reload or close request arrives, and
            // the schedulers stop so no event starts a plugin again. Then the playing items are
            // stopped, the plugins unloaded, and the display switched off last.
            _udpReceive.Close();
            _hotkey.Dispose();
            _contentsScheduler.Stop();
            _telopScheduler.Stop();

            if (_playContent != null) stop_contents(_playContent);
            if (_playTelop != null)   stop_telop(_playTelop);

            foreach (IContent content in _hashContent.Values) content.UnLoad();
            foreach (IContent content in _hashTelop.Values)   content.UnLoad();

            if (_display != null)
            {
                _display.Power(false);
                _display.Close();
            }
        }

        private void _hotkey_HotkeyEnter(object sender, ZalraRia.Windows.Forms.Hotkey.HotkeyEventArgs e)
        {
            // Only HOTKEY_APPLICATION_END is handled; other ids are ignored.
            int hotkeyID = e.HotkeyID;
            switch (hotkeyID)
            {
                case (HOTKEY_APPLICATION_END):
                    this.Close();
                    break;
            }
        }

        public void _contents_OnSchedule(object sender, ZalraRia.Utility.ScheduleTimerEventArgs<ContentData> data)
        {
            // PlayMode is matched exactly; any value other than "START" or "END" does nothing.
            switch (data.Data.PlayMode)
            {
                case("START"):
                    start_contents(data.Data);
                    break;
                case ("END"):
                    this.stop_contents(data.Data);
                    break;
            }
        }
        public void _telop_OnSchedule(object sender, ZalraRia.Utility.ScheduleTimerEventArgs<ContentData> data)
        {
            switch (data.Data.PlayMode)
            {
                case ("START"):
                    this.start_telop(data.Data);
                    break;
                case ("END"):
                    this.stop_telop(data.Data);
                    break;
            }
        }

        /// <summary>
        /// A START for the entry already playing is ignored. An unknown ContentKey gives a null
        /// plugin, and the resulting exception is logged, leaving _playContent unchanged.
        /// </summary>
        private void start_contents(ContentData data)
        {
            if (data == null) return;
            if (equal_content(_playContent, data)) return;

            try
            {
                IContent content = (IContent)_hashContent[data.ContentKey];
                string[] filenames = content.GetFileNames(data);
                string log = "CONTENT START " + data.Name + " " + data.ContentKey + " " + ZalraRia.Utility.UTIL.ToSepText(" ", filenames);
                _log.Info(log);
                // Entries keyed "SCHEDULE" go to _log only and never reach the play log.
                if (data.ContentKey != "SCHEDULE")
                {
                    // Kept rather than written, so the play log gets the START line only together
                    // with its END line in stop_contents.
                    this._startLog = UTIL.ToCommaText(
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), "START", data.Name, data.ContentKey, content.GetDataName(data));
                }
                // _playContent is set only after Start returns, so a plugin that throws is not
                // recorded as playing.
                content.Start(data);
                _playContent = data;
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
            }
        }
        private void stop_contents(ContentData data)
        {
            // Stops the plugin named by the given entry's ContentKey, closes the play-log pair and
            // clears _playContent. It then moves older play-log files to the server; upload
            // failures are ignored.
            if (data == null) return;

            try
            {
                IContent content = (IContent)_hashContent[data.ContentKey];
                string[] filenames = content.GetFileNames(data);
                string log = "CONTENT END   " + data.ContentKey + " " + data.Name + " " + ZalraRia.Utility.UTIL.ToSepText(" ", filenames);
                _log.Info(log);

                // Writing both lines here and then emptying _startLog makes each START/END pair
                // appear once, even if END events repeat.
                if (data.ContentKey != "SCHEDULE" && this._startLog != "")
                {
                    PlayContentLog plog = PlayContentLog.Instance;
                    plog.WriteLine(this._startLog);
                    plog.WriteLine(UTIL.ToCommaText(
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), "END  ", data.Name, data.ContentKey, content.GetDataName(data)));
                    this._startLog = "";
                }
                // Cleared before Stop, so _playContent is null even when Stop throws.
                _playContent = null;
                content.Stop();
               
                GC.Collect();
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
            }

            try
            {
                upload_playlog();
            }
            catch
            {
            }
        }

        private void start_telop(ContentData data)
        {
            // Works like start_contents but writes no play-log line; _playTelop is set only after
            // Start succeeds.
            if (data == null) return;

            if (equal_content(_playTelop, data)) return;

            try
            {
                string log = "TELOP   START " + data.Name;
                _log.Info(log);
                IContent telop = (IContent)_hashContent[data.ContentKey];
                telop.Start(data);
                _playTelop = data;
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
            }
        }
        private void stop_telop(ContentData data)
        {
            if (data == null) return;

            try
            {
                string log = "TELOP   END   " + data.Name;
                _log.Info(log);
                IContent telop = (IContent)_hashContent[data.ContentKey];
                telop.Stop();
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
            }
            // Cleared outside the try, so the telop counts as stopped even when the plugin lookup
            // or Stop fails.
            _playTelop = null;
        }

        private bool equal_content(ContentData dataOld, ContentData dataNew)
        {
            // Two entries match only when both are non-null and their ContentKey, Name, Param
            // length and each Param element are equal. Null on either side gives false, so a START
            // always proceeds when nothing is playing. For example, the same key and name with
            // Param {"a","b"} against {"a","c"} fails at k = 1.
            if (dataOld == null) return false;
            if (dataNew == null) return false;

            if ((dataOld.ContentKey != dataNew.ContentKey) ||
                (dataOld.Param.Length != dataNew.Param.Length) ||
                (dataOld.Name != dataNew.Name))
            {
                return false;
            }

            for (int k = 0; k < dataOld.Param.Length; k++)
            {
                if (dataOld.Param[k] != dataNew.Param[k])
                {
                    return false;
                }
            }

            return true;
        }

        private void _udpReceive_OnReceive(object sender, ZalraRia.Socket.UDP.UdpReceiveEventArgs data)
        {
            // The whole datagram, read as ASCII, must equal a command exactly; anything else is
            // ignored. Both commands hand the reload to a worker thread because start_schedule
            // blocks.
            string buffer = data.ToAsciiString();

            Thread thread;

            switch (buffer)
            {
                case ("GET_SCHEDULE"):
                    thread = new Thread(new ThreadStart(start_schedule));
                    thread.Name = "start_schedule";
                    thread.Start();
                    break;

                case ("GET_SCHEDULE_DIRECT"):
                    // テレビを落としてから
                    if (_display != null) _display.Power(false);

                    thread = new Thread(new ThreadStart(start_schedule));
                    thread.Name = "start_schedule";
                    thread.Start();
                    break;

            }
        }
        private void start_schedule()
        {
            // While a reload is in progress, any further request returns at once and is dropped,
            // not queued. This applies to UDP commands and timer ticks alike; the lock makes the
            // check and the set one step for threads that start together.
            lock (this)
            {
                if (_bStartingSchedule) return;

                _bStartingSchedule = true;
            }

            System.Threading.Thread.Sleep(1000);
            if (_config.Online)
            {
                // Up to five attempts 100 ms apart, but only a thrown exception retries. When
                // download returns false because a server directory or list file is missing, the
                // loop ends and the local lists are used as they are.
                for (int k = 0; k < 5; k++)
                {
                    try
                    {
                        this.download();
                    }
                    catch
                    {
                        System.Threading.Thread.Sleep(100);
                        continue;
                    }
                    break;
                }
            }

            // The schedulers are stopped while their lists are reloaded and compared with what is
            // playing, so their events do not start items in between.
            _contentsScheduler.Stop();
            _telopScheduler.Stop();

            _contentsScheduler.Get();
            _telopScheduler.Get();

            // A null result from GetNowData never matches, so an item that is playing is then
            // stopped.
            ContentData dataContentsNew = _contentsScheduler.GetNowData();
            ContentData dataTelopNew = _telopScheduler.GetNowData();

            // stop_contents(null) returns at once. Otherwise the running item stops only if the
            // new current entry differs, so an unchanged item plays on through the reload. The
            // plugins are stopped on the form's thread, where the schedule events run them.
            this.Invoke((MethodInvoker)delegate
            {
                if ((_playContent == null) || !equal_content(_playContent, dataContentsNew))
                    stop_contents(_playContent);

                if ((_playTelop == null) || !equal_content(_playTelop, dataTelopNew))
                    stop_telop(_playTelop);
            });

            // Restarting the schedulers is what starts new items; _bStartingSchedule is cleared
            // last, so requests are dropped until then.
            _contentsScheduler.Start();
            _telopScheduler.Start();
            _bStartingSchedule = false;
        }
        private bool download()
        {
            // Collects every file name the plugins report for the lines of the server schedule
            // list, deletes local content files not in that set, copies only the missing names,
            // and then copies both list files. It returns false without changes when the server
            // directory or either list file is missing. A line whose ContentKey has no plugin
            // throws, which start_schedule counts as a failed attempt.
            CommunicationLog log = CommunicationLog.Instance;

            log.Info("FileCopy Start");


            DirectoryInfo dirServer = _config.ServerDirectory;
            if (!dirServer.Exists)
            {
                _log.Error("no such directory [" + dirServer.FullName + "]");
                log.Error("no such directory [" + dirServer.FullName + "]");
                return false;
            }
            FileInfo fileScheduleServer = new FileInfo(_config.ServerScheduleListPath);
            if (!fileScheduleServer.Exists)
            {
                _log.Error("no such file [" + fileScheduleServer.FullName + "]");
                log.Error("no such file [" + fileScheduleServer.FullName + "]");
                return false;
            }
            FileInfo fileTelopServer = new FileInfo(_config.ServerTelopListPath);
            if (!fileTelopServer.Exists)
            {
                _log.Error("no such file [" + fileTelopServer.FullName + "]");
                log.Error("no such file [" + fileTelopServer.FullName + "]");
                return false;
            }

            ArrayList filelist = new ArrayList();
            using (StreamReader sr = new StreamReader(fileScheduleServer.FullName, Encoding.UTF8))
            {
                string buf;
                while ((buf = sr.ReadLine()) != null)
                {
                    // Blank lines are skipped and every other line is parsed as ContentData; only
                    // the schedule list is scanned, so telop entries add no files.
                    if (buf.Trim() == string.Empty) continue;

                    ContentData data = new ContentData(buf);
                    IContent content = (IContent)_hashContent[data.ContentKey];
                    string[] filenames = content.GetFileNames(data);
                    foreach(string filename in filenames)
                    {
                        if (!filelist.Contains(filename))
                            filelist.Add(filename);
                    }
                }
                sr.Close();
            }

            DirectoryInfo dirClient = _config.ContentsDataDirectory;
            // Names are compared with ==, so the match is exact and case-sensitive; a file that
            // cannot be deleted is left in place.
            foreach (FileInfo fileClient in dirClient.GetFiles())
            {
                bool blDelete = true;
                foreach (string filename in filelist)
                {
                    if (fileClient.Name == filename)
                    {
                        blDelete = false;
                        break;
                    }
                }

                if(blDelete)
                {
                    try { fileClient.Delete(); }
                    catch { }
                }
            }

            foreach (string filename in filelist)
            {
                if (filename.Trim() == "") continue;
                FileInfo fileClient = new FileInfo(Path.Combine(_config.ContentsDataDirectory.FullName, filename));
                FileInfo fileServer = new FileInfo(Path.Combine(_config.ServerContentsDataDirectory.FullName, filename));
                // A file already present locally is not copied again, even if the server copy has
                // changed.
                if (!fileClient.Exists)
                {
                    bool b = this.download_file(fileClient, fileServer);
                    if (b)
                    {
                        log.Info("FileCopy " + fileClient.FullName + " <<< " + fileServer.FullName);
                    }
                    else
                    {
                        log.Error("FileCopy " + fileClient.FullName + " <<< " + fileServer.FullName);
                    }
                }
            }

            // schedule.list, telop.list
            download_file(new FileInfo(_config.ScheduleListPath), fileScheduleServer);
            // The lists are copied after the content files, so the reloaded schedule names files
            // already present. File.Copy keeps the source's last write time, which lets
            // tmrUpdateCheck_Tick see the copies as equal afterwards.
            download_file(new FileInfo(_config.TelopListPath), fileTelopServer);

            log.Info("FileCopy Complete");

            return true;
        }
        private bool download_file(FileInfo fileClient, FileInfo fileServer)
        {
            // Copies with overwrite; any exception yields false and is otherwise ignored.
            bool blCopy = false;
            try
            {
                File.Copy(fileServer.FullName, fileClient.FullName, true);
                blCopy = true;
            }
            catch
            {
            }

            return blCopy;
        }

        private void load_contents()
        {
            // Each plugin gets its own ContentSettingData built with _display. It holds the values
            // of the plugin's ParamNames read from the config section named by its content key,
            // plus the form as ParentForm and the local contents directory that download fills.
            string[] contentKeys = _config.ContentKeys;

            IContent content;
            ContentSettingData settingData;
            string[] paramNames;

            foreach (string contentKey in contentKeys)
            {
                content = (IContent)_hashContent[contentKey];
                // A key whose plugin did not load has nothing to set up.
                if (content == null) continue;

                settingData = new ContentSettingData(_display);
                paramNames = content.ParamNames;

                foreach (string paramName in paramNames)
                {
                    settingData.Param[paramName] = _config.GetString(contentKey, paramName);
                }
                settingData.Param["ParentForm"] = this;
                settingData.Param["ContentsDirectory"] = _config.ContentsDataDirectory;

                content.Load(settingData);
            }
        }
        private void load_telop()
        {
            // Set up like a content plugin, but without the display or ContentsDirectory.
            string contentKey = _sTelop;
            IContent content = (IContent)_hashContent[contentKey];

            ContentSettingData settingData = new ContentSettingData();
            string[] paramNames = content.ParamNames;
            
            foreach (string paramName in paramNames)
            {
                settingData.Param[paramName] = _config.GetString(contentKey, paramName);
            }
            settingData.Param["ParentForm"] = this;

            content.Load(settingData);
        }

        private void upload_playlog()
        {

            // Moves every play-log file except today's, which is named yyyy-MM-dd and is still
            // being written, into the server directory. A file whose move fails, for example
            // because the name already exists there, stays and is tried again on the next stop.
            DirectoryInfo dirServer = _config.ServerPlayListDirectory;
            if (!dirServer.Exists)
            {
                _log.Error("サーバのディレクトリが見つかりません。");
                return;
            }

            FileInfo[] files = _config.PlayContentLogDirectory.GetFiles();
            string filenameWithoutExt;
            foreach (FileInfo fileClient in files)
            {
                filenameWithoutExt = System.IO.Path.GetFileNameWithoutExtension(fileClient.Name);

                if (filenameWithoutExt == DateTime.Today.ToString("yyyy-MM-dd")) continue;
                try
                {
                    fileClient.MoveTo(System.IO.Path.Combine(dirServer.FullName, fileClient.Name));
                }
                catch
                {
                }
            }
        }

        private void tmrUpdateCheck_Tick(object sender, EventArgs e)
        {
            // サーバー上のスケジュールを確認して、変更ありならダウンロードし、スケジュール開始
            // サーバー上のスケジュールと比較

            try
            {
                // The tick runs on the form's thread, so the reload goes to a worker thread. A
                // reload starts when either list's last write time differs from its server copy,
                // and start_schedule drops it while another runs. Any exception is ignored, and
                // the check repeats on the next tick.
                FileInfo serverSchedule = new FileInfo(_config.ServerScheduleListPath);
                FileInfo serverTelop    = new FileInfo(_config.ServerTelopListPath);

                FileInfo clientSchedule = new FileInfo(_config.ScheduleListPath);
                FileInfo clientTelop    = new FileInfo(_config.TelopListPath);

                if (serverSchedule.LastWriteTime == clientSchedule.LastWriteTime
                    && serverTelop.LastWriteTime == clientTelop.LastWriteTime) return;

                Thread thread = new Thread(new ThreadStart(start_schedule));
                thread.Name = "start_schedule";
                thread.Start();
            }
            catch
            {

            }

        }

        protected override void Dispose(bool disposing)
        {
            // The designer container owns tmrUpdateCheck, so disposing it also disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBackGround));
            this.tmrUpdateCheck = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrUpdateCheck
            // 
            this.tmrUpdateCheck.Interval = 60000;
            this.tmrUpdateCheck.Tick += new System.EventHandler(this.tmrUpdateCheck_Tick);
            // 
            // FormBackGround
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(265, 228);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormBackGround";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.FormBackGround_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBackGround_FormClosing);
            this.Load += new System.EventHandler(this.FormBackGround_Load);
            this.ResumeLayout(false);
        }

    }

}
