// Stand-in for the SourceGrid / DevAge grid (not served by any registry): the DevAge.Drawing types
// that the manager and the log viewer use, an alignment and a selection border.
using System.Drawing;

namespace DevAge.Drawing
{
    public enum ContentAlignment
    {
        TopLeft, TopCenter, TopRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        BottomLeft, BottomCenter, BottomRight,
    }

    public class BorderLine
    {
        public static readonly BorderLine NoBorder = new BorderLine(Color.Transparent, 0);

        public BorderLine(Color color, int width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; private set; }
        public int Width { get; private set; }
    }

    public class RectangleBorder
    {
        public RectangleBorder(BorderLine border)
        {
            Line = border;
        }

        public BorderLine Line { get; private set; }
    }
}
