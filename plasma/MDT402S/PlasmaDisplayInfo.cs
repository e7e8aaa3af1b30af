/*
 * Drives a display model over a serial port, fixing the link at 9600 baud, no parity, 8 data bits
 * and one stop bit. All IPlasmaDisplay members delegate to the inherited base class.
 */
using ZalraRia.IO.Ports;

namespace ZalraRia.Hardware.Display
{
    /// <summary>
    /// Plasma Display 제어
    /// Mitsubishi MDT402S 용
    /// </summary>
    public class PlasmaDisplayInfo : PlasmaDisplayBase.Mitsubishi, IPlasmaDisplay
    {
        #region 생성자
        /// <summary>
        /// The port setting is built once here and reused by every call to the public Open(int).
        /// </summary>
        public PlasmaDisplayInfo() : base("MDT402S")
        {
            //ref : 7.4. RS-232C
            //Baud Rate: 9600 bps, Parity: Non, Data: 8 bits, Flow control: None
            _portSetting = new PortSetting(
                9600,
                System.IO.Ports.Parity.None,
                8,
                System.IO.Ports.StopBits.One);
        }
        #endregion

        #region 메서드
        /// <summary>
        /// It always applies the fixed 9600-8-N-1 setting.
        /// </summary>
        public bool Open(int nPort)
        {
            // Callers of this overload cannot change baud or parity, unlike the interface
            // overload.
            return base.Open(nPort, _portSetting);
        }
        #endregion

        #region IPlasmaDisplay 인터페이스
        /// <summary>
        /// These explicit interface members are reachable only through an IPlasmaDisplay reference.
        /// Through it, Open uses the caller's setting instead of the stored one.
        /// </summary>
        bool IPlasmaDisplay.Open(int nPort, PortSetting portSetting) { return base.Open(nPort, portSetting); }

        void IPlasmaDisplay.Close() { base.Close(); }

        bool IPlasmaDisplay.Power(bool bPower) { return base.Power(bPower); }

        bool IPlasmaDisplay.Input(EnumInput eInput) { return base.Input(eInput); }
        
        bool IPlasmaDisplay.Display(EnumDisplay eDisplay) { return base.Display(eDisplay); }

        string IPlasmaDisplay.Name { get { return base.Name; } }
        #endregion

        #region Override
        protected override string get_power_command(bool bPower)
        {
            return "";
        }

        protected override string get_input_command(EnumInput eInput)
        {
            return "";
        }

        protected override string get_display_command(EnumDisplay eDisplay)
        {
            return "";
        }
        #endregion
    }
}
