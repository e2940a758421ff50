using ScottPlot;
using ScottPlot.Plottable;
using Xunit;

namespace Plottables.Tests
{
    public class CursorPlotTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ADragOnLineAMovesIt(bool horizontal)
        {
            PlotHost host = Figure.Host();
            PlotDimensions dims = host.Dimensions;
            var cursor = new CursorPlot(dims, horizontal) { LinePositions = (20, 40, new double[] { 0, 0 }, new double[] { 0, 0 }) };
            host.Plottables.Add(cursor);
            int dragged = 0;
            cursor.Dragged += (sender, args) => dragged++;

            if (horizontal)
                Figure.Drag(host, dims.GetPixelX(50), dims.GetPixelY(20), dims.GetPixelX(50), dims.GetPixelY(30));
            else
                Figure.Drag(host, dims.GetPixelX(20), dims.GetPixelY(0), dims.GetPixelX(30), dims.GetPixelY(0));

            Assert.Equal(30, cursor.GetPosition(CursorPlot.LineFocus.A), 0.5);
            Assert.Equal(40, cursor.GetPosition(CursorPlot.LineFocus.B), 0.5);
            Assert.Equal(1, dragged);
        }

        [Fact]
        public void APressOnAHandleRaisesMouseDown()
        {
            PlotHost host = Figure.Host();
            PlotDimensions dims = host.Dimensions;
            var cursor = new CursorPlot(dims, false) { LinePositions = (30, 70, new double[] { 0, 0 }, new double[] { 0, 0 }) };
            host.Plottables.Add(cursor);
            int pressed = 0;
            cursor.MouseDown += (sender, args) => pressed++;

            // Handle A is 24 pixels square at the top of the data area, centred on line A.
            host.MouseDown(dims.GetPixelX(30), dims.DataOffsetY + 12);

            Assert.Equal(1, pressed);
        }

        [Fact]
        public void LockModeKeepsBAtLeastTheGapFromTheLimitOnASide()
        {
            PlotHost host = Figure.Host();
            PlotDimensions dims = host.Dimensions;
            var cursor = new CursorPlot(dims, false) { LinePositions = (30, 70, new double[] { 0, 0 }, new double[] { 0, 0 }) };
            host.Plottables.Add(cursor);
            cursor.Visiable = (true, true, true, true, true);
            host.Render();

            Figure.Drag(host, dims.GetPixelX(70), dims.GetPixelY(0), dims.GetPixelX(10), dims.GetPixelY(0));
            Assert.Equal(40, cursor.GetPosition(CursorPlot.LineFocus.B), 0.5);

            // Rendering puts B back at LinePositions.
            cursor.Visiable = (true, true, true, true, false);
            host.Render();
            Figure.Drag(host, dims.GetPixelX(70), dims.GetPixelY(0), dims.GetPixelX(10), dims.GetPixelY(0));
            Assert.Equal(10, cursor.GetPosition(CursorPlot.LineFocus.B), 0.5);
        }
    }
}
