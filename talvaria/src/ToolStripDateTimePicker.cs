/*
 * Hosts a DateTimePicker in a tool strip and re-raises its ValueChanged as an event of its own,
 * carrying the picked date in ValueChangedEventArgs.
 */
using System;
using System.Windows.Forms;

public class ToolStripDateTimePicker : ToolStripControlHost
{
    public ToolStripDateTimePicker()
        : base(new DateTimePicker())
    {
        // The picker's event is wired once, here; dtp_ValueChanged forwards it.
        dtp.ValueChanged += new EventHandler(dtp_ValueChanged);
    }

    public new DateTimePicker Control
    {
        get { return (DateTimePicker)base.Control; }
    }

    private DateTimePicker dtp
    {
        get
        {
            return Control as DateTimePicker;
        }
    }

    /// <summary>
    /// Raises ValueChanged with the picker's current value, only when a handler is attached.
    /// </summary>
    private void dtp_ValueChanged(object sender, EventArgs e)
    {
        if (valueChangedHandler != null)
            valueChangedHandler(this, new ValueChangedEventArgs(dtp.Value));

    }
    // イベントハンドラの宣言
    public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);

    private ValueChangedEventHandler valueChangedHandler;

    // イベント宣言
    public event ValueChangedEventHandler ValueChanged
    {
        // Synchronized add and remove lock on the instance while the delegate is combined or
        // removed.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            valueChangedHandler += value;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            valueChangedHandler -= value;
        }
    }
}

/// <summary>
/// Event data holding the date the picker changed to.
/// </summary>
public class ValueChangedEventArgs : EventArgs
{
    public DateTime Date;

    public ValueChangedEventArgs(DateTime date)
    {
        this.Date = date;
    }
}
