/*
 * Exercises the grid controls on their own, without their forms: the content grid's listing,
 * selection, reordering and editing, its button-cell event, the user grid, and the weekly schedule
 * grid with its program and telop bars. Content items are built in memory by Content, while the
 * database-backed tests open a Manager and dispose it at the end of their using block. Clicks and
 * mouse events are raised by calling Control's protected On* methods through reflection.
 * Application.DoEvents lets queued window messages run before the tests assert on forms shown or
 * released as a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class GridTests
{
    /// <summary>
    /// Builds a web item that plays for 30 seconds; Data[0] holds the URL, which the tests read
    /// back from column 3 of the grid, and the four other strings are left as the other tests' web
    /// items have them.
    /// </summary>
    private static ContentData Content(int order, string url)
    {
        ContentData content = new ContentData { ContentKindID = ContentKind.Web, Order = order, PlayTime = 30 };
        content.Data = new[] { url, "0", "", "", "" };
        return content;
    }

    [Fact]
    public void ContentsGridListsSelectsEditsAndReorders()
    {
        ContentsGrid grid = new ContentsGrid { Size = new System.Drawing.Size(500, 300) };
        grid.DataList = new List<ContentData> { Content(1, "http://a/"), Content(2, "http://b/"), Content(3, "http://c/") };
        List<int> selected = new List<int>();
        // Records every row that SelectCell reports, so the test can check that both a click and a
        // SelectionRow assignment raise it.
        grid.SelectCell += (sender, e) => selected.Add(e.Row);

        Assert.Equal(4, grid.RowsCount);
        Assert.IsType<SourceGrid.Cells.ColumnHeader>(grid[0, 0]);
        Assert.Equal("http://b/", grid[2, 3].Value);
        // The PlayTime of 30 seconds is shown in column 1 as hours, minutes and seconds.
        Assert.Equal("00:00:30", grid[2, 1].Value);

        // ClickCell finds a pixel inside row 2 and column 1 and raises a left mouse-down there,
        // which selects that row as a user's click would.
        Manager.ClickCell(grid, 2, 1);
        Assert.Equal(2, grid.SelectionRow);
        Assert.Equal("http://b/", grid.SelectionData.Data[0]);
        // Setting SelectionRow in code raises SelectCell just as the click did, giving the
        // recorded rows 2 then 3; row 3 is the last of the three data rows, so IsSelectLastRow is
        // true.
        grid.SelectionRow = 3;
        Assert.Equal(new[] { 2, 3 }, selected.ToArray());
        Assert.True(grid.IsSelectLastRow);

        grid.ListUpContent();
        Assert.Equal(new[] { "http://a/", "http://c/", "http://b/" }, grid.DataList.Select(c => c.Data[0]).ToArray());
        Assert.Equal(2, grid.SelectionRow);
        Assert.Equal("http://c/", grid[2, 3].Value);
        grid.SelectionRow = 1;
        // Moving row 1 ("a") down swaps it with row 2 ("c"), turning a, c, b into c, a, b.
        grid.ListDownContent();
        Assert.Equal(new[] { "http://c/", "http://a/", "http://b/" }, grid.DataList.Select(c => c.Data[0]).ToArray());

        // AddData appends the item as row 4, grows RowsCount from 4 to 5 and selects the new row.
        grid.AddData(Content(4, "http://d/"));
        Assert.Equal(5, grid.RowsCount);
        Assert.Equal(4, grid.SelectionRow);
        // EditData replaces the item in the selected row 4 in place, so its URL cell changes and
        // no row is added.
        grid.EditData(Content(4, "http://e/"));
        Assert.Equal("http://e/", grid[4, 3].Value);
        grid.SelectionRow = 1;
        // RemoveData drops the selected row 1 ("c") from c, a, b, e, leaving a, b, e, and LastData
        // is the final item, "e".
        grid.RemoveData();
        Assert.Equal(new[] { "http://a/", "http://b/", "http://e/" }, grid.DataList.Select(c => c.Data[0]).ToArray());
        Assert.Equal("http://e/", grid.LastData.Data[0]);
    }

    [Fact]
    public void AButtonCellClickRaisesCellButtonClickWithItsRow()
    {
        ContentsGrid grid = new ContentsGrid { Size = new System.Drawing.Size(500, 300) };
        grid.DataList = new List<ContentData> { Content(1, "http://a/"), Content(2, "http://b/") };
        SelectCellEventArgs clicked = null;
        grid.CellButtonClick += (sender, e) => clicked = e;

        // A click on row 1, column 2 raises no CellButtonClick, so clicked stays null.
        Manager.ClickCell(grid, 1, 2);
        Assert.Null(clicked);
        // Column 4 holds the button cells: clicking it in row 2 reports that row and also selects
        // it, so SelectionData is the second item.
        Manager.ClickCell(grid, 2, 4);
        Assert.Equal(2, clicked.Row);
        Assert.Equal("http://b/", grid.SelectionData.Data[0]);
    }

    [Fact]
    public void UsersGridShowsEachUserWithItsClient()
    {
        using (Manager manager = new Manager())
        {
            UsersGrid grid = new UsersGrid();
            // The fresh database lists one user, so the grid has its header row and one data row
            // showing the name "admin" and, in column 1, the client "CENTER".
            grid.DataList = manager.Db.GetUserList();
            Assert.Equal(2, grid.RowsCount);
            Assert.Equal("admin", grid[1, 0].Value);
            Assert.Equal("CENTER", grid[1, 1].Value);
        }
    }

    [Fact]
    public void ScheduleGridPlacesABarOverItsDayAndHourAndScrollsByColumns()
    {
        using (Manager manager = new Manager())
        {
            // AddViewer adds a group and a viewer under the database's own client.
            ViewerData viewer = manager.AddViewer();
            ProgramData program = new ProgramData { Name = "Morning", ContentList = new List<ContentData> { Content(1, "http://a/") } };
            manager.Db.InsertProgramData(program);
            // The booking runs from 02:00 to 04:00 tomorrow, and the grid's week starts today.
            manager.Db.InsertProgramScheduleData(TestDatabase.Schedule(new ProgramScheduleData { ProgramID = program.ID }, viewer, DateTime.Today.AddDays(1).AddHours(2), DateTime.Today.AddDays(1).AddHours(4)));

            talvaria.ScheduleGrid grid = new talvaria.ScheduleGrid { Size = new System.Drawing.Size(800, 600) };
            grid.SetScheduleData(DateTime.Today, viewer);
            ProgramLabel label = grid.Controls.OfType<ProgramLabel>().Single();
            // Columns are hours after one leading column, so the bar's left edge lies in column 3,
            // which is hour 2. Rows are days after the header row, so tomorrow is row 2.
            Assert.Equal(2, grid.Columns.ColumnAtPoint(label.Left + 1) - 1);
            Assert.Equal(2, grid.Rows.RowAtPoint(label.Top + 1));
            // Two hours at 60 pixels per hour give a width of 120, and the range allows two pixels
            // either way.
            Assert.InRange(label.Width, 118, 122);

            // A right-click shows the program's preview, with its contents.
            typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(label, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            // The label keeps its preview form in the private field _preview, and DoEvents lets
            // the form show before Visible is checked.
            FormProgramPreview preview = Manager.Field<FormProgramPreview>(label, "_preview");
            Application.DoEvents();
            Assert.True(preview.Visible);
            Assert.Equal("http://a/", Manager.Field<ContentsGrid>(preview, "grid").DataList.Single().Data[0]);
            // A second right-click replaces the first preview.
            typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(label, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            // The second right-click disposes the first preview and stores a new one, which the
            // test then disposes itself.
            Assert.True(preview.IsDisposed);
            Manager.Field<FormProgramPreview>(label, "_preview").Dispose();

            int left = label.Left;
            // One scroll step shifts the view by one hour column: the first visible scrollable
            // column becomes 2 and the bar moves 60 pixels left, so it still sits over hour 2.
            grid.HScrollBar.Value = 1;
            Assert.Equal(2, grid.Columns.FirstVisibleScrollableColumn);
            Assert.Equal(left - 60, label.Left);
            Assert.Equal(2, grid.Columns.ColumnAtPoint(label.Left + 1) - 1);
            // Scrolled past its hours, the bar is hidden.
            grid.HScrollBar.Value = 5;
            // At scroll value 5 the bar's hours, 2 to 4, are scrolled out of view, and the label
            // is hidden.
            Assert.False(label.Visible);

            // A reload releases the old bars.
            grid.SetScheduleData(DateTime.Today, viewer);
            Application.DoEvents();
            // After DoEvents the label from the first load has been disposed by the reload.
            Assert.True(label.IsDisposed);
        }
    }

    [Fact]
    public void TelopBarsRightClickPreviewHoldsOneLineOfItsText()
    {
        using (Manager manager = new Manager())
        {
            ViewerData viewer = manager.AddViewer();
            // The font, colours and scroll speed only give the telop a full style; the check below
            // is on its text.
            TelopData telop = new TelopData { Name = "News", Text = "Welcome", FontName = "DejaVu Sans", FontSize = 24, BackColor = System.Drawing.Color.Navy, FontColor = System.Drawing.Color.White, ScrollSpeed = 5 };
            manager.Db.InsertTelopData(telop);
            manager.Db.InsertTelopScheduleData(TestDatabase.Schedule(new TelopScheduleData { TelopID = telop.ID }, viewer, DateTime.Today.AddDays(1).AddHours(2), DateTime.Today.AddDays(1).AddHours(4)));

            talvaria.ScheduleGrid grid = new talvaria.ScheduleGrid { Size = new System.Drawing.Size(800, 600) };
            grid.SetScheduleData(DateTime.Today, viewer);
            TelopLabel label = grid.Controls.OfType<TelopLabel>().Single();
            typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(label, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            talvaria.FormTelopPreview preview = Manager.Field<talvaria.FormTelopPreview>(label, "_preview");
            Application.DoEvents();
            // lblTelop is the preview's label that shows the telop text.
            Label text = Manager.Field<Label>(preview, "lblTelop");
            Assert.Equal("Welcome", text.Text);
            using (System.Drawing.Graphics graphics = text.CreateGraphics())
            {
                // The label must be at least as tall as one line of its text measured in its own
                // font, so a single line fits without being cut off.
                Assert.True(text.ClientSize.Height >= (int)graphics.MeasureString(text.Text, text.Font).Height);
            }
            preview.Dispose();
        }
    }
}
