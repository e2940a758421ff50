/*
 * Tests a rectangular zoom area given in data units: setting its edges by boundary or center,
 * reading them back, validating them, moving or resizing it by drags, and drawing its brackets.
 * ZoomArea is used through a small subclass. Positions are compared with half a unit of slack.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using EventBus;
using ScottPlot;
using ScottPlot.Plottable;
using Xunit;

namespace Plottables.Tests
{
    public class ZoomRectangleAreaTests
    {
        [Fact]
        public void ValidateDataLogsANaNPositionThroughTheEventBus()
        {
            PlotHost host = Figure.Host();
            var area = new ZoomRectangleArea(host.Dimensions, host.XAxis, host.YAxis);
            var messages = new List<string>();
            // Collects every message from the shared EventBroker log event, so the validation text
            // can be found afterwards.
            EventBroker.Instance.GetEvent<LogEventArgs>().Subscribe((sender, args) => messages.Add(args.Message));

            Assert.True(area.ValidateData());
            area.Y1 = double.NaN;

            Assert.False(area.ValidateData());
            // Y1 comes third in the x1, x2, y1, y2 order, matching position3.
            Assert.Contains("position3 must be a valid number", messages);
        }

        [Fact]
        public void SetAreaBoundaryAndSetAreaCenterPlaceItByUnits()
        {
            PlotHost host = Figure.Host();
            var area = new ZoomRectangleArea(host.Dimensions, host.XAxis, host.YAxis);

            area.SetAreaBoundary(host.Dimensions, host.XAxis, host.YAxis, 20, 60, -10, 30);
            AssertArea(area, 20, 60, -10, 30);

            // Centering keeps the 40 by 40 size: center (50, 0) gives x 30 to 70 and y -20 to 20.
            area.SetAreaCenter(host.Dimensions, host.XAxis, host.YAxis, 50, 0);
            AssertArea(area, 30, 70, -20, 20);
        }

        [Fact]
        public void ABodyDragMovesItAndAnEdgeDragResizesIt()
        {
            PlotHost host = Figure.Host();
            var area = new ZoomRectangleArea(host.Dimensions, host.XAxis, host.YAxis) { IsVisible = true };
            host.Plottables.Add(area);
            area.SetAreaBoundary(host.Dimensions, host.XAxis, host.YAxis, 30, 70, -20, 20);
            PlotDimensions dims = host.Dimensions;

            // Pressing at the center grabs the body; a 10-unit move shifts both x edges, 30..70 to
            // 40..80.
            Figure.Drag(host, dims.GetPixelX(50), dims.GetPixelY(0), dims.GetPixelX(60), dims.GetPixelY(0));
            AssertArea(area, 40, 80, -20, 20);

            // Pressing two pixels inside the right edge grabs only that edge, so the same move
            // pushes x2 alone to 90.
            Figure.Drag(host, dims.GetPixelX(80) - 2, dims.GetPixelY(0), dims.GetPixelX(90) - 2, dims.GetPixelY(0));
            AssertArea(area, 40, 90, -20, 20);

            // Screen y grows downward, so + 2 is just inside the top edge at 20; dragging to 30
            // raises y2 only.
            Figure.Drag(host, dims.GetPixelX(60), dims.GetPixelY(20) + 2, dims.GetPixelX(60), dims.GetPixelY(30) + 2);
            AssertArea(area, 40, 90, -20, 30);
        }

        [Fact]
        public void ANullBoundaryKeepsThatEdge()
        {
            PlotHost host = Figure.Host();
            var area = new ZoomRectangleArea(host.Dimensions, host.XAxis, host.YAxis);
            area.SetAreaBoundary(host.Dimensions, host.XAxis, host.YAxis, 10, 45, 2, 9);

            // A null keeps that edge: x2 stays 45 and y1 stays 2.
            area.SetAreaBoundary(host.Dimensions, host.XAxis, host.YAxis, 0, null, null, 12);

            AssertArea(area, 0, 45, 2, 12);

            var zoom = new CallerZoomArea(host);
            zoom.SetAreaBoundary(host.Dimensions, host.XAxis, host.YAxis, 10, 45, 2, 9);
            zoom.SetAreaBoundaryOnly(0, null, null, 12);
            // The tuple form keeps the same rule, changing x2 alone to 40.
            zoom.SetAreaBoundaryOnly((null, 40, null, null));
            var (x1, x2, y1, y2) = zoom.GetAreaValue();
            Assert.Equal((0, 40, 2, 12), (Math.Round(x1), Math.Round(x2), Math.Round(y1), Math.Round(y2)));
        }

        [Fact]
        public void SetAreaBoundaryOnlySlidesABoxAboveTheFigureBackInside()
        {
            PlotHost host = Figure.Host();
            var area = new ZoomRectangleArea(host.Dimensions, host.XAxis, host.YAxis);

            // The y range 10 to 60 overruns the top; the call returns false, keeps the height 50
            // and moves the box down by 10.
            Assert.False(area.SetAreaBoundaryOnly(10, 30, 10, 60));

            AssertArea(area, 10, 30, 0, 50);
        }

        [Fact]
        public void ZoomAreaIsCenteredByUnitsAndDrawsItsBracketsOnlyWhenFocused()
        {
            PlotHost host = Figure.Host();
            var area = new CallerZoomArea(host) { Color = Color.Yellow };
            host.Plottables.Add(area);

            area.SetAreaCenter(host.Dimensions, host.XAxis, host.YAxis, 70, 0);
            var (x1, x2, _, _) = area.GetAreaValue(host.XAxis, host.YAxis);
            // The midpoint of x1 and x2 must land within half a unit of 70.
            Assert.Equal(70, (x1 + x2) / 2, 0.5);

            // One pixel inside the left edge at mid-height, where a bracket shows only while
            // IsFocused is true.
            float bracketX = host.Dimensions.GetPixelX(x1) + 1;
            float middleY = host.Dimensions.GetPixelY(0);
            Assert.False(Figure.HasColor(host.Render(), bracketX, middleY, Color.Yellow));
            area.IsFocused = true;
            Assert.True(Figure.HasColor(host.Render(), bracketX, middleY, Color.Yellow));
        }

        [Fact]
        public void ZoomAreaReadsYBackAsSetOnEveryRead()
        {
            PlotHost host = Figure.Host();
            var area = new CallerZoomArea(host);

            area.SetAreaBoundary(host.Dimensions, host.XAxis, host.YAxis, 10, 45, 2, 9);
            // Reading twice checks that a read leaves the stored y values unchanged.
            for (int read = 0; read < 2; read++)
            {
                var (_, _, y1, y2) = area.GetAreaValue();
                Assert.Equal(2, y1, 0.5);
                Assert.Equal(9, y2, 0.5);
            }

            area.SetAreaCenter(host.Dimensions, host.XAxis, host.YAxis, 30, 5);
            var (_, _, low, high) = area.GetAreaValue();
            Assert.Equal(5, (low + high) / 2, 0.5);
        }

        /// <summary>
        /// Reads all four edges and allows half a unit on each.
        /// </summary>
        private static void AssertArea(ZoomRectangleArea area, double xMin, double xMax, double yMin, double yMax)
        {
            var (x1, x2, y1, y2) = area.GetAreaValue();
            Assert.Equal(xMin, x1, 0.5);
            Assert.Equal(xMax, x2, 0.5);
            Assert.Equal(yMin, y1, 0.5);
            Assert.Equal(yMax, y2, 0.5);
        }

        /// <summary>
        /// ZoomArea is abstract; this stands for the caller that derives from it.
        /// </summary>
        private class CallerZoomArea : ZoomArea
        {
            public CallerZoomArea(PlotHost host) : base(host.Dimensions, host.XAxis, host.YAxis)
            {
            }
        }
    }
}
