/*
 * Shows one image file over the content viewer window. Load must run first: it reads the contents
 * directory from the setting data. Start joins that directory with the content's first parameter,
 * loads the image into the zooming picture box and shows this form at the parent's size. It then
 * tries to set up the display and hides the parent form. Stop undoes these steps and releases the
 * image.
 */
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ZALDEFEN.ContentsViewer.Content
{
    public partial class ContentInfo : ContentBaseForm, IContent
    {
        private const string _sKey = "PICTURE";

        /// <summary>
        /// Empty, though Start and GetDataName read positions 0 and 1 of data.Param.
        /// </summary>
        private readonly string[] _sParamNames = {
        };

        /// <summary>
        /// Position in ContentData.Param of the image name, relative to the contents directory.
        /// </summary>
        private const int idxContentFile = 0;
        private const int idxRealFileName = 1;

        /// <summary>
        /// Null until Load runs, and Start reads it.
        /// </summary>
        private DirectoryInfo _dirContents = null;

        public ContentInfo()
            : base(_sKey)
        {
            InitializeComponent();
        }

        public string Key
        {
            get
            {
                return _sKey;
            }
        }

        public string[] ParamNames
        {
            get
            {
                return _sParamNames;
            }
        }

        public override void Load(ContentSettingData data)
        {
            base.Load(data);

            _dirContents = (DirectoryInfo)data.Param["ContentsDirectory"];
        }

        public override void UnLoad()
        {
            base.UnLoad();
        }

        public void Start(ContentData data)
        {
            string sFileName = Path.Combine(_dirContents.FullName, data.Param[idxContentFile]);
            FileInfo file = new FileInfo(sFileName);

            //パクチャを指定
            pctPicture.Image = Image.FromFile(file.FullName);

            //呼出し元フォームのサイズに合わせて表示
            this.set_size_parent_form();

            //このフォームを表示
            show_form();

            // Display errors are ignored so the picture stays shown, and input and orientation get
            // their enum defaults.
            if (_display != null)
            {
                try
                {
                    //プラズマの電源を入れる。
                    _display.Power(true);

                    //入力を指定
                    _display.Input(default(ZalraRia.Hardware.Display.EnumInput));

                    //画面の向きを指定
                    _display.Display(default(ZalraRia.Hardware.Display.EnumDisplay));
                }
                catch
                {
                }
            }

            //このフォームが閉じるまではコンテントビューワーのフォームを非表示
            this.hide_parent_form();
        }

        public void Stop()
        {
            //コンテントビューワーのフォームを再表示
            this.show_parent_form();

            //このフォームを非表示
            this.hide_form();

            //画像を解放
            pctPicture.Image.Dispose();
            // Cleared after Dispose so the box holds no disposed image; Stop expects Start to have
            // set one.
            pctPicture.Image = null;
        }

        public string[] GetFileNames(ContentData data)
        {
            // The one name as stored, not the combined path that Start opens.
            string[] sFile = { data.Param[idxContentFile] };
            return sFile;
        }

        public string GetDataName(ContentData data)
        {
            return data.Param[idxRealFileName];
        }
    }
}
