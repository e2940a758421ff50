/*
 * Carries the label, colors, border, line, marker and hatch settings of one legend entry as public
 * fields.
 */
using System.Drawing;

namespace ScottPlot.Plottable
{
    public class LegendItem
    {
        public string label;
        public Color color;
        public Color hatchColor;
        public Color borderColor;
        public float borderWith;
        public LineStyle lineStyle;
        public double lineWidth;
        public MarkerShape markerShape;
        public double markerSize;
        public Drawing.HatchStyle hatchStyle;
        /// <summary>
        /// Reads true whenever lineWidth is at least 10, e.g. 12 gives true and 9.5 gives false.
        /// </summary>
        public bool IsRectangle { get { return lineWidth >= 10; } set { lineWidth = 10; } }

    }
}
