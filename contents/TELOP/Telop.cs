/*
 * A user control that scrolls one line of text from right to left across its width. Play draws the
 * text once into a bitmap sized by MeasureString and places the picture box at the right edge. It
 * then starts a thread that moves the box left by SlidePixel every SlideInterval milliseconds
 * until its right edge passes zero, resets it, and raises Finish on a further thread. Moves from
 * the worker are posted to the control's thread through BeginInvoke. Finish goes through
 * SynchronizingObject when that object needs an invoke. A form timer toggles visibility for
 * blinking. Text, Font, colours and speeds should be set before Play, because draw_telop and
 * notice read them.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

#endregion Using

namespace ZalraRia.Windows.Forms
{
    #region Enumerations

    /// <summary>
    /// テロップの表示位置
    /// </summary>
    public enum TelopAlignment
    {
        Top,
        Middle,
        Bottom
    }

    #endregion Enumerations

    /// <summary>
    /// テロップを表示するコントロール
    /// </summary>
    [global::System.Drawing.ToolboxBitmap(typeof(Telop), "ZalraRia\\Windows\\Forms\\Resource\\Icon\\Telop16x16.bmp")]
    public partial class Telop : UserControl
    {
        #region Fields

        /// <summary>
        /// When this is set and reports InvokeRequired, Finish is posted to its thread. Otherwise
        /// Finish is raised on the thread that finished the pass.
        /// </summary>
        private global::System.ComponentModel.ISynchronizeInvoke _synchronizingObject;
        private string _text = "";

        /// <summary>
        /// Only draw_telop reads this. It sets the vertical placement of the text inside the
        /// control.
        /// </summary>
        private TelopAlignment _align = TelopAlignment.Middle;
        private int _slideInterval = 100;
        /// <summary>
        /// With the default values of 100 ms and 5 px, the text moves 50 pixels per second.
        /// </summary>
        private int _slidePixel = 5;

        /// <summary>
        /// Finishイベントを処理するメソッドを表すデリゲート
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="e">EventArgs オブジェクト</param>
        public delegate void FinishEventHandler(object sender, EventArgs e);

        /// <summary>
        /// テロップ文字送り終了時に発生します
        /// </summary>
        public event FinishEventHandler Finish;

        /// <summary>
        /// When this is true, both the scrolling loop and the wait loop end early.
        /// </summary>
        protected bool _bStop = false;
        /// <summary>
        /// Filled by draw_telop and painted by pctTelop_Paint. Each redraw replaces it and disposes
        /// the old bitmap.
        /// </summary>
        private Bitmap _bmpTelop = null;
        private Thread _threadNotice = null;
        private Thread _threadFinish = null;

        private bool _blink = false;

        #endregion Fields

        #region Constructors

        public Telop()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// フォームと手続きに共有するオブジェクトを設定します。
        /// </summary>
        public ISynchronizeInvoke SynchronizingObject
        {
            get 
            {
                return _synchronizingObject;
            }
            set
            {
                _synchronizingObject = value;
            }
        }
        
        /// <summary>
        /// テロップ文字列を取得/設定します
        /// </summary>
        [DefaultValue("")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Text
        {
            get {
                return _text;
            }
            set {
                _text = value;
            }
        }

        /// <summary>
        /// テロップの表示位置を取得/設定します
        /// </summary>
        [Browsable(true)]
        [DefaultValue(TelopAlignment.Middle)]
        public TelopAlignment Align
        {
            get
            {
                return _align;
            }
            set
            {
                _align = value;
            }
        }

        /// <summary>
        /// テロップの点滅のオン/オフを取得/設定します
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        public bool Blink
        {
            get
            {
                return _blink;
            }
            set
            {
                _blink = value;
            }
        }

        /// <summary>
        /// テロップの高さを取得します
        /// </summary>
        [Browsable(true)]
        public int TextHeight
        {
            // Measures the text with the control's Font, using a Graphics object that is disposed
            // after use.
            get
            {
                using (Graphics g = this.CreateGraphics())
                {
                    return g.MeasureString(_text, this.Font).ToSize().Height;
                }
            }
        }

        /// <summary>
        /// BackColorの拡張プロパティ
        /// </summary>
        public override Color BackColor
        {
            // The setter colours both the control and the picture box. That keeps the bitmap,
            // which is cleared with the picture box colour, matching its surroundings.
            get
            {
                return pctTelop.BackColor;
            }
            set
            {
                base.BackColor = value;
                pctTelop.BackColor = value;
            }
        }

        /// <summary>
        /// テロップ送りの間隔（1/1000sec）を取得/設定します
        /// </summary>
        [DefaultValue(100)]
        [Browsable(true)]
        public int SlideInterval
        {
            get
            {
                return _slideInterval;
            }
            set
            {
                _slideInterval = value;
            }
        }

        /// <summary>
        /// テロップ送りのピクセル数を取得/設定します
        /// </summary>
        [DefaultValue(5)]
        [Browsable(true)]
        public int SlidePixel
        {
            get
            {
                return _slidePixel;
            }
            set
            {
                _slidePixel = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// テロップ再生開始
        /// </summary>
        public void Play()
        {
            #region 開始位置

            // Left set to Width puts the box just past the right edge, so the pass starts off
            // screen.
            set_left(pctTelop, this.Width);

            #endregion 開始位置

            #region テロッピングスレッドを停止

            // A running earlier pass is aborted so that only one thread moves the picture box. Any
            // exception from the abort is swallowed.
            if (_threadNotice != null && _threadNotice.IsAlive)
            {
                try
                {
                    _threadNotice.Abort();
                }
                catch
                {
                }
            }

            #endregion テロッピングスレッドを停止

            draw_telop();

            #region 点滅のオン/オフ

            // The timer toggles visibility every 1000 ms while blinking is on; a telop stopped in its
            // hidden phase is shown again.
            pctTelop.Visible = true;
            timer.Enabled = _blink;

            #endregion 点滅のオン/オフ

            #region テロッピング

            // A new thread is created for each Play, because a Thread object cannot be started
            // twice.
            _threadNotice = new Thread(notice);

            _threadNotice.Start();

            #endregion テロッピング
        }

        /// <summary>
        /// Stops the blink timer and aborts the scrolling thread if one was ever started.
        /// </summary>
        public void Stop()
        {
            timer.Stop();

            if (_threadNotice != null)
            {
                _threadNotice.Abort();
            }
        }

        /// <summary>
        /// Any exception while drawing is swallowed, and the previous bitmap stays in place.
        /// </summary>
        private void draw_telop()
        {
            try
            {
                Graphics g = this.CreateGraphics();

                // The box takes the measured text size. For example, text measuring 400 by 24
                // gives a 400 by 24 box.
                pctTelop.Size = g.MeasureString(_text, this.Font).ToSize();

                #region テロップの表示位置を配置

                ZalraRia.Drawing.PointAlignment align = ZalraRia.Drawing.PointAlignment.MiddleCenter;

                switch (_align)
                {
                    case TelopAlignment.Top:
                        align = ZalraRia.Drawing.PointAlignment.TopCenter;
                        break;
                    case TelopAlignment.Middle:
                        align = ZalraRia.Drawing.PointAlignment.MiddleCenter;
                        break;
                    case TelopAlignment.Bottom:
                        align = ZalraRia.Drawing.PointAlignment.BottomCenter;
                        break;
                }

                // The alignment centres the box horizontally. The set_left call right after it
                // overrides Left, so only the vertical placement remains.
                pctTelop.Location = ZalraRia.Drawing.GraphicsUtil.PointAlign(this.Size, pctTelop.Size, align);

                #endregion テロップの表示位置を配置

                set_left(pctTelop, this.Width);

                // The measuring graphics and the previous pass's bitmap are released before the
                // new bitmap is drawn.
                g.Dispose();
                Bitmap bmpOld = _bmpTelop;
                // The new bitmap has the box's size and is cleared to the box's BackColor.
                init_paint(pctTelop, out _bmpTelop, out g);
                if (bmpOld != null) bmpOld.Dispose();

                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                {
                    g.DrawString(_text, this.Font, brush, new Point(0, 0));
                }

                end_paint(g);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The loop moves the box until its right edge is at or left of zero. For example, a
        /// control width of 592, a text width of 400 and 5 px per step take 199 steps, about 19.9 s
        /// at 100 ms per step. The box then returns to the right edge and Finish is raised on a
        /// separate thread.
        /// </summary>
        private void notice()
        {
            while (pctTelop.Left + pctTelop.Width > 0)
            {
                if (_bStop)
                {
                    break;
                }

                wait_msec(_slideInterval);

                set_left(pctTelop, pctTelop.Left - _slidePixel);
            }

            set_left(pctTelop, this.Width);

            _threadFinish = new Thread(this.OnFinish);

            _threadFinish.Start();
        }

        /// <summary>
        /// Returns at once when nothing is subscribed. The EventArgs argument is passed as null.
        /// </summary>
        private void OnFinish()
        {
            if (this.Finish == null)
            {
                return;
            }

            if (_synchronizingObject != null
                && _synchronizingObject.InvokeRequired == true)
            {
                // BeginInvoke queues the handler and does not wait, so this thread ends without
                // blocking on it.
                _synchronizingObject.BeginInvoke(
                    (FinishEventHandler)Finish, new object[] { this, null });
            }
            else
            {
                this.Finish(this, null);
            }
        }

        /// <summary>
        /// コントロールのLeftプロパティを設定するデリゲート
        /// </summary>
        /// <param name="ctrl">コントロール</param>
        /// <param name="value">設定するLelt</param>
        private delegate void SetLeftDelegate(Control ctrl, int value);

        /// <summary>
        /// When called from another thread, it posts itself to the control's thread and returns
        /// without waiting.
        /// </summary>
        private void set_left(Control ctrl, int value)
        {
            if (ctrl.InvokeRequired)
            {
                //ちらつき防止
                ctrl.BeginInvoke(new SetLeftDelegate(set_left),
                    new object[] { ctrl, value });
            }
            else
            {
                ctrl.Left = value;
            }
        }

        private void pctTelop_Paint(object sender, PaintEventArgs e)
        {
            // Paints the cached bitmap, and paints nothing until draw_telop has made one.
            pct_paint(e.Graphics, _bmpTelop);
        }

        private void init_paint(PictureBox pct, out Bitmap bitmap, out Graphics g)
        {
            bitmap = new Bitmap(pct.Width, pct.Height);
            g = Graphics.FromImage(bitmap);

            g.Clear(pct.BackColor);
        }

        private void end_paint(Graphics g)
        {
            g.Dispose();
        }

        private void pct_paint(Graphics g, Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return;
            }

            try
            {
                g.DrawImageUnscaled(bitmap, 0, 0);
            }
            catch
            {
            }

            GC.Collect();
        }

        /// <summary>
        /// Converts seconds to milliseconds, so 2 waits 2000 ms.
        /// </summary>
        private void wait_sec(int nSeconds)
        {
            wait_msec(nSeconds * 1000);
        }

        /// <summary>
        /// Polls the clock with 1 ms sleeps until the deadline, and returns early when _bStop is
        /// set. A zero or negative value returns at once.
        /// </summary>
        private void wait_msec(int nMilliseconds)
        {
            DateTime dt = DateTime.Now.AddMilliseconds(nMilliseconds);
            while (dt > DateTime.Now)
            {
                if (_bStop)
                {
                    return;
                }

                do_events();
            }
        }

        private void do_events()
        {
            Thread.Sleep(1);
        }

        #endregion Methods

        #region Event handlers

        #region timer

        /// <summary>
        /// timerイベント
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // The designer sets the timer interval to 1000 ms. Play enables the timer only when
            // Blink is true.
            pctTelop.Visible = !pctTelop.Visible;
        }

        #endregion timer

        #endregion Event handlers
    }
}
