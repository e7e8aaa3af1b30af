using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalraRia.Windows.Forms;

public class LogViewerTests : IDisposable
{
    private readonly TestDatabase _database;
    private readonly ProjectDatabase _db = ProjectDatabase.Instance;
    private readonly ViewerData _viewer;
    private readonly FormLogViewer _form;

    /// <summary>A site with a viewer's imported play log and an operation log, and the log viewer opened as Program opens it.</summary>
    public LogViewerTests()
    {
        // Points the settings files at the test output directory before the database and the form
        // are created.
        ProjectIni.Instance.File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "brivaZo.ini");
        ProjectPosition.Instance.File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "position.ini");
        _database = new TestDatabase();
        GroupData group = new GroupData { Name = "Floor", ClientID = 1 };
        _db.InsertGroupData(group);
        _viewer = new ViewerData { Name = "Entrance", IPAddress = "127.0.0.1", ClientID = 1, GroupID = group.ID };
        _db.InsertViewerData(_viewer);
        string file = Path.Combine(_database.RootPath, "play.log");
        // The lines carry today's date, so the views' default date range covers them. Morning
        // plays a.jpg for 30 s and the page for 30 s, 60 s in all. Evening plays a.jpg for 10 s.
        string day = DateTime.Today.ToString("yyyy/MM/dd ");
        File.WriteAllLines(file, new[]
        {
            day + "10:00:00,START,Morning,PICTURE,a.jpg", day + "10:00:30,END  ,Morning,PICTURE,a.jpg",
            day + "10:00:30,START,Morning,WEB,http://127.0.0.1/", day + "10:01:00,END  ,Morning,WEB,http://127.0.0.1/",
            day + "11:00:00,START,Evening,PICTURE,a.jpg", day + "11:00:10,END  ,Evening,PICTURE,a.jpg",
        });
        _db.ImportPlayLog(file, 1, _viewer.ID);
        // The operation log row takes this user, checked as "admin" in the operation view.
        LoginUserData.Instance.UserID = 1;
        LoginUserData.Instance.UserName = "admin";
        _db.InsertOperationLog("Broadcast", true);
        _form = new FormLogViewer();
        _form.Show();
        // Lets the shown form handle its pending messages before a test reads its controls.
        Application.DoEvents();
    }

    public void Dispose()
    {
        _form.Dispose();
        _database.Dispose();
    }

    /// <summary>
    /// Walks the base types, as GetField does not return private fields declared on a base class.
    /// </summary>
    private static T Field<T>(object owner, string name)
    {
        for (Type type = owner.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (field != null) return (T)field.GetValue(owner);
        }
        throw new MissingFieldException(name);
    }

    /// <summary>
    /// Does nothing if no type has the handler, so a test then fails on its asserts instead.
    /// </summary>
    private static void Search(object view)
    {
        for (Type type = view.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod("btnSearch_Click", BindingFlags.Instance | BindingFlags.NonPublic);
            if (method != null) { method.Invoke(view, new object[] { view, EventArgs.Empty }); return; }
        }
    }

    /// <summary>
    /// Skips header row 0 and joins each row's cell values with "|". A header-only grid gives an
    /// empty array.
    /// </summary>
    private static string[] Rows(SourceGrid.Grid grid)
    {
        return Enumerable.Range(1, grid.RowsCount - 1)
            .Select(r => string.Join("|", Enumerable.Range(0, grid.ColumnsCount).Select(c => grid[r, c].Value))).ToArray();
    }

    private static void Select(ComboBox combo, long key)
    {
        // Throws unless exactly one item has the key.
        combo.SelectedItem = combo.Items.Cast<ComboItem<long>>().Single(i => i.Key == key);
    }

    [Fact]
    public void TheProgramViewSumsEachProgramForTheChosenViewer()
    {
        ProgramPlayLog view = Field<ProgramPlayLog>(_form, "programPlayLog");
        Select(Field<ComboBox>(view, "cmbClient"), 1);
        Select(Field<ComboBox>(view, "cmbViewer"), _viewer.ID);
        Search(view);
        // Evening is 10 s. Morning is 30 s + 30 s = 00:01:00.
        Assert.Equal(new[] { "CENTER|Entrance|Evening|00:00:10", "CENTER|Entrance|Morning|00:01:00" }, Rows(Field<ProgramPlayLogGrid>(view, "grid")));
        Assert.Equal("番組名", Field<ProgramPlayLogGrid>(view, "grid")[0, 2].Value);

        // "Even" matches only Evening, leaving one row.
        Field<TextBox>(view, "txtName").Text = "Even";
        Search(view);
        Assert.Single(Rows(Field<ProgramPlayLogGrid>(view, "grid")));
    }

    [Fact]
    public void TheContentViewSumsEachContent()
    {
        // The content view is on the second tab. DoEvents lets the switch complete before the view
        // is searched.
        Field<TabControl>(_form, "tabControl").SelectedIndex = 1;
        Application.DoEvents();
        ContentPlayLog view = Field<ContentPlayLog>(_form, "contentPlayLog");
        Field<TextBox>(view, "txtName").Text = "a.jpg";
        Search(view);
        // Only a.jpg rows remain, so Morning keeps 30 s of its 60.
        Assert.Equal(new[] { "CENTER|Entrance|Evening|a.jpg|00:00:10", "CENTER|Entrance|Morning|a.jpg|00:00:30" }, Rows(Field<ContentPlayLogGrid>(view, "grid")));
        // An end date of yesterday leaves out all of today's lines.
        Field<DateTimePicker>(view, "dtpEndDate").Value = DateTime.Today.AddDays(-1);
        Search(view);
        Assert.Empty(Rows(Field<ContentPlayLogGrid>(view, "grid")));
    }

    [Fact]
    public void TheOperationViewListsTheOperationLog()
    {
        Search(_form);
        string[] rows = Rows(Field<OperationLogGrid>(_form, "grid"));
        Assert.Single(rows);
        // Compared by suffix, leaving the leading columns out.
        Assert.EndsWith("|CENTER|admin|Broadcast|成功", rows[0]);
    }
}
