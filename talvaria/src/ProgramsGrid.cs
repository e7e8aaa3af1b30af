/*
 * Shows one program per row with its name and its total time, both read-only, below the header row
 * built by the base grid.
 */
using SourceGrid.Cells;

/// <summary>
/// 番組一覧（番組名、再生時間）
/// </summary>
public class ProgramsGrid : ProjectGrid<ProgramData>
{
    private const int _nColunms = 2;
    private const int _nColumnName = 0;
    private const int _nColumnTime = 1;

    public ProgramsGrid() : base(_nColunms) { }

    protected override void set_data(int nRow, ProgramData programData)
    {
        // Stops automatic row sizing, so every row keeps the grid's fixed height.
        Rows[nRow].AutoSizeMode = SourceGrid.AutoSizeMode.None;

        this[nRow, _nColumnName] = new SourceGrid.Cells.Cell(programData.Name);
        // Only the time of day from TotalDateTime is shown, as hours, minutes and seconds.
        this[nRow, _nColumnTime] = new SourceGrid.Cells.Cell(programData.TotalDateTime.ToString("HH:mm:ss"));
        this[nRow, _nColumnTime].View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        // With no editor attached, neither cell can be edited in place.
        this[nRow, _nColumnName].Editor = null;
        this[nRow, _nColumnTime].Editor = null;
    }
}
