/*
 * A left-placed marker drawn by the arrow routine: the constructor passes Location.Left and the
 * Arrow shape to the base, so it slides along Y, and Y1 and Y2 expose the base's pixel edges.
 */
namespace ScottPlot.Plottable
{
    /// <summary>
    /// Vertical span area with left arrow lines
    /// </summary>
    public class VLArrowIndicationArea : IndicationArea
    {
        public double Y1 { get => Position1; set => Position1 = value; }
        public double Y2 { get => Position2; set => Position2 = value; }

        public bool PosIndexEnabled { get; set; } = true;

        public VLArrowIndicationArea(PlotDimensions plotDimensions, bool isDrawDottedLine) : base(Location.Left, plotDimensions, CursorShapeType.Arrow, isDrawDottedLine)
        {
        }

        public override string ToString()
            => $"Vertical span between X1={Y1} and X2={Y2}";
    }
}
