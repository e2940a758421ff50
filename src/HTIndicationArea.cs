/*
 * Top-docked pentagon indication area whose X1 and X2 alias the base Position1 and Position2;
 * IsCursorPlot switches SetChangeLimit from the base limits to ones computed here.
 */
namespace ScottPlot.Plottable
{
	public class HTIndicationArea : IndicationArea
	{
		public double X1 { get => Position1; set => Position1 = value; }
		public double X2 { get => Position2; set => Position2 = value; }
		public bool IsCursorPlot { get; set; } = false;

		public HTIndicationArea(PlotDimensions plotDimensions, bool isDrawDottedLine)
				:base(Location.Top, plotDimensions, CursorShapeType.Pentagon, isDrawDottedLine)
		{
		}

		public override string ToString() => $"Horizontal span between Y1={X1} and Y2={X2}";

		public override void SetChangeLimit(PlotDimensions plotDimensions)
		{
			if (IsCursorPlot)
			{
				// Half-width offsets let the image centre span the data area: offset 50, width 20,
				// DataWidth 400 gives 40 to 440.
				LimitMin = plotDimensions.DataOffsetX - _IndicationImageWidth / 2;
				LimitMax = plotDimensions.DataWidth + plotDimensions.DataOffsetX - _IndicationImageWidth / 2;
				LimitPosition1 = plotDimensions.DataOffsetY;
				LimitPosition2 = plotDimensions.DataOffsetY + _IndicationImageHeight;
			}else
			{
				base.SetChangeLimit(plotDimensions);
			}
		}
	}
}
