using System.Drawing;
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
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(15), dims.GetPixelY(10), Color.Yellow));
        }

        [Fact]
        public void MarkerTrianglesHangFromTheTopAtEachSampleValue()
        {
            var dims = Figure.Dims();
            var markers = new MarkerTrianglesPlot { YTs = new double[,] { { 20, 50, 70 } }, TriangleColor = Color.Yellow };

            Bitmap bmp = Figure.Render(markers, dims);

            foreach (double x in new double[] { 20, 50, 70 })
                Assert.True(Figure.HasColor(bmp, dims.GetPixelX(x), dims.DataOffsetY + 3, Color.Yellow));
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(35), dims.DataOffsetY + 3, Color.Yellow));
        }

        [Fact]
        public void RadioFrequencyPlotSharesOffsetWithItsTracesAndDrawsOnlyVisibleOnes()
        {
            var dims = Figure.Dims();
            var rf = new RadioFrequencyPlot();
            rf.YTsAll = (new double[,] { { 10, 10 } }, new double[,] { { 20, 20 } }, new double[,] { { 30, 30 } }, new double[,] { { 40, 40 } });
            rf.ColorAll = (Color.Yellow, Color.Red, Color.Cyan, Color.Blue);
            rf.IsVisibleAll = (true, false, true, false);
            rf.SampleRate = 0.05;
            rf.OffsetX = 50;
            rf.RFPlotNormal.LineWidth = rf.RFPlotMaxHold.LineWidth = 3;

            Bitmap bmp = Figure.Render(rf, dims);

            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(60), dims.GetPixelY(10), Color.Yellow));
            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(60), dims.GetPixelY(30), Color.Cyan));
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(40), dims.GetPixelY(10), Color.Yellow));
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(60), dims.GetPixelY(20), Color.Red));
            Assert.False(Figure.HasColor(bmp, dims.GetPixelX(60), dims.GetPixelY(40), Color.Blue));
        }
    }
}
