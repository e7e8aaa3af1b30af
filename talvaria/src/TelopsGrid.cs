/*
 * Lists TelopData items in a two-column grid: the name, and a preview of the text drawn in the
 * item's own back colour, font colour and font family. Only the name cell carries the click
 * controller, which routes to clickEvent_Click; neither cell can be edited in place.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using System.Windows.Forms;

public class TelopsGrid : ProjectGrid<TelopData>
{
    protected ProjectDatabase _db = ProjectDatabase.Instance;

    List<TelopData> _telopList = new List<TelopData>();

    const int _nColunms = 2;
    const int _nColumnName = 0;
    const int _nColumnPreview = 1;

    public TelopsGrid()
        : base(_nColunms)
    {
    }

    protected override void set_data(int nRow, TelopData telop)
    {
        SourceGrid.Cells.Views.Cell cellName = new SourceGrid.Cells.Views.Cell();
        SourceGrid.Cells.Views.Cell cellPreview = new SourceGrid.Cells.Views.Cell();

        CustomEvents clickEventName = new CustomEvents();
        clickEventName.Click += clickEvent_Click;

        // The preview view is made per row, so each telop shows in its own colours.
        cellPreview.BackColor = telop.BackColor;
        cellPreview.ForeColor = telop.FontColor;
        // Only the font family comes from the telop; the size is that of the grid.
        cellPreview.Font = new System.Drawing.Font(telop.FontName, this.Font.Size);

        Rows[nRow].AutoSizeMode = SourceGrid.AutoSizeMode.None;

        this[nRow, _nColumnName] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnPreview] = new SourceGrid.Cells.Cell();

        this[nRow, _nColumnName].View = cellName;
        this[nRow, _nColumnPreview].View = cellPreview;

        this[nRow, _nColumnName].Editor = null;
        this[nRow, _nColumnPreview].Editor = null;

        // Clicks are caught on the name column only, not on the preview.
        this[nRow, _nColumnName].AddController(clickEventName);

        this[nRow, _nColumnName].Value = telop.Name;
        this[nRow, _nColumnPreview].Value = telop.Text;
    }
}
