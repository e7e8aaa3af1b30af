/*
 * Computes the top-left point that places a smaller box inside a larger one at one of nine
 * alignments.
 */
using System.Drawing;

namespace ZalraRia.Drawing
{
    public enum PointAlignment
    {
        TopLeft, TopCenter, TopRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        BottomLeft, BottomCenter, BottomRight,
    }

    public static class GraphicsUtil
    {
        /// <summary>outer の中に inner を align で配置したときの左上の位置</summary>
        public static Point PointAlign(Size outer, Size inner, PointAlignment align)
        {
            // The enum lists its members row by row, three to a row, so value % 3 gives the column
            // (0 left, 1 center, 2 right) and value / 3 gives the row (0 top, 1 middle, 2 bottom).
            int nColumn = (int)align % 3;
            int nRow = (int)align / 3;
            // Each step adds half the spare space. With outer 100x50 and inner 20x10, BottomRight
            // (8) gives (80, 40) and MiddleCenter (4) gives (40, 20); an inner box larger than the
            // outer one gives negative coordinates.
            return new Point((outer.Width - inner.Width) * nColumn / 2, (outer.Height - inner.Height) * nRow / 2);
        }
    }
}
