// Stand-in for the SourceGrid / DevAge grid (not served by any registry): the cells, their views,
// editors and controllers, with the members that the manager's and the log viewer's grids use.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SourceGrid.Cells
{
    public interface ICell
    {
        object Value { get; set; }
        Views.Cell View { get; set; }
        Editors.EditorBase Editor { get; set; }
        Image Image { get; set; }
        void AddController(Controllers.CustomEvents controller);
    }

    /// <summary>A cell that shows its Value (or Image) with its View.</summary>
    public class Cell : ICell
    {
        private readonly List<Controllers.CustomEvents> _controllers = new List<Controllers.CustomEvents>();

        public Cell()
        {
            View = new Views.Cell();
        }

        public Cell(object value) : this()
        {
            Value = value;
        }

        public object Value { get; set; }
        public Views.Cell View { get; set; }
        public Editors.EditorBase Editor { get; set; }
        public Image Image { get; set; }

        public void AddController(Controllers.CustomEvents controller)
        {
            _controllers.Add(controller);
        }

        internal void OnClick(object sender)
        {
            foreach (Controllers.CustomEvents controller in _controllers) controller.OnClick(sender, EventArgs.Empty);
        }
    }

    /// <summary>A header cell (row or corner header).</summary>
    public class Header : Cell
    {
        public Header() : this(null)
        {
        }

        public Header(object value) : base(value)
        {
            View = new Views.Cell { BackColor = SystemColors.Control, IsHeader = true };
        }
    }

    /// <summary>A column header cell.</summary>
    public class ColumnHeader : Cell
    {
        public ColumnHeader() : this(null)
        {
        }

        public ColumnHeader(object value) : base(value)
        {
            View = new Views.Cell { BackColor = SystemColors.Control, IsHeader = true, TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter };
        }
    }

    /// <summary>A cell drawn as a push button.</summary>
    public class Button : Cell
    {
        public Button(object value) : base(value)
        {
            View = new Views.Button();
        }
    }
}

namespace SourceGrid.Cells.Views
{
    /// <summary>How a cell is drawn: alignment, colours and font (null font: the grid's).</summary>
    public class Cell
    {
        public Cell()
        {
            TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
        }

        public DevAge.Drawing.ContentAlignment TextAlignment { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        internal bool IsHeader { get; set; }
    }

    public class Button : Cell
    {
        public Button()
        {
            BackColor = SystemColors.Control;
            TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        }
    }

    /// <summary>A view that draws the cell's image with its own alignment.</summary>
    public class MultiImages : Cell
    {
        public MultiImages()
        {
            ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        }

        public DevAge.Drawing.ContentAlignment ImageAlignment { get; set; }
    }
}

namespace SourceGrid.Cells.Editors
{
    /// <summary>An in-place editor; the grids here set none.</summary>
    public class EditorBase
    {
    }
}

namespace SourceGrid.Cells.Controllers
{
    /// <summary>Raises Click when its cell is clicked; the sender is the grid.</summary>
    public class CustomEvents
    {
        public event EventHandler Click;

        internal void OnClick(object sender, EventArgs e)
        {
            EventHandler handler = Click;
            if (handler != null) handler(sender, e);
        }
    }
}
