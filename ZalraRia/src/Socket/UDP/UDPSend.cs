using System.Text;
using System.Net.Sockets;
using System.Net;

namespace ZalraRia.Socket.UDP
{
    /// <summary>
    /// UDPデータ送信用プログラム
    /// </summary>
    /// <remarks>
    /// 送信を行うプログラムをスレッドに登録する必要はない。
    /// </remarks>
    public class UDPSend
    {
        /// <summary>
        /// UDPで送信する
        /// </summary>
        /// <param name="bytSend">送信するバイト列</param>
        /// <param name="sHostName">ホスト名</param>
        /// <param name="nPort">ポート番号</param>
        public void Send(byte[] bytSend, string sHostName, int nPort)
        {
            IPAddress con_adr = get_ipv4_address(sHostName);
            Send(bytSend, new IPEndPoint(con_adr, nPort));
        }


        /// <summary>
        /// ASCII文字列の送信
        /// </summary>
        /// <param name="sSend">送信する文字列</param>
        /// <param name="sHostName">ホスト名</param>
        /// <param name="nPort">ポート番号</param>
        public void Send(string sSend, string sHostName, int nPort)
        {
            byte[] bytSend = System.Text.Encoding.ASCII.GetBytes(sSend);
            Send(bytSend, sHostName, nPort);
        }

        /// <summary>
        /// UDPで送信する
        /// </summary>
        /// <param name="bytSend">送信するバイト列</param>
        /// <param name="nByte">送信バイト数</param>
        /// <param name="sHostName">ホスト名</param>
        /// <param name="nPort">ポート番号</param>
        public void Send(byte[] bytSend, int nByte, string sHostName, int nPort)
        {
            IPAddress con_adr = get_ipv4_address(sHostName);
            Send(bytSend, nByte, new IPEndPoint(con_adr, nPort));
        }
        /// <summary>
        /// UDPで送信する
        /// </summary>
        /// <param name="bytSend">送信するバイト列</param>
        /// <param name="ipepRemote">送信先</param>
        public void Send(byte[] bytSend, IPEndPoint ipepRemote)
        {
            Send(bytSend, bytSend.Length, ipepRemote);
        }


        /// <summary>
        /// ASCII文字列の送信
        /// </summary>
        /// <param name="sSend">送信する文字列</param>
        /// <param name="ipepRemote">送信先</param>
        public void Send(string sSend, IPEndPoint ipepRemote)
        {
            byte[] bytSend = System.Text.Encoding.ASCII.GetBytes(sSend);
            Send(bytSend, ipepRemote);
        }
        /// <summary>
        /// UDPで送信する
        /// </summary>
        /// <param name="bytSend">送信するバイト列</param>
        /// <param name="nByte">送信するバイト数</param>
        /// <param name="ipepRemote">送信先</param>
        public void Send(byte[] bytSend, int nByte, IPEndPoint ipepRemote)
        {
            using (UdpClient UDP = new UdpClient())
            {
                UDP.Send(bytSend, nByte, ipepRemote);
            }
        }

        /// <summary>
        /// ホスト名のIPv4アドレス（送信用のUdpClientはIPv4のため）
        /// </summary>
        private static IPAddress get_ipv4_address(string sHostName)
        {
            return System.Array.Find(System.Net.Dns.GetHostAddresses(sHostName), adr => adr.AddressFamily == AddressFamily.InterNetwork);
        }

    }
}
