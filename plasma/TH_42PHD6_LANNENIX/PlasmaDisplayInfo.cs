/*
 * Builds and sends serial control commands for one plasma display model, turning power, input and
 * display-mode requests into short text commands. The class overrides the base class's
 * command-building methods and its send_data, which wraps each command in an STX/ETX frame and
 * writes it as ASCII bytes to the serial port held by the base class. A port has to be opened
 * first, either with the fixed setting here through Open(int) or with a caller-given setting
 * through the interface. The IPlasmaDisplay members only forward to the matching class members.
 */
using System;
using System.Text;
using ZalraRia.Hardware.Display;
using ZalraRia.IO.Ports;


namespace ZalraRia.Hardware.Display
{
    public class PlasmaDisplayInfo : PlasmaDisplayBase.Panasonic, IPlasmaDisplay
    {
        /// <summary>
        /// 機種名
        /// </summary>
        private  const string _sName = "TH_42PHD6_LANNENIX";

        /// <summary>
        /// 電源コマンド
        /// </summary>
        private const string  POWER_ON = "PON";
        private const string POWER_OFF = "POF";

        /// <summary>
        /// 入力選択コマンド
        /// </summary>
        private const string INPUT_TV = "IMS:SL1";

        private const string INPUT_VIDEO1 = "IMS:SL1";
        private const string INPUT_VIDEO2 = "IMS:SL2";
        private const string INPUT_VIDEO3 = "IMS:SL3";
        private const string INPUT_PC = "IMS:PC1";


        private const string DISPLAY_NORMAL = "DAM:NORM";
        private const string DISPLAY_ZOOM = "DAM:ZOOM";
        private const string DISPLAY_FULL = "DAM:FULL";
        private const string DISPLAY_JUST = "DAM:JUST";
        private const string DISPLAY_SELF = "DAM:SELF";

        /// <summary>
        /// 基本ポートの通信設定
        /// </summary>
        private PortSetting _portSetting = new PortSetting(9600, System.IO.Ports.Parity.None,8, System.IO.Ports.StopBits.One);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PlasmaDisplayInfo()
            : base(_sName)
        {
        }

        /// <summary>
        /// 通信ポートを開く
        /// </summary>
        /// <param name="nPort">通信ポート</param>
        /// <returns>通信状態</returns>
        public bool Open(int nPort)
        {
            // Always uses the fixed _portSetting; a caller that needs other port settings goes
            // through IPlasmaDisplay.Open instead.
            return Open(nPort, _portSetting);
        }

        /// <summary>
        /// 電源コマンド送信データを作成
        /// </summary>
        /// <param name="bPower">電源状態</param>
        /// <returns></returns>
        protected override string get_power_command(bool bPower)
        {
            // false gives the power-off command and true the power-on command, so there is no
            // third state to map.
            if (bPower == false)
            {
                return POWER_OFF;
            }
            else
            {
                return POWER_ON;
            }
        }

        /// <summary>
        /// 入力コマンド送信データを作成
        /// </summary>
        /// <param name="eInput"></param>
        /// <returns></returns>
        protected override string get_input_command(EnumInput eInput)
        {
            // An input value with no case below returns this empty string, so nothing is sent.
            string s = "";
            switch (eInput)
            {
                case EnumInput.TV:
                    s = INPUT_TV;
                    break;
                case EnumInput.VIDEO1:
                    s = INPUT_VIDEO1;
                    break;
                case EnumInput.VIDEO2:
                    s = INPUT_VIDEO2;
                    break;
                case EnumInput.VIDEO3:
                    s = INPUT_VIDEO3;
                    break;
                case EnumInput.PC:
                    s = INPUT_PC;
                    break;
            }

            return s;
        }

        /// <summary>
        ///　表示モードコマンド送信データを作成
        /// </summary>
        /// <param name="eDisplay"></param>
        /// <returns></returns>
        protected override string get_display_command(EnumDisplay eDisplay)
        {
            // As with the input mapping, a display value with no case below leaves this empty
            // string as the result.
            string s = "";
           switch (eDisplay)
            {
                case EnumDisplay.NORMAL:
                    s = DISPLAY_NORMAL;
                    break;
                case EnumDisplay.ZOOM:
                    s = DISPLAY_ZOOM;
                    break;
                case EnumDisplay.FULL:
                    s = DISPLAY_FULL;
                    break;
                case EnumDisplay.JUST:
                    s = DISPLAY_JUST;
                    break;
                case EnumDisplay.SELF:
                    s = DISPLAY_SELF;
                    break;
            }
            return s;
        }

        /// <summary>
        /// コマンドを送信する
        /// </summary>
        /// <param name="sText">コマンド文字列</param>
        /// <returns></returns>
        protected override bool send_data(string sText)
        {
            ASCIIEncoding AE = new ASCIIEncoding();  //ASCII変換方法
            // The frame is STX, the fixed prefix AD95;, the command, then ETX; for POWER_ON that
            // is 1 + 5 + 3 + 1 = 10 characters.
            string s = Convert.ToChar(0x02) + "AD95;" + sText + Convert.ToChar(0x03); //送信データ
            // ASCII encoding gives one byte per character, so bf.Length equals s.Length; any
            // non-ASCII character in sText would be sent as '?'.
            byte[] bf = AE.GetBytes(s); //バイト配列に変換
            try
            {
                // _serialPort comes from the base class and is expected to have been opened before
                // any command is sent.
                _serialPort.Write(bf, 0, bf.Length); //RS232Cポートにコマンド文字列送信
            }
            catch
            {
                // Any exception from the write is caught and reported only as false, so the caller
                // cannot tell why sending failed.
                return false;
            }
            return true;
        }

        #region IPlasmaDisplay メンバ

        bool IPlasmaDisplay.Open(int nPort, PortSetting portSetting)
        {
            // Calling Open by its simple name binds to the class's own Open members, not to this
            // explicit interface implementation, so it does not recurse; the same holds for Close,
            // Power, Input, Display and Name below.
            return Open(nPort, portSetting);
        }
        void IPlasmaDisplay.Close()
        {
            Close();
        }

        bool IPlasmaDisplay.Power(bool bPower)
        {
            return Power(bPower);
        }

        bool IPlasmaDisplay.Input(EnumInput eInput)
        {
            return Input(eInput);
        }

        bool IPlasmaDisplay.Display(EnumDisplay eDisplay)
        {
            return Display(eDisplay);
        }


        string IPlasmaDisplay.Name
        {
            get { return Name; }
        }

        #endregion
    }
}
