/*
 * Checks SpecAreaBarPlot, a rectangle in axis units (RectUnit) laid over rows of samples given in
 * YTs. Samples that fall inside the rectangle feed two histograms, both drawn in BarPlotColor. The
 * tests place the rectangle with InitRectangleArea, drag it through a PlotHost, feed sample rows
 * and look for bar pixels. They also check how InitRectangleArea corrects a rectangle above the
 * figure and how IsInPolygon classifies points.
 */
using System.Drawing;
using System.Linq;
using ScottPlot;
using ScottPlot.Plottable;
using Xunit;

namespace Plottables.Tests
{
    public class SpecAreaBarPlotTests
    {
        [Fact]
        public void ADragMovesTheRectangleByUnits()
        {
            PlotHost host = Figure.Host();
            var spec = new SpecAreaBarPlot(host.Dimensions, host.XAxis, host.YAxis) { IsVisible = true };
            host.Plottables.Add(spec);
            // The arguments are X min, X max, Y min, Y max, as the asserts below read them back.
            spec.InitRectangleArea(20, 40, -20, 20);
            PlotDimensions dims = host.Dimensions;

            // The drag is 10 units right and 5 units up, so every edge shifts by exactly that
            // amount.
            Figure.Drag(host, dims.GetPixelX(30), dims.GetPixelY(0), dims.GetPixelX(40), dims.GetPixelY(5));

            Assert.Equal(30, spec.RectUnit.xmin, 0.5);
            Assert.Equal(50, spec.RectUnit.xmax, 0.5);
            Assert.Equal(-15, spec.RectUnit.ymin, 0.5);
            Assert.Equal(25, spec.RectUnit.ymax, 0.5);
        }

        [Fact]
        public void InitRectangleAreaSlidesARectangleAboveTheFigureBackInside()
        {
            PlotHost host = Figure.Host();
            var spec = new SpecAreaBarPlot(host.Dimensions, host.XAxis, host.YAxis);

            // The requested Y range of 30 to 60 passes the figure's top at 50. The call returns
            // false and slides the rectangle down by 10, keeping its height of 30.
            Assert.False(spec.InitRectangleArea(20, 40, 30, 60));

            Assert.Equal(50, spec.RectUnit.ymax, 0.5);
            Assert.Equal(20, spec.RectUnit.ymin, 0.5);
        }

        [Theory]
        [InlineData(10, true)]
        [InlineData(40, false)]
        public void DrawsBothHistogramsOnlyForSamplesInsideTheRectangle(double sampleValue, bool drawn)
        {
            PlotHost host = Figure.Host();
            // With ZoomRatio 1, sample j is drawn at X j. A value of 10 lies inside the Y range
            // -20 to 20 and is drawn, while 40 lies outside and leaves both histograms empty.
            var spec = new SpecAreaBarPlot(host.Dimensions, host.XAxis, host.YAxis) { IsVisible = true, ZoomRatio = 1 };
            host.Plottables.Add(spec);
            spec.InitRectangleArea(30, 50, -20, 20);
            var samples = new double[1, 100];
            for (int j = 0; j < 100; j++)
                samples[0, j] = sampleValue;
            spec.YTs = samples;
            PlotDimensions dims = host.Dimensions;

            Bitmap bmp = host.Render();

            // Hits per column rise from the bottom; hits per Y bin run from the left.
            Assert.Equal(drawn, Figure.HasColor(bmp, dims.GetPixelX(40), dims.GetPixelY(-49), spec.BarPlotColor, 0));
            Assert.Equal(drawn, Figure.HasColor(bmp, dims.GetPixelX(10), dims.GetPixelY(10), spec.BarPlotColor, 0));
        }

        [Theory]
        [InlineData(0, 1, 101)]
        [InlineData(10, 1, 50)]
        [InlineData(0, 2, 101)]
        [InlineData(-1, 1, 50)]
        public void ARectangleReachingPastTheSamplesReadsThemAll(double offsetX, double zoomRatio, int count)
        {
            PlotHost host = Figure.Host();
            var spec = new SpecAreaBarPlot(host.Dimensions, host.XAxis, host.YAxis) { IsVisible = true, OffsetX = offsetX, ZoomRatio = zoomRatio };
            host.Plottables.Add(spec);
            spec.InitRectangleArea(0, 100, -40, 40);
            // Only the last ten samples lie inside the rectangle's Y range.
            var samples = new double[1, count];
            for (int j = 0; j < count; j++)
                samples[0, j] = j < count - 10 ? 45 : 10;
            spec.YTs = samples;
            PlotDimensions dims = host.Dimensions;

            Bitmap bmp = host.Render();

            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(offsetX + (count - 5) / zoomRatio), dims.GetPixelY(-49), spec.BarPlotColor, 0));
        }

        [Fact]
        public void ASampleOnABinEdgeIsCountedInOneBin()
        {
            PlotHost host = Figure.Host();
            // Four bins over Y -20 to 20 are 10 units tall, with edges at -20, -10, 0, 10 and 20,
            // so every pattern value lies on an edge.
            SpecAreaBarPlot spec = SpecWithFourBins(host, new[] { -10.0, 0, 10 });
            PlotDimensions dims = host.Dimensions;

            Bitmap bmp = host.Render();

            // The 22 columns under the rectangle put 7 or 8 samples in each of the bins from -10, 0
            // and 10; the bars run from X 0.
            foreach (double binCentre in new[] { -5.0, 5, 15 })
            {
                // Bars are as long as their count in X units from 0. Seven or eight hits reach X 3
                // but not X 12, whereas a sample counted in two bins would give a bar of about 15.
                Assert.True(Figure.HasColor(bmp, dims.GetPixelX(3), dims.GetPixelY(binCentre), spec.BarPlotColor, 0));
                Assert.False(Figure.HasColor(bmp, dims.GetPixelX(12), dims.GetPixelY(binCentre), spec.BarPlotColor, 0));
            }
        }

        [Fact]
        public void ARowOutsideTheRectangleAddsNothingToTheOthers()
        {
            PlotHost host = Figure.Host();
            // Only the two rows of 5 fall inside. Together they give 44 hits in the bin from 0 to
            // 10 over 22 columns, a bar longer than 20.
            SpecAreaBarPlot spec = SpecWithFourBins(host, new[] { 5.0 }, new[] { 5.0 }, new[] { 40.0 });
            PlotDimensions dims = host.Dimensions;

            Bitmap bmp = host.Render();

            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(20), dims.GetPixelY(5), spec.BarPlotColor, 0));
        }

        [Fact]
        public void YBinBarsRunFromTheXMinimumByTheirCount()
        {
            var host = new PlotHost(400, 300, new AxisLimits(-50, 50, -50, 50));
            SpecAreaBarPlot spec = SpecWithFourBins(host, new[] { 5.0 });
            PlotDimensions dims = host.Dimensions;

            Bitmap bmp = host.Render();

            // 22 samples in the bin from 0 run from X -50 to -28; the bin from -20 is empty.
            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(-40), dims.GetPixelY(5), spec.BarPlotColor, 0));
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(-20), dims.GetPixelY(5), spec.BarPlotColor, 0));
            // The bin from -20 to -10, centred at -15, gets no samples, so no bar is drawn there.
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(-40), dims.GetPixelY(-15), spec.BarPlotColor, 0));
        }

        /// <summary>
        /// A rectangle over X 30..50 and Y -20..20 split into four Y bins, over one row per pattern,
        /// each row repeating its pattern over 99 samples at X 0..98.
        /// </summary>
        private static SpecAreaBarPlot SpecWithFourBins(PlotHost host, params double[][] patterns)
        {
            // Four bins split the 40-unit Y range of the rectangle set below into 10-unit bins.
            var spec = new SpecAreaBarPlot(host.Dimensions, host.XAxis, host.YAxis) { IsVisible = true, ZoomRatio = 1, NumBarPlotBin = 4 };
            host.Plottables.Add(spec);
            spec.InitRectangleArea(30, 50, -20, 20);
            var samples = new double[patterns.Length, 99];
            for (int row = 0; row < patterns.Length; row++)
                for (int j = 0; j < 99; j++)
                    samples[row, j] = patterns[row][j % patterns[row].Length];
            spec.YTs = samples;
            return spec;
        }

        [Fact]
        public void IsInPolygonTellsPointsInsideItsVertexesFromOutside()
        {
            PlotHost host = Figure.Host();
            var spec = new SpecAreaBarPlot(host.Dimensions, host.XAxis, host.YAxis);
            spec.InitRectangleArea(20, 40, -20, 20);

            // Vertexes is filled from GetVertexes before IsInPolygon is called, and the test
            // checks points against the 20 to 40 by -20 to 20 rectangle. (39, 19) lies just inside
            // a corner, while (45, 0) and (30, 25) lie beyond the right and top edges.
            spec.Vertexes = spec.GetVertexes();

            Assert.True(spec.IsInPolygon(new PointF(30, 0)));
            Assert.True(spec.IsInPolygon(new PointF(39, 19)));
            Assert.False(spec.IsInPolygon(new PointF(45, 0)));
            Assert.False(spec.IsInPolygon(new PointF(30, 25)));
        }
    }
}
