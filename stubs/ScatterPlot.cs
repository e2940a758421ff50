// Stand-in for the plotting core: a line through points given in axis units.
using System.Drawing;
using System.Linq;
using ScottPlot.Drawing;

namespace ScottPlot.Plottable
{
    public class ScatterPlot
    {
        public double[] Xs { get; set; }
        public double[] Ys { get; set; }
        public Color Color { get; set; } = Color.Black;
        public double LineWidth { get; set; } = 1;
        public float MarkerSize { get; set; } = 5;
        public MarkerShape MarkerShape { get; set; } = MarkerShape.filledCircle;
        public LineStyle LineStyle { get; set; } = LineStyle.Solid;
        public bool IsVisible { get; set; } = true;

        public ScatterPlot(double[] xs, double[] ys)
        {
            Xs = xs;
            Ys = ys;
        }

        public void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            if (!IsVisible)
                return;

            PointF[] points = Xs.Select((x, i) => new PointF(dims.GetPixelX(x), dims.GetPixelY(Ys[i]))).ToArray();
            using (Pen pen = GDI.Pen(Color, LineWidth, LineStyle))
            using (Brush brush = GDI.Brush(Color))
            {
                if (points.Length > 1 && LineWidth > 0)
                    gfx.DrawLines(pen, points);
                // Markers are drawn only for filledCircle in this stub, unlike ScottPlot, which
                // draws every marker shape.
                if (MarkerSize > 0 && MarkerShape == MarkerShape.filledCircle)
                {
                    foreach (PointF point in points)
                        gfx.FillEllipse(brush, point.X - MarkerSize / 2, point.Y - MarkerSize / 2, MarkerSize, MarkerSize);
                }
            }
        }
    }
}
