using System;
using talvaria;
using System.Drawing;
using System.Windows.Forms;
using ZalraRia.Windows;

public class TelopLabel : ScheduleLabel
{
	private FormTelopPreview _preview;

	public TelopLabel(TelopScheduleData scheduleData) : base(scheduleData)
	{
		if( scheduleData.ClientID == _db.ClientID)
		{
			BackColor = Color.BlanchedAlmond;
		}
		else
		{
			BackColor = Color.BurlyWood;
		}

		// Darkens each channel by 0x30 for the selection colour. Both colours used here have every
		// channel at or above 0x30.
		int color = System.Drawing.ColorTranslator.ToWin32(BackColor);
		color -= 0x303030;
		
		_resizer.SelectColor = System.Drawing.ColorTranslator.FromWin32(color);
	}

	protected override void OnMouseClick(MouseEventArgs e)
	{
		if( e.Button == MouseButtons.Right)
		{
			// A right-click opens a preview 10 px below and to the right of the cursor; leaving
			// the bar closes it.
			// A preview still open from an earlier right-click is closed first.
			if(_preview != null)
			{
				_preview.Close();
			}
			_preview = new FormTelopPreview(((TelopScheduleData)ScheduleData).TelopID);

			_preview.Top = Cursor.Position.Y + 10;
			_preview.Left = Cursor.Position.X + 10;

			_preview.Show();
			base.OnMouseEnter(e);
		}

		base.OnMouseClick (e);
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		if(_preview != null)
		{
			_preview.Close();
		}

		_preview = null;

		base.OnMouseLeave(e);
	}

	protected override void OnDoubleClick(EventArgs e)
	{
		try
		{
			FormTelopSchedule formEdit;
			// Entries from other clients open in Start mode instead of Edit mode.
			if(ScheduleData.ClientID == _db.ClientID)
			{
				formEdit = new FormTelopSchedule(FormEditMode.Edit, ScheduleData.ID);
			}
			else
			{
				formEdit = new FormTelopSchedule(FormEditMode.Start, ScheduleData.ID);
			}
			formEdit.ShowDialog();
			formEdit.Dispose();
			OnDataUpdate();
		}
		catch (Exception ex)
		{
			// The cause is logged; the usual one is a schedule deleted in the meantime.
			ProjectLog.Instance.Error(ex.ToString());
			ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopScheduleAlreadyDeletedError"));
		}
	}
}
