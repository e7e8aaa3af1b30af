/*
 * Shows content play log entries in a five-column, read-only grid with columns for client, viewer,
 * program name, content data and play time. set_data fills row nRow from one log entry. It
 * replaces every cell in that row with a new one, gives each an alignment view, and turns editing
 * off. It then writes the text fields and formats PlayTime, taken as seconds, as hh:mm:ss.
 */
using System.Collections.Generic;

using ZalraRia.Windows;

using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Views;

using DevAge.Drawing;

public class ContentPlayLogGrid : ProjectGrid<ContentPlayLogData>
{
    //컬럼 수
    const int _nColunms = 5;
    //컬럼 인덱스
    const int _nColumnClient = 0;
    const int _nColumnViewer = 1;
    const int _nColumnProgramName = 2;
    const int _nColumnContentData = 3;
    const int _nColumnPlayTime = 4;

    protected ProjectDatabase _db = ProjectDatabase.Instance;
    //로그 목록
    List<ContentPlayLogData> _playLogList = new List<ContentPlayLogData>();

    //생성자
    public ContentPlayLogGrid()
        : base(_nColunms)
    {
    }

    //입력
    protected override void set_data(int nRow, ContentPlayLogData playLogData)
    {
        // Each of these two views is shared by several cells in this row: the left view by the
        // four text columns and the centre view by the play time column.
        SourceGrid.Cells.Views.Cell cstLeftControlView = new SourceGrid.Cells.Views.Cell();
        SourceGrid.Cells.Views.Cell cstCenterControlView = new SourceGrid.Cells.Views.Cell();

        cstLeftControlView.TextAlignment = ContentAlignment.MiddleLeft;
        cstCenterControlView.TextAlignment = ContentAlignment.MiddleCenter;

        // Turns off auto-sizing so this row keeps its height whatever its text.
        Rows[nRow].AutoSizeMode = AutoSizeMode.None;

        this[nRow, _nColumnClient] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnViewer] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnContentData] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnProgramName] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnPlayTime] = new SourceGrid.Cells.Cell();


        this[nRow, _nColumnClient].View = cstLeftControlView;
        this[nRow, _nColumnViewer].View = cstLeftControlView;
        this[nRow, _nColumnContentData].View = cstLeftControlView;
        this[nRow, _nColumnProgramName].View = cstLeftControlView;
        this[nRow, _nColumnPlayTime].View = cstCenterControlView;


        // Removing every editor makes the row read-only.
        this[nRow, 0].Editor = null;
        this[nRow, 1].Editor = null;
        this[nRow, 2].Editor = null;
        this[nRow, 3].Editor = null;
        this[nRow, 4].Editor = null;

        this[nRow, _nColumnClient].Value = playLogData.ClientName;
        this[nRow, _nColumnViewer].Value = playLogData.ViewerName;
        this[nRow, _nColumnContentData].Value = playLogData.ContentData;
        this[nRow, _nColumnProgramName].Value = playLogData.ProgramName;
        // The cast binds before the division, so any fraction of a second is dropped first. For
        // example, 3725 seconds gives 1 hour, then (3725 - 3600) / 60 = 2 minutes, then 3725 -
        // 3600 - 120 = 5 seconds, shown as "01:02:05".
        int nHour = (int)playLogData.PlayTime / (1 * 60 * 60);
        int nMinute = (int)(playLogData.PlayTime - (nHour * 1 * 60 * 60)) / (1 * 60);
        int nSecond = (int)playLogData.PlayTime - (nHour * 1 * 60 * 60) - (nMinute * 1 * 60);
        this[nRow, _nColumnPlayTime].Value = string.Format("{0:00}:{1:00}:{2:00}", nHour, nMinute, nSecond);
    }
}
