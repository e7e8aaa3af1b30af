/*
 * Runs the manager's main forms as a user would: login, the main week view and its week buttons,
 * the program and telop lists, user maintenance, dropping a program on the week, and broadcasting.
 * Each test opens a Manager, which points the settings at the test directory, makes a new
 * database, logs in as admin, and releases the database when disposed. Controls and handlers are
 * reached by name through Manager.Field and Manager.Click. Manager.Answering closes the message
 * boxes, and the texts it returns show how many boxes appeared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ManagerTests
{
    [Fact]
    public void LoginRefusesAWrongPasswordAndAcceptsTheSeededUser()
    {
        using (new Manager())
        using (FormLogin form = Manager.Show(new FormLogin()))
        {
            Manager.Field<TextBox>(form, "txtUserName").Text = "admin";
            Manager.Field<TextBox>(form, "txtPassword").Text = "wrong";
            // A wrong password shows exactly one message box and leaves DialogResult other than
            // Yes.
            List<string> messages = Manager.Answering(DialogResult.OK, () => Manager.Click(form, "btnLogin_Click"));
            Assert.Single(messages);
            Assert.NotEqual(DialogResult.Yes, form.DialogResult);

            Manager.Field<TextBox>(form, "txtPassword").Text = "admin";
            Manager.Click(form, "btnLogin_Click");
            // The seeded user's password is "admin"; a good login sets DialogResult to Yes and
            // fills UserData.
            Assert.Equal(DialogResult.Yes, form.DialogResult);
            Assert.Equal("admin", form.UserData.Name);
            Assert.Equal("ログイン", form.Text);
        }
    }

    [Fact]
    public void MainWindowShowsTheFirstViewersWeekAndMovesTheWeek()
    {
        using (Manager manager = new Manager())
        {
            ViewerData viewer = manager.AddViewer();
            using (talvaria.FormMain form = Manager.Show(new talvaria.FormMain()))
            {
                ClientTreeView tree = Manager.Field<ClientTreeView>(form, "treeView");
                talvaria.ScheduleGrid grid = Manager.Field<talvaria.ScheduleGrid>(form, "grid");
                // The tree starts with the site's client group "CENTER GROUP", and the grid opens
                // on the viewer that AddViewer made, with the week starting today.
                Assert.Equal("CENTER GROUP", tree.Nodes[0].Text);
                Assert.Equal(viewer.ID, grid.ViewerData.ID);
                Assert.Equal(DateTime.Today, grid.ScheduleDate);
                // The tree beside the week grid, both inside the window.
                System.Drawing.Rectangle treeBounds = form.RectangleToClient(tree.RectangleToScreen(tree.ClientRectangle));
                System.Drawing.Rectangle gridBounds = form.RectangleToClient(grid.RectangleToScreen(grid.ClientRectangle));
                Assert.True(treeBounds.Width > 100 && gridBounds.Width > 300 && gridBounds.Left >= treeBounds.Right);
                Assert.True(gridBounds.Bottom <= form.ClientSize.Height && treeBounds.Top > 0);

                // Tracing the dates: one PrevWeek click gives today plus 7 days, two NextWeek
                // clicks then give today minus 7, and Today goes back to today.
                Manager.Click(form, "toolStripButtonPrevWeek_Click");
                Assert.Equal(DateTime.Today.AddDays(7), grid.ScheduleDate);
                Manager.Click(form, "toolStripButtonNextWeek_Click");
                Manager.Click(form, "toolStripButtonNextWeek_Click");
                Assert.Equal(DateTime.Today.AddDays(-7), grid.ScheduleDate);
                Manager.Click(form, "toolStripButtonToday_Click");
                Assert.Equal(DateTime.Today, grid.ScheduleDate);
            }
        }
    }

    [Fact]
    public void TheProgramListAddsRenamesAndDeletesAProgramWithItsContents()
    {
        using (Manager manager = new Manager())
        using (FormProgramList form = Manager.Show(new FormProgramList(FormListMode.View)))
        {
            int updates = 0;
            // The add, the update and the delete together raise ProgramUpdate three times.
            form.ProgramUpdate += (sender, e) => updates++;
            ContentData content = new ContentData { ContentKindID = ContentKind.Web, Order = 1, PlayTime = 30 };
            content.Data = new[] { "http://127.0.0.1/", "1", "", "", "" };
            Manager.Field<TextBox>(form, "txtName").Text = "Morning";
            Manager.Field<talvaria.ContentsListGroupBox>(form, "contentsListGroupBox").ContentsList = new List<ContentData> { content };
            Manager.Click(form, "btnAdd_Click");

            ProgramData program = manager.Db.GetProgramList(true).Single();
            Assert.Equal("Morning", program.Name);
            Assert.Equal("http://127.0.0.1/", program.ContentList.Single().Data[0]);

            // A web item switched to File cannot be updated until a file is chosen; a form with
            // no title in the language file keeps its designer title.
            using (FormProgramContent edit = new FormProgramContent(FormEditMode.Edit, content) { Name = "NoSuchForm", Text = "Content" })
            {
                Manager.Show(edit);
                Assert.True(Manager.Field<Button>(edit, "btnUpdate").Enabled);
                Manager.Field<RadioButton>(edit, "radioFile").Checked = true;
                Assert.False(Manager.Field<Button>(edit, "btnUpdate").Enabled);
                Assert.Equal("Content", edit.Text);
            }

            ProgramsGrid grid = Manager.Field<ProgramsGrid>(form, "grid");
            // Row 1 is the first row under the header, which holds the only program.
            grid.SelectionRow = 1;
            Manager.Field<TextBox>(form, "txtName").Text = "Evening";
            Manager.Click(form, "btnUpdate_Click");
            Assert.Equal("Evening", manager.Db.GetProgramData(program.ID).Name);

            grid.SelectionRow = 1;
            // The delete asks for confirmation, answered Yes.
            Manager.Answering(DialogResult.Yes, () => Manager.Click(form, "btnDelete_Click"));
            Assert.Empty(manager.Db.GetProgramList(true));
            Assert.Equal(3, updates);

            // Closing hides the form and does not dispose it, so the using block still disposes
            // it.
            form.Close();
            Assert.False(form.IsDisposed);
            Assert.False(form.Visible);
        }
    }

    [Fact]
    public void AProgramDroppedOnTheWeekIsBookedAtThatDayAndHour()
    {
        using (Manager manager = new Manager())
        {
            ViewerData viewer = manager.AddViewer();
            ProgramData program = new ProgramData { Name = "Morning", ContentList = new List<ContentData>() };
            manager.Db.InsertProgramData(program);
            using (talvaria.FormMain form = Manager.Show(new talvaria.FormMain()))
            {
                talvaria.ScheduleGrid grid = Manager.Field<talvaria.ScheduleGrid>(form, "grid");
                SplitContainer split = Manager.Field<SplitContainer>(form, "splitContainer");
                grid.HScrollBar.Value = 0;
                // The drop point (screen coordinates, as FormMain reads them) over day 2 at 05:00-06:00.
                int x = 60 + 5 * 60 + 10;
                int y = 18 + 160 + 20;
                // Adds the positions of the form, the split container, its second panel and the
                // grid, plus the border, to turn grid coordinates into screen ones. On the y side
                // the caption height is added and the panel is not.
                int screenX = x + form.Left + split.Left + split.Panel2.Left + grid.Left + SystemInformation.Border3DSize.Width;
                int screenY = y + form.Top + split.Top + grid.Top + SystemInformation.CaptionHeight + SystemInformation.Border3DSize.Height;
                DragEventArgs drop = new DragEventArgs(new DataObject(program), 0, screenX, screenY, DragDropEffects.All, DragDropEffects.All);
                // Raises OnDragDrop on the grid directly, with a DataObject that carries the
                // program.
                typeof(Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, new object[] { drop });
            }
            ProgramScheduleData booked = manager.Db.GetProgramScheduleList(DateTime.Today.AddDays(1), viewer).Single();
            Assert.Equal(program.ID, booked.ProgramID);
            // The drop books one hour, from 05:00 to 06:00.
            Assert.Equal(new[] { 5, 6 }, new[] { booked.StartTime.Hour, booked.EndTime.Hour });
        }
    }

    [Fact]
    public void TheTelopListAddsAndDeletesATelopAndHandsOneBackWhenChosen()
    {
        using (Manager manager = new Manager())
        {
            using (FormTelopList form = Manager.Show(new FormTelopList(FormListMode.View)))
            {
                Manager.Field<TextBox>(form, "txtName").Text = "News";
                Manager.Field<TextBox>(Manager.Field<TelopGroupBox>(form, "telopGroupBox"), "txtText").Text = "Hello";
                Manager.Click(form, "btnAdd_Click");
                // The text typed in the telop group box is saved as the telop's Text.
                Assert.Equal("Hello", manager.Db.GetTelopList(true).Single().Text);
            }
            using (FormTelopList form = Manager.Show(new FormTelopList(FormListMode.Revertible)))
            {
                // In Revertible mode, selecting row 1 and pressing Select hands back its telop
                // through TelopData and sets FormResult to Choice.
                Manager.Field<TelopsGrid>(form, "grid").SelectionRow = 1;
                Manager.Click(form, "btnSelect_Click");
                Assert.Equal(FormResult.Choice, form.FormResult);
                Assert.Equal("News", form.TelopData.Name);
            }
            using (FormTelopList form = Manager.Show(new FormTelopList(FormListMode.View)))
            {
                Manager.Field<TelopsGrid>(form, "grid").SelectionRow = 1;
                // The delete is confirmed with Yes, leaving no telops.
                Manager.Answering(DialogResult.Yes, () => Manager.Click(form, "btnDelete_Click"));
                Assert.Empty(manager.Db.GetTelopList(true));
            }
        }
    }

    [Fact]
    public void UserMaintenanceAddsRenamesAndDeletesAUser()
    {
        using (Manager manager = new Manager())
        using (FormMaintenance form = Manager.Show(new FormMaintenance()))
        {
            UserSetting setting = Manager.Field<UserSetting>(form, "userSetting");
            // The user settings are on tab 1, and DoEvents lets that page load before its controls
            // are used.
            Manager.Field<TabControl>(form, "tabControl").SelectedIndex = 1;
            Application.DoEvents();
            Manager.Field<TextBox>(setting, "txtName").Text = "operator";
            Manager.Field<TextBox>(setting, "txtPassword").Text = "secret";
            Manager.Click(setting, "btnAdd_Click");
            // Authentication with the new name and password succeeds.
            Assert.True(manager.Db.Authentication("operator", "secret"));

            Manager.Field<UsersGrid>(setting, "grid").SelectionRow = 2;
            Manager.Field<TextBox>(setting, "txtName").Text = "admin";
            // Renaming the new user in row 2 to the existing name "admin" is refused with exactly
            // one message box.
            Assert.Single(Manager.Answering(DialogResult.OK, () => Manager.Click(setting, "btnUpdate_Click")));
            Manager.Field<UsersGrid>(setting, "grid").SelectionRow = 2;
            Manager.Field<TextBox>(setting, "txtName").Text = "night";
            Manager.Click(setting, "btnUpdate_Click");
            // After the rename, the new name works with the unchanged password.
            Assert.True(manager.Db.Authentication("night", "secret"));

            Manager.Field<UsersGrid>(setting, "grid").SelectionRow = 2;
            // The delete is confirmed with Yes, after which the login fails.
            Manager.Answering(DialogResult.Yes, () => Manager.Click(setting, "btnDelete_Click"));
            Assert.False(manager.Db.Authentication("night", "secret"));
        }
    }

    [Fact]
    public void BroadcastWritesEveryViewersLists()
    {
        using (Manager manager = new Manager())
        {
            ViewerData viewer = manager.AddViewer();
            using (talvaria.FormMain form = Manager.Show(new talvaria.FormMain()))
            {
                // The broadcast shows exactly one message box, answered OK.
                List<string> messages = Manager.Answering(DialogResult.OK, () => Manager.Click(form, "toolStripButtonBroadcast_Click"));
                Assert.Single(messages);
            }
            // It writes schedule/schedule.list under the viewer's root path and records one row in
            // D_BROADCAST_LOG.
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(manager.Db.GetViewerRootPath(viewer.IPAddress), "schedule", "schedule.list")));
            Assert.Equal(1L, manager.Database.Scalar("SELECT COUNT(*) FROM D_BROADCAST_LOG"));
        }
    }
}
