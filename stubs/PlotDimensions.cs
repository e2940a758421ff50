// Stand-in for the plotting core: the layout of one rendered figure and the axis limits it shows.
namespace ScottPlot
{
    /// <summary>
    /// Axis limits in axis units.
    /// </summary>
    public struct AxisLimits
    {
        public readonly double XMin;
        public readonly double XMax;
        public readonly double YMin;
        public readonly double YMax;

        public AxisLimits(double xMin, double xMax, double yMin, double yMax)
        {
            XMin = xMin;
            XMax = xMax;
            YMin = yMin;
            YMax = yMax;
        }
    }

    /// <summary>
    /// Figure and data area sizes in pixels with the axis limits shown in the data area. Pixel Y
    /// grows downward while axis Y grows upward.
    /// </summary>
    public class PlotDimensions
    {
        public readonly float Height;
        public readonly float DataOffsetX;
        public readonly float DataOffsetY;
        public readonly float DataWidth;
        public readonly float DataHeight;

        public readonly double XMin;
        public readonly double XMax;
        public readonly double YMin;
        public readonly double YMax;

        public double XSpan => XMax - XMin;
        public double YSpan => YMax - YMin;
        public double PxPerUnitX => DataWidth / XSpan;
        public double PxPerUnitY => DataHeight / YSpan;
        public double UnitsPerPxX => XSpan / DataWidth;
        public double UnitsPerPxY => YSpan / DataHeight;

        public PlotDimensions(float figureHeight, System.Drawing.RectangleF dataArea, AxisLimits limits)
        {
            Height = figureHeight;
            DataOffsetX = dataArea.X;
            DataOffsetY = dataArea.Y;
            DataWidth = dataArea.Width;
            DataHeight = dataArea.Height;
            XMin = limits.XMin;
            XMax = limits.XMax;
            YMin = limits.YMin;
            YMax = limits.YMax;
        }

        public float GetPixelX(double coordinateX) => (float)(DataOffsetX + (coordinateX - XMin) * PxPerUnitX);

        public float GetPixelY(double coordinateY) => (float)(DataOffsetY + (YMax - coordinateY) * PxPerUnitY);

        public double GetCoordinateX(float pixelX) => XMin + (pixelX - DataOffsetX) * UnitsPerPxX;

        public double GetCoordinateY(float pixelY) => YMax - (pixelY - DataOffsetY) * UnitsPerPxY;
    }
}
