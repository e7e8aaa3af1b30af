/*
 * Sends control commands to a display over a serial port. Open builds and opens a COM port from a
 * port number and a PortSetting. Power, Input and Display each ask the subclass for a command
 * string, return false without sending when it is empty, and otherwise pass it to send_data.
 * send_data frames the text and writes it to the port, turning write errors into false. Open must
 * run before Close or any command, since those use _serialPort directly.
 */
using ZalraRia.IO.Ports;
using System;
using System.IO.Ports;
using System.Text;

namespace ZalraRia.Hardware.Display.PlasmaDisplayBase
{
    public abstract class Panasonic
    {
        private string _sName;
        /// <summary>
        /// Shared by Open, Close and send_data, and replaced by a new object on each call to Open.
        /// </summary>
        protected SerialPort _serialPort;
        protected PortSetting _portSetting;

        /// <summary>
        /// Command texts without the 0x02/0x03 framing that send_data adds.
        /// </summary>
        protected const string POWER_ON = "PON";
        protected const string POWER_OFF = "POF";
        protected const string INPUT_VIDEO2 = "IMS:SL2";
        protected const string INPUT_VIDEO3 = "IMS:SL3";
        protected const string INPUT_PC = "IMS:PC1";
        protected const string DISPLAY_NORMAL = "DAM:NORM";
        protected const string DISPLAY_ZOOM = "DAM:ZOOM";
        protected const string DISPLAY_FULL = "DAM:FULL";
        protected const string DISPLAY_JUST = "DAM:JUST";
        protected const string DISPLAY_SELF = "DAM:SELF";
        public Panasonic(string sName)
        {
            _sName = sName;
        }
        /// <summary>
        /// シリアルポートを開く
        /// </summary>
        /// <param name="nPort">シリアルポート番号</param>
        /// <param name="portSetting">通信条件</param>
        /// <returns>成功の場合はtrue、それ以外はfalse</returns>
        public bool Open(int nPort, PortSetting portSetting)
        {
            try
            {
                // For example, nPort 3 gives "COM3".
                string sPort = "COM" + nPort.ToString();
                // A port opened earlier is closed first, so the same port can be opened again.
                if (_serialPort != null) _serialPort.Close();
                _serialPort = new SerialPort(sPort, portSetting.BaudRate, portSetting.Parity, portSetting.DataBits, portSetting.StopBits);
                _serialPort.Open();
            }
            catch (Exception)
            {
                // Any failure, such as a missing or busy port, lands here; _serialPort may then
                // hold a port that is not open, so later sends return false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// シリアルポートを閉じる
        /// </summary>
        public void Close()
        {
            _serialPort.Close();
        }

        public string Name
        {
            /// <summary>
            /// ディスプレイ名
            /// </summary>
            get { return _sName; }
        }

        /// <summary>
        /// ディスプレイ電源のオンオフ。
        /// </summary>
        /// <param name="bPower">true:ON|false:OFF</param>
        /// <returns>true:命令送信成功|false:命令送信失敗</returns>
        public bool Power(bool bPower)
        {
            string sData = get_power_command(bPower);
            // An empty string means the subclass has no command for this value, so nothing is
            // written.
            if (sData == "")
            {
                return false;
            }
            return send_data(sData);
        }

        /// <summary>
        /// ディスプレイの入力切替。
        /// </summary>
        /// <param name="eInput">入力切替</param>
        /// <returns>true:命令送信成功|false:命令送信失敗</returns>
        public bool Input(EnumInput eInput)
        {
            string sData = get_input_command(eInput);
            if (sData == "")
            {
                return false;
            }
            return send_data(sData);
        }

        /// <summary>
        /// ディスプレイの表示切替。
        /// </summary>
        /// <param name="eDisplay">表示切替</param>
        /// <returns>true:命令送信成功|false:命令送信失敗</returns>
        public bool Display(EnumDisplay eDisplay)
        {
            string sData = get_display_command(eDisplay);
            if (sData == "")
            {
                return false;
            }
            return send_data(sData);
        }

        /// <summary>
        /// 指定した文字をシリアルポートに送信
        /// </summary>
        /// <param name="sText">送信文字列</param>
        /// <returns>成功の場合はtrue、それ以外はfalse</returns>
        protected virtual bool send_data(string sText)
        {
            // For example, "PON" becomes 0x02, 'P', 'O', 'N', 0x03, which is five bytes.
            string sData = Convert.ToChar(0x02) + sText + Convert.ToChar(0x03);
            // ASCII encoding turns any non-ASCII character into '?', so command texts should be
            // plain ASCII.
            byte[] data = System.Text.Encoding.ASCII.GetBytes(sData);
            try
            {
                _serialPort.Write(data, 0, data.Length);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Subclasses map each request to command text, returning "" when it has no command.
        /// </summary>
        protected abstract string get_power_command(bool bPower);
        protected abstract string get_input_command(EnumInput eInput);
        protected abstract string get_display_command(EnumDisplay eDisplay);
    }
}
