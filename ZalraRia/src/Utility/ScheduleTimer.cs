/*
 * Runs a one-shot scheduled callback. Start stores a target time and a payload, then starts a new
 * thread that polls the clock until that time and raises OnSchedule with the payload. Starting
 * again aborts any pending wait first, except when Start is called from inside the event handler.
 * Stop aborts the waiting thread. ScheduleTimerEventArgs carries the payload to the handler.
 */
using System;
using System.Threading;

namespace ZalraRia.Utility
{
    /// <summary>
    /// スケジュール実行クラス
    /// </summary>
    /// <typeparam name="TypeScheduleTimer">引数に引き渡す型</typeparam>
    public class ScheduleTimer<TypeScheduleTimer>
    {
        #region ハンドラ

        /// <summary>
        /// スケジュール実行ハンドラ
        /// </summary>
        /// <param name="sender">ScheduleTimerクラス</param>
        /// <param name="data">スケジュールを発行したとき引数</param>
        public delegate void OnScheduleEventHandler(object sender, ScheduleTimerEventArgs<TypeScheduleTimer> data);

        #endregion

        /// <summary>
        /// Target time read by the polling thread; a time already in the past fires right away.
        /// </summary>
        private DateTime _dtCheck = new DateTime();
        /// <summary>
        /// The thread currently waiting, or the last thread started; Stop does not null it.
        /// </summary>
        private Thread _threadTimer;
        /// <summary>
        /// Payload handed to the handler when the time is reached; each Start replaces it.
        /// </summary>
        private TypeScheduleTimer _data;

        #region イベント

        /// <summary>
        /// スケジュールイベント
        /// </summary>
        public event OnScheduleEventHandler OnSchedule;

        #endregion

        /// <summary>
        /// スケジュールのインスタンスを初期化します。
        /// </summary>
        public ScheduleTimer()
        {
        }

        /// <summary>
        /// スケジュールのインスタンスを初期化し、スケジュールを開始します。
        /// </summary>
        /// <param name="dt">指定した時刻になったらスケジュールを発行します。</param>
        public ScheduleTimer(DateTime dt, TypeScheduleTimer data) : this()
        {
            // Starts at once, so this constructor's timer is already running before the caller can
            // attach OnSchedule.
            Start(dt, data);
        }

        /// <summary>
        /// スケジュールを開始します。
        /// </summary>
        /// <param name="dt">指定した時刻になったらスケジュールを発行します。</param>
        public void Start(DateTime dt, TypeScheduleTimer data)
        {
            // 待機中の前のスケジュールは取り消す（スケジュールイベントの中から呼ばれた時は自分自身なので取り消さない）
            if (_threadTimer != null && _threadTimer != Thread.CurrentThread)
            {
                _threadTimer.Abort();
            }
            _data = data;
            _dtCheck = dt;

            // A new thread is started for every Start call, and each fires at most once.
            _threadTimer = new Thread(new ThreadStart(thread_timer));
            _threadTimer.Start();
        }

        /// <summary>
        /// スケジュールを停止し、スケジュールを取り消す
        /// </summary>
        public void Stop()
        {
            if (_threadTimer == null)
            {
                return;
            }
            // Aborting the waiting thread cancels the pending event; if the event has already
            // fired, there is nothing left to cancel.
            _threadTimer.Abort();
        }

        private void thread_timer()
        {
            // Checks the clock every millisecond. For example, a target 2 seconds ahead is reached
            // after roughly 2000 polls.
            while (DateTime.Now < _dtCheck)
            {
                Thread.Sleep(1);
            }
            // The handler is copied once, so subscribers added or removed after this point don't
            // affect this firing.
            OnScheduleEventHandler handler = OnSchedule;
            if (handler == null)
            {
                return;
            }
            // The handler runs on the timer thread, not the thread that called Start.
            handler(this, new ScheduleTimerEventArgs<TypeScheduleTimer>(_data));
        }
    }


    #region ScheduleTimerEventArgs

    /// <summary>
    /// スケジュール実行のデータ
    /// </summary>
    /// <typeparam name="TypeScheduleTimer">データの型</typeparam>
    public class ScheduleTimerEventArgs<TypeScheduleTimer> : EventArgs
    {
        /// <summary>
        /// Exposed through Data, which can be both read and set.
        /// </summary>
        private TypeScheduleTimer _data;

        public ScheduleTimerEventArgs(TypeScheduleTimer data)
        {
            _data = data;
        }

        public TypeScheduleTimer Data
        {
            get { return _data; }
            set { _data = value; }
        }
    }

    #endregion

}
