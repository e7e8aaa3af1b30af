/*
 * Tests booking programs on the week: the program schedule form, dragging a bar, the shortest
 * allowed booking, read-only bookings, interrupts, emergencies and emergency stops. xUnit builds a
 * new instance for each test, so the constructor gives every test a new Manager with one viewer
 * and one program holding a single web item. Dispose releases that database when the test ends.
 * Forms are filled in by setting their controls through Manager.Field, and handlers run through
 * Manager.Click, while Manager.Answering closes the message boxes they show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ScheduleTests : IDisposable
{
    private readonly Manager _manager = new Manager();
    private readonly ViewerData _viewer;
    private readonly ProgramData _program;

    public ScheduleTests()
    {
        _viewer = _manager.AddViewer();
        ContentData content = new ContentData { ContentKindID = ContentKind.Web, Order = 1, PlayTime = 30 };
        content.Data = new[] { "http://127.0.0.1/", "0", "", "", "" };
        _program = new ProgramData { Name = "Morning", ContentList = new List<ContentData> { content } };
        _manager.Db.InsertProgramData(_program);
    }

    public void Dispose()
    {
        _manager.Dispose();
    }

    /// <summary>The program schedule form for a new booking, filled in as a user does.</summary>
    private talvaria.FormProgramSchedule NewBooking(int startHour, int endHour, int endSecond = 0)
    {
        // Opens a new booking for the day after tomorrow, with every weekday checked and the
        // fixture's viewer ticked. The program is set in both the private _scheduleData and the
        // program text box.
        talvaria.FormProgramSchedule form = Manager.Show(new talvaria.FormProgramSchedule(FormEditMode.Insert));
        DateTime day = DateTime.Today.AddDays(2);
        Manager.Field<ProgramScheduleData>(form, "_scheduleData").ProgramID = _program.ID;
        Manager.Field<TextBox>(form, "txtProgram").Text = _program.Name;
        Manager.Field<DateTimePicker>(form, "dtpStartDate").Value = day;
        Manager.Field<DateTimePicker>(form, "dtpEndDate").Value = day;
        Manager.Field<DateTimePicker>(form, "dtpStartTime").Value = day.AddHours(startHour);
        Manager.Field<DateTimePicker>(form, "dtpEndTime").Value = day.AddHours(endHour).AddSeconds(endSecond);
        foreach (string name in new[] { "chkSunday", "chkMonday", "chkTuesday", "chkWednesday", "chkThursday", "chkFriday", "chkSaturday" })
            Manager.Field<CheckBox>(form, name).Checked = true;
        Manager.Field<ClientTreeView>(form, "treeView").SetCheckViewer(new List<ViewerData> { _viewer });
        // Raises the tree's click handler after the viewer is checked, as a user's click on the
        // tree would.
        Manager.Click(form, "treeView_Click");
        return form;
    }

    [Fact]
    public void TheProgramScheduleFormBooksUpdatesAndDeletesAndRefusesAnOverlap()
    {
        using (talvaria.FormProgramSchedule form = NewBooking(9, 10))
        {
            // A booking from 9:00 to 10:00 leaves Add enabled and is stored.
            Assert.True(Manager.Field<Button>(form, "btnAdd").Enabled);
            Manager.Answering(DialogResult.OK, () => Manager.Click(form, "btnAdd_Click"));
        }
        ProgramScheduleData booked = _manager.Db.GetProgramScheduleList(DateTime.Today.AddDays(2), _viewer).Single();
        Assert.Equal(9, booked.StartTime.Hour);

        using (talvaria.FormProgramSchedule form = NewBooking(9, 11))
        {
            // From 9:00 to 11:00 on the same day overlaps the stored booking, so Add shows one
            // message box and the day still holds a single booking.
            List<string> messages = Manager.Answering(DialogResult.OK, () => Manager.Click(form, "btnAdd_Click"));
            Assert.Single(messages);
        }
        Assert.Single(_manager.Db.GetProgramScheduleList(DateTime.Today.AddDays(2), _viewer));

        using (talvaria.FormProgramSchedule form = Manager.Show(new talvaria.FormProgramSchedule(FormEditMode.Edit, booked.ID)))
        {
            Assert.Equal("Morning", Manager.Field<TextBox>(form, "txtProgram").Text);
            // Only the hour of the end time is checked: the picker is given today's date, and the
            // stored EndTime ends at hour 12.
            Manager.Field<DateTimePicker>(form, "dtpEndTime").Value = DateTime.Today.AddHours(12);
            Manager.Answering(DialogResult.OK, () => Manager.Click(form, "btnUpdate_Click"));
        }
        Assert.Equal(12, _manager.Db.GetProgramScheduleData(booked.ID).EndTime.Hour);

        using (talvaria.FormProgramSchedule form = Manager.Show(new talvaria.FormProgramSchedule(FormEditMode.Edit, booked.ID)))
        {
            // The delete runs with its message box answered OK, leaving the day empty.
            Manager.Answering(DialogResult.OK, () => Manager.Click(form, "btnDelete_Click"));
        }
        Assert.Empty(_manager.Db.GetProgramScheduleList(DateTime.Today.AddDays(2), _viewer));
    }

    private static void Mouse(Control control, string method, int x)
    {
        // OnMouseEnter takes plain EventArgs, and the other handlers take a left-button
        // MouseEventArgs at (x, 5) in the label's own coordinates.
        object args = method == "OnMouseEnter" ? (object)EventArgs.Empty : new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0);
        typeof(Control).GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new[] { args });
    }

    [Fact]
    public void DraggingABarsMiddleOrEdgeChangesItsTimes()
    {
        DateTime day = DateTime.Today.AddDays(1);
        ProgramScheduleData schedule = TestDatabase.Schedule(new ProgramScheduleData { ProgramID = _program.ID }, _viewer, day.AddHours(2), day.AddHours(4));
        _manager.Db.InsertProgramScheduleData(schedule);
        talvaria.ScheduleGrid grid = new talvaria.ScheduleGrid { Size = new System.Drawing.Size(1600, 900) };
        grid.SetScheduleData(DateTime.Today, _viewer);

        // The middle of the bar dragged one hour (60 pixels) to the right.
        ProgramLabel label = grid.Controls.OfType<ProgramLabel>().Single();
        // Entering and then pressing at x = 50, well inside the 120-pixel bar, grabs its middle.
        // Moving to 110 is 60 pixels, one hour, so 02:00 to 04:00 becomes 03:00 to 05:00 once the
        // button is released.
        Mouse(label, "OnMouseEnter", 0);
        Mouse(label, "OnMouseDown", 50);
        Mouse(label, "OnMouseMove", 110);
        Mouse(label, "OnMouseUp", 50);
        ProgramScheduleData moved = _manager.Db.GetProgramScheduleData(schedule.ID);
        Assert.Equal(new[] { 3, 5 }, new[] { moved.StartTime.Hour, moved.EndTime.Hour });

        // The right edge dragged one hour further.
        label = grid.Controls.OfType<ProgramLabel>().Single();
        Mouse(label, "OnMouseEnter", 0);
        int right = label.Width;
        // Pressing at Width − 1 grabs the right edge, and moving 60 pixels past it stretches the
        // end by one hour, from 05:00 to 06:00, while the start stays at 03:00.
        Mouse(label, "OnMouseDown", right - 1);
        Mouse(label, "OnMouseMove", right + 60);
        Mouse(label, "OnMouseUp", right + 60);
        moved = _manager.Db.GetProgramScheduleData(schedule.ID);
        Assert.Equal(new[] { 3, 6 }, new[] { moved.StartTime.Hour, moved.EndTime.Hour });
    }

    [Fact]
    public void ABookingShorterThanTheMinimumCannotBeAdded()
    {
        // From 9:00 to 9:00:30 is 30 seconds, and Add stays disabled; 60 seconds enables it, so
        // the shortest allowed booking is more than 30 and at most 60 seconds.
        using (talvaria.FormProgramSchedule form = NewBooking(9, 9, 30))
        {
            Assert.False(Manager.Field<Button>(form, "btnAdd").Enabled);
            Manager.Field<DateTimePicker>(form, "dtpEndTime").Value = DateTime.Today.AddDays(2).AddHours(9).AddSeconds(60);
            Assert.True(Manager.Field<Button>(form, "btnAdd").Enabled);
            Manager.Field<DateTimePicker>(form, "dtpEndTime").Value = DateTime.Today.AddDays(2).AddHours(9).AddSeconds(30);
        }
    }

    [Fact]
    public void AnotherClientsBookingOpensReadOnly()
    {
        ProgramScheduleData schedule = TestDatabase.Schedule(new ProgramScheduleData { ProgramID = _program.ID }, _viewer, DateTime.Today.AddHours(9), DateTime.Today.AddHours(10));
        _manager.Db.InsertProgramScheduleData(schedule);

        // In FormEditMode.Start the booking opens with no add, update or delete button shown, and
        // with the tree and start time disabled.
        using (talvaria.FormProgramSchedule form = Manager.Show(new talvaria.FormProgramSchedule(FormEditMode.Start, schedule.ID)))
        {
            Assert.False(Manager.Field<Button>(form, "btnUpdate").Visible || Manager.Field<Button>(form, "btnDelete").Visible || Manager.Field<Button>(form, "btnAdd").Visible);
            Assert.False(Manager.Field<ClientTreeView>(form, "treeView").Enabled);
            Assert.False(Manager.Field<DateTimePicker>(form, "dtpStartTime").Enabled);
        }
    }

    [Fact]
    public void AnInterruptProgramTakesEffectOnTheCheckedViewerAndIsReleased()
    {
        using (FormInterruptProgram form = Manager.Show(new FormInterruptProgram()))
        {
            // The program is put straight into the form's private _programData field.
            typeof(FormInterruptProgram).GetField("_programData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, _program);
            Manager.Field<ClientTreeView>(form, "treeView").SetCheckViewer(new List<ViewerData> { _viewer });
            Manager.Field<DateTimePicker>(form, "dtpStartTime").Value = DateTime.Today;
            // The interrupt covers today from 00:00 to 23:59:59.
            Manager.Field<DateTimePicker>(form, "dtpEndTime").Value = DateTime.Today.AddDays(1).AddSeconds(-1);
            Manager.Answering(DialogResult.OK, () => Manager.Click(form, "btnInterrupt_Click"));
        }
        ProgramScheduleData interrupt = _manager.Db.GetInterruptProgramScheduleList().Single();
        Assert.Equal(_viewer.ID, interrupt.ViewerList.Single().ID);
        Assert.True(interrupt.ProgramData.InterruptFlag);
        // The interrupt is written out to the viewer: its schedule.list contains the program's
        // URL.
        string list = System.IO.File.ReadAllText(System.IO.Path.Combine(_manager.Db.GetViewerRootPath(_viewer.IPAddress), "schedule", "schedule.list"));
        Assert.Contains("http://127.0.0.1/", list);

        using (FormInterruptProgram form = Manager.Show(new FormInterruptProgram()))
        {
            Manager.Field<ClientTreeView>(form, "treeView").SetCheckViewer(new List<ViewerData> { _viewer });
            Manager.Answering(DialogResult.OK, () => Manager.Click(form, "btnRelease_Click"));
        }
        // Once released, no interrupt schedule holds any viewer.
        Assert.Empty(_manager.Db.GetInterruptProgramScheduleList().SelectMany(s => s.ViewerList));
    }

    [Fact]
    public void EmergencyAndEmergencyStopTakeEffectAndAreReleased()
    {
        using (FormEmergencyProgram form = Manager.Show(new FormEmergencyProgram()))
        {
            ContentData content = new ContentData { ContentKindID = ContentKind.Web, Order = 1, PlayTime = 30 };
            content.Data = new[] { "http://127.0.0.1/emergency", "0", "", "", "" };
            Manager.Field<talvaria.ContentsListGroupBox>(form, "contentsListGroupBox").ContentsList = new List<ContentData> { content };
            // No viewer is checked here, yet the stored emergency lists the fixture's only viewer
            // and carries the given content.
            Manager.Answering(DialogResult.OK, () => Manager.Click(form, "btnStart_Click"));
        }
        ProgramScheduleData emergency = _manager.Db.GetEmergencyProgramScheduleData();
        Assert.Equal(_viewer.ID, emergency.ViewerList.Single().ID);
        Assert.Equal("http://127.0.0.1/emergency", _manager.Db.GetEmergencyProgramData().ContentList.Single().Data[0]);
        using (FormEmergencyProgram form = Manager.Show(new FormEmergencyProgram()))
        {
            Manager.Answering(DialogResult.OK, () => Manager.Click(form, "btnRelease_Click"));
        }
        // After the release there is no emergency schedule.
        Assert.Null(_manager.Db.GetEmergencyProgramScheduleData());

        using (FormEmergencyStop form = Manager.Show(new FormEmergencyStop()))
        {
            Manager.Field<ClientTreeView>(form, "treeView").SetCheckViewer(new List<ViewerData> { _viewer });
            Manager.Answering(DialogResult.OK, () => Manager.Click(form, "btnStop_Click"));
        }
        // The stop holds only the checked viewer, and releasing it leaves no stop schedule with
        // any viewer.
        Assert.Equal(_viewer.ID, _manager.Db.GetStopProgramScheduleList().Single().ViewerList.Single().ID);
        using (FormEmergencyStop form = Manager.Show(new FormEmergencyStop()))
        {
            Manager.Field<ClientTreeView>(form, "treeView").SetCheckViewer(new List<ViewerData> { _viewer });
            Manager.Answering(DialogResult.OK, () => Manager.Click(form, "btnRelease_Click"));
        }
        Assert.Empty(_manager.Db.GetStopProgramScheduleList().SelectMany(s => s.ViewerList));
    }
}
