/*
 * Carries a row and column index as event data.
 */
using System;

public class SelectCellEventArgs : EventArgs
{
	public int Row;
	public int Column;

	public SelectCellEventArgs( int row, int column )
	{
		Row = row;
		Column = column;
	}
}
