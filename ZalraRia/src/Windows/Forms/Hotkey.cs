/*
 * Registers system-wide hotkeys through the Win32 RegisterHotKey API and turns the WM_HOTKEY
 * messages that follow into .NET events. A hidden nested form supplies the window handle that
 * Windows posts those messages to. The form also keeps the list of identifiers whose registration
 * succeeded. Every Regist overload ends in the five-argument version, which builds the modifier
 * mask, registers against that handle and records the ID; UnRegist reverses this. The form's
 * window procedure raises its own event for recorded IDs, and the outer class raises it again with
 * itself as sender, while disposing the outer object makes the form unregister the remaining IDs
 * first.
 */
namespace ZalraRia.Windows.Forms
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// 指定したキーを持つホットキーを簡単に作成できるクラスインスタンスを作成します。
    /// </summary>
    public class Hotkey : IDisposable
    {
        #region API
        /// <summary>
        /// Both imports return nonzero on success and zero on failure, and that raw value is what
        /// Regist and UnRegist hand back to callers.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int RegisterHotKey(IntPtr HWnd, int ID, int MOD_KEY, int KEY);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int UnregisterHotKey(IntPtr HWnd, int ID);
        #endregion API

        #region 定数
        /// <summary>
        /// Modifier flags for RegisterHotKey; each sits in its own bit so they can be combined into
        /// one mask.
        /// </summary>
        private const int MOD_ALT = 0x1;
        private const int MOD_CONTROL = 0x2;
        private const int MOD_SHIFT = 0x4;
        #endregion 定数

        #region イベント
        /// <summary>
        /// ホットキーが押された時に発生するイベント
        /// </summary>
        public event HotkeyEventHandler HotkeyEnter;
        #endregion イベント

        #region プロパティ
        /// <summary>
        /// コントロールを呼び出す対象オブジェクトを設定します。
        /// </summary>
        public ISynchronizeInvoke SynchronizingObject { get; set; }
        #endregion プロパティ

        #region メンバ変数
        #region コントロール
        // 現在のホットキー検出用フォーム
        private HotkeyMessageReceiveForm _frmHotkey = new HotkeyMessageReceiveForm();

        #region ホットキー検出
        /// <summary>
        /// ウィンドウプロシージャにメッセージを配送するフォーム
        /// </summary>
        private class HotkeyMessageReceiveForm : Form
        {
            private const int WM_HOTKEY = 0x0312;
            /// <summary>
            /// Holds only identifiers that registered successfully; it decides which WM_HOTKEY
            /// messages raise events and which IDs Dispose unregisters.
            /// </summary>
            private System.Collections.ArrayList _listHotkey = new System.Collections.ArrayList();

            /// <summary>
            /// 登録済のホットキーを設定
            /// </summary>
            /// <param name="nHotkey">ホットキー識別番号</param>
            public void AddHotkey(int nHotkey)
            {
                _listHotkey.Add(nHotkey);
            }

            /// <summary>
            /// 登録済のホットキーを削除
            /// </summary>
            /// <param name="nHotkey">ホットキー識別番号</param>
            public void RemoveHotkey(int nHotkey)
            {
                // ArrayList.Remove takes out only the first matching entry and does nothing if the
                // ID is absent.
                _listHotkey.Remove(nHotkey);
            }

            /// <summary>
            /// 登録済のホットキーを解除してからウィンドウを破棄
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                // Reading Handle here would create a window just to unregister from it; with no
                // handle, nothing can have been registered, so the loop is skipped.
                if (IsHandleCreated)
                {
                    foreach (int nHotkey in _listHotkey)
                    {
                        // This runs before base.Dispose destroys the window, because
                        // UnregisterHotKey needs the still-valid handle.
                        UnregisterHotKey(Handle, nHotkey);
                    }
                }
                _listHotkey.Clear();
                base.Dispose(disposing);
            }

            /// <summary>
            /// フックプロシージャ
            /// </summary>
            /// <param name="m">メッセージ</param>
            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);

                if (m.Msg != WM_HOTKEY)
                {
                    return;
                }

                // For WM_HOTKEY the wParam carries the identifier that was passed to
                // RegisterHotKey.
                int nHotkeyID = (int)m.WParam;
                // The event fires once per matching entry, so an ID listed twice raises it twice,
                // and IDs this form never recorded are ignored.
                foreach (int nHotkey in _listHotkey)
                {
                    if (nHotkeyID == nHotkey)
                    {
                        if (HotkeyEnter != null)
                        {
                            HotkeyEventArgs e = new HotkeyEventArgs();
                            e.HotkeyID = nHotkey;
                            HotkeyEnter(this, e);
                        }

                    }
                }
            }

            /// <summary>
            /// ホットキー検出イベント
            /// </summary>
            public event HotkeyEventHandler HotkeyEnter;

            /// <summary>
            /// ホットキー検出イベントのハンドラメソッドを定義します。
            /// </summary>
            /// <param name="sender">イベント発生元のオブジェクトを格納</param>
            /// <param name="e">イベントデータを格納したオブジェクトを格納</param>
            public delegate void HotkeyEventHandler(object sender, HotkeyEventArgs e);

        }
        #endregion ホットキー検出
        #endregion コントロール
        #endregion メンバ変数

        #region コンストラクタ
        /// <summary>
        /// Hotkeyクラスのインスタンスを初期化
        /// </summary>
        public Hotkey()
        {
            // Forwards the form's event so subscribers see the Hotkey instance as the sender
            // rather than the hidden form.
            _frmHotkey.HotkeyEnter += _frmHotkey_HotkeyEnter;
        }

        #endregion コンストラクタ

        #region メソッド
        /// <summary>
        /// ホットキーを登録
        /// </summary>
        /// <param name="nHotkey">ホットキー識別番号</param>
        /// <param name="Key">キーの名称</param>
        /// <returns></returns>
        public int Regist(int nHotkey, Keys Key)
        {
            // The shorter overloads fill the missing modifiers with false and delegate to the
            // five-argument version.
            return Regist(nHotkey, false, false, false, Key);
        }

        /// <summary>
        /// ホットキーを登録
        /// </summary>
        /// <param name="nHotkey">ホットキー識別番号</param>
        /// <param name="bAlt">alt使用時にtrue</param>
        /// <param name="Key">キーの名称</param>
        /// <returns></returns>
        public int Regist(int nHotkey, bool bAlt, Keys Key)
        {
            return Regist(nHotkey, bAlt, false, false, Key);
        }

        /// <summary>
        /// ホットキーを登録
        /// </summary>
        /// <param name="nHotkey">ホットキー識別番号</param>
        /// <param name="bAlt">alt使用時にtrue</param>
        /// <param name="bControl">control使用時にtrue</param>
        /// <param name="Key">キーの名称</param>
        /// <returns></returns>
        public int Regist(int nHotkey, bool bAlt, bool bControl, Keys Key)
        {
            return Regist(nHotkey, bAlt, bControl, false, Key);
        }

        /// <summary>
        /// ホットキーを登録
        /// </summary>
        /// <param name="nHotkey">ホットキー識別番号</param>
        /// <param name="bAlt">alt使用時にtrue</param>
        /// <param name="bControl">control使用時にtrue</param>
        /// <param name="bShift">shift使用時にtrue</param>
        /// <param name="Key">キーの名称</param>
        /// <returns></returns>
        public int Regist(int nHotkey, bool bAlt, bool bControl, bool bShift, Keys Key)
        {
            // Adding distinct bit flags gives the same result as OR-ing them; for example Alt plus
            // Shift gives 0x1 + 0x4 = 0x5, and no modifiers gives 0.
            int nFuncs = 0;

            nFuncs += bAlt ? MOD_ALT : 0;
            nFuncs += bControl ? MOD_CONTROL : 0;
            nFuncs += bShift ? MOD_SHIFT : 0;

            // The first access to Handle creates the hidden window on the calling thread.
            // WM_HOTKEY is posted to that thread's message queue, so events arrive only while that
            // thread pumps messages.
            int nRet = RegisterHotKey(_frmHotkey.Handle, nHotkey, nFuncs, (int)Key);

            // Only successful registrations are recorded, so after a failed call the list is
            // unchanged and the zero result goes back to the caller.
            if (nRet != 0)
            {
                _frmHotkey.AddHotkey(nHotkey);
            }

            return nRet;
        }

        /// <summary>
        /// 登録済みのホットキーを削除
        /// </summary>
        /// <param name="nHotkey">ホットキー識別番号</param>
        /// <returns></returns>
        public int UnRegist(int nHotkey)
        {
            // An ID that was never registered makes the API return zero, and the list stays as it
            // was.
            int nRet = UnregisterHotKey(_frmHotkey.Handle, nHotkey);

            if (nRet != 0)
            {
                _frmHotkey.RemoveHotkey(nHotkey);
            }

            return nRet;
        }

        /// <summary>
        /// ウィンドウプロシージャにメッセージを配送するフォームからホットキー検出イベントを呼び出します。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクトを格納</param>
        /// <param name="e">イベントデータを格納したオブジェクトを格納</param>
        void _frmHotkey_HotkeyEnter(object sender, HotkeyEventArgs e)
        {
            if (HotkeyEnter != null)
            {
                // The form's event args object is passed on unchanged, so HotkeyID is the
                // identifier that was given to Regist.
                HotkeyEnter(this, e);
            }
        }

        /// <summary>
        /// 登録済のホットキーをすべて解除し、ホットキー検出用フォームを破棄
        /// </summary>
        public void Dispose()
        {
            // Disposing the form unregisters every recorded ID while its handle is still valid,
            // then destroys the window.
            _frmHotkey.Dispose();
        }
        #endregion メソッド

        #region クラス定義パーツ
        /// <summary>
        /// ホットキー検出イベントのハンドラメソッドを定義します。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクトを格納</param>
        /// <param name="e">イベントデータを格納したオブジェクトを格納</param>
        public delegate void HotkeyEventHandler(object sender, HotkeyEventArgs e);

        /// <summary>
        /// ホットキー検出イベントの引数を定義
        /// </summary>
        public class HotkeyEventArgs : EventArgs
        {
            /// <summary>
            /// 登録時に指定したホットキーの識別番号。
            /// </summary>
            public int HotkeyID;
        }


        #endregion クラス定義パーツ
    }
}
