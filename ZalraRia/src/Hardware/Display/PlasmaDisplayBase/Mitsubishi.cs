/*
 * Drives a display over a serial port. Open builds and opens a SerialPort from a port number and
 * settings, and every command method then writes to that port, so a successful Open must come
 * before Power, Input, Display or Close. Power passes a fixed message to send_data, which adds a
 * start byte, an XOR check character and a carriage return, then writes ASCII bytes. Input and
 * Display write the raw string that a subclass returns, and an empty string marks an unsupported
 * choice.
 */
using System;
using System.IO.Ports;
using System.Text;

namespace ZalraRia.Hardware.Display.PlasmaDisplayBase
{
    public abstract class Mitsubishi
    {
        private string _sName;
        protected SerialPort _serialPort;
        protected ZalraRia.IO.Ports.PortSetting _portSetting;

        public Mitsubishi(string sName)
        {
            _sName = sName;
        }

        ////////////////////////////////////////////////////////
        //////port操作

        /// <summary>
        /// SerialPortを開きます。設定はPortSettingクラスで A確立。
        /// </summary>
        /// <param name="nPort">操作するポート番号（デフォルト：1）</param>
        /// <param name="portSetting">設定クラス</param>
        /// <returns>成功ならtrue 失敗ならfalse</returns>
        public bool Open(int nPort, ZalraRia.IO.Ports.PortSetting portSetting)
        {
            try
            {
                // The number is appended as-is, so 3 gives "COM3".
                string sPort = "COM" + nPort.ToString();
                // A port opened earlier is closed first, so the same port can be opened again.
                if (_serialPort != null) _serialPort.Close();
                // A null portSetting throws here, inside the try, so Open returns false.
                _serialPort = new SerialPort(sPort, portSetting.BaudRate, portSetting.Parity, portSetting.DataBits, portSetting.StopBits);
                _serialPort.Open();
            }
            catch (Exception)
            {
                // Any exception, such as a missing or busy port, is reported only as false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// SerialPort を閉じる
        /// </summary>
        public void Close()
        {
            _serialPort.Close();
        }

        /// <summary>
        /// Mitsubishiのインスタンス名
        /// </summary>
        public string Name { get { return _sName; } }
        ////////////////////////////////////////////////////////
        //////動作関明

        /// <summary>
        /// 電源オン・オフ
        /// </summary>
        /// <param name="bPower">true で電源オン false で電源オフ</param>
        /// <returns>成功すれば true を返す</returns>
        public bool Power(bool bPower)
        {
            string sHeader = "0*0A0C";
            string sMessage;
            // The two messages differ only in their last digit, and each is wrapped in 0x02 and
            // 0x03 control characters.
            if (bPower) sMessage = Convert.ToChar(0x02) + "C203D60001" + Convert.ToChar(0x03);
            else sMessage = Convert.ToChar(0x02) + "C203D60004" + Convert.ToChar(0x03);
            // False when send_data reports a write failure.
            return send_data(sHeader, sMessage);
        }

        /// <summary>
        /// 入力切り替え（モニターを入力可能なものに限る）
        /// </summary>
        /// <param name="eInput">入力チャンネル</param>
        /// <returns>成功すればtrue</returns>
        public bool Input(EnumInput eInput)
        {
            string sInput = get_input_command(eInput);
            if (sInput == "") return false;
            // The string goes out through the port's text Encoding with no framing or check
            // character, and unlike send_data a write exception is not caught here.
            _serialPort.Write(sInput);
            return true;
        }

        /// <summary>
        /// ディスプレイモード切り替え
        /// </summary>
        /// <param name="eDisplay">ディスプレイモード</param>
        /// <returns>成功すればtrue</returns>
        public bool Display(EnumDisplay eDisplay)
        {
            string sDisp = get_display_command(eDisplay);
            if (sDisp == "") return false;
            _serialPort.Write(sDisp);
            return true;
        }

        /// <summary>
        /// 送信用メッセージを作成する前に、送信用データのBCCを作成
        /// </summary>
        /// <param name="sHeader">BCC演算対象のヘッダデータ</param>
        /// <param name="sMessage">BCC演算対象のメッセージデータ</param>
        /// <returns>ヘッダとメッセージ（各先頭1文字を除く）の全文字のXOR</returns>
        private char get_bcc(string sHeader, string sMessage)
        {
            char chBCC = Convert.ToChar(0x00);
            // Both loops start at index 1, so each string's first character is skipped. For header
            // "0*0A0C" this gives 0x2A^0x30^0x41^0x30^0x43 = 0x28. In a message, the leading 0x02
            // is skipped but the trailing 0x03 is included, and an empty string adds nothing.
            for (int i = 0x01; i < sHeader.Length; i++) chBCC = (char)(chBCC ^ sHeader[i]);
            for (int i = 0x01; i < sMessage.Length; i++) chBCC = (char)(chBCC ^ sMessage[i]);
            return chBCC;
        }

        /// <summary>
        /// 送信
        /// </summary>
        /// <param name="sHeader">送信ヘッダ</param>
        /// <param name="sMessage">送信メッセージ</param>
        /// <returns>成功すればtrue</returns>
        protected bool send_data(string sHeader, string sMessage)
        {
            char chBcc = get_bcc(sHeader, sMessage);
            // The frame is 0x01, header, message, check character, 0x0D, and the 0x01 is not part
            // of the check.
            string sSend = Convert.ToChar(0x01) + sHeader + sMessage + chBcc + Convert.ToChar(0x0D);
            // ASCII encoding turns any character above 0x7F into '?'.
            byte[] btmp = Encoding.ASCII.GetBytes(sSend);
            try
            {
                _serialPort.Write(btmp, 0, btmp.Length);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Subclasses supply the command strings for a specific model.
        /// </summary>
        protected abstract string get_power_command(bool bPower);
        protected abstract string get_input_command(EnumInput eInput);
        protected abstract string get_display_command(EnumDisplay eDisplay);
    }
}
