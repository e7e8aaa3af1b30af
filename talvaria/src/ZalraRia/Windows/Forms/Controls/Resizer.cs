/*
 * Lets the user drag a control sideways by its middle, or resize it by its left or right edge,
 * within a minimum width and limits measured from where the drag began. Mouse enter saves the back
 * color, paints the select color and raises SelectOn; mouse leave restores the color and raises
 * SelectOff. Mouse down records the start point, the start bounds and which zone was hit. While
 * hovered with the left button held, mouse move applies get_move_rectangle and raises Resizing;
 * mouse up raises Resized.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalraRia.Windows.Forms.Controls
{
	public class Resizer
	{
		/// <summary>
		/// Edge zone width: on a control 200 wide, a press at X 2 is Left, 197 is Right, and 196 is
		/// Center because the test is strictly greater than 196.
		/// </summary>
		private const int _nJudgeSize = 4;

		private enum ClickPoint
		{
			Left,
			Center,
			Right,
		}

		private Control Control;
		private Point _firstPoint;
		private Rectangle _firstRectangle;
		private ClickPoint _clickPoint;
		private Color _backColor;
		private bool _bChange;
		private bool _bSelecting;
		private bool _bMoving;
		private Color _selectColor = Color.Blue;
		private int _nMinWidth = 100;
		/// <summary>
		/// Limits are offsets from the drag's starting X, so by default the control may travel
		/// 10000 pixels either way.
		/// </summary>
		private int _nLeftLimit = -10000;
		private int _nRightLimit = 10000;

		public delegate void ResizerResizeEventHandler( object sender, ResizerResizeEventArgs e );
		public delegate void SelectCellEventHandler( object sender, SelectCellEventArgs e );

		public event EventHandler SelectOn;
		public event EventHandler SelectOff;
		public event ResizerResizeEventHandler Resizing;
		public event ResizerResizeEventHandler Resized;

		public Resizer( Control control )
			: this( control, true )
		{
		}

		/// <summary>
		/// With resize false, only hover highlighting and the select events are wired.
		/// </summary>
		public Resizer( Control control, bool resize )
		{
			Control = control;

			if( resize )
			{
				Control.MouseDown += new MouseEventHandler( control_MouseDown );
				Control.MouseMove += new MouseEventHandler( control_MouseMove );
				Control.MouseUp += new MouseEventHandler( Control_MouseUp );
			}
			Control.MouseEnter += new EventHandler( Control_MouseEnter );
			Control.MouseLeave += new EventHandler( Control_MouseLeave );
		}

		public int LeftLimit
		{
			get { return _nLeftLimit; }
			set { _nLeftLimit = value; }
		}

		public int RightLimit
		{
			get { return _nRightLimit; }
			set { _nRightLimit = value; }
		}

		public int MinWidth
		{
			get { return _nMinWidth; }
			set { _nMinWidth = value; }
		}

		public Color SelectColor
		{
			get { return _selectColor; }
			set { _selectColor = value; }
		}

		protected void OnSelectOn()
		{
			if( SelectOn == null ) return;

			SelectOn( this, null );
		}

		protected void OnSelectOff()
		{
			if( SelectOff == null ) return;

			SelectOff( this, null );
		}

		protected void OnResizing( Rectangle firstRectangle, Rectangle moveRectangle )
		{
			if( Resizing == null ) return;

			Resizing( this, new ResizerResizeEventArgs( firstRectangle, moveRectangle ) );
		}

		protected void OnResized( Rectangle firstRectangle, Rectangle moveRectangle )
		{
			if( Resized == null ) return;

			Resized( this, new ResizerResizeEventArgs( firstRectangle, moveRectangle ) );
		}

		/// <summary>
		/// Restores the bounds saved at the last mouse down; clearing _bMoving makes the following
		/// MouseUp do nothing.
		/// </summary>
		public void Cancel()
		{
			Control.Bounds = _firstRectangle;

			_bMoving = false;
		}

		private void control_MouseDown( object sender, MouseEventArgs e )
		{
			_bChange = false;

			_bMoving = true;

			_firstPoint = new Point( e.X, e.Y );
			_firstRectangle = Control.Bounds;

			if( e.X < _nJudgeSize )
			{
				_clickPoint = ClickPoint.Left;
			}
			else if( e.X > Control.Width - _nJudgeSize )
			{
				_clickPoint = ClickPoint.Right;
			}
			else
			{
				_clickPoint = ClickPoint.Center;
			}
		}

		private void control_MouseMove( object sender, MouseEventArgs e )
		{
			if( _bSelecting == false )
			{
				Control.Cursor = Cursors.Default;
				return;
			}
			else
			{
				// Without the left button, only the cursor changes: VSplit over an edge, SizeAll
				// over the middle.
				if( e.Button != MouseButtons.Left )
				{
					if( is_moving( e.X ) ) Control.Cursor = Cursors.VSplit;
					else Control.Cursor = Cursors.SizeAll;
					return;
				}
			}

			if( _bMoving == false ) return;

			Rectangle r = get_move_rectangle( e );

			// Once set, _bChange stays true for the rest of the drag, so returning to the start
			// still updates Bounds.
			if( _firstRectangle.Equals( r ) == false ) _bChange = true;

			if( _bChange == true )
			{
				OnResizing( _firstRectangle, r );
				Control.Bounds = r;
			}
		}

		private void Control_MouseUp( object sender, MouseEventArgs e )
		{
			if( _bMoving == false ) return;

			if( e.Button != MouseButtons.Left ) return;

			// Resized is raised only if the bounds changed, with the rectangle recomputed from the
			// release point.
			if( _bChange == true )
			{
				Rectangle r = get_move_rectangle( e );

				OnResized( _firstRectangle, r );
			}

			_bChange = false;
			_bMoving = false;
		}

		/// <summary>
		/// Starts from the control's current bounds, and e.X is relative to where the control sits
		/// now.
		/// </summary>
		private Rectangle get_move_rectangle( MouseEventArgs e )
		{
			Rectangle r = new Rectangle( Control.Location, Control.Size );

			switch( _clickPoint )
			{
				case ClickPoint.Left:
					// Example: Left 50, Width 300, e.X 20 gives X 70, width 280; e.X 250 would
					// leave width 50, under MinWidth 100, so X becomes 250 and width 100, keeping
					// the right edge at 350.
					if( Control.Width - e.X > _nMinWidth )
					{
						r.X = Control.Left + e.X;
						r.Width = Control.Width - e.X;
					}
					else
					{
						r.X = Control.Left + Control.Width - _nMinWidth;
						r.Width = _nMinWidth;
						
					}
					// Example: with start X 50, width 300 and LeftLimit -30, X is pinned at 20 and
					// width becomes 330, so the right edge stays at 350.
					if( _firstRectangle.X + _nLeftLimit > r.X )
					{
						r.X = _firstRectangle.X + _nLeftLimit;
						r.Width = _firstRectangle.Width - _nLeftLimit;
					}
					break;

				case ClickPoint.Right:
					// e.X is the pointer's offset from the left side, so it becomes the width
					// directly, but never below MinWidth.
					if( e.X > _nMinWidth )
					{
						r.Width = e.X;
					}
					else
					{
						r.Width = _nMinWidth;
					}
					// X does not change in a right-edge drag, so this pins the right edge at start
					// X plus RightLimit.
					if( _firstRectangle.X + _nRightLimit < r.X + r.Width )
					{
						r.Width = _nRightLimit;
					}
					break;

				case ClickPoint.Center:
					// Shifts by the pointer's movement since mouse down; with a grab at 10 and e.X
					// 25 it moves right 15. The right limit is checked last and wins if both
					// apply.
					r.X += e.X - _firstPoint.X;
					if( _firstRectangle.X + _nLeftLimit > r.X )
					{
						r.X = _firstRectangle.X + _nLeftLimit;
					}
					if( _firstRectangle.X + _nRightLimit < r.X + r.Width )
					{
						r.X = _firstRectangle.X + _nRightLimit - r.Width;
					}
					break;

				default:
					return r;
			}

			return r;
		}

		private bool is_moving( int x )
		{
			// Uses the same edge test as mouse down, here only to choose the hover cursor.
			return x < _nJudgeSize || x > Control.Width - _nJudgeSize;
		}

		private void Control_MouseEnter( object sender, EventArgs e )
		{
			// Stops a repeated enter from saving the select color as the original color.
			if( _bSelecting ) return;

			_bSelecting = true;

			_backColor = Control.BackColor;
			Control.BackColor = _selectColor;

			OnSelectOn();
		}

		private void Control_MouseLeave( object sender, EventArgs e )
		{
			_bSelecting = false;

			Control.BackColor = _backColor;

			OnSelectOff();
		}
	}
}
