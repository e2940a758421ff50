// Stand-in for the plotting core: a text label in a box, anchored at a point in axis units.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ScottPlot.Drawing;

namespace ScottPlot.Plottable
{
    public class Text
    {
        private const float _Padding = 3;

        public string Label { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public Alignment Alignment { get; set; } = Alignment.UpperLeft;

        /// <summary>
        /// Smallest width of the box in pixels.
        /// </summary>
        public float Width { get; set; }
        public Color Color { get; set; } = Color.Black;
        public string FontName { get; set; } = FontFamily.GenericSansSerif.Name;
        public float FontSize { get; set; } = 12;
        public bool FontBold { get; set; }
        public float CornerRadius { get; set; }
        public bool BackgroundFill { get; set; }
        public Color BackgroundColor { get; set; } = Color.White;
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// The text that is drawn and measured.
        /// </summary>
        protected virtual string DisplayText => Label;

        /// <summary>
        /// Pixel size of the box the label is drawn in.
        /// </summary>
        public SizeF LableSize
        {
            get
            {
                using (var bmp = new Bitmap(1, 1))
                using (var gfx = Graphics.FromImage(bmp))
                using (Font font = MakeFont())
                {
                    SizeF size = gfx.MeasureString(DisplayText ?? string.Empty, font);
                    return new SizeF(Math.Max(Width, size.Width + 2 * _Padding), size.Height + 2 * _Padding);
                }
            }
        }

        private Font MakeFont() => new Font(FontName, FontSize, FontBold ? FontStyle.Bold : FontStyle.Regular);

        public void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            if (!IsVisible || string.IsNullOrEmpty(DisplayText))
                return;

            SizeF size = LableSize;
            float x = dims.GetPixelX(X);
            // Only UpperRight moves the box in this stub, and it is never moved vertically, so
            // every other Alignment is drawn like UpperLeft. ScottPlot places the box according to
            // each of its alignments.
            if (Alignment == Alignment.UpperRight)
                x -= size.Width;
            var box = new RectangleF(x, dims.GetPixelY(Y), size.Width, size.Height);

            if (BackgroundFill)
            {
                using (Brush background = GDI.Brush(BackgroundColor))
                using (GraphicsPath path = RoundedRectangle(box, CornerRadius))
                    gfx.FillPath(background, path);
            }
            using (Font font = MakeFont())
            using (Brush brush = GDI.Brush(Color))
            using (StringFormat format = GDI.StringFormat(HorizontalAlignment.Center, VerticalAlignment.Middle))
                gfx.DrawString(DisplayText, font, brush, box, format);
        }

        private static GraphicsPath RoundedRectangle(RectangleF box, float radius)
        {
            var path = new GraphicsPath();
            if (radius <= 0)
            {
                path.AddRectangle(box);
                return path;
            }
            float diameter = radius * 2;
            path.AddArc(box.Left, box.Top, diameter, diameter, 180, 90);
            path.AddArc(box.Right - diameter, box.Top, diameter, diameter, 270, 90);
            path.AddArc(box.Right - diameter, box.Bottom - diameter, diameter, diameter, 0, 90);
            path.AddArc(box.Left, box.Bottom - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
