/*
 * Describes one display model to a shared base class, passing the model name "PN465" and fixing
 * the serial settings at 9600 baud, no parity, 8 data bits and one stop bit. The protected
 * overrides return the command strings for power, input and display. The explicit IPlasmaDisplay
 * members forward each call to the matching base method.
 */
namespace ZalraRia.Hardware.Display
{
    public class PlasmaDisplayInfo : ZalraRia.Hardware.Display.PlasmaDisplayBase.Sharp, IPlasmaDisplay
    {
        public PlasmaDisplayInfo()
            : base("PN465")
        {
            // Kept so that Open(int) can reuse these settings without the caller supplying them.
            _portSetting = new ZalraRia.IO.Ports.PortSetting(9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
        }

        /// <summary>
        /// シリアル通信（RS-232C）のポートをOPEN
        /// </summary>
        public bool Open(int nPort)
        {
            // Unlike IPlasmaDisplay.Open, this overload ignores any caller settings and always
            // uses the ones set in the constructor.
            return base.Open(nPort, _portSetting);
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// 電源コマンド
        /// </summary>
        protected override string get_power_command(bool bPower)
        {
            // False maps to POWER_OFF and true maps to POWER_ON.
            if (bPower == false) return POWER_OFF;
            else return POWER_ON;
        }

        /// <summary>
        /// 入力コマンド
        /// </summary>
        protected override string get_input_command(EnumInput eInput)
        {
            // An input value not listed below returns this empty string.
            string ret = "";

            switch (eInput)
            {
                case EnumInput.DVI: ret = "INPS   4"; break;
                case EnumInput.VIDEO: ret = "INPS   4"; break;
                case EnumInput.S_VIDEO: ret = "INPS   4"; break;
                case EnumInput.INPUT_4: ret = "INPS   4"; break;
                case EnumInput.PC: ret = INPUT_PC; break;
            }

            return ret;
        }

        /// <summary>
        /// 画面表示コマンド
        /// </summary>
        protected override string get_display_command(EnumDisplay eDisplay)
        {
            string ret = "";

            switch (eDisplay)
            {
                case EnumDisplay.FRONT: ret = ""; break;
                case EnumDisplay.REAR: ret = ""; break;
                case EnumDisplay.FLIP_V: ret = ""; break;
                case EnumDisplay.FLIP_H: ret = ""; break;
                case EnumDisplay.FLIP_VH: ret = ""; break;
            }

            return ret;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////

        #region IPlasma インターフェイス

        bool IPlasmaDisplay.Open(int port, ZalraRia.IO.Ports.PortSetting setting)
        {
            // This overload is reachable only through an IPlasmaDisplay reference. It opens with
            // the caller's setting rather than the stored one.
            return base.Open(port, setting);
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

        string IPlasmaDisplay.Name
        {
            get { return base.Name; }
        }

        #endregion
    }
}
