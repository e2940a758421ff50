// Stand-in for the plotting core: horizontal and vertical lines across the data area that can be
// dragged within limits. Positions and drag calls are in axis units.
using System;
using System.Drawing;
using ScottPlot.Drawing;

namespace ScottPlot.Plottable
{
    public abstract class AxisLine
    {
        protected double Position;
        private readonly bool _IsHorizontal;

        /// <summary>
        /// Distance from the press to the line, kept so a drag does not make the line jump to the
        /// mouse.
        /// </summary>
        private double _GrabOffset;

        public Color Color { get; set; } = Color.Black;
        public double LineWidth { get; set; } = 1;
        public LineStyle LineStyle { get; set; } = LineStyle.Solid;
        public string Label { get; set; }
        public bool IsVisible { get; set; } = true;
        public double DragLimitMin = double.NegativeInfinity;
        public double DragLimitMax = double.PositiveInfinity;

        protected AxisLine(bool isHorizontal)
        {
            _IsHorizontal = isHorizontal;
        }

        public void RecordMouseDownPosition(double coordinateX, double coordinateY)
        {
            _GrabOffset = Position - (_IsHorizontal ? coordinateY : coordinateX);
        }

        public void DragTo(double coordinateX, double coordinateY, bool fixedSize)
        {
            double position = (_IsHorizontal ? coordinateY : coordinateX) + _GrabOffset;
            Position = Math.Max(DragLimitMin, Math.Min(DragLimitMax, position));
        }

        public void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            if (!IsVisible)
                return;

            using (Pen pen = GDI.Pen(Color, LineWidth, LineStyle))
            {
                if (_IsHorizontal)
                {
                    float y = dims.GetPixelY(Position);
                    gfx.DrawLine(pen, dims.DataOffsetX, y, dims.DataOffsetX + dims.DataWidth, y);
                }
                else
                {
                    float x = dims.GetPixelX(Position);
                    gfx.DrawLine(pen, x, dims.DataOffsetY, x, dims.DataOffsetY + dims.DataHeight);
                }
            }
        }
    }

    public class HLine : AxisLine
    {
        public double Y { get => Position; set => Position = value; }

        public HLine() : base(true)
        {
        }
    }

    public class VLine : AxisLine
    {
        public double X { get => Position; set => Position = value; }

        public VLine() : base(false)
        {
        }
    }
}
