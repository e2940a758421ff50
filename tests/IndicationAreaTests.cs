/*
 * Checks the indication-area markers. HT markers run along the top of the data area and move in X,
 * and VL markers run along the left edge and move in Y. The tests drag markers through a PlotHost
 * and read GetIndicationValue in pixels. They also convert a marker's pixel span to axis limits
 * and look for the label colour beside the arrow and triangle variants.
 */
using System;
using System.Drawing;
using ScottPlot;
using ScottPlot.Plottable;
using Xunit;

namespace Plottables.Tests
{
    public class IndicationAreaTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MovesWithADragAndStaysInsideItsLimits(bool horizontal)
        {
            PlotHost host = Figure.Host();
            PlotDimensions dims = host.Dimensions;
            IndicationArea marker = horizontal ? new HTIndicationArea(dims, false) : new VLIndicationArea(dims, false);
            host.Plottables.Add(marker);
            // GetIndicationValue is compared with pixel positions throughout, so start + 40 means
            // 40 pixels further along.
            double start = marker.GetIndicationValue();
            // The marker's edge of the data area is 12 pixels in from the left or the top.
            double fixedAxis = horizontal ? dims.DataOffsetY + 12 : dims.DataOffsetX + 12;

            DragAlong(host, horizontal, fixedAxis, start, start + 40);
            Assert.Equal(start + 40, marker.GetIndicationValue(), 0.5);

            // Dragging 1000 pixels past the limit leaves the value 12 pixels short of the data
            // area's far edge instead of following the mouse.
            DragAlong(host, horizontal, fixedAxis, start + 40, start + 1000);
            double end = horizontal ? dims.DataOffsetX + dims.DataWidth : dims.DataOffsetY + dims.DataHeight;
            Assert.Equal(end - 12, marker.GetIndicationValue(), 0.5);
        }

        [Fact]
        public void AxisLimitsGiveTheMarkersSpanInAxisUnits()
        {
            PlotDimensions dims = Figure.Dims();
            var top = new HTIndicationArea(dims, false);
            var left = new VLIndicationArea(dims, false);

            AxisLimits x = top.GetAxisLimits();
            AxisLimits y = left.GetAxisLimits();

            // X1, X2, Y1 and Y2 are pixel coordinates. For the left marker, Y1 maps to YMax and Y2
            // to YMin because pixel Y grows downward.
            Assert.Equal(dims.GetCoordinateX((float)top.X1), x.XMin, 3);
            Assert.Equal(dims.GetCoordinateX((float)top.X2), x.XMax, 3);
            Assert.Equal(dims.GetCoordinateY((float)left.Y2), y.YMin, 3);
            Assert.Equal(dims.GetCoordinateY((float)left.Y1), y.YMax, 3);
        }

        [Fact]
        public void ArrowAndTriangleMarkersDrawTheirLabelBesideTheMarker()
        {
            PlotHost host = Figure.Host();
            PlotDimensions dims = host.Dimensions;
            var arrow = new VLArrowIndicationArea(dims, false) { Label = "Trig", Color = Color.Yellow };
            var triangle = new HTTriangleIndicationArea(dims, false) { Label = "Trig", Color = Color.Cyan };
            host.Plottables.Add(arrow);
            host.Plottables.Add(triangle);

            Bitmap bmp = host.Render();

            int arrowTop = (int)Math.Min(arrow.Y1, arrow.Y2);
            // The arrow's label is expected 25 to 85 pixels right of the data area's left edge,
            // from the top of the arrow down.
            Assert.True(Figure.HasColorIn(bmp, new Rectangle((int)dims.DataOffsetX + 25, arrowTop, 60, 25), Color.Yellow));
            // The test takes the triangle's left pixel from Y1 and Y2. Cyan must appear to the
            // right of the triangle and none in the 55 pixels ending 5 pixels to its left.
            int triangleLeft = (int)Math.Min(triangle.Y1, triangle.Y2);
            Assert.True(Figure.HasColorIn(bmp, new Rectangle(triangleLeft + 25, (int)dims.DataOffsetY, 60, 30), Color.Cyan));
            Assert.False(Figure.HasColorIn(bmp, new Rectangle(triangleLeft - 60, (int)dims.DataOffsetY, 55, 30), Color.Cyan));
        }

        /// <summary>
        /// The drag runs along X for HT markers and along Y for VL markers, with the other
        /// coordinate held at fixedAxis.
        /// </summary>
        private static void DragAlong(PlotHost host, bool horizontal, double fixedAxis, double from, double to)
        {
            if (horizontal)
                Figure.Drag(host, from, fixedAxis, to, fixedAxis);
            else
                Figure.Drag(host, fixedAxis, from, fixedAxis, to);
        }
    }
}
