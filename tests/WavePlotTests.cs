/*
 * Renders wave-type plottables to a bitmap and checks single pixels, mapped from data units
 * through the plot dimensions, for the trace color. Sample i of a YTs row is expected at x =
 * OffsetX + i / SampleRate. With SampleRate 0.1 and OffsetX 10, the samples sit at x = 10, 20, 30
 * and so on. A LineWidth of 3 keeps each checked pixel on the trace.
 */
using System.Drawing;
using System.Linq;
using ScottPlot;
using ScottPlot.Plottable;
using Xunit;

namespace Plottables.Tests
{
    public class WavePlotTests
    {
        [Fact]
        public void WavePlotDrawsEachSampleAtItsTimeAndValue()
        {
            var dims = Figure.Dims();
            var wave = new WavePlot { YTs = new double[,] { { 0, 20, -20, 0 } }, SampleRate = 0.1, OffsetX = 10, LineWidth = 3, Color = Color.Yellow };

            Bitmap bmp = Figure.Render(wave, dims);

            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(20), dims.GetPixelY(20), Color.Yellow));
            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(30), dims.GetPixelY(-20), Color.Yellow));
            // (20, -20) lies off the trace, between the sample at x = 20 and the one at x = 30, so
            // it must stay clear.
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(20), dims.GetPixelY(-20), Color.Yellow));
        }

        [Fact]
        public void DigitalWavePlotHoldsEachLevelUntilTheNextSample()
        {
            var dims = Figure.Dims();
            var wave = new DigitalWavePlot { YTs = new double[,] { { 0, 20 } }, SampleRate = 0.1, OffsetX = 10, LineWidth = 3, Color = Color.Yellow };

            Bitmap bmp = Figure.Render(wave, dims);

            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(15), dims.GetPixelY(0), Color.Yellow));
            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(20), dims.GetPixelY(10), Color.Yellow));
            // A straight line from (10, 0) to (20, 20) would pass (15, 10), so its absence shows
            // the level 0 is held until the step at x = 20.
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(15), dims.GetPixelY(10), Color.Yellow));
        }

        [Fact]
        public void MarkerTrianglesHangFromTheTopAtEachSampleValue()
        {
            var host = new PlotHost(400, 300, new AxisLimits(20, 120, -50, 50));
            PlotDimensions dims = host.Dimensions;
            // Here the YTs values are read as x positions: yellow triangles at 30, 50 and 70, cyan
            // at 100, all within the x limits 20 to 120.
            host.Plottables.Add(new MarkerTrianglesPlot { YTs = new double[,] { { 30, 50, 70 } }, TriangleColor = Color.Yellow });
            host.Plottables.Add(new MarkerTrianglesPlot { YTs = new double[,] { { 100 } }, TriangleColor = Color.Cyan });

            Bitmap bmp = host.Render();

            // DataOffsetY + 3 is three pixels below the top of the data area, where each triangle
            // is expected.
            foreach (double x in new double[] { 30, 50, 70 })
                Assert.True(Figure.HasColor(bmp, dims.GetPixelX(x), dims.DataOffsetY + 3, Color.Yellow));
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(40), dims.DataOffsetY + 3, Color.Yellow));
            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(100), dims.DataOffsetY + 3, Color.Cyan));
        }

        [Fact]
        public void ADashedWaveLeavesGapsAlongItsTrace()
        {
            var dims = Figure.Dims();
            // SampleRate 0.0125 puts the two zero samples 80 units apart, at x = 10 and x = 90,
            // giving a flat line on y = 0.
            var wave = new WavePlot { YTs = new double[,] { { 0, 0 } }, SampleRate = 0.0125, OffsetX = 10, LineWidth = 3, LineStyle = LineStyle.Dash, Color = Color.Yellow };

            Bitmap bmp = Figure.Render(wave, dims);

            // Every column from x = 20 to x = 80 is scanned with tolerance 0, and both a yellow
            // and a non-yellow pixel must occur.
            int[] columns = Enumerable.Range((int)dims.GetPixelX(20), (int)(dims.GetPixelX(80) - dims.GetPixelX(20))).ToArray();
            Assert.Contains(columns, x => Figure.HasColor(bmp, x, dims.GetPixelY(0), Color.Yellow, 0));
            Assert.Contains(columns, x => !Figure.HasColor(bmp, x, dims.GetPixelY(0), Color.Yellow, 0));
        }

        [Fact]
        public void RadioFrequencyPlotSharesOffsetWithItsTracesAndDrawsOnlyVisibleOnes()
        {
            var dims = Figure.Dims();
            var rf = new RadioFrequencyPlot();
            // The tuples share one order, so the nth data, color and visibility belong to the same
            // trace.
            rf.YTsAll = (new double[,] { { 10, 10 } }, new double[,] { { 20, 20 } }, new double[,] { { 30, 30 } }, new double[,] { { 40, 40 } });
            rf.ColorAll = (Color.Yellow, Color.Red, Color.Cyan, Color.Blue);
            rf.IsVisibleAll = (true, false, true, false);
            rf.SampleRate = 0.05;
            // SampleRate 0.05 with OffsetX 50 puts each trace's samples at x = 50 and 70, so x =
            // 40 lies before them.
            rf.OffsetX = 50;
            rf.RFPlotNormal.LineWidth = rf.RFPlotMaxHold.LineWidth = 3;

            Bitmap bmp = Figure.Render(rf, dims);

            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(60), dims.GetPixelY(10), Color.Yellow));
            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(60), dims.GetPixelY(30), Color.Cyan));
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(40), dims.GetPixelY(10), Color.Yellow));
            // Red and blue are hidden, so their levels must stay clear.
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(60), dims.GetPixelY(20), Color.Red));
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(60), dims.GetPixelY(40), Color.Blue));
        }
    }
}
