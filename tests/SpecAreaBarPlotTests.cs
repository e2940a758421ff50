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
            spec.InitRectangleArea(20, 40, -20, 20);
            PlotDimensions dims = host.Dimensions;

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

        [Fact]
        public void IsInPolygonTellsPointsInsideItsVertexesFromOutside()
        {
            PlotHost host = Figure.Host();
            var spec = new SpecAreaBarPlot(host.Dimensions, host.XAxis, host.YAxis);
            spec.InitRectangleArea(20, 40, -20, 20);

            spec.Vertexes = spec.GetVertexes();

            Assert.True(spec.IsInPolygon(new PointF(30, 0)));
            Assert.True(spec.IsInPolygon(new PointF(39, 19)));
            Assert.False(spec.IsInPolygon(new PointF(45, 0)));
            Assert.False(spec.IsInPolygon(new PointF(30, 25)));
        }
    }
}
