/*
 * Test helpers for one fixed figure: build its host, render a single plottable onto a black bitmap
 * of the same 400 by 300 size, drive a press, move and release through the host, and test pixels
 * for a colour. Drag goes through the host, so the host decides what is grabbed.
 */
using System;
using System.Drawing;
using ScottPlot;
using ScottPlot.Plottable;

namespace Plottables.Tests
{
    /// <summary>
    /// A 400 by 300 figure, all data area, showing X from 0 to 100 and Y from -50 to 50.
    /// </summary>
    internal static class Figure
    {
        /// <summary>
        /// X scales at 4 pixels per unit and Y at 3, so (50, 0) lands on pixel (200, 150).
        /// </summary>
        public static PlotHost Host() => new PlotHost(400, 300, new AxisLimits(0, 100, -50, 50));

        public static PlotDimensions Dims() => Host().Dimensions;

        /// <summary>
        /// Press, move and release, in figure pixels.
        /// </summary>
        public static void Drag(PlotHost host, double fromX, double fromY, double toX, double toY)
        {
            // A single move carries the grab straight to its target.
            host.MouseDown((float)fromX, (float)fromY);
            host.MouseMove((float)toX, (float)toY);
            host.MouseUp((float)toX, (float)toY);
        }

        public static bool HasColorIn(Bitmap bmp, Rectangle region, Color color)
        {
            for (int x = region.Left; x < region.Right; x++)
            {
                for (int y = region.Top; y < region.Bottom; y++)
                {
                    // Radius 0 tests only the exact pixel.
                    if (HasColor(bmp, x, y, color, 0))
                        return true;
                }
            }
            return false;
        }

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
                    // Points must lie at least radius pixels inside the bitmap, or GetPixel
                    // throws.
                    Color pixel = bmp.GetPixel((int)Math.Round(x) + dx, (int)Math.Round(y) + dy);
                    // Matches when R, G and B differ by less than 90 in total, e.g. (200, 0, 0)
                    // against red is 55.
                    if (Math.Abs(pixel.R - color.R) + Math.Abs(pixel.G - color.G) + Math.Abs(pixel.B - color.B) < 90)
                        return true;
                }
            }
            return false;
        }
    }
}
