/*
 * Fills rows of a five-column grid of operation log entries. For each row passed to set_data it
 * builds cells that cannot be edited, showing the time, client, user, operation and a translated
 * success or failure text.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZalraRia.Windows.Forms;

/*---------------------------------------------------------------------------*/
/* OperationLogGrid                                                          */
/* 操作ログ管理リストクラス                                                  */
/*---------------------------------------------------------------------------*/
public class OperationLogGrid : ProjectGrid<OperationLogData>
{
    /// <summary>
    /// The index constants name the column order that set_data fills using the literal indices 0 to
    /// 4.
    /// </summary>
    private const int _nColunms = 5; // カラム数 ---------------------------
    private const int _nColumnDateTime = 0;
    private const int _nColumnClientName = 1;
    private const int _nColumnUserName = 2;
    private const int _nColumnOperation = 3;
    private const int _nColumnResult = 4;

    protected ProjectDatabase _db = ProjectDatabase.Instance;
    protected ProjectLanguage _lang = ProjectLanguage.Instance;

    private List<ProgramPlayLogData> _playLogList = new List<ProgramPlayLogData>();

    public OperationLogGrid()
        : base(_nColunms)
    {
    }

    protected override void set_data(int nRow, OperationLogData operationLogData)
    {
        // Each row gets two new views: a centred one for the timestamp column and a left-aligned
        // one shared by the other four cells.
        SourceGrid.Cells.Views.Cell cellMinute = new SourceGrid.Cells.Views.Cell();
        SourceGrid.Cells.Views.Cell cellAutoSize = new SourceGrid.Cells.Views.Cell();
        cellMinute.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        cellAutoSize.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;

        // Automatic resizing is turned off for this row.
        this.Rows[nRow].AutoSizeMode = SourceGrid.AutoSizeMode.None;

        this[nRow, 0] = new SourceGrid.Cells.Cell();
        this[nRow, 3] = new SourceGrid.Cells.Cell();
        this[nRow, 2] = new SourceGrid.Cells.Cell();
        this[nRow, 1] = new SourceGrid.Cells.Cell();
        this[nRow, 4] = new SourceGrid.Cells.Cell();

        this[nRow, 0].View = cellMinute;
        this[nRow, 3].View = cellAutoSize;
        this[nRow, 2].View = cellAutoSize;
        this[nRow, 1].View = cellAutoSize;
        this[nRow, 4].View = cellAutoSize;

        // A null Editor leaves the cell without an editor, so it cannot be edited in the grid.
        this[nRow, 0].Editor = null;
        this[nRow, 3].Editor = null;
        this[nRow, 2].Editor = null;
        this[nRow, 1].Editor = null;
        this[nRow, 4].Editor = null;

        // In a custom .NET format string, / and : stand for the current culture's date and time
        // separators, so the shown separators can differ from this pattern.
        this[nRow, 0].Value = operationLogData.OperationDateTime.ToString("yyyy/MM/dd HH:mm:ss");
        this[nRow, 1].Value = operationLogData.ClientName;
        this[nRow, 2].Value = operationLogData.UserName;
        this[nRow, 3].Value = operationLogData.Operation;
        // Only a result of 1 shows the Success text; any other value, such as 0 or 2, shows Fail.
        this[nRow, 4].Value = operationLogData.OperationResult == 1 ? _lang.GetOperation("Success") : _lang.GetOperation("Fail");
    }
}
