using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using ZalraRia.Utility;

namespace ZalraRia.IO
{
    /// <summary>
    /// Windows標準で利用できるINIファイルのアクセスプログラムで、簡単、型安全、日本語エンコードを失敗しないプログラムです。
    /// </summary>
    public class IniAccess
    {
        #region 定数、パブリック変数

        /// <summary>
        /// INIファイル名を設定するか、取得する
        /// INIファイル名には、パスを含むフルパスを記述する。（相対パスは未テストであり、サポート外）
        /// \マークは、\\と記入する。
        /// </summary>
        public string File
        {
            set { _sFile = value; }
            get { return _sFile; }
        }

        #endregion

        #region 内部変数

        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileString(
            string lpApplicationName,
            string lpEntryName, 
            string lpDefault, 
            System.Text.StringBuilder lpReturnedString, 
            uint nSize, 
            string lpFileName);

        [DllImport("kernel32.dll")]
        private static extern uint  WritePrivateProfileString(string lpApplicationName,
                                                    string lpEntryName, 
                                                    string lpEntryString, 
                                                    string lpFileName 
                                                   );
        protected string _sFile;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// タグを作成します。（必ずFileプロパティでファイル名を設定して下さい。）
        /// </summary>
        public IniAccess()
        {
        }

        /// <summary>
        /// タグを作成します。（必ずFileプロパティでファイル名を設定して下さい。）
        /// </summary>
        /// <param name="sFile">iniファイル名</param>
        public IniAccess(string sFile)
        {
            _sFile = sFile;
        }

        /// <summary>
        /// タグを作成します。（必ずFileプロパティでファイル名を設定して下さい。）
        /// </summary>
        /// <param name="fileInfo">iniファイル名</param>
        public IniAccess(FileInfo fileInfo)
        {
            _sFile = fileInfo.FullName;
        }
        #endregion

        #region 読み込み

        #region 文字
        
        /// <summary>
        /// 文字ひとつを取得する。キーが見つからなかった場合は、sDefaultを返します。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <returns>書かれていた文字</returns>
        public string GetString(string sSection, string sKey)
        {
            return GetString(sSection, sKey, "");
        }

        /// <summary>
        /// 文字ひとつを取得する。キーが見つからなかった場合は、sDefaultを返します。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="sDefault">キーが見つからなかった場合の戻り値</param>
        /// <returns>書かれていた文字</returns>
        public string GetString(string sSection, string sKey, string sDefault)
        {
            System.Text.StringBuilder lpReturnedString = new System.Text.StringBuilder(256);
            // 値がバッファに収まらなかった時（サイズ - 1 文字が返る）はバッファを広げて読み直す
            while (GetPrivateProfileString(sSection, sKey, sDefault, lpReturnedString, (uint)lpReturnedString.Capacity, _sFile) == lpReturnedString.Capacity - 1)
            {
                lpReturnedString.Capacity *= 2;
            }
            return lpReturnedString.ToString();
        }

        #endregion

        #region 数値読み込み

        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <returns>書かれていた short</returns>
        public short GetShort(string sSection, string sKey)
        {
            return (short)GetNumber(sSection, sKey, 0);
        }

        /// <summary>
        /// 数値読み込みでsDefaultを返せるようにしています。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nDefault">書かれていなかったときのデフォルト値</param>
        /// <returns>書かれていた数値</returns>
        public short GetShort(string sSection, string sKey, short nDefault)
        {
            return (short)GetNumber(sSection, sKey, nDefault);
        }


        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <returns>書かれていた int</returns>
        public int GetInt(string sSection, string sKey)
        {
            return GetNumber(sSection, sKey, 0);
        }

        /// <summary>
        /// 数値読み込みでsDefaultを返せるようにしています。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nDefault">書かれていなかったときのデフォルト値</param>
        /// <returns>書かれていた数値</returns>
        public int GetInt(string sSection, string sKey, int nDefault)
        {
            return GetNumber(sSection, sKey, nDefault);
        }


        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <returns>書かれていた long</returns>
         public long GetLong(string sSection, string sKey)
        {
            return GetNumber(sSection, sKey, 0L);
        }

        /// <summary>
        /// 数値読み込みでsDefaultを返せるようにしています。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nDefault">書かれていなかったときのデフォルト値</param>
        /// <returns>書かれていた数値</returns>
        public long GetLong(string sSection, string sKey, int nDefault)
        {
            return GetNumber(sSection, sKey, (long)nDefault);
        }

        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <returns>書かれていた数値</returns>
        public int GetNumber(string sSection, string sKey)
        {
            return GetNumber(sSection, sKey, 0);
        }

        /// <summary>
        /// 数値読み込みでsDefaultを返せるようにしています。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nDefault">書かれていなかったときのデフォルト値</param>
        /// <returns>書かれていた数値</returns>
        public int GetNumber(string sSection, string sKey, int nDefault)
        {
            return (int)GetNumber(sSection, sKey,(long)nDefault);
        }

        /// <summary>
        /// 数値読み込みでsDefaultを返せるようにしています。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nDefault">書かれていなかったときのデフォルト値</param>
        /// <returns>書かれていた数値</returns>
        public long GetNumber(string sSection, string sKey, long nDefault)
        {
            long nRet;
            string s = GetString(sSection, sKey, Convert.ToString(nDefault));
            try
            {
                nRet = Convert.ToInt64(s , 10);
            }
            catch
            {
                nRet = nDefault;
            }
            return nRet;
        }

        #endregion

        #region 小数読み込み

        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <returns>書かれていた float</returns>
        public float GetFloat(string sSection, string sKey)
        {
            return (float)GetDecimal(sSection, sKey, 0);
        }

        /// <summary>
        /// 数値読み込みでsDefaultを返せるようにしています。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nDefault">書かれていなかったときのデフォルト値</param>
        /// <returns>書かれていた数値</returns>
        public float GetFloat(string sSection, string sKey, float nDefault)
        {
            return (float)GetDecimal(sSection, sKey, (decimal)nDefault);
        }


        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <returns>書かれていた double</returns>
        public double GetDouble(string sSection, string sKey)
        {
            return (double)GetDecimal(sSection, sKey, 0);
        }

        /// <summary>
        /// 数値読み込みでsDefaultを返せるようにしています。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nDefault">書かれていなかったときのデフォルト値</param>
        /// <returns>書かれていた数値</returns>
        public double GetDouble(string sSection, string sKey, double nDefault)
        {
            return (double)(GetDecimal(sSection, sKey, (decimal)nDefault));
        }

        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <returns>書かれていた decimal</returns>
        public decimal GetDecimal(string sSection, string sKey)
        {
            return GetDecimal(sSection, sKey, 0);
        }

        /// <summary>
        /// 数値読み込みでsDefaultを返せるようにしています。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nDefault">書かれていなかったときのデフォルト値</param>
        /// <returns>書かれていた数値</returns>
        public decimal GetDecimal(string sSection, string sKey, decimal nDefault)
        {
            decimal nRet;
            string s = GetString(sSection, sKey, Convert.ToString(nDefault));
            try
            {
                nRet = Convert.ToDecimal(s);
            }
            catch
            {
                nRet = nDefault;
            }
            return nRet;
        }

        #endregion

        #region bool

        /// <summary>
        /// true かfalse を返します。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="bDefault">書かれていなかったときのかえり値</param>
        /// <returns>trueの場合はtrue</returns>
        public bool GetBoolean(string sSection, string sKey, bool bDefault)
        {
            string s = GetString(sSection, sKey, Convert.ToString(bDefault));
            s.Trim();
            return (s == "1" || s.ToLower() == "true");
        }

        #endregion

        #region 日付

        /// <summary>
        /// 日付を返します。読み込めなかった時は現在日時を返します。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <returns>読み込んだ日付</returns>
        public DateTime GetDateTime(string sSection, string sKey)
        {
            return GetDateTime(sSection, sKey, DateTime.Now);
        }

        /// <summary>
        /// 日付を返します。読み込めなかった時はdtDefaultを返します。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="dtDefault">デフォルト値の日付</param>
        /// <returns>読み込んだ日付</returns>
        public DateTime GetDateTime(string sSection, string sKey, DateTime dtDefault)
        {
            string sDate = GetString(sSection, sKey, Convert.ToString(dtDefault));
            DateTime dt;
            return DateTime.TryParse(sDate.Trim(), out dt) ? dt : dtDefault;
        }

        #endregion

        #region パス

        /// <summary>
        /// パスの文字列を読み込み、Windowsのフォルダ形式（Subフォルダを含む。）に整形し、返す。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="sDefault">デフォルトのパス１</param>
        /// <returns>パスの文字列</returns>
        public DirectoryInfo GetPath(string sSection, string sKey, string sDefault)
        {
            return GetPath(sSection, sKey, "", sDefault);
        }

        /// <summary>
        /// パスの文字列を読み込み、Windowsのフォルダ形式（Fileを付け足したときのSubフォルダを含む。）に整形し、返す
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="sRoot">読み込んだパスの先頭に付け足す文字列です。（たとえば、Mydocumentパス）</param>
        /// <param name="sDefault">デフォルトのパス１</param>
        /// <returns>パスの文字列</returns>
        public DirectoryInfo GetPath(string sSection, string sKey, string sRoot, string sDefault)
        {
            string s = GetString(sSection, sKey, sDefault);
            s.Trim();
            s = Path.Combine(sRoot, s);
            return new DirectoryInfo(s);
        }
        #endregion

        #region File

        /// <summary>
        /// パスを含んだファイル名を読み込み、Windowsのファイルパス形式（Subフォルダを含む。）に整形し、返す。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="sDefault">デフォルトのファイル名</param>
        /// <returns>パスの文字列</returns>
        public FileInfo GetFileInfo(string sSection, string sKey, string sDefault)
        {
            return GetFileInfo(sSection, sKey, "", sDefault);
        }

        /// <summary>
        /// パスを含んだファイル名を読み込み、Windowsのファイルパス形式（Fileを付け足したときのSubフォルダを含む。）に整形し、返す
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="dirInfo">読み込んだパスの先頭に付け足す文字列です。（たとえば、Mydocumentパス）</param>
        /// <param name="sDefault">デフォルトのファイル名</param>
        /// <returns>パスの文字列</returns>
        public FileInfo GetFileInfo(string sSection, string sKey, DirectoryInfo dirInfo, string sDefault)
        {
            return GetFileInfo(sSection, sKey, dirInfo.FullName, sDefault);
        }

        /// <summary>
        /// パスを含んだファイル名を読み込み、Windowsのファイルパス形式（Fileを付け足したときのSubフォルダを含む。）に整形し、返す
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="sRoot">読み込んだパスの先頭に付け足す文字列です。（たとえば、Mydocumentパス）</param>
        /// <param name="sDefault">デフォルトのファイル名</param>
        /// <returns>パスの文字列</returns>
        public FileInfo GetFileInfo(string sSection, string sKey, string sRoot, string sDefault)
        {
            string s = GetString(sSection, sKey, sDefault);
            s.Trim();

            string sFileName = Path.Combine(sRoot, s);
            return new FileInfo(sFileName);
        }
        #endregion

        #region Colorの取得

        /// <summary>
        /// Colorの設定を取得します。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <returns>読み込んだデータ</returns>
        public Color GetColor(string sSection, string sKey)
        {
            return GetColor(sSection, sKey, Color.Black);
        }

        /// <summary>
        /// Colorの設定を取得します。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="clrDefault">デフォルトの値</param>
        /// <returns>読み込んだデータ</returns>
        public Color GetColor(string sSection, string sKey, Color clrDefault)
        {
            Color clr;
            clr = clrDefault;
            string s;
            s = GetString(sSection, sKey, clrDefault.ToString());
            s.Trim();

            if (UTIL.IsHex(s))
            {
                s = "#" + s;
            }

            try
            {
                clr = System.Drawing.ColorTranslator.FromHtml(s);
            }
            catch
            {
            }
            return clr;
        }
        #endregion

        #region フォント

        /// <summary>
        /// FONTを取得します。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKeyName">取得するIniファイルのキー</param>
        /// <param name="sKeySize">取得するIniファイルのキー</param>
        /// <returns>読み込んだフォント</returns>
        public Font GetFont(string sSection, string sKeyName, string sKeySize)
        {
            return GetFont(sSection, sKeyName, sKeySize, SystemInformation.MenuFont);
        }
        /// <summary>
        /// FONTを取得します。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKeyName">取得するIniファイルのキー</param>
        /// <param name="sKeySize">取得するIniファイルのキー</param>
        /// <param name="fontDefault">デフォルトのフォント</param>
        /// <returns>読み込んだフォント</returns>
        public Font GetFont(string sSection, string sKeyName, string sKeySize, Font fontDefault)
        {
            Font font;
            font = fontDefault;
            string sName;
            float nSize;
            sName = GetString(sSection, sKeyName, fontDefault.Name);
            nSize = this.GetFloat(sSection, sKeySize, fontDefault.Size);

            try
            {
                font = new Font(sName, nSize);
            }
            catch
            {
            }
            return font;
        }
        #endregion

        #endregion

        #region 書き込み

        #region 文字

        /// <summary>
        /// 文字列を設定する。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="sData">書き込むデータ</param>
        /// <returns>書き込んだかどうか</returns>
        public bool SetString(string sSection, string sKey, string sData)
        {
            return WritePrivateProfileString(sSection, sKey, sData, _sFile) != 0;
        }

        #endregion

        #region 数値

        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nData">書き込むデータ</param>
        /// <returns>書き込んだかどうか</returns>
        public bool SetNumber(string sSection, string sKey, short nData)
        {
            return SetNumber(sSection, sKey, (long)nData);
        }

        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nData">書き込むデータ</param>
        /// <returns>書き込んだかどうか</returns>
        public bool SetNumber(string sSection, string sKey, int nData)
        {
            return SetNumber(sSection, sKey, (long)nData);
        }

        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nData">書き込むデータ</param>
        /// <returns>書き込んだかどうか</returns>
        public bool SetNumber(string sSection, string sKey, long nData)
        {
            return SetString(sSection, sKey, Convert.ToString(nData));
        }

        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nData">書き込むデータ</param>
        /// <returns>書き込んだかどうか</returns>
        public bool SetDecimal(string sSection, string sKey, float nData)
        {
            return SetDecimal(sSection, sKey, (decimal)nData);
        }

        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nData">書き込むデータ</param>
        /// <returns>書き込んだかどうか</returns>
        public bool SetDecimal(string sSection, string sKey, double nData)
        {
            return SetDecimal(sSection, sKey, (decimal)nData);
        }

        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="nData">書き込むデータ</param>
        /// <returns>書き込んだかどうか</returns>
        public bool SetDecimal(string sSection, string sKey, decimal nData)
        {
            return SetString(sSection, sKey, Convert.ToString(nData));
        }

        /// <summary>
        /// 取得するIniファイルのセクション
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="bData">書き込むデータ 「True」もしくは「False」として書き込みます。</param>
        /// <returns>書き込んだかどうか</returns>
        public bool SetBoolean(string sSection, string sKey, bool bData)
        {
            return SetString(sSection, sKey, bData.ToString());
        }

        #endregion

        #region 日付

        /// <summary>
        /// 日付を書込む、日付を書き込んだファイルの日本語の取り扱いは、Windowsのロケールの日付に従います。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="dtData">日付</param>
        /// <returns>書き込んだかどうか</returns>
        public bool SetDateTime(string sSection, string sKey, DateTime dtData)
        {
            return SetString(sSection, sKey, Convert.ToString(dtData));
        }

        /// <summary>
        /// 日付を書込む
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="dtData">日付</param>
        /// <param name="sFormat">書き込む時のフォーマットを文字列で指示してください。</param>
        /// <returns>書き込んだかどうか</returns>
        public bool SetDateTime(string sSection, string sKey, DateTime dtData, string sFormat)
        {
            return SetString(sSection, sKey, dtData.ToString(sFormat));
        }

        #endregion

        #region Color

        /// <summary>
        /// Ｊａｖａの色型（#D08193のＨＥＸ形式）で記録されます。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKey">取得するIniファイルのキー</param>
        /// <param name="clrData">データ</param>
        /// <returns>書き込んだかどうか</returns>
        public bool SetColor(string sSection, string sKey, Color clrData)
        {
            return SetString(sSection, sKey, ColorTranslator.ToHtml(clrData));
        }

        #endregion

        #region Font

        /// <summary>
        /// 文字情報を記録する。
        /// </summary>
        /// <param name="sSection">取得するIniファイルのセクション</param>
        /// <param name="sKeyName">取得するIniファイルのキー</param>
        /// <param name="sKeySize">取得するIniファイルのキー</param>
        /// <param name="fontData">文字情報</param>
        public bool SetFont(string sSection, string sKeyName, string sKeySize, Font fontData)
        {
            return SetString(sSection, sKeyName, fontData.Name)
            && SetDecimal(sSection, sKeySize, fontData.Size);
        }

        #endregion

        #endregion

    }
}
