/*
 * Checks DecodePlot, which draws decoded items along a baseline for one or more channels. The
 * tests render channel boxes (HexagonDecodeData), line markers (LineDecodeData) and the empty-data
 * notice to bitmaps and test pixel colours. One test clicks through a PlotHost to follow
 * DecodeDataClick and the callout drawn over the clicked box. The last test calls the private
 * formatter by reflection to pin its text for each display format.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using ScottPlot;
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
            // The box spans X 20 to 60 (XStart plus XLenght). X 25 falls inside its yellow fill,
            // and X 80 lies on the bare baseline at Y 0.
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
            // A null item list makes the plot draw the notice. The line is present at the left
            // edge but absent 5 pixels above it, and text in the line colour appears above the
            // line somewhere between X 40 and 60.
            var decode = new DecodePlot(null);

            Bitmap bmp = Figure.Render(decode, dims);

            float lineY = dims.GetPixelY(0);
            Assert.True(Figure.HasColor(bmp, dims.DataOffsetX + 5, lineY, decode.LineColor));
            Assert.False(Figure.HasColor(bmp, dims.DataOffsetX + 5, lineY - 5, decode.LineColor));
            bool textAboveLine = Enumerable.Range((int)dims.GetPixelX(40), (int)(dims.GetPixelX(60) - dims.GetPixelX(40)))
                .Any(x => Figure.HasColor(bmp, x, lineY - 5, decode.LineColor, 0));
            Assert.True(textAboveLine);
        }

        [Fact]
        public void AClickedBoxKeepsItsCalloutInAnyChannelUntilAClickOnEmptyPlot()
        {
            var host = new PlotHost(400, 300, new AxisLimits(0, 200, -50, 50));
            PlotDimensions dims = host.Dimensions;
            DecodePlot.HexagonDecodeData Box(byte data) => new DecodePlot.HexagonDecodeData { XStart = 40, XLenght = 80, Data = new byte[] { data } };
            var box = Box(0x42);
            // Three channels are set 30 units apart: the one given to the constructor, then B2 and
            // B3. Each holds a box over X 40 to 120, centred at X 80.
            var decode = new DecodePlot(new DecodePlot.BaseDecodeData[] { Box(0x41) }) { YInterval = 30 };
            decode.DecodeDatas.Add(new DecodePlot.DecodeData("B2", new DecodePlot.BaseDecodeData[] { box }));
            decode.DecodeDatas.Add(new DecodePlot.DecodeData("B3", new DecodePlot.BaseDecodeData[] { Box(0x43) }));
            host.Plottables.Add(decode);
            DecodePlot.BaseDecodeData clicked = null;
            decode.DecodeDataClick += (sender, data) => clicked = data;
            // The middle channel sits at Y 0; the callout is 10 pixels above its box and is filled
            // with the box's BackColor.
            float calloutY = dims.GetPixelY(0) - decode.Height / 2 - 12;
            // BackColor is changed after the box is built. Before any click, nothing at the
            // callout position is yellow.
            box.BackColor = Color.Yellow;
            Assert.False(Figure.HasColor(host.Render(), dims.GetPixelX(80), calloutY, Color.Yellow));

            // A press on the middle channel's box raises DecodeDataClick with that exact box
            // object.
            host.MouseDown(dims.GetPixelX(80), dims.GetPixelY(0));
            Assert.Same(box, clicked);
            Assert.True(Figure.HasColor(host.Render(), dims.GetPixelX(80), calloutY, Color.Yellow));
            // A second render still shows the callout, so one render does not clear the selection.
            Assert.True(Figure.HasColor(host.Render(), dims.GetPixelX(80), calloutY, Color.Yellow));

            // X 160 lies beyond every box, which end at X 120. A press there on empty plot clears
            // the callout.
            host.MouseDown(dims.GetPixelX(160), dims.GetPixelY(-45));
            Assert.False(Figure.HasColor(host.Render(), dims.GetPixelX(80), calloutY, Color.Yellow));
        }

        [Fact]
        public void TheBaselineResumesAtALineMarkersRightEdge()
        {
            var host = new PlotHost(400, 300, new AxisLimits(0, 10, -50, 50));
            PlotDimensions dims = host.Dimensions;
            // On an X axis of 0 to 10, one unit spans many pixels. A point 5 pixels right of the
            // marker at X 3 is well before the box at X 8, where only the resumed baseline can be.
            var marker = new DecodePlot.LineDecodeData { XStart = 3, BorderWidth = 1 };
            var box = new DecodePlot.HexagonDecodeData { XStart = 8, XLenght = 1, Data = new byte[] { 0x41 } };
            var decode = new DecodePlot(new DecodePlot.BaseDecodeData[] { marker, box });
            host.Plottables.Add(decode);

            Bitmap bmp = host.Render();

            Assert.True(Figure.HasColor(bmp, dims.GetPixelX(3) + 5, dims.GetPixelY(0), decode.LineColor));
        }

        [Fact]
        public void FormatsOnlyTheBitsEachByteContributes()
        {
            var decode = new DecodePlot(null);
            // The method is looked up by name as a private instance method, so renaming it makes
            // format null and the test fails.
            MethodInfo format = typeof(DecodePlot).GetMethod("GetHexagonDecodeDataString", BindingFlags.NonPublic | BindingFlags.Instance);
            string Format(DecodePlot.DisPlayFormat displayFormat, uint bitCount, params byte[] data)
                => (string)format.Invoke(decode, new object[] { new DecodePlot.HexagonDecodeData { DisPlayFormat = displayFormat, BitCount = bitCount, Data = data } });

            // BitCount keeps only the low bits: 0x1F with 4 bits gives 1111b. Bytes 01 00 read as
            // one 16-bit value give 256. 1F FF with 12 bits gives 0FFFh, padded to four digits. In
            // ASCII, 5 shows as ENQ and 65 as A, separated by a space.
            Assert.Equal("00000101b", Format(DecodePlot.DisPlayFormat.Bin, 8, 0x05));
            Assert.Equal("1111b", Format(DecodePlot.DisPlayFormat.Bin, 4, 0x1F));
            Assert.Equal("256", Format(DecodePlot.DisPlayFormat.Dec, 16, 0x01, 0x00));
            Assert.Equal("0FFFh", Format(DecodePlot.DisPlayFormat.Hex, 12, 0x1F, 0xFF));
            Assert.Equal("ENQ A", Format(DecodePlot.DisPlayFormat.ASCII, 8, 5, 65));
        }
    }
}
