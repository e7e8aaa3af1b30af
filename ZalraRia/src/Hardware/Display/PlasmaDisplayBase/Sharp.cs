/*
 * Sends text commands to a display over a serial port. A caller opens a COM port with Open, then
 * calls Power, Input or Display. Each of these asks the subclass for a command string through an
 * abstract method, skips an empty result, and passes the rest to send_data. send_data ends the
 * command with a carriage return, encodes it as ASCII and writes it to the port held in
 * _serialPort. Open must succeed first for any command to reach the display.
 */
using System;
using System.Text;
using System.IO.Ports;

using ZalraRia.IO.Ports;
namespace ZalraRia.Hardware.Display.PlasmaDisplayBase {
    public abstract class Sharp {
        private string _sName;
        /// <summary>
        /// Shared by Open, Close and send_data, and replaced on each call to Open.
        /// </summary>
        protected SerialPort _serialPort;
        protected PortSetting _portSetting;

        protected const string POWER_ON = "POWR   1";
        protected const string POWER_OFF = "POWR   0";
        protected const string INPUT_PC = "INPS   2";

        // 電源
        protected abstract string get_power_command(bool bPower);
        // 入力設定
        protected abstract string get_input_command(EnumInput eInput);
        // PinP
        protected abstract string get_display_command(EnumDisplay eDisplay);

        // ctor
        public Sharp (
            string sName
            ) {
            _sName = sName;
        }

        // シリアルポートを開く
        public bool Open(
            int nPort,
            PortSetting portSetting
            ) {
            try {
                // The number becomes the port name, so 3 opens "COM3".
                string sPortName = "COM" + nPort.ToString();
                // A port opened earlier is closed first, so the same port can be opened again.
                if ( _serialPort != null ) _serialPort.Close();
                _serialPort = new SerialPort(
                    sPortName,
                    portSetting.BaudRate,
                    portSetting.Parity,
                    portSetting.DataBits,
                    portSetting.StopBits
                    );
                _serialPort.Open();
            }
            catch( Exception ) {
                // Any failure while creating or opening the port is reported as false instead of
                // an exception.
                return false;
            }
            return true;
        }

        // シリアルポートを閉じる
        public void Close() {
            _serialPort.Close();
        }

        public string Name {
            get {
                return _sName;
            }
        }

        /// <summary>
        /// True when the model produced a command and send_data wrote it; a failed write returns
        /// false. An empty string from the model means the setting is unsupported, and nothing is
        /// sent.
        /// </summary>
        public bool Power( bool bPower ) {
            string sCommand = get_power_command( bPower );
            if ( sCommand == "" ) {
                return false;
            }
            return send_data( sCommand );
        }

        public bool Input( EnumInput eInput ) {
            string sCommand = get_input_command( eInput );
            if ( sCommand == "" ) {
                return false;
            }
            return send_data( sCommand );
        }

        public bool Display( EnumDisplay eDisplay ) {
            string sCommand = get_display_command( eDisplay );
            if ( sCommand == "" ) {
                return false;
            }
            return send_data( sCommand );
        }

        /// <summary>
        /// Virtual, so a model can change how commands are framed or written.
        /// </summary>
        protected virtual bool send_data( string sText ) {
            // 送信文字列に CR をくっつける
            string sSendText = $"{ sText }{ Convert.ToChar( 13 ) }";

            // ASCII コードのバイト配列にする
            byte[] byteData = Encoding.ASCII.GetBytes( sSendText );
            try {
                // For "POWR   1" this writes nine bytes: the eight command characters and the
                // carriage return.
                _serialPort.Write( byteData, 0, byteData.Length );
            }
            catch {
                // Any write error yields false, including one raised because no port was ever
                // opened.
                return false;
            }
            return true;
        }

    }
}
