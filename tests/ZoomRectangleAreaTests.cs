using System.Collections.Generic;
using EventBus;
using ScottPlot.Plottable;
using ScottPlot.Renderable;
using Xunit;

namespace Plottables.Tests
{
    public class ZoomRectangleAreaTests
    {
        [Fact]
        public void ValidateDataLogsANaNPositionThroughTheEventBus()
        {
            var dims = Figure.Dims();
            var x = new AxisDimensions { FigureSizePx = 400, DataOffsetPx = 40, DataSizePx = 340, Min = 0, Max = 100 };
            var y = new AxisDimensions { FigureSizePx = 300, DataOffsetPx = 20, DataSizePx = 250, Min = -50, Max = 50, IsInverted = true };
            var area = new ZoomRectangleArea(dims, x, y);
            var messages = new List<string>();
            EventBroker.Instance.GetEvent<LogEventArgs>().Subscribe((sender, args) => messages.Add(args.Message));

            Assert.True(area.ValidateData());
            area.Y1 = double.NaN;

            Assert.False(area.ValidateData());
            Assert.Contains("position3 must be a valid number", messages);
        }
    }
}
