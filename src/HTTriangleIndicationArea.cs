/*
 * A top-placed marker drawn by the triangle routine: the constructor passes Location.Top and the
 * Triangle shape to the base, so it slides along X, and Y1 and Y2 read and write the base's pixel
 * edges.
 */
namespace ScottPlot.Plottable
{
    /// <summary>
    /// Span area with an inverted triangle at the top
    /// </summary>
    public class HTTriangleIndicationArea : IndicationArea
    {
        public double Y1 { get => Position1; set => Position1 = value; }
        public double Y2 { get => Position2; set => Position2 = value; }

        public bool PosIndexEnabled { get; set; } = true;

        public HTTriangleIndicationArea(PlotDimensions plotDimensions, bool isDrawDottedLine) : base(Location.Top, plotDimensions, CursorShapeType.Triangle, isDrawDottedLine)
        {
        }

        public override string ToString()
            => $"Vertical span between X1={Y1} and X2={Y2}";
    }
}
