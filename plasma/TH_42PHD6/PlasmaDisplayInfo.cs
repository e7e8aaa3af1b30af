/*
 * Adapts a Panasonic plasma display base class to the TH_42PHD6 model. The constructor fixes the
 * serial settings at 9600 baud, no parity, 8 data bits and one stop bit. The protected overrides
 * turn power, input and display-mode choices into command strings. The explicit IPlasmaDisplay
 * members forward to the base methods, so calls made through the interface reach the same base
 * behaviour. The public Open(int) always uses the stored settings, while the interface Open takes
 * settings from the caller.
 */
using ZalraRia.IO.Ports;
using System.IO.Ports;

namespace ZalraRia.Hardware.Display
{
    /// <summary>プラズマディスプレイ</summary>
    public class PlasmaDisplayInfo : PlasmaDisplayBase.Panasonic, IPlasmaDisplay
    {
        #region ★メンバー変数
        #endregion

        #region ★プロパティー
        #endregion

        #region ★通信関係
        #endregion

        #region ★コマンド関係
        /// <summary>プラズマディスプレイ</summary>
        public PlasmaDisplayInfo() : base("TH_42PHD6")
        {
            //ポート設定
            _portSetting = new PortSetting(9600, Parity.None, 8, StopBits.One);
        }
        #endregion

        #region ◆

        /// <summary>接続</summary>
        /// <remarks>ポートの設定は初期設定から変更しない</remarks>
        public bool Open(int nPort)
        {
            // Passes the _portSetting built in the constructor, so callers of this overload cannot
            // change baud rate or framing.
            return base.Open(nPort, _portSetting);
        }
        #endregion

        #region ◇

        /// <summary>ディスプレイパワーコマンド取得</summary>
        /// <param name="bPower">true: ON 、false: OFF</param>
        protected override string get_power_command(bool bPower)
        {
            return bPower ? POWER_ON : POWER_OFF;
        }

        /// <summary>入力コマンド取得</summary>
        /// <param name="eInput">入力端子</param>
        protected override string get_input_command(EnumInput eInput)
        {
            // The switch has no default branch, so an EnumInput value not listed below is returned
            // as this empty string.
            string strCommand = "";

            switch(eInput)
            {
                // Some inputs share a command: PC and Input2 both give INPUT_PC, and PC1 and
                // Input1 both give the literal IMS:SL1.
                case EnumInput.PC:
                    strCommand = INPUT_PC;
                    break;
                case EnumInput.PC1:
                    strCommand = "IMS:SL1";
                    break;
                case EnumInput.PC2:
                    strCommand = INPUT_VIDEO2;
                    break;
                case EnumInput.PC3:
                    strCommand = INPUT_VIDEO3;
                    break;
                case EnumInput.Input1:
                    strCommand = "IMS:SL1";
                    break;
                case EnumInput.Input2:
                    strCommand = INPUT_PC;
                    break;
            }

            return strCommand;
        }

        /// <summary>ディスプレイモードコマンド取得</summary>
        /// <param name="eDisplay">ディスプレイモード</param>
        protected override string get_display_command(EnumDisplay eDisplay)
        {
            // As with inputs, any EnumDisplay value other than the five cases returns an empty
            // string.
            string strCommand = "";

            switch(eDisplay)
            {
                case EnumDisplay.Normal:
                    strCommand = DISPLAY_NORMAL;
                    break;
                case EnumDisplay.Zoom:
                    strCommand = DISPLAY_ZOOM;
                    break;
                case EnumDisplay.Full:
                    strCommand = DISPLAY_FULL;
                    break;
                case EnumDisplay.Just:
                    strCommand = DISPLAY_JUST;
                    break;
                case EnumDisplay.Self:
                    strCommand = DISPLAY_SELF;
                    break;
            }

            return strCommand;
        }
        #endregion

        #region ▼ IPlasmaDisplay

        /// <summary>
        /// Unlike the public Open(int), this uses the caller's PortSetting and ignores the fixed
        /// settings from the constructor.
        /// </summary>
        bool IPlasmaDisplay.Open(int nPort, PortSetting portSetting)
        {
            return base.Open(nPort, portSetting);
        }
        void IPlasmaDisplay.Close()
        {
            base.Close();
        }
        bool IPlasmaDisplay.Power(bool bPower)
        {
            return base.Power(bPower);
        }
        bool IPlasmaDisplay.Input(EnumInput eInput)
        {
            return base.Input(eInput);
        }
        bool IPlasmaDisplay.Display(EnumDisplay eDisplay)
        {
            return base.Display(eDisplay);
        }
        string IPlasmaDisplay.Name { get { return base.Name; } }
        #endregion
    }
}
