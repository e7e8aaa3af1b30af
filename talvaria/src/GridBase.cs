/*
 * Wraps a SourceGrid grid so that whole rows are selected and any selection change or button-cell
 * click is raised as an event carrying the current row and column. The constructor hooks the
 * grid's own selection notification, and each selection setter goes through Selection.SelectCell,
 * so code that moves the selection raises SelectCell the same way a mouse click does. Row 0
 * doubles as "nothing selected", which callers rely on.
 */
using System;
using SourceGrid;

/// <summary>
/// グリッドの基底クラス。行単位で選択し、選択の変更とボタンセルのクリックを通知する
/// </summary>
public class GridBase : SourceGrid.Grid
{
    public delegate void SelectCellEventHandler(object sender, SelectCellEventArgs e);
    public delegate void CellButtonClickEventHandler(object sender, SelectCellEventArgs e);

    /// <summary>選択行が変わった（コードで設定した場合も）</summary>
    public event SelectCellEventHandler SelectCell;
    /// <summary>ボタンセルがクリックされた（クリックした行が選択される）</summary>
    public event CellButtonClickEventHandler CellButtonClick;

    /// <summary>
    /// Holds whatever was last assigned through SelectionCell; selection changes made in other ways
    /// don't update it.
    /// </summary>
    private Position _selectionCell;

    public GridBase()
    {
        SelectionMode = GridSelectionMode.Row;
        Selection.SelectionChanged += new EventHandler(Selection_SelectionChanged);
    }

    /// <summary>
    /// 選択を解除する
    /// </summary>
    public virtual void Initialize()
    {
        SelectionRow = 0;
    }

    /// <summary>
    /// 選択行（0 はヘッダー行または未選択）
    /// </summary>
    public int SelectionRow
    {
        // Any row inside the fixed header rows, or a row index below them, is reported as 0. A
        // caller that gets 0 should treat it as no data row.
        get { return Selection.Row < FixedRows ? 0 : Selection.Row; }
        set { Selection.SelectCell(new Position(value, SelectionColumn), true); }
    }

    public int SelectionColumn
    {
        // A negative column index is reported as 0, so event arguments never carry a negative
        // column.
        get { return Math.Max(0, Selection.Column); }
        set { Selection.SelectCell(new Position(Selection.Row, value), true); }
    }

    public Position SelectionCell
    {
        get { return _selectionCell; }
        set
        {
            _selectionCell = value;
            // A null value is still stored but leaves the grid's selection as it is.
            if (value != null) Selection.SelectCell(value, true);
        }
    }

    private void Selection_SelectionChanged(object sender, EventArgs e)
    {
        // The row and column are read when the event fires, so handlers see the selection after
        // the change.
        if (SelectCell != null) SelectCell(this, new SelectCellEventArgs(SelectionRow, SelectionColumn));
    }

    /// <summary>
    /// ボタンセルのクリック（CustomEvents.Click に登録する）
    /// </summary>
    protected void clickEvent_Click(object sender, EventArgs e)
    {
        // Uses the current selection as the clicked position, so row selection must already have
        // moved to the clicked row.
        if (CellButtonClick != null) CellButtonClick(this, new SelectCellEventArgs(SelectionRow, SelectionColumn));
    }
}
