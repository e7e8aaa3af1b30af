/*
 * Binds a UDP port when constructed and, once Open is called, receives datagrams on a dedicated
 * background thread. Each datagram is wrapped in UdpReceiveEventArgs and raised through OnReceive.
 * When SynchronizingObject is set and needs invoking, the event is posted to that object's thread;
 * otherwise it runs on the receive thread. Close aborts the thread and closes the socket, and a
 * later Open rebinds the same port. UdpReceiveEventArgs keeps the sender's address and the raw
 * bytes, and offers decoders for several text encodings.
 */
using System;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.ComponentModel;

namespace ZalraRia.Socket.UDP
{
    /// <summary>
    /// UDPのデータをキーイベント方式で受け取るスクリプトです。
    /// </summary>
    public class UDPReceive
    {
        #region ハンドラ

        /// <summary>
        /// Signature used by OnReceive; BeginInvoke calls it with the sender and the args in that
        /// order.
        /// </summary>
        public delegate void OnReceiveEventHandler(object sender, UdpReceiveEventArgs data);

        #endregion

        #region プロパティ

        #region SynchronizingObject
        /// <summary>
        /// Null means handlers run directly on the receive thread.
        /// </summary>
        private ISynchronizeInvoke _synchronizingObject;

        /// <summary>
        /// 動作させるコントロールを設定します。
        /// </summary>
        /// <remarks>
        /// UDP受信イベントを、指定したコントロールで動くように指定します。
        /// 指定しない場合は、UDP受信専用のスレッドで処理されます。
        /// </remarks>
        public ISynchronizeInvoke SynchronizingObject
        {
            get { return _synchronizingObject; }
            set { _synchronizingObject = value; }
        }
        #endregion

        #endregion

        #region イベント

        /// <summary>
        /// 受信したときに発生します。
        /// </summary>
        public event OnReceiveEventHandler OnReceive;

        #endregion

        #region 内部変数

        /// <summary>
        /// Bound to _nPort from the constructor on; replaced by Open after Close.
        /// </summary>
        System.Net.Sockets.UdpClient _UDP;
        private Thread _threadReceive;	// 受信用のスレッド
        /// <summary>
        /// Kept so that Open can rebind the same port after Close.
        /// </summary>
        int _nPort;

        #endregion

        #region コンストラクタ・デストラクタ

        /// <summary>
        /// UDPオブジェクトを作成します。
        /// </summary>
        /// <param name="nPort">受信開始するポート番号</param>
        public UDPReceive(int nPort) 
        {
            _nPort = nPort;
            // Binding happens here, so a port that is already in use fails at construction rather
            // than at Open.
            _UDP = new System.Net.Sockets.UdpClient(_nPort);
        }

        #endregion

        /// <summary>
        /// 受信のスレッドを作成し、受信を開始する。
        /// </summary>
        public void Open()
        {
            // Whether the receiver is open depends only on the thread field, so a second Open
            // while running does nothing.
            if (IsOpen())
            {
                return;
            }
            // Closeで閉じたソケットは作り直す
            if (_UDP.Client == null)
            {
                _UDP = new System.Net.Sockets.UdpClient(_nPort);
            }
            // Receive loops forever, so the thread ends only through Close.
            _threadReceive = new Thread(new ThreadStart(Receive));
            _threadReceive.Name = "UDP Receive";
            _threadReceive.Start();
        }

        /// <summary>
        /// 処理をやめる
        /// </summary>
        public void Close()
        {
            if (_threadReceive == null)
            {
                return;
            } 
            // The thread is aborted before the socket is closed, and the field is nulled so that
            // IsOpen turns false.
            _threadReceive.Abort();
            _threadReceive = null;
            _UDP.Close();
        }

        /// <summary>
        /// Open状態かどうか
        /// </summary>
        /// <returns>受信中ならtrue</returns>
        public bool IsOpen()
        {
            // Reflects only whether Open started a thread that Close has not yet cleared.
            return _threadReceive != null;
        }

        #region 内部メソッド

        /// <summary>
        /// 受信処理
        /// </summary>
        private void Receive()
        {
            while(true)
            {
                //ここで接続されるまで待つ。
                System.Net.IPEndPoint remote = null;
                // Blocks until a datagram arrives; remote is filled with the sender's endpoint.
                byte[] data = _UDP.Receive(ref remote);
                // Raises the event once per datagram, in arrival order, on this thread before
                // waiting for the next one.
                on_receive(new UdpReceiveEventArgs(remote , data));
            }
        }
        #endregion

        #region イベント発行

        private void on_receive(UdpReceiveEventArgs e)
        {
            // With no subscribers, the datagram is dropped.
            if (OnReceive == null)
            {
                return ;
            }
            if (_synchronizingObject != null && _synchronizingObject.InvokeRequired)
            {
                // BeginInvoke returns without waiting, so the receive thread goes back to Receive
                // while the handler runs on the other thread.
                _synchronizingObject.BeginInvoke(OnReceive, new object[2] { this, e });
            }
            else
            {
                // Runs synchronously on the caller's thread, so a slow handler delays the next
                // receive.
                OnReceive(this, e);
            }
        }
        #endregion


    }

    /// <summary>
    /// UDP受信イベントに渡される値を保持するクラス
    /// </summary>
    public class UdpReceiveEventArgs : EventArgs
    {
        #region 変数
        /// <summary>
        /// リモート接続だった場合の相手先のIPアドレスを取得します。
        /// </summary>
        public IPAddress Remote;
        /// <summary>
        /// 受信したパケット
        /// </summary>
        public byte[] ByteData;
        #endregion

        /// <summary>
        /// 初期化付きのコンストラクタ
        /// </summary>
        /// <param name="remote">送信元</param>
        /// <param name="bytData">受信したパケット</param>
        public UdpReceiveEventArgs(IPEndPoint remote, byte[] bytData)
        {
            // Only the address is kept; the sender's port is not stored.
            Remote = remote.Address;
            ByteData = bytData;
        }

        /// <summary>
        /// 受信したバイト列を、ANSI文字列に変換し、返します。
        /// </summary>
        /// <returns>文字列</returns>
        public string ToAsciiString()
        {
            // Decodes every byte of the packet with the named encoding. The other To...String
            // methods work the same way.
            return System.Text.Encoding.ASCII.GetString(ByteData);
        }
        /// <summary>
        /// 受信したバイト列を、UTF-7文字列に変換し、返します。
        /// </summary>
        /// <returns>文字列</returns>
        public string ToUTF7String()
        {
            return System.Text.Encoding.UTF7.GetString(ByteData);
        }
        /// <summary>
        /// 受信したバイト列を、UTF-8文字列に変換し、返します。
        /// </summary>
        /// <returns>文字列</returns>
        public string ToUTF8String()
        {
            return System.Text.Encoding.UTF8.GetString(ByteData);
        }
        /// <summary>
        /// 受信したバイト列を、UNICODE文字列に変換し、返します。
        /// </summary>
        /// <returns>文字列</returns>
        public string ToUnicodeString()
        {
            return System.Text.Encoding.Unicode.GetString(ByteData);
        }
        /// <summary>
        /// 受信したバイト列を、ビッグエンディアンのUNICODE文字列に変換し、返します。
        /// </summary>
        /// <returns>文字列</returns>
        public string ToBigEndianUnicodeString()
        {
            return System.Text.Encoding.BigEndianUnicode.GetString(ByteData);
        }

        /// <summary>
        /// 受信したバイト列を文字列に変換し、返します。
        /// </summary>
        /// <param name="sEncodeName">エンコード名</param>
        /// <returns>文字列</returns>
        /// <remarks>
        /// 文字エンコードの名前は多数ありますが、よく使われる。下記以外を
        /// 行うと正しく変換できない場合がります。
        /// "ASCII" ANSI文字列
        /// "UTF-8" UTF-8文字列
        /// "UTF-7" UTF-7文字列
        /// "Unicode" ユニコード文字列
        /// "Big-Endian" ビッグエンディアンのユニコード文字列
        /// </remarks>
        public string ToString(string sEncodeName)
        {
            // GetEncoding throws for a name it does not recognise.
            return System.Text.Encoding.GetEncoding(sEncodeName).GetString(ByteData);
        }

    }
}
