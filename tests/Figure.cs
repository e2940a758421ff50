using System;
using System.Drawing;
using ScottPlot;
using ScottPlot.Plottable;

namespace Plottables.Tests
{
    /// <summary>
    /// A 400 by 300 figure whose data area shows X from 0 to 100 and Y from -50 to 50.
    /// </summary>
    internal static class Figure
    {
        public static PlotDimensions Dims() => new PlotDimensions(300, new RectangleF(40, 20, 340, 250), new AxisLimits(0, 100, -50, 50));

        public static Bitmap Render(IPlottable plottable, PlotDimensions dims)
        {
            var bmp = new Bitmap(400, 300);
            using (Graphics gfx = Graphics.FromImage(bmp))
            {
                gfx.Clear(Color.Black);
                plottable.Render(dims, gfx, bmp);
            }
            return bmp;
        }

        /// <summary>
        /// Whether a pixel within radius of (x, y) is close to the colour.
        /// </summary>
        public static bool HasColor(Bitmap bmp, double x, double y, Color color, int radius = 1)
        {
            for (int dx = -radius; dx <= radius; dx++)
            {
                for (int dy = -radius; dy <= radius; dy++)
                {
                    Color pixel = bmp.GetPixel((int)Math.Round(x) + dx, (int)Math.Round(y) + dy);
                    if (Math.Abs(pixel.R - color.R) + Math.Abs(pixel.G - color.G) + Math.Abs(pixel.B - color.B) < 90)
                        return true;
                }
            }
            return false;
        }
    }
}
