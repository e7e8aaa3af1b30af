/*
 * Turns a left-button press followed by mouse movement on one control into a DragStart event.
 * MouseDown records where the left button went down. MouseMove raises DragStart once the pointer
 * leaves the system drag rectangle centred on that point, then clears the point so the event fires
 * only once per press.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZalraRia.Windows.Forms
{
    /// <summary>
    /// ドラッグアンドドロップのサポートクラスです。
    /// </summary>
    public class DragSupport
    {
        #region ハンドラ

        /// <summary>
        /// ドラッグ開始のハンドラ
        /// </summary>
        public delegate void DragStartEventHandler(object sender, DragStartEventArgs e);

        #endregion

        /// <summary>
        /// Point.Empty means no left press is pending; it is cleared on every new press and once a
        /// drag has started.
        /// </summary>
        Point _mouseDownPoint = Point.Empty;
        Control _control;


        #region イベント

        /// <summary>
        /// ドラッグが開始された場合のイベントです。。
        /// </summary>
        public event DragStartEventHandler DragStart;

        #endregion

        /// <summary>
        /// ドラッグアンドドロップを行うターゲットのコントロールを登録します。
        /// </summary>
        /// <param name="control">ターゲットのコントロール</param>
        public DragSupport(Control control)
        {
            _control = control;
            // Subscriptions are made here and kept for the life of the control.
            _control.MouseDown += new MouseEventHandler(_control_MouseDown);
            _control.MouseMove += new MouseEventHandler(_control_MouseMove);
        }

        private void _control_MouseDown(object sender, MouseEventArgs e)
        {
            // Cleared first, so a right or middle press cancels any left press still pending.
            _mouseDownPoint = Point.Empty;

            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            _mouseDownPoint = e.Location;
        }

        private void _control_MouseMove(object sender, MouseEventArgs e)
        {
            if (_mouseDownPoint == Point.Empty)
            {
                return;
            }
            // A rectangle of SystemInformation.DragSize centred on the press point. For example, a
            // 4x4 drag size at (100,50) covers x 98 to 101 and y 48 to 51, so moving to (102,50)
            // starts the drag.
            Rectangle dragSquare = new Rectangle(_mouseDownPoint.X - SystemInformation.DragSize.Width / 2,
                _mouseDownPoint.Y - SystemInformation.DragSize.Height / 2,
                SystemInformation.DragSize.Width,
                SystemInformation.DragSize.Height);

            if (dragSquare.Contains(e.X, e.Y))
            {
                return;
            }

            Point mouseDown = _mouseDownPoint;
            // Cleared before raising the event, so further moves in the same press don't raise it
            // again.
            _mouseDownPoint = Point.Empty;

            dragStart(mouseDown);
        }

        /// <summary>
        /// ドラッグを開始します。
        /// </summary>
        /// <param name="pointStart">開始した時のドラッグ開始点</param>
        private void dragStart(Point pointStart)
        {
            if (DragStart == null)
            {
                return;
            }
            // The sender is the registered control, and the point passed is the original press
            // location, not the current pointer position.
            DragStart(_control, new DragStartEventArgs(pointStart));
        }

    }
}
