/*
 * Left-docked pentagon indication area; Y1 and Y2 alias the base Position1 and Position2, and
 * IsCursorPlot makes SetChangeLimit compute limits here instead of in the base.
 */
namespace ScottPlot.Plottable
{
    public class VLIndicationArea : IndicationArea
    {
        public double Y1 { get => Position1; set => Position1 = value; }
        public double Y2 { get => Position2; set => Position2 = value; }
        public bool IsCursorPlot { get; set; } = false;

        public VLIndicationArea(PlotDimensions plotDimensions, bool isDrawDottedLine)
               : base(Location.Left, plotDimensions, CursorShapeType.Pentagon, isDrawDottedLine)
        {
        }
        public override string ToString() => $"Vertical span between X1={Y1} and X2={Y2}";

        public override void SetChangeLimit(PlotDimensions plotDimensions)
        {
            if (IsCursorPlot)
            {
                // Half-height offsets let the image centre span the data height: offset 30, height
                // 10, DataHeight 300 gives 25 to 325.
                LimitMin = plotDimensions.DataOffsetY - _IndicationImageHeight / 2;
                LimitMax = plotDimensions.DataHeight + plotDimensions.DataOffsetY - _IndicationImageHeight / 2;
                // Cross-axis band starts at the data area's left edge and is one image wide.
                LimitPosition1 = plotDimensions.DataOffsetX;
                LimitPosition2 = plotDimensions.DataOffsetX + _IndicationImageWidth;
            } else
            {
                base.SetChangeLimit(plotDimensions);
            }
        }
    }
}
