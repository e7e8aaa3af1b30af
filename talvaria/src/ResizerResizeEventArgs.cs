/*
 * Carries the bounds a control had when a drag began and the bounds proposed for it now.
 */
using System;
using System.Drawing;

public class ResizerResizeEventArgs : EventArgs
{
	public Rectangle FirstRectangle;
	public Rectangle MoveRectangle;

	public ResizerResizeEventArgs( Rectangle firstRectangle, Rectangle moveRectangle )
	{
		FirstRectangle = firstRectangle;
		MoveRectangle = moveRectangle;
	}
}
