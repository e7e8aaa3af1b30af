/*
 * A two-column grid lists users, with each row showing a user's name and the name of that user's
 * client. The base grid is given the column count, and set_data fills a single row with fresh
 * cells whose editors are removed.
 */
using System.Windows.Forms;

using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;

using ZalraRia.Windows.Forms;
using ShowMessageBox=ZalraRia.Windows.ShowMessageBox;

public class UsersGrid : ProjectGrid<UserData>
{
	private const int _nColunms = 2;
	private const int _nColumnName = 0;
	private const int _nColumnClientName = 1;

	protected ProjectDatabase _db = ProjectDatabase.Instance;


	public UsersGrid() : base(_nColunms){}


	protected override void set_data(int nRow, UserData userData)
	{
		SourceGrid.Cells.Views.Cell nameView = new SourceGrid.Cells.Views.Cell();
		SourceGrid.Cells.Views.Cell clientNameView = new SourceGrid.Cells.Views.Cell();

		// Turning auto-size off keeps each row's height from following its content.
		Rows[nRow].AutoSizeMode = SourceGrid.AutoSizeMode.None;

		this[nRow, _nColumnName] = new SourceGrid.Cells.Cell();
		this[nRow, _nColumnClientName] = new SourceGrid.Cells.Cell();
		this[nRow, _nColumnName].View = nameView;
		this[nRow, _nColumnClientName].View = clientNameView;
		// With a null editor, the cell cannot be edited in place.
		this[nRow, _nColumnName].Editor = null;
		this[nRow, _nColumnClientName].Editor = null;

		this[nRow, _nColumnName].Value = userData.Name;
		// The user's ClientData must be non-null here.
		this[nRow, _nColumnClientName].Value = userData.ClientData.Name;
	}
}
