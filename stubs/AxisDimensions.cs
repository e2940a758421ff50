// Stand-in for the plotting core: one axis of the figure, converting between pixels and axis units.
namespace ScottPlot.Renderable
{
    public class AxisDimensions
    {
        /// <summary>
        /// Size of the whole figure along this axis in pixels.
        /// </summary>
        public float FigureSizePx { get; set; }
        public float DataOffsetPx { get; set; }
        public float DataSizePx { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }

        /// <summary>
        /// Grid interval in axis units.
        /// </summary>
        public double Intreval { get; set; }

        /// <summary>
        /// True for the Y axis, whose units grow upward while its pixels grow downward.
        /// </summary>
        public bool IsInverted { get; set; }

        private double PxPerUnit => DataSizePx / (Max - Min);

        public float GetPixel(double unit) => (float)(DataOffsetPx + (IsInverted ? Max - unit : unit - Min) * PxPerUnit);

        public double GetUnit(float pixel)
        {
            double units = (pixel - DataOffsetPx) / PxPerUnit;
            return IsInverted ? Max - units : Min + units;
        }
    }
}
