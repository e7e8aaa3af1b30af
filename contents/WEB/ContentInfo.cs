/*
 * Shows a web page as one content item and can auto-scroll it. Load reads the error page path and
 * the scroll timings from the settings, so it has to run before Start. Start checks the URL with
 * an HTTP request, opens either that page or the error page, shows this form and hides the parent
 * form; Stop undoes those steps. DocumentCompleted makes the form visible and starts tmrScroll,
 * whose ticks cycle through waiting at the top, scrolling down, waiting at the bottom and jumping
 * back to the top.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using ZalraRia.Hardware.Display;

#endregion

namespace ZALDEFEN.ContentsViewer.Content
{
    public class ContentInfo : ContentBaseForm, IContent
    {
        #region 私有定数

        /// <summary>
        /// Passed to the base constructor and returned by Key.
        /// </summary>
        private const string _sKey = "WEB";

        #endregion

        #region スクロール状態

        /// <summary>
        /// Steps of the cycle that tmrScroll_Tick moves through in order, returning from BottomWait
        /// to TopWait.
        /// </summary>
        private enum ScrollState
        {
            TopWait = 0,
            Scroll,
            BottomWait
        }

        #endregion

        #region パラメータ名

        /// <summary>
        /// Setting names that Load reads from data.Param.
        /// </summary>
        private readonly string[] _sParamNames = {
            "ErrorHomepage",
            "ScrollInterval",
            "ScrollPixel",
            "ScrollTopWaitMsec",
            "ScrollBottomWaitMsec"
        };

        #endregion

        #region コンストラクタ

        public ContentInfo()
            : base(_sKey)
        {
            InitializeComponent();
        }

        #endregion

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

        #region 読込&開放

        public override void Load(ContentSettingData data)
        {
            base.Load(data);
            // The error page is resolved against the startup folder, so "err.html" becomes
            // StartupPath\err.html.
            _errorHomepage = Path.Combine(
                Application.StartupPath,
                (string) data.Param["ErrorHomepage"]);
            // ScrollInterval is the timer period in milliseconds and ScrollPixel is how far each
            // tick scrolls.
            _scrollInterval = Convert.ToInt32(data.Param["ScrollInterval"]);
            _scrollPixel = Convert.ToInt32(data.Param["ScrollPixel"]);
            _scrollTopWaitMsec = Convert.ToInt32(data.Param["ScrollTopWaitMsec"]);
            _scrollBottomWaitMsec = Convert.ToInt32(data.Param["ScrollBottomWaitMsec"]);
        }

        public override void UnLoad()
        {
            base.UnLoad();
        }

        #endregion

        #region 開始&終了

        public void Start(ContentData data)
        {
            // Param[0] is the URL; scrolling is on only when Param[1] converts to 1.
            var sUrl = data.Param[0];
            _scrollFlag = Convert.ToInt32(data.Param[1]) == 1;
            _isPlay = true;

            // The check makes a full HTTP request first, so Start blocks the UI thread until the
            // server answers or the request times out.
            if (is_web_status_ok(sUrl))
            {
                webBrowser.Navigate(sUrl);
            }
            else
            {
                // The error page never scrolls.
                _scrollFlag = false;
                webBrowser.Navigate(_errorHomepage);
            }

            // This form is shown before the parent is hidden, and Stop reverses that order.
            set_size_parent_form();
            show_form();

            if (null != _display)
            {
                // Exceptions from the display calls are swallowed, so a display failure still
                // leaves the page showing.
                try
                {
                    _display.Power(true);
                    _display.Input(EnumInput.Input1);
                    _display.Display(EnumDisplay.Normal);
                }
                catch (Exception)
                {
                }
            }

            hide_parent_form();
        }

        public void Stop()
        {
            show_parent_form();
            tmrScroll.Stop();
            hide_form();
            // Clearing these before navigating to about:blank keeps that page's DocumentCompleted
            // from making the form visible again or restarting the scroll.
            _isPlay = false;
            _scrollFlag = false;
            webBrowser.Stop();
            webBrowser.Navigate("about:blank");
        }

        #endregion

        #region エラー処理

        /// <summary>
        ///     指定したURLの状態を判別
        /// </summary>
        /// <param name="sUrl">URL</param>
        /// <returns>有効否</returns>
        private bool is_web_status_ok(string sUrl)
        {
            // Returns true only when GetResponse succeeds; HttpWebRequest throws a WebException
            // for 4xx and 5xx statuses.
            HttpWebResponse res = null;

            try
            {
                // A URL that is malformed or not http(s) throws here and counts as unreachable.
                var request = (HttpWebRequest) WebRequest.Create(sUrl);
                res = (HttpWebResponse) request.GetResponse();
                res.Close();
            }
            catch (WebException ex)
            {
                // An error status still carries a response, which is closed to free the connection.
                if (ex.Response != null) ex.Response.Close();
                return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region スクロール処理

        private ScrollState _scrollState;

        private void webBrowser_DocumentCompleted(
            object sender,
            WebBrowserDocumentCompletedEventArgs e)
        {
            // Stop's about:blank load also raises this event, and _isPlay keeps it from showing
            // the form.
            if (_isPlay)
            {
                Visible = true;
            }

            if (!_scrollFlag)
                return;

            // Each completed document restarts the cycle from the top wait.
            _scrollState = ScrollState.TopWait;
            _dtScrollWait = DateTime.Now.AddMilliseconds(_scrollTopWaitMsec);
            tmrScroll.Interval = _scrollInterval;
            tmrScroll.Start();
        }

        private DateTime _dtScrollWait = DateTime.Now;

        private void tmrScroll_Tick(object sender, EventArgs e)
        {
            if (!_scrollFlag)
                return;

            switch (_scrollState)
            {
                case ScrollState.TopWait:
                    // The wait ends on the first tick after the deadline, so it is rounded up to
                    // whole timer intervals.
                    if (_dtScrollWait > DateTime.Now)
                        return;

                    // The switching tick does not scroll; movement starts on the next tick.
                    _scrollState = ScrollState.Scroll;
                    break;

                case ScrollState.Scroll:
                    // Document or Body can be null while a page is loading; the exception is
                    // ignored and the next tick tries again.
                    try
                    {
                        var nPos = webBrowser.Document.Body.ScrollTop;
                        webBrowser.Document.Body.ScrollTop = nPos + _scrollPixel;

                        // The browser clamps ScrollTop, so a position that does not grow means the
                        // bottom. With a step of 10 on a page whose maximum is 985, going from 980
                        // gives 985 and scrolling continues; the next tick stays at 985 and
                        // switches to BottomWait. A step of 0 or less switches at once.
                        if (webBrowser.Document.Body.ScrollTop <= nPos)
                        {
                            _scrollState = ScrollState.BottomWait;
                            _dtScrollWait = DateTime.Now.AddMilliseconds(_scrollBottomWaitMsec);
                        }
                    }
                    catch
                    {
                    }
                    break;

                case ScrollState.BottomWait:
                    if (_dtScrollWait > DateTime.Now)
                        return;

                    try
                    {
                        // Jumps straight back to the top in one step, then waits TopWait again.
                        webBrowser.Document.Body.ScrollTop = 0;
                    }
                    catch
                    {
                    }

                    _scrollState = ScrollState.TopWait;
                    _dtScrollWait = DateTime.Now.AddMilliseconds(_scrollTopWaitMsec);
                    break;
            }
        }

        #endregion

        #region ファイル名取得

        /// <summary>
        /// Web content has no local files to report.
        /// </summary>
        public string[] GetFileNames(ContentData data)
        {
            return new string[0];
        }

        #endregion

        #region データ名取得

        public string GetDataName(ContentData data)
        {
            // The URL serves as the data name.
            return data.Param[0];
        }

        #endregion

        #region デザイナコード

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components owns tmrScroll, so disposing it also disposes the timer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Turns off the browser's scrollbars, context menu, shortcuts and drag-drop, and wires
        /// DocumentCompleted and Tick.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            webBrowser = new WebBrowser();
            tmrScroll = new Timer(components);
            SuspendLayout();
            // 
            // webBrowser
            // 
            webBrowser.AllowWebBrowserDrop = false;
            webBrowser.Dock = DockStyle.Fill;
            webBrowser.IsWebBrowserContextMenuEnabled = false;
            webBrowser.Location = new Point(0, 0);
            webBrowser.Margin = new Padding(0);
            webBrowser.MinimumSize = new Size(20, 20);
            webBrowser.Name = "web";
            webBrowser.ScrollBarsEnabled = false;
            webBrowser.Size = new Size(170, 116);
            webBrowser.TabIndex = 0;
            webBrowser.WebBrowserShortcutsEnabled = false;
            webBrowser.DocumentCompleted += webBrowser_DocumentCompleted;
            // 
            // tmrScroll
            // 
            tmrScroll.Tick += tmrScroll_Tick;
            // 
            // ContentInfo
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            ClientSize = new Size(300, 300);
            Controls.Add(webBrowser);
            Name = "ContentInfo";
            ResumeLayout(false);
        }

        #region フィールド

        private IContainer components;
        private WebBrowser webBrowser;
        private Timer tmrScroll;
        private string _errorHomepage;
        /// <summary>
        /// Cleared by Stop and for the error page; every tick checks it before doing anything.
        /// </summary>
        private bool _scrollFlag;
        private int _scrollInterval;
        private int _scrollPixel;
        private int _scrollTopWaitMsec;
        private int _scrollBottomWaitMsec;
        /// <summary>
        /// True between Start and Stop; decides whether DocumentCompleted makes the form visible.
        /// </summary>
        private bool _isPlay;

        #endregion

        #endregion
    }
}
