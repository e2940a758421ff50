/*
 * Checks VisualTriggerPlot regions, which are PolygonConfig objects reached through the trigger's
 * indexer. Changing a region's shape, centre, radius or edge count rebuilds its single polygon. A
 * press inside the body drags the whole polygon, while a press on a vertex drags only that vertex,
 * and a body drag stops at the right edge. Setting Reset rebuilds the shape and raises
 * ReSetCompleted with the region as the sender. MakeTrigger uses axes thousands of units wide,
 * where the built-in shapes are placed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ScottPlot;
using ScottPlot.Plottable;
using Xunit;

namespace Plottables.Tests
{
    public class VisualTriggerPlotTests
    {
        [Theory]
        [InlineData(PolygonShapes.Triangle)]
        [InlineData(PolygonShapes.Rectangle)]
        [InlineData(PolygonShapes.Polygon)]
        public void ARegionOfEachShapeIsGrabbedAndMoved(PolygonShapes shape)
        {
            var (host, trigger) = MakeTrigger();
            PolygonConfig region = trigger[0];
            if (shape == PolygonShapes.Triangle)
            {
                // Triangle is the initial shape, so only a reset builds it.
                region.Reset = true;
            }
            else
            {
                region.PolygonCenter = new PointF(5000, 0);
                region.PolygonRadius = 40;
                region.PolygonEdgeNumber = 6;
                region.PolygonShape = shape;
            }
            List<PointF> before = region.Polygons.Single();
            PlotDimensions dims = host.Dimensions;
            // The average of the vertices lies inside each of these convex shapes and away from
            // every vertex, so the press grabs the body.
            float centerX = dims.GetPixelX(before.Average(p => p.X));
            float centerY = dims.GetPixelY(before.Average(p => p.Y));
            int dragged = 0;
            trigger.Dragged += (sender, args) => dragged++;

            // The pixel offset is 1000 units times PxPerUnitX, so every vertex must end up 1000
            // units further right at the same Y.
            Figure.Drag(host, centerX, centerY, centerX + (float)(1000 * dims.PxPerUnitX), centerY);

            List<PointF> after = region.Polygons.Single();
            Assert.All(before, p => Assert.Contains(after, q => Near(q, new PointF(p.X + 1000, p.Y))));
            Assert.Equal(1, dragged);
        }

        [Fact]
        public void ABodyDraggedPastTheRightEdgeStopsAtIt()
        {
            var (host, trigger) = MakeTrigger();
            PolygonConfig region = trigger[0];
            region.PolygonShape = PolygonShapes.Rectangle;
            PlotDimensions dims = host.Dimensions;

            // The mouse is released 50 pixels beyond the host's width. The body stops with the
            // average of its vertices on XMax, 10000.
            Figure.Drag(host, dims.GetPixelX(5000), dims.GetPixelY(0), host.Width + 50, dims.GetPixelY(0));

            Assert.Equal(dims.XMax, region.Polygons.Single().Average(p => p.X), 2);
        }

        [Fact]
        public void AVertexDragMovesOnlyThatVertex()
        {
            var (host, trigger) = MakeTrigger();
            PolygonConfig region = trigger[0];
            region.PolygonShape = PolygonShapes.Rectangle;
            PlotDimensions dims = host.Dimensions;

            // The rectangle's corners are (4000, ±1000) and (6000, ±1000). Only the corner at
            // (6000, 1000) moves, to (7000, 2000), and it keeps its four-point count.
            Figure.Drag(host, dims.GetPixelX(6000), dims.GetPixelY(1000), dims.GetPixelX(7000), dims.GetPixelY(2000));

            List<PointF> points = region.Polygons.Single();
            Assert.Equal(4, points.Count);
            foreach (var expected in new[] { new PointF(4000, -1000), new PointF(4000, 1000), new PointF(7000, 2000), new PointF(6000, -1000) })
                Assert.Contains(points, p => Near(p, expected));
        }

        [Fact]
        public void ResetRebuildsTheShapeAndRaisesReSetCompleted()
        {
            var (host, trigger) = MakeTrigger();
            PolygonConfig region = trigger[0];
            region.PolygonShape = PolygonShapes.Rectangle;
            // The shape is captured before the drag, so the reset must restore these exact points.
            List<PointF> original = region.Polygons.Single();
            PlotDimensions dims = host.Dimensions;
            Figure.Drag(host, dims.GetPixelX(5000), dims.GetPixelY(0), dims.GetPixelX(6000), dims.GetPixelY(0));
            var senders = new List<object>();
            trigger.ReSetCompleted += (sender, args) => senders.Add(sender);

            region.Reset = true;

            // Only one event is raised, and its sender is the region itself rather than the
            // trigger.
            Assert.Same(region, Assert.Single(senders));
            Assert.All(original, p => Assert.Contains(region.Polygons.Single(), q => Near(q, p)));
        }

        /// <summary>
        /// One visible region on axes of thousands of units, where the built-in shapes are placed.
        /// </summary>
        private static (PlotHost, VisualTriggerPlot) MakeTrigger()
        {
            var host = new PlotHost(400, 300, new AxisLimits(0, 10000, -5000, 5000));
            var trigger = new VisualTriggerPlot(host.Dimensions, 2) { IsVisible = true };
            trigger[0].IsVisible = true;
            host.Plottables.Add(trigger);
            return (host, trigger);
        }

        /// <summary>
        /// Points count as equal when both coordinates differ by less than 2 units.
        /// </summary>
        private static bool Near(PointF actual, PointF expected) => System.Math.Abs(actual.X - expected.X) < 2 && System.Math.Abs(actual.Y - expected.Y) < 2;
    }
}
