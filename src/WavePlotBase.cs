using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ScottPlot.Drawing;
using ScottPlot.MinMaxSearchStrategies;

namespace ScottPlot.Plottable
{
    /// <summary>
    /// Evenly sampled series: each row of YTs is one series, and sample j of a row sits at
    /// X = OffsetX + j * SamplePeriod.
    /// </summary>
    public abstract class WavePlotBase<T> : IPlottable
    {
        protected T[,] _YTs = new T[0, 0];

        /// <summary>
        /// One row per series. Null is kept as an empty matrix, and setting the matrix makes every
        /// column renderable.
        /// </summary>
        public T[,] YTs
        {
            get => _YTs;
            set
            {
                _YTs = value ?? new T[0, 0];
                MinRenderIndex = 0;
                MaxRenderIndex = _YTs.GetLength(1) - 1;
            }
        }

        public double SampleRate { get; set; } = 1;
        public double SamplePeriod => 1 / SampleRate;
        public double OffsetX { get; set; }

        /// <summary>
        /// First and last column drawn, both included.
        /// </summary>
        public int MinRenderIndex { get; set; }
        public int MaxRenderIndex { get; set; } = -1;

        public Color Color { get; set; } = Color.Green;
        public double LineWidth { get; set; } = 1;
        public LineStyle LineStyle { get; set; } = LineStyle.Solid;
        public string Label { get; set; }
        public int PointCount => _YTs.GetLength(1);
        public IMinMaxSearchStrategy<T> Strategy { get; set; }
        public bool IsVisible { get; set; } = true;
        public int XAxisIndex { get; set; } = 0;
        public int YAxisIndex { get; set; } = 0;

        protected virtual Color RenderColor => Color;

        /// <summary>
        /// Draws every row as a line, clipped to the data area.
        /// </summary>
        public virtual void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            using (Graphics clipped = GDI.Graphics(bmp, dims, lowQuality))
            using (Pen pen = GDI.Pen(RenderColor, LineWidth, LineStyle, true))
            {
                lock (_YTs.SyncRoot)
                {
                    for (int row = 0; row < _YTs.GetLength(0); row++)
                    {
                        List<PointF> points = GetPoints(dims, row);
                        if (points.Count > 1)
                            clipped.DrawLines(pen, points.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Pixel positions of the renderable samples of one row.
        /// </summary>
        protected virtual List<PointF> GetPoints(PlotDimensions dims, int row)
        {
            var points = new List<PointF>();
            int last = Math.Min(MaxRenderIndex, PointCount - 1);
            for (int j = Math.Max(MinRenderIndex, 0); j <= last; j++)
                points.Add(new PointF(dims.GetPixelX(OffsetX + j * SamplePeriod), dims.GetPixelY(Convert.ToDouble(_YTs[row, j]))));
            return points;
        }

        public LegendItem[] GetLegendItems()
        {
            return new LegendItem[] { new LegendItem { label = Label, color = Color, lineStyle = LineStyle, lineWidth = LineWidth } };
        }

        /// <summary>
        /// X spans the samples and Y the lowest to highest sample of all rows, as found by Strategy.
        /// </summary>
        public AxisLimits GetAxisLimits()
        {
            if (PointCount == 0)
                return new AxisLimits();

            double yMin = double.PositiveInfinity;
            double yMax = double.NegativeInfinity;
            for (int row = 0; row < _YTs.GetLength(0); row++)
            {
                Strategy.SourceArray = Enumerable.Range(0, PointCount).Select(j => _YTs[row, j]).ToArray();
                Strategy.MinMaxRangeQuery(0, PointCount - 1, out double low, out double high);
                yMin = Math.Min(yMin, low);
                yMax = Math.Max(yMax, high);
            }
            return new AxisLimits(OffsetX, OffsetX + (PointCount - 1) * SamplePeriod, yMin, yMax);
        }

        public bool ValidateData(bool deep = false) => true;
    }
}
