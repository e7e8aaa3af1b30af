using System;
using System.Drawing;

/// <summary>
/// ドラッグ開始イベントに渡される値を保持するクラス
/// </summary>
public class DragStartEventArgs : EventArgs
{
    /// <summary>
    /// マウスを押した位置
    /// </summary>
    public Point MouseDownPoint;

    /// <summary>
    /// マウスを押した位置を設定します。
    /// </summary>
    /// <param name="mouseDownPoint">マウスを押した位置</param>
    public DragStartEventArgs(Point mouseDownPoint)
    {
        // This is the left-button press position, in the target control's client coordinates.
        MouseDownPoint = mouseDownPoint;
    }
}
