using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// The manager's settings and database as Main sets them up after the licence check, and small
/// helpers to drive its forms as a user does.
/// </summary>
public class Manager : IDisposable
{
    public readonly TestDatabase Database;
    public readonly ProjectDatabase Db = ProjectDatabase.Instance;
    private readonly string _positions = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "position.ini");

    public Manager()
    {
        ProjectIni.Instance.File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "talvaria.ini");
        ProjectPosition.Instance.File = _positions;
        Database = new TestDatabase();
        LoginUserData.Instance.UserID = 1;
        LoginUserData.Instance.UserName = "admin";
    }

    public void Dispose()
    {
        Database.Dispose();
    }

    /// <summary>A client group, client, group and viewer on this site, as maintenance adds them.</summary>
    public ViewerData AddViewer(string name = "Entrance")
    {
        GroupData group = new GroupData { Name = "Floor", ClientID = Db.ClientID };
        Db.InsertGroupData(group);
        ViewerData viewer = new ViewerData { Name = name, IPAddress = "127.0.0.1", ClientID = Db.ClientID, GroupID = group.ID };
        Db.InsertViewerData(viewer);
        return viewer;
    }

    public static T Field<T>(object form, string name)
    {
        for (Type type = form.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (field != null) return (T)field.GetValue(form);
        }
        throw new MissingFieldException(name);
    }

    /// <summary>Raises a control's handler as a click would.</summary>
    public static void Click(object form, string handler)
    {
        Type type = form.GetType();
        while (type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) == null) type = type.BaseType;
        type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Invoke(form, new object[] { form, EventArgs.Empty });
        Application.DoEvents();
    }

    /// <summary>Shows a form and lets it load.</summary>
    public static T Show<T>(T form) where T : Form
    {
        form.Show();
        Application.DoEvents();
        return form;
    }

    /// <summary>
    /// Runs an action and answers every message box it shows with the given button; gives the
    /// texts of the message boxes.
    /// </summary>
    public static List<string> Answering(DialogResult answer, Action action)
    {
        List<string> texts = new List<string>();
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms)
            {
                if (!form.GetType().FullName.Contains("MessageBox")) continue;
                texts.Add(string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
                form.DialogResult = answer;
                form.Close();
                break;
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return texts;
    }

    /// <summary>A grid click at the middle of a cell.</summary>
    public static void ClickCell(SourceGrid.Grid grid, int row, int column)
    {
        int? x = null, y = null;
        for (int px = 0; px < grid.Width && x == null; px++) if (grid.Columns.ColumnAtPoint(px) == column) x = px + 2;
        for (int py = 0; py < grid.Height && y == null; py++) if (grid.Rows.RowAtPoint(py) == row) y = py + 2;
        typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x.Value, y.Value, 0) });
    }
}
