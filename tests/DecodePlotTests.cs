using System.Drawing;
using System.Linq;
using ScottPlot.Plottable;
using Xunit;

namespace Plottables.Tests
{
    public class DecodePlotTests
    {
        [Fact]
        public void DrawsAChannelBoxOnItsLine()
        {
            var dims = Figure.Dims();
            var box = new DecodePlot.HexagonDecodeData { XStart = 20, XLenght = 40, Data = new byte[] { 0x41 }, BackColor = Color.Yellow };
            var decode = new DecodePlot(new DecodePlot.BaseDecodeData[] { box });

            Bitmap bmp = Figure.Render(decode, dims);

            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(25), dims.GetPixelY(0), Color.Yellow));
            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(80), dims.GetPixelY(0), decode.LineColor));
        }

        [Fact]
        public void DrawsTheNoDataNoticeInAGapOfTheLine()
        {
            var dims = Figure.Dims();
            var decode = new DecodePlot(null);

            Bitmap bmp = Figure.Render(decode, dims);

            float lineY = dims.GetPixelY(0);
            Assert.True(Figure.HasColor(bmp, dims.DataOffsetX + 5, lineY, decode.LineColor));
            Assert.False(Figure.HasColor(bmp, dims.DataOffsetX + 5, lineY - 5, decode.LineColor));
            bool textAboveLine = Enumerable.Range((int)dims.GetPixelX(40), (int)(dims.GetPixelX(60) - dims.GetPixelX(40)))
                .Any(x => Figure.HasColor(bmp, x, lineY - 5, decode.LineColor, 0));
            Assert.True(textAboveLine);
        }
    }
}
