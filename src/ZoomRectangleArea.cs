/*
 * Gives the four positions of the base draggable zoom rectangle area axis names, passing the plot
 * and axis dimensions unchanged to the base constructor.
 */
using ScottPlot.Renderable;

namespace ScottPlot.Plottable;

public class ZoomRectangleArea : DraggableZoomRectangleArea
{
    /// <summary>
    /// X1 and X2 read and write Position1 and Position2, while Y1 and Y2 map to Position3 and
    /// Position4.
    /// </summary>
    public double X1 { get => Position1; set => Position1 = value; }
    public double X2 { get => Position2; set => Position2 = value; }
    public double Y1 { get => Position3; set => Position3 = value; }
    public double Y2 { get => Position4; set => Position4 = value; }
    public ZoomRectangleArea(
      PlotDimensions plotDimensions,
      AxisDimensions axisDimensionsx,
      AxisDimensions axisDimensionsy
      ) : base(plotDimensions, axisDimensionsx, axisDimensionsy)
    {
    }

    public override string ToString() => $"Area in X1={X1} and X2={X2},Y1={Y1} and Y2={Y2}";
}
