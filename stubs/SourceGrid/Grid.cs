// Stand-in for the SourceGrid / DevAge grid (not served by any registry): a small working grid
// control with the members that the manager and the log viewer call. It draws the cells with their
// views, the fixed header rows and columns and the selected row; it selects a row on click or in
// code, keeps column widths and row heights with their change events, and scrolls by whole
// columns and rows (FirstVisibleScrollableColumn / Row, HScrollBar, the scroll-position events).
// Child controls added by a grid are drawn over the cells.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid.Cells;

namespace SourceGrid
{
    public enum CellOptimizeMode { ForRows, ForColumns, Both }

    public enum GridSelectionMode { Cell, Row, Column }

    public enum AutoSizeMode { None, Default }

    /// <summary>A cell position (a class, so that a missing designer resource gives null).</summary>
    public class Position
    {
        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    public class ColumnInfo
    {
        private readonly ColumnInfoCollection _owner;
        private int _width = 80;

        internal ColumnInfo(ColumnInfoCollection owner)
        {
            _owner = owner;
        }

        public int Index { get { return _owner.IndexOf(this); } }

        public int Width
        {
            get { return _width; }
            set
            {
                if (_width == value) return;
                _width = value;
                _owner.OnWidthChanged(this);
            }
        }
    }

    public class RowInfo
    {
        private readonly RowInfoCollection _owner;
        private int _height = 20;

        internal RowInfo(RowInfoCollection owner)
        {
            _owner = owner;
        }

        public int Index { get { return _owner.IndexOf(this); } }

        public AutoSizeMode AutoSizeMode { get; set; }

        public int Height
        {
            get { return _height; }
            set
            {
                if (_height == value) return;
                _height = value;
                _owner.OnHeightChanged(this);
            }
        }
    }

    public class ColumnInfoEventArgs : EventArgs
    {
        public ColumnInfoEventArgs(ColumnInfo column) { Column = column; }
        public ColumnInfo Column { get; private set; }
    }

    public class RowInfoEventArgs : EventArgs
    {
        public RowInfoEventArgs(RowInfo row) { Row = row; }
        public RowInfo Row { get; private set; }
    }

    public class ScrollPositionChangedEventArgs : EventArgs
    {
    }

    public delegate void ColumnInfoEventHandler(object sender, ColumnInfoEventArgs e);
    public delegate void RowInfoEventHandler(object sender, RowInfoEventArgs e);

    public class ColumnInfoCollection
    {
        private readonly Grid _grid;
        private readonly List<ColumnInfo> _list = new List<ColumnInfo>();

        internal ColumnInfoCollection(Grid grid) { _grid = grid; }

        public event ColumnInfoEventHandler ColumnWidthChanged;

        public ColumnInfo this[int index] { get { return _list[index]; } }

        public int Count { get { return _list.Count; } }

        internal int IndexOf(ColumnInfo column) { return _list.IndexOf(column); }

        internal void SetCount(int count)
        {
            while (_list.Count > count) _list.RemoveAt(_list.Count - 1);
            while (_list.Count < count) _list.Add(new ColumnInfo(this));
        }

        internal void OnWidthChanged(ColumnInfo column)
        {
            ColumnInfoEventHandler handler = ColumnWidthChanged;
            if (handler != null) handler(_grid, new ColumnInfoEventArgs(column));
            _grid.LayoutChanged();
        }

        /// <summary>The first scrollable column shown, null when there is none.</summary>
        public int? FirstVisibleScrollableColumn
        {
            get { return _grid.FixedColumns < Count ? _grid.FixedColumns + _grid.HScrollBar.Value : (int?)null; }
        }

        /// <summary>The column at x (grid client coordinates), null outside the columns.</summary>
        public int? ColumnAtPoint(int x)
        {
            foreach (int column in _grid.VisibleColumns())
            {
                if (x >= _grid.ColumnLeft(column) && x < _grid.ColumnLeft(column) + _list[column].Width) return column;
            }
            return null;
        }
    }

    public class RowInfoCollection
    {
        private readonly Grid _grid;
        private readonly List<RowInfo> _list = new List<RowInfo>();

        internal RowInfoCollection(Grid grid) { _grid = grid; }

        public event RowInfoEventHandler RowHeightChanged;

        public RowInfo this[int index] { get { return _list[index]; } }

        public int Count { get { return _list.Count; } }

        internal int IndexOf(RowInfo row) { return _list.IndexOf(row); }

        internal void SetCount(int count)
        {
            while (_list.Count > count) _list.RemoveAt(_list.Count - 1);
            while (_list.Count < count) _list.Add(new RowInfo(this));
        }

        internal void OnHeightChanged(RowInfo row)
        {
            RowInfoEventHandler handler = RowHeightChanged;
            if (handler != null) handler(_grid, new RowInfoEventArgs(row));
            _grid.LayoutChanged();
        }

        /// <summary>The first scrollable row shown, null when there is none.</summary>
        public int? FirstVisibleScrollableRow
        {
            get { return _grid.FixedRows < Count ? _grid.FixedRows + _grid.VScrollBar.Value : (int?)null; }
        }

        /// <summary>The row at y (grid client coordinates), null outside the rows.</summary>
        public int? RowAtPoint(int y)
        {
            foreach (int row in _grid.VisibleRows())
            {
                if (y >= _grid.RowTop(row) && y < _grid.RowTop(row) + _list[row].Height) return row;
            }
            return null;
        }
    }

    /// <summary>The selected cell and how the selection is drawn.</summary>
    public class Selection
    {
        private readonly Grid _grid;

        internal Selection(Grid grid)
        {
            _grid = grid;
            BackColor = Color.FromArgb(120, SystemColors.Highlight);
            FocusBackColor = BackColor;
        }

        public event EventHandler SelectionChanged;

        public Color BackColor { get; set; }
        /// <summary>
        /// Never read here, where the selection is always painted with BackColor, unlike
        /// SourceGrid, which uses this colour while the grid has focus.
        /// </summary>
        public Color FocusBackColor { get; set; }
        /// <summary>
        /// Only stored: this stub keeps a single selected cell whatever the value, unlike
        /// SourceGrid, which lets several cells be selected when this is true.
        /// </summary>
        public bool EnableMultiSelection { get; set; }
        /// <summary>
        /// Only stored and never drawn in this stub, unlike SourceGrid, which draws the selection
        /// with this border.
        /// </summary>
        public DevAge.Drawing.RectangleBorder Border { get; set; }

        /// <summary>The selected row, -1 when nothing is selected.</summary>
        public int Row { get; private set; } = -1;
        public int Column { get; private set; } = -1;

        public void SelectCell(Position position, bool select)
        {
            if (select) Select(position.Row, position.Column);
            else if (position.Row == Row) Select(-1, -1);
        }

        internal void Select(int row, int column)
        {
            if (row == Row && column == Column) return;
            Row = row;
            Column = column;
            _grid.Invalidate();
            EventHandler handler = SelectionChanged;
            if (handler != null) handler(_grid, EventArgs.Empty);
        }
    }

    /// <summary>The grid control.</summary>
    public class Grid : Control
    {
        private readonly List<List<ICell>> _cells = new List<List<ICell>>();
        private readonly ColumnInfoCollection _columns;
        private readonly RowInfoCollection _rows;
        private readonly Selection _selection;
        private readonly HScrollBar _hScrollBar = new HScrollBar();
        private readonly VScrollBar _vScrollBar = new VScrollBar();
        private int _fixedRows;
        private int _fixedColumns;
        private bool _layingOut;

        public Grid()
        {
            _columns = new ColumnInfoCollection(this);
            _rows = new RowInfoCollection(this);
            _selection = new Selection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.AppWorkspace;
            _hScrollBar.SmallChange = _hScrollBar.LargeChange = 1;
            _vScrollBar.SmallChange = _vScrollBar.LargeChange = 1;
            _hScrollBar.ValueChanged += (sender, e) => { Invalidate(); OnHScrollPositionChanged(new ScrollPositionChangedEventArgs()); };
            _vScrollBar.ValueChanged += (sender, e) => { Invalidate(); OnVScrollPositionChanged(new ScrollPositionChangedEventArgs()); };
            Controls.Add(_hScrollBar);
            Controls.Add(_vScrollBar);
            LayoutChanged();
        }

        public int RowsCount
        {
            get { return _rows.Count; }
            set { Redim(value, ColumnsCount); }
        }

        public int ColumnsCount
        {
            get { return _columns.Count; }
            set { Redim(RowsCount, value); }
        }

        public int FixedRows
        {
            get { return _fixedRows; }
            set { _fixedRows = value; LayoutChanged(); }
        }

        public int FixedColumns
        {
            get { return _fixedColumns; }
            set { _fixedColumns = value; LayoutChanged(); }
        }

        public ColumnInfoCollection Columns { get { return _columns; } }
        public RowInfoCollection Rows { get { return _rows; } }
        public Selection Selection { get { return _selection; } }
        public HScrollBar HScrollBar { get { return _hScrollBar; } }
        public VScrollBar VScrollBar { get { return _vScrollBar; } }

        public CellOptimizeMode OptimizeMode { get; set; }
        public GridSelectionMode SelectionMode { get; set; }
        public int MinimumHeight { get; set; }
        /// <summary>
        /// ToolTipText and the BorderStyle below are only stored in this stub, so no tooltip is
        /// shown and no border is drawn, unlike SourceGrid, which uses both.
        /// </summary>
        public string ToolTipText { get; set; }
        public BorderStyle BorderStyle { get; set; }

        public ICell this[int row, int column]
        {
            get { return _cells[row][column]; }
            set { _cells[row][column] = value; Invalidate(); }
        }

        public void Redim(int rows, int columns)
        {
            while (_cells.Count > rows) _cells.RemoveAt(_cells.Count - 1);
            while (_cells.Count < rows) _cells.Add(new List<ICell>());
            foreach (List<ICell> row in _cells)
            {
                while (row.Count > columns) row.RemoveAt(row.Count - 1);
                while (row.Count < columns) row.Add(null);
            }
            _rows.SetCount(rows);
            _columns.SetCount(columns);
            if (_selection.Row >= rows) _selection.Select(-1, -1);
            LayoutChanged();
        }

        protected virtual void OnHScrollPositionChanged(ScrollPositionChangedEventArgs e)
        {
        }

        protected virtual void OnVScrollPositionChanged(ScrollPositionChangedEventArgs e)
        {
        }

        internal IEnumerable<int> VisibleColumns()
        {
            for (int i = 0; i < Math.Min(_fixedColumns, ColumnsCount); i++) yield return i;
            for (int i = _fixedColumns + _hScrollBar.Value; i < ColumnsCount && ColumnLeft(i) < ClientSize.Width; i++) yield return i;
        }

        internal IEnumerable<int> VisibleRows()
        {
            for (int i = 0; i < Math.Min(_fixedRows, RowsCount); i++) yield return i;
            for (int i = _fixedRows + _vScrollBar.Value; i < RowsCount && RowTop(i) < ClientSize.Height; i++) yield return i;
        }

        /// <summary>Left of a column in client coordinates (scrolled columns before it are skipped).</summary>
        internal int ColumnLeft(int column)
        {
            int left = 0;
            for (int i = 0; i < column; i++)
            {
                if (i < _fixedColumns || i >= _fixedColumns + _hScrollBar.Value) left += _columns[i].Width;
            }
            return left;
        }

        internal int RowTop(int row)
        {
            int top = 0;
            for (int i = 0; i < row; i++)
            {
                if (i < _fixedRows || i >= _fixedRows + _vScrollBar.Value) top += _rows[i].Height;
            }
            return top;
        }

        /// <summary>Shows a scroll bar where the cells do not fit, in whole columns or rows.</summary>
        internal void LayoutChanged()
        {
            if (_layingOut) return;
            _layingOut = true;
            int width = 0, height = 0;
            for (int i = 0; i < ColumnsCount; i++) width += _columns[i].Width;
            for (int i = 0; i < RowsCount; i++) height += _rows[i].Height;
            bool h = width > ClientSize.Width && ColumnsCount > _fixedColumns;
            bool v = height > ClientSize.Height - (h ? _hScrollBar.Height : 0) && RowsCount > _fixedRows;
            _hScrollBar.Maximum = scroll_maximum(ColumnsCount, _fixedColumns, i => _columns[i].Width, ClientSize.Width - (v ? _vScrollBar.Width : 0));
            _vScrollBar.Maximum = scroll_maximum(RowsCount, _fixedRows, i => _rows[i].Height, ClientSize.Height - (h ? _hScrollBar.Height : 0));
            _hScrollBar.Visible = h;
            _vScrollBar.Visible = v;
            _hScrollBar.SetBounds(0, ClientSize.Height - _hScrollBar.Height, ClientSize.Width - (v ? _vScrollBar.Width : 0), _hScrollBar.Height);
            _vScrollBar.SetBounds(ClientSize.Width - _vScrollBar.Width, 0, _vScrollBar.Width, ClientSize.Height - (h ? _hScrollBar.Height : 0));
            _layingOut = false;
            Invalidate();
        }

        /// <summary>The first scrollable index that still fills the view up to the last one.</summary>
        private static int scroll_maximum(int count, int fixedCount, Func<int, int> size, int view)
        {
            int fixedSize = 0;
            for (int i = 0; i < fixedCount && i < count; i++) fixedSize += size(i);
            int tail = 0, first = count;
            while (first > fixedCount && tail + size(first - 1) <= view - fixedSize) tail += size(--first);
            return Math.Max(0, first - fixedCount);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            foreach (int row in VisibleRows())
            {
                foreach (int column in VisibleColumns())
                {
                    Rectangle rect = new Rectangle(ColumnLeft(column), RowTop(row), _columns[column].Width, _rows[row].Height);
                    draw_cell(g, rect, _cells[row][column], row == _selection.Row && (SelectionMode == GridSelectionMode.Row || column == _selection.Column));
                }
            }
        }

        private void draw_cell(Graphics g, Rectangle rect, ICell cell, bool selected)
        {
            Cells.Views.Cell view = cell == null ? null : cell.View;
            Color back = view == null ? SystemColors.Window : view.BackColor;
            using (Brush brush = new SolidBrush(back)) g.FillRectangle(brush, rect);
            if (cell != null)
            {
                if (cell.Image != null)
                {
                    DevAge.Drawing.ContentAlignment imageAlign = view is Cells.Views.MultiImages ? ((Cells.Views.MultiImages)view).ImageAlignment : view.TextAlignment;
                    g.DrawImage(cell.Image, new Rectangle(align(rect, cell.Image.Size, imageAlign), cell.Image.Size));
                }
                else if (cell.Value != null)
                {
                    Font font = view.Font ?? Font;
                    string text = cell.Value.ToString();
                    Size size = TextRenderer.MeasureText(g, text, font);
                    Rectangle textRect = new Rectangle(align(Rectangle.Inflate(rect, -2, 0), size, view.TextAlignment), size);
                    TextRenderer.DrawText(g, text, font, Rectangle.Intersect(textRect, rect), view.ForeColor, TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
                }
            }
            if (selected && !(view != null && view.IsHeader))
            {
                using (Brush brush = new SolidBrush(_selection.BackColor)) g.FillRectangle(brush, rect);
            }
            if (cell is Cells.Button)
            {
                ControlPaint.DrawBorder3D(g, rect, Border3DStyle.Raised);
            }
            else
            {
                g.DrawRectangle(view != null && view.IsHeader ? SystemPens.ControlDark : SystemPens.ControlLight, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }

        private static Point align(Rectangle rect, Size size, DevAge.Drawing.ContentAlignment alignment)
        {
            int column = (int)alignment % 3, row = (int)alignment / 3;
            return new Point(rect.X + (rect.Width - size.Width) * column / 2, rect.Y + (rect.Height - size.Height) * row / 2);
        }

        /// <summary>A click selects the cell's row (or cell) and raises the click of its controllers.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int? row = _rows.RowAtPoint(e.Y);
            int? column = _columns.ColumnAtPoint(e.X);
            if (row == null || column == null || row.Value < _fixedRows || column.Value < _fixedColumns) return;
            _selection.Select(row.Value, column.Value);
            Cell cell = _cells[row.Value][column.Value] as Cell;
            if (cell != null) cell.OnClick(this);
        }
    }
}
