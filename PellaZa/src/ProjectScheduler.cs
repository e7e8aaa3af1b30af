/*
 * Loads schedule entries from a text file, one per line, and hands them one at a time to a
 * ScheduleTimer, passing each firing on to subscribers of OnSchedule. Get must run before Start or
 * GetNowData, because both read only the list that Get fills. Start marks the entries before the
 * chosen one as done and arms the chosen one. Each firing then arms the next unfinished entry in
 * list order. The Finish flag on each entry is the shared state that decides which entry comes
 * next. An entry is marked when it is armed, not when it fires.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ZalraRia.Utility;
using ZALDEFEN.ContentsViewer.Content;


/// <summary>
/// ProjectSchedulerクラス
/// </summary>
/// <remarks>
/// 予約属性の管理、発生したイベントを上位クラスに通知する。
/// </remarks>
public class ProjectScheduler {
    /// <summary>
    /// イベントハンドラ generic化
    /// </summary>
    public delegate void OnScheduleEventHandler(object sender, ScheduleTimerEventArgs<ContentData> data);
    
    /// <summary>
    /// 予約イベント
    /// </summary>
    public event OnScheduleEventHandler OnSchedule;

    /// <summary>
    /// 予約属性を保存しているファイルへの参照
    /// </summary>
    private readonly System.IO.FileInfo _infoFile;
    /// <summary>
    /// 予約時間設定オブジェクト
    /// </summary>
    private ScheduleTimer<ContentData> _scheduleTimer = new ScheduleTimer<ContentData>();
    
    private ConfigData _config = ConfigData.Instance;

    /// <summary>
    /// 予約データ
    /// </summary>
    private List<ScheduleData> _schedule = new List<ScheduleData>();

    /// <summary>
    /// Invoke送出用オブジェクト
    /// </summary>
    private ISynchronizeInvoke _synchronizingObject;

    /// <summary>
    /// Invoke送出用オブジェクトを参照、設定する。
    /// プロパティ通知スレッドを、他スレッドで行いたい場合に利用する。
    /// </summary>
    public ISynchronizeInvoke SynchronizingObject {
        get { return _synchronizingObject; }
        set { _synchronizingObject = value; }
    }

    /// <summary>
    /// 予約データを保管する構造体
    /// </summary>
    private class ScheduleData {
        /// <summary>予約対象になっているか</summary>
        public bool Finish;
        
        /// <summary>予約時間と次に表示する表示物</summary>
        public ContentData Data;
    }

    /// <summary>
    /// ProjectSchedulerの新しいインスタンスを初期化する。
    /// </summary>
    /// <param name="sDataFilePath">プロジェクトデータファイルパス</param>
    public ProjectScheduler(string sDataFilePath) {
        _infoFile = new System.IO.FileInfo(sDataFilePath);
    }

    /// <summary>
    /// プロジェクトから予約属性を取得し、データ配列に保管。
    /// </summary>
    public void Get() {
        // Clearing makes a reload replace the list rather than append to it. The new entries also
        // start with Finish false, so earlier progress is dropped.
        _schedule.Clear();
        try {
            using (System.IO.StreamReader oReader = new System.IO.StreamReader(_infoFile.FullName, System.Text.Encoding.UTF8)) {
                string sText;
                while ((sText = oReader.ReadLine()) != null) {
                    // Blank lines are skipped; a line that ContentData cannot parse is logged and
                    // skipped, and the lines after it are still read.
                    if (sText.Trim() == string.Empty) continue;
                    ScheduleData oData = new ScheduleData();
                    try {
                        oData.Data = new ContentData(sText);
                    }
                    catch (Exception ex) {
                        ProjectLog.Instance.Error(ex.Message + " [" + sText + "]");
                        continue;
                    }
                    _schedule.Add(oData);
                }
                oReader.Close();
            }
        }
        catch (Exception ex) {
            // An error opening or reading the file is logged only. Any entries added before the
            // error stay in the list.
            ProjectLog.Instance.Error(ex.Message);
        }
    }

    /// <summary>
    /// Scans from the end and returns the last entry in list order whose time has passed, ignoring
    /// Finish. This is the most recent entry only when the file lists entries in time order.
    /// Returns null when the list is empty or nothing is due yet.
    /// </summary>
    public ContentData GetNowData() {
        DateTime dt = DateTime.Now;
        for(int i = _schedule.Count - 1; i >= 0; --i) {
            if(_schedule[i].Data.ScheduleTime <= dt) {
                return _schedule[i].Data;
            }
        }
        return null;
    }

    /// <summary>
    /// 予約待機を開始させる。
    /// </summary>
    public void Start() {
        _scheduleTimer.OnSchedule += new ScheduleTimer<ContentData>.OnScheduleEventHandler(_scheduleTimer_OnSchedule);

        // Example with entries at 9:00, 10:00 and 11:00, all unfinished, at 10:30: the previous
        // index is 1, so entries 0 and 1 are marked done and the 10:00 entry is armed. If nothing
        // is due yet, the first unfinished entry is armed. On an empty list both indices are -1
        // and nothing is armed.
        int nSIndex = get_prev_schedule_index();

        if (nSIndex < 0) {
            nSIndex = get_next_schedule_index();
            if (nSIndex < 0) {
                return;
            }
        }

        for (int i = 0; i < nSIndex; ++i) {
            _schedule[i].Finish = true;
        }

        ScheduleData oSchedule = _schedule[nSIndex];
        // Marking it when it is armed keeps get_next_schedule_index from picking it again inside
        // the timer handler.
        oSchedule.Finish = true;
        _scheduleTimer.Start(oSchedule.Data.ScheduleTime, oSchedule.Data);
    }

    /// <summary>
    /// 予約待機を終了させる。
    /// </summary>
    public void Stop() {
        _scheduleTimer.Stop();
        // Removal works with a new delegate instance because delegates compare equal when they
        // have the same target and method.
        _scheduleTimer.OnSchedule -= new ScheduleTimer<ContentData>.OnScheduleEventHandler(_scheduleTimer_OnSchedule);
    }

    /// <summary>
    /// 予約待機イベント内容。
    /// </summary>
    /// <param name="sender">イベント送信元</param>
    /// <param name="e">イベント情報</param>
    private void _scheduleTimer_OnSchedule(object sender, ScheduleTimerEventArgs<ContentData> e) {
        on_schedule(e); // 予約イベントを通知

        // The next entry is the first unfinished one in list order, not the earliest by time.
        int nSIndex = get_next_schedule_index();
        // 未実行の予約がなくなれば以下の処理を行わない。
        if (nSIndex < 0) {
            return;
        }
        ScheduleData oSchedule = _schedule[nSIndex];
        oSchedule.Finish = true;
        _scheduleTimer.Start(oSchedule.Data.ScheduleTime, oSchedule.Data);
    }

    /// <summary>
    /// 予約イベントを通知する。
    /// </summary>
    private void on_schedule(ScheduleTimerEventArgs<ContentData> e) {
        if (OnSchedule == null) return;
        // When marshalling is needed, BeginInvoke queues the handlers on the synchronizing
        // object's thread and returns without waiting. Otherwise they run directly on the thread
        // that raised the timer event.
        if (_synchronizingObject != null
        && _synchronizingObject.InvokeRequired) {
            _synchronizingObject.BeginInvoke(OnSchedule, new object[]{this, e});
        } else {
            OnSchedule(this, e);
        }
    }


    /// <summary>
    /// 次に実行される予約の配列番号を取得する。
    /// </summary>
    private int get_next_schedule_index() {
        // -1 means every entry is already marked finished, or the list is empty.
        int retIdx = -1;
        for (int i = 0; i < _schedule.Count; ++i) {
            if (!_schedule[i].Finish) {
                retIdx = i;
                break;
            }
        }
        return retIdx;
    }

    /// <summary>
    /// Returns the last unfinished entry in list order whose time has already passed, or -1 if
    /// there is none.
    /// </summary>
    private int get_prev_schedule_index() {
        DateTime dt = DateTime.Now;
        int retIdx = -1;
        for (int i = _schedule.Count - 1; i >= 0; --i) {
            if (!_schedule[i].Finish && _schedule[i].Data.ScheduleTime <= dt) {
                retIdx = i;
                break;
            }
        }
        return retIdx;
    }
}
