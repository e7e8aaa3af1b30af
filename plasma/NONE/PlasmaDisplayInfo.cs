/*
 * Implements IPlasmaDisplay as a do-nothing display: the open, power, input and display calls
 * report success without touching any serial port, and Close does nothing.
 */
using ZalraRia.IO.Ports;

namespace ZalraRia.Hardware.Display
{
    public class PlasmaDisplayInfo : IPlasmaDisplay
    {
        protected System.IO.Ports.SerialPort _serialPort;
        private string _sName = "NONE";
        /// <summary>
        /// Defaults to 9600 baud, no parity, 8 data bits, one stop bit.
        /// </summary>
        private PortSetting _portSetting = new PortSetting(9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);

        #region Constructor
        public PlasmaDisplayInfo()
        {
            _sName = "NONE";
        }
        public PlasmaDisplayInfo(string sName)
        {
            // Stored as given; a null name makes Name return null.
            _sName = sName;
        }
        #endregion

        #region Method
        /// <summary>
        /// Returns true for any port number, even zero or negative, so callers proceed as if
        /// connected.
        /// </summary>
        public bool Open(int nPort)
        {
            return true;
        }

        public bool Open(int nPort, PortSetting portSetting)
        {
            return true;
        }

        public void Close()
        { 
        }
        #endregion

        #region Properties
        public string Name
        {
            get { return _sName; }
        }
        #endregion

        #region Property Set
        /// <summary>
        /// Returns true for any value passed.
        /// </summary>
        public bool Power(bool bPower)
        {
            return true;
        }
        public bool Input(EnumInput eInput)
        {
            return true;
        }
        public bool Display(EnumDisplay eDisplay)
        {
            return true;
        }
        #endregion
    }
}
