// Stand-in for the plotting core: bars from a base value to each value, one array per series.
using System;
using System.Drawing;
using ScottPlot.Drawing;

namespace ScottPlot.Plottable
{
    public class BarPlot
    {
        public Orientation Orientation { get; set; } = Orientation.Vertical;
        public double[][] Positions { get; set; }
        public double[][] Values { get; set; }
        public double[] ValueBase { get; set; } = { 0 };
        public double BarWidth { get; set; } = 0.8;
        public float BorderLineWidth { get; set; } = 1;
        public Color[] DrawColors { get; set; } = { Color.Blue };

        /// <summary>
        /// xs and ys make the first series. This stand-in draws no error bars or offsets, and its
        /// callers pass none.
        /// </summary>
        public BarPlot(double[] xs, double[] ys, double[] yErr, double[] yOffsets, BarPlotType barPlotType)
        {
            Positions = new[] { xs };
            Values = new[] { ys };
        }

        /// <summary>
        /// Vertical bars stand on the X positions and rise along Y; horizontal bars lie on the Y
        /// positions and run along X.
        /// </summary>
        public void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            using (Pen pen = GDI.Pen(Color.Black, BorderLineWidth))
            {
                for (int series = 0; series < Values.Length; series++)
                {
                    double valueBase = ValueBase[Math.Min(series, ValueBase.Length - 1)];
                    using (Brush brush = GDI.Brush(DrawColors[series % DrawColors.Length]))
                    {
                        for (int i = 0; i < Values[series].Length; i++)
                        {
                            double position = Positions[series][i];
                            double low = Math.Min(valueBase, Values[series][i]);
                            double high = Math.Max(valueBase, Values[series][i]);
                            RectangleF bar = Orientation == Orientation.Vertical
                                ? RectangleF.FromLTRB(dims.GetPixelX(position - BarWidth / 2), dims.GetPixelY(high), dims.GetPixelX(position + BarWidth / 2), dims.GetPixelY(low))
                                : RectangleF.FromLTRB(dims.GetPixelX(low), dims.GetPixelY(position + BarWidth / 2), dims.GetPixelX(high), dims.GetPixelY(position - BarWidth / 2));
                            gfx.FillRectangle(brush, bar);
                            if (BorderLineWidth > 0)
                                gfx.DrawRectangle(pen, bar.X, bar.Y, bar.Width, bar.Height);
                        }
                    }
                }
            }
        }
    }
}
