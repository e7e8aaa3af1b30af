/*
 * Shows a scrolling telop in a form as the viewer content for the key "TELOP". Load reads ten
 * stages of shift amount and interval from the settings. Start takes the text, font, colours,
 * stage, alignment and blink flag from the content data, sizes and places the form, shows it and
 * plays the telop. The telop's Finish handler calls Play again, so the text keeps scrolling until
 * Stop hides the form and stops the telop. Load has to run before Start, because Start reads the
 * stage arrays that Load fills.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalraRia.Windows.Forms;

namespace ZALDEFEN.ContentsViewer.Content
{
    /// <summary>
    /// 情報送りのコンテンツ
    /// </summary>
    public partial class ContentInfo : ContentBaseForm, IContent
    {
        #region コンテンツキー

        private const string _sKey = "TELOP";

        #endregion コンテンツキー

        #region タグ

        private const string SlidePixel = "SlidePixel";       // テロップ送りの1回のシフト量
        private const string SlideInterval = "SlideInterval"; // テロップ送りの間隔

        #endregion タグ

        /// <summary>
        /// The names run in pixel and interval pairs for stages 1 to 10. They are the same keys
        /// that Load builds as SlidePixel + i and SlideInterval + i.
        /// </summary>
        private readonly string[] _sParamNames = new string[]
            {
                SlidePixel + "1",
                SlideInterval + "1",
                SlidePixel + "2",
                SlideInterval + "2",
                SlidePixel + "3",
                SlideInterval + "3",
                SlidePixel + "4",
                SlideInterval + "4",
                SlidePixel + "5",
                SlideInterval + "5",
                SlidePixel + "6",
                SlideInterval + "6",
                SlidePixel + "7",
                SlideInterval + "7",
                SlidePixel + "8",
                SlideInterval + "8",
                SlidePixel + "9",
                SlideInterval + "9",
                SlidePixel + "10",
                SlideInterval + "10"
            };

        /// <summary>
        /// The index is the stage number minus one, so stage 1 uses index 0. Load fills these
        /// arrays and Start reads them.
        /// </summary>
        int[] _slidePixel = new int[10];          // テロップ送りの1回のシフト量
        int[] _slideInterval = new int[10];       // テロップ送りの間隔

        #region データ保持変数

        /// <summary>
        /// The vertical position code taken from parameter 6. Only change_telop_size reads it.
        /// </summary>
        private int _align;

        #endregion データ保持変数

        #region 共有リソース

        Telop telop = new Telop();

        #endregion 共有リソース

        #region コンテンツの基底クラスメソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ContentInfo()
            : base(_sKey)
        {
            InitializeComponent();

            // When a scroll pass ends, the handler restarts Play, so the text loops until Stop is
            // called.
            this.telop.Finish += new ZalraRia.Windows.Forms.Telop.FinishEventHandler(telop_Finish);
        }

        #endregion コンテンツの基底クラスメソッド

        #region パラメータ名の取得

        /// <summary>
        /// コンテンツ名を取得します
        /// </summary>
        public string Key
        {
            get
            {
                return _sKey;
            }
        }


        /// <summary>
        /// パラメータ名
        /// </summary>
        public string[] ParamNames
        {
            get
            {
                return _sParamNames;
            }
        }

        #endregion

        #region IContentインターフェイスメソッド

        /// <summary>
        /// コンテンツロード
        /// </summary>
        /// <param name="data">設定格納変数</param>
        public override void Load(ContentSettingData data)
        {
            base.Load(data);

            // Each loop runs for i = 1 to 10. For example, i = 3 reads the key "SlidePixel3" into
            // index 2.
            for (int i = 1; i <= _slidePixel.Length; ++i)
            {
                _slidePixel[i - 1] = Convert.ToInt32(data.Param[SlidePixel + i]);
            }

            for (int i = 1; i <= _slideInterval.Length; ++i)
            {
                _slideInterval[i - 1] = Convert.ToInt32(data.Param[SlideInterval + i]);
            }

            this.SynchronizingObject = _parentForm;
        }

        public override void UnLoad()
        {
            base.UnLoad();
        }

        /// <summary>
        /// Parameter positions are: 0 text, 1 font name, 2 font size, 3 HTML back colour, 4 HTML
        /// text colour, 5 stage from 1 to 10, 6 alignment code and 7 blink flag.
        /// </summary>
        public void Start(ContentData data)
        {
            this.set_size_parent_form();

            #region パラメータ取得

            telop.Text = data.Param[0];                 // テロップ文字列
            // The font made by an earlier Start is disposed once replaced; the first time, the telop
            // still shows this form's own font, which stays.
            Font fontOld = telop.Font;
            telop.Font = new Font(data.Param[1], Convert.ToSingle(data.Param[2]));              // フォント名
            if (fontOld != this.Font) fontOld.Dispose();
            telop.BackColor = ColorTranslator.FromHtml(data.Param[3]);   // 背景色
            telop.ForeColor = ColorTranslator.FromHtml(data.Param[4]);  // 文字色
            // A stage of 3 picks index 2 of both arrays. A stage outside 1 to 10 throws before the
            // form is shown.
            int iStage = Convert.ToInt32(data.Param[5]);
            telop.SlidePixel = _slidePixel[iStage - 1];                                              // テロップ送りの1回のシフト量
            telop.SlideInterval = _slideInterval[iStage - 1];                                      // テロップ送りの間隔

            _align = Convert.ToInt32(data.Param[6]);

            // Only the exact string "1" turns blinking on.
            telop.Blink = data.Param[7] == "1";

            #endregion パラメータ取得

            // This runs after the font is set, because the form height is derived from the new
            // font height.
            this.change_telop_size();
            
            this.show_form();

            // Play comes last, so the telop measures and draws the text with the new text and
            // font.
            telop.Play();
        }

        public void Stop()
        {
            this.hide_form();

            telop.Stop();
        }

        /// <summary>
        /// Marshals itself onto the form's thread when it is called from another thread, then
        /// returns so the work is not done twice.
        /// </summary>
        private void change_telop_size()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(
                    new SizeDelegate(this.change_telop_size));
                return;
            }

            // The height is the font height plus two thirds of it, using integer division. A font
            // height of 30 gives 30 + 20 = 50, and 31 gives 31 + 20 = 51.
            this.Height = telop.Font.Height + telop.Font.Height * 2 / 3;

            // 0 is top, 1 is middle, 2 is bottom. Any other value leaves Top unchanged. For
            // example, with parent Top 0, Height 1080 and form height 50, middle gives 515, and
            // with parent Top 100 it gives 615.
            switch (_align)
            {
                case 0:
                    this.Top = 0;
                    break;
                case 1:
                    this.Top = _parentForm.Top + (_parentForm.Height - this.Height) / 2;
                    break;
                case 2:
                    this.Top = _parentForm.Top + _parentForm.Height - this.Height;
                    break;
                default:
                    return;
            }
        }

        #endregion IContentインターフェイスメソッド

        #region telopイベント

        /// <summary>
        /// Runs when a pass ends and starts the next pass from the right edge.
        /// </summary>
        private void telop_Finish(object sender, EventArgs e)
        {
            telop.Play();
        }

        #endregion telopイベント

        /// <summary>
        /// The telop needs no files, so an empty array is returned.
        /// </summary>
        public string[] GetFileNames(ContentData data)
        {
            return new string[0];
        }

        /// <summary>
        /// The telop text in parameter 0 serves as the data name.
        /// </summary>
        public string GetDataName(ContentData data)
        {
            return data.Param[0];
        }
    }
}
