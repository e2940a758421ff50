// Stand-in for the plotting core: GDI+ objects made from the plot's own settings.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ScottPlot.Drawing
{
    public static class GDI
    {
        public static Brush Brush(Color color, Color? hatchColor = null, HatchStyle hatchStyle = HatchStyle.None) => new SolidBrush(color);

        public static Pen Pen(Color color, double width = 1, LineStyle lineStyle = LineStyle.Solid, bool rounded = false)
        {
            var pen = new Pen(color, (float)width);
            if (lineStyle == LineStyle.Dash)
                pen.DashStyle = DashStyle.Dash;
            if (rounded)
            {
                // libgdiplus fills the gaps of a dashed pen that has round start and end caps, so
                // a dashed pen rounds the ends of its dashes instead.
                if (lineStyle == LineStyle.Dash)
                    pen.DashCap = DashCap.Round;
                else
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                }
                pen.LineJoin = LineJoin.Round;
            }
            return pen;
        }

        /// <summary>
        /// A Graphics that draws on the bitmap, clipped to the data area unless told otherwise.
        /// </summary>
        public static Graphics Graphics(Bitmap bmp, PlotDimensions dims, bool lowQuality, bool clipToDataArea = true)
        {
            var gfx = System.Drawing.Graphics.FromImage(bmp);
            gfx.SmoothingMode = lowQuality ? SmoothingMode.None : SmoothingMode.AntiAlias;
            if (clipToDataArea)
                gfx.SetClip(new RectangleF(dims.DataOffsetX, dims.DataOffsetY, dims.DataWidth, dims.DataHeight));
            return gfx;
        }

        public static StringFormat StringFormat(HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment)
        {
            return new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = verticalAlignment == VerticalAlignment.Upper ? StringAlignment.Near : StringAlignment.Center,
            };
        }
    }
}
