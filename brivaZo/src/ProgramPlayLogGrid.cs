/*
 * Fills one row of a four-column, read-only play-log grid from a ProgramPlayLogData. Client,
 * viewer and program name are shown as left-aligned text, and PlayTime, counted in seconds, as a
 * centered hh:mm:ss string.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using SourceGrid;
using SourceGrid.Cells.Views;
using DevAge.Drawing;

public class ProgramPlayLogGrid : ProjectGrid<ProgramPlayLogData>
{
    protected ProjectDatabase _db = ProjectDatabase.Instance;
    private List<ProgramPlayLogData> _playLogList = new List<ProgramPlayLogData>();

    /// <summary>
    /// Passed to the base constructor, so it must cover the four column indexes below.
    /// </summary>
    private const int _nColunms = 4;

    private const int _nColumnClient = 0;
    private const int _nColumnViewer = 1;
    private const int _nColumnProgramName = 2;
    private const int _nColumnPlayTime = 3;

    public ProgramPlayLogGrid() : base(_nColunms)
    {
    }

    protected override void set_data(int nRow, ProgramPlayLogData playLogData)
    {
        // Despite the names, valueCenter aligns left and valueRight centers; the text columns use
        // the first view and play time the second.
        Cell valueCenter = new Cell
        {
            TextAlignment = ContentAlignment.MiddleLeft,
        };

        Cell valueRight = new Cell
        {
            TextAlignment = ContentAlignment.MiddleCenter
        };

        this.Rows[nRow].AutoSizeMode = SourceGrid.AutoSizeMode.None;

        this[nRow, _nColumnClient] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnViewer] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnProgramName] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnPlayTime] = new SourceGrid.Cells.Cell();

        this[nRow, _nColumnClient].View = valueCenter;
        this[nRow, _nColumnViewer].View = valueCenter;
        this[nRow, _nColumnProgramName].View = valueCenter;
        this[nRow, _nColumnPlayTime ].View = valueRight;

        // A null editor keeps each cell from being edited.
        this[nRow, _nColumnClient].Editor = null;
        this[nRow, _nColumnViewer].Editor = null;
        this[nRow, _nColumnProgramName].Editor = null;
        this[nRow, _nColumnPlayTime ].Editor = null;

        this[nRow, _nColumnClient].Value = playLogData.ClientName;
        this[nRow, _nColumnViewer].Value = playLogData.ViewerName;
        this[nRow, _nColumnProgramName].Value = playLogData.ProgramName;

        // For 3725 seconds: hours 1, minutes (3725-3600)/60 = 1, seconds 3725-3600-60 = 5, shown
        // as 01:01:05. Over 99 hours, the hour field widens.
        int nHour   = playLogData.PlayTime / 3600;
        int nMinute = (playLogData.PlayTime - nHour * 3600) / 60;
        int nSecond = playLogData.PlayTime - nHour * 3600 - nMinute * 60;

        this[nRow, _nColumnPlayTime].Value = string.Format("{0:00}:{1:00}:{2:00}", nHour, nMinute, nSecond);
    }
}
