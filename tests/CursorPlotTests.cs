/*
 * Runs a CursorPlot through a PlotHost, either from the Figure helpers or built with an explicit
 * size and axis limits. Each test adds a cursor, sends presses or drags in pixel coordinates, then
 * reads the line positions back with GetPosition or looks for colours in the rendered bitmap.
 * AddCursor gives the labels a blue background so that label pixels can be found by colour.
 */
using System;
using System.Drawing;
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
            // The first two values are lines A and B in axis units. For a horizontal cursor they
            // are Y values, and otherwise they are X values. The two arrays are only filled with
            // zeros.
            var cursor = new CursorPlot(dims, horizontal) { LinePositions = (20, 40, new double[] { 0, 0 }, new double[] { 0, 0 }) };
            host.Plottables.Add(cursor);
            int dragged = 0;
            cursor.Dragged += (sender, args) => dragged++;

            // Horizontal lines are grabbed on their Y value and moved along Y from 20 to 30 at X
            // 50. Vertical lines are moved along X from 20 to 30 at Y 0.
            if (horizontal)
                Figure.Drag(host, dims.GetPixelX(50), dims.GetPixelY(20), dims.GetPixelX(50), dims.GetPixelY(30));
            else
                Figure.Drag(host, dims.GetPixelX(20), dims.GetPixelY(0), dims.GetPixelX(30), dims.GetPixelY(0));

            // The 0.5-unit tolerance absorbs the pixel-to-unit conversion. B must stay at 40, and
            // a single drag must raise Dragged exactly once.
            Assert.Equal(30, cursor.GetPosition(CursorPlot.LineFocus.A), 0.5);
            Assert.Equal(40, cursor.GetPosition(CursorPlot.LineFocus.B), 0.5);
            Assert.Equal(1, dragged);
        }

        [Fact]
        public void APressOnAHandleRaisesMouseDown()
        {
            PlotHost host = Figure.Host();
            PlotDimensions dims = host.Dimensions;
            CursorPlot cursor = AddCursor(host, false, 30, 70);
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
            CursorPlot cursor = AddCursor(host, false, 30, 70);
            // Setting the fifth flag turns on the lock mode. In that mode, dragging B from 70 to
            // 10 leaves it at 40 instead of following the mouse.
            cursor.Visiable = (true, true, true, true, true);
            host.Render();

            Figure.Drag(host, dims.GetPixelX(70), dims.GetPixelY(0), dims.GetPixelX(10), dims.GetPixelY(0));
            Assert.Equal(40, cursor.GetPosition(CursorPlot.LineFocus.B), 0.5);

            // Rendering puts B back at LinePositions.
            cursor.Visiable = (true, true, true, true, false);
            host.Render();
            Figure.Drag(host, dims.GetPixelX(70), dims.GetPixelY(0), dims.GetPixelX(10), dims.GetPixelY(0));
            // With the fifth flag cleared, B follows the same drag all the way to 10.
            Assert.Equal(10, cursor.GetPosition(CursorPlot.LineFocus.B), 0.5);
        }

        [Theory]
        [InlineData(20)]
        [InlineData(5)]
        public void HorizontalCursorsPutTheirJoiningLineAndLabelsBesideTheLeftEdge(double a)
        {
            // Lines at a and -a sit symmetrically about zero. For a = 20 they are 40 units apart,
            // and for a = 5 only 10 units apart.
            var host = new PlotHost(400, 300, new AxisLimits(-50, 50, -50, 50));
            PlotDimensions dims = host.Dimensions;
            AddCursor(host, true, a, -a);

            Bitmap bmp = host.Render();

            // The joining line and label A start 18 pixels in from the left edge, whether the
            // labels stack (lines far apart) or stand side by side (lines close together).
            Assert.True(Figure.HasColorIn(bmp, new Rectangle(16, (int)dims.GetPixelY(a), 5, (int)(dims.GetPixelY(-a) - dims.GetPixelY(a))), Color.FromArgb(127, 127, 127)));
            Assert.True(Figure.HasColor(bmp, 30, dims.GetPixelY(a) + 5, Color.Blue));
        }

        [Fact]
        public void VerticalLabelsShareTheTopRowWhenThePixelGapHasRoom()
        {
            // An 800-pixel width puts the lines at -40 and 40 far enough apart in pixels for both
            // labels to share the top row.
            var host = new PlotHost(800, 300, new AxisLimits(-50, 50, -50, 50));
            PlotDimensions dims = host.Dimensions;
            AddCursor(host, false, -40, 40);

            Bitmap bmp = host.Render();

            // Label B opens leftward from line B, 35 pixels below the top.
            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(40) - 20, dims.DataOffsetY + 40, Color.Blue));
        }

        [Fact]
        public void WithNoRoomLabelAStaysOnTheTopRow()
        {
            PlotHost host = Figure.Host();
            PlotDimensions dims = host.Dimensions;
            // Lines at 45 and 55 are too close in pixels for the labels to share the top row. A
            // blue pixel 10 pixels right of line A, 40 pixels down, shows that label A still sits
            // there.
            AddCursor(host, false, 45, 55);

            Bitmap bmp = host.Render();

            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(45) + 10, dims.DataOffsetY + 40, Color.Blue));
        }

        [Fact]
        public void TheCentreLabelIsAlignedFromItsNewPosition()
        {
            PlotHost host = Figure.Host();
            PlotDimensions dims = host.Dimensions;
            CursorPlot cursor = AddCursor(host, false, 85, 95);

            // The lines are moved only after construction, so the centre label must be placed from
            // the new midpoint (1 + 10) / 2 = 5.5 at render time.
            cursor.LinePositions = (1, 10, new double[] { 0, 0 }, new double[] { 0, 0 });
            Bitmap bmp = host.Render();

            // Only the centre label, opening rightward from X 5.5, reaches this column.
            Assert.True(Figure.HasColorIn(bmp, new Rectangle((int)dims.GetPixelX(5.5) + 150, 0, 6, host.Height), Color.Blue));
        }

        [Fact]
        public void CentreLabelsNeedNamesOfTheirLengthOnlyWhenNamesAreSet()
        {
            PlotHost host = Figure.Host();
            CursorPlot cursor = AddCursor(host, false, 30, 70);
            // The third element gives two centre texts. With DataName unset they render without
            // error. Once DataName holds a single name, its length no longer matches the two texts
            // and rendering throws.
            cursor.TextLables = ("A", "B", new[] { "x", "y" });

            Assert.Null(Record.Exception(() => host.Render()));
            cursor.DataName = new[] { "n" };
            Assert.ThrowsAny<Exception>(() => host.Render());
        }

        /// <summary>
        /// Every cursor built here gets labels A, B and C and a blue text background, which the
        /// colour checks above rely on.
        /// </summary>
        private static CursorPlot AddCursor(PlotHost host, bool horizontal, double a, double b)
        {
            var cursor = new CursorPlot(host.Dimensions, horizontal)
            {
                TextLables = ("A", "B", new[] { "C" }),
                TextBackgroundColor = Color.Blue,
                LinePositions = (a, b, new double[] { 0, 0 }, new double[] { 0, 0 }),
            };
            host.Plottables.Add(cursor);
            return cursor;
        }
    }
}
