/*
 * Keeps a list of items and mirrors it in the grid, with item i shown on row i + 1 under a single
 * header row. Each change to the list (replace, add, edit, remove) updates the list first and then
 * rebuilds the affected rows through the subclass's set_data. Selection is given as a grid row, so
 * SelectionData converts it back to a list index by subtracting 1.
 */
using System.Collections.Generic;

/// <summary>
/// データの一覧を1行1件（ヘッダー行の下、1行目から）で表示するグリッド
/// </summary>
public abstract class ProjectGrid<T> : GridBase where T : class
{
    /// <summary>
    /// Shares the header-row offset with the grid: index i here is always grid row i + 1.
    /// </summary>
    protected List<T> _dataList = new List<T>();

    /// <param name="nColumns">列数。0行目は SourceGrid.Cells.ColumnHeader のヘッダー行</param>
    protected ProjectGrid(int nColumns)
    {
        Redim(1, nColumns);
        FixedRows = 1;
        for (int col = 0; col < nColumns; col++)
        {
            this[0, col] = new SourceGrid.Cells.ColumnHeader();
        }
    }

    /// <summary>
    /// 1行分のセルを作る
    /// </summary>
    protected abstract void set_data(int nRow, T data);

    /// <summary>
    /// データの一覧から行を作り直す
    /// </summary>
    protected void set_data_list()
    {
        // Resizing to Count + 1 drops the old data rows or adds new ones before they are filled,
        // e.g. 3 items give 4 rows.
        RowsCount = _dataList.Count + 1;
        for (int i = 0; i < _dataList.Count; i++)
        {
            set_data(i + 1, _dataList[i]);
        }
        Invalidate();
    }

    public List<T> DataList
    {
        get { return _dataList; }
        set
        {
            // The list passed in is kept as it is, not copied, so later changes to it only show
            // after another rebuild. Null becomes an empty list.
            _dataList = value ?? new List<T>();
            // Clears the selection before the row count changes, so it never points at a row that
            // is about to be removed.
            SelectionRow = 0;
            set_data_list();
        }
    }

    /// <summary>選択行のデータ（未選択なら null）</summary>
    public T SelectionData
    {
        // The range check also covers row 0 (header or none), which returns null.
        get { return SelectionRow > 0 && SelectionRow <= _dataList.Count ? _dataList[SelectionRow - 1] : null; }
    }

    /// <summary>最後のデータ（空なら null）</summary>
    public T LastData
    {
        get { return _dataList.Count > 0 ? _dataList[_dataList.Count - 1] : null; }
    }

    /// <summary>最後に追加して選択する</summary>
    public void AddData(T data)
    {
        _dataList.Add(data);
        set_data_list();
        // Selects the new last row, e.g. after adding a third item, row 3.
        SelectionRow = _dataList.Count;
    }

    /// <summary>選択行を置き換える</summary>
    public void EditData(T data)
    {
        if (SelectionData == null) return;
        _dataList[SelectionRow - 1] = data;
        // Only that one row is rebuilt, because the row count is unchanged.
        set_data(SelectionRow, data);
        Invalidate();
    }

    /// <summary>選択行を削除する</summary>
    public void RemoveData()
    {
        if (SelectionData == null) return;
        int nRow = SelectionRow;
        _dataList.RemoveAt(nRow - 1);
        SelectionRow = 0;
        set_data_list();
        // Keeps the same row position, clamped to the new count. Removing row 3 of 3 selects row
        // 2, removing row 1 selects the item that moved up into row 1, and removing the only item
        // gives 0.
        SelectionRow = System.Math.Min(nRow, _dataList.Count);
    }

    public bool IsSelectFirstRow
    {
        get { return SelectionRow == 1; }
    }

    public bool IsSelectLastRow
    {
        // When the list is empty and nothing is selected, both sides are 0 and this is true.
        get { return SelectionRow == _dataList.Count; }
    }
}
