/*
 * Draws channels of decoded data items as horizontal lines. Each item sits on its channel's line
 * as a hexagon or a narrow bar, and the plot shows a callout for the hexagon the user clicked.
 * Render passes each DecodeData channel to RenderOneChannel, which writes every item's pixel
 * rectangle back into the item. MouseDown later hit-tests those stored rectangles, so clicks only
 * match items after at least one render. The selected hexagon and the clip rectangle are shared
 * between MouseDown and rendering under the locker object. Hexagon text comes from
 * GetHexagonDecodeDataString, which uses a caller-supplied formatter or a bit-aware hex, decimal,
 * binary or ASCII formatter.
 */
using ScottPlot;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ScottPlot.Plottable
{
    public class DecodePlot : IPlottable, IPlotBase
    {

        public int ZIndex { get;set; }

        /// <summary>
        /// Font for text inside items; the callout in DrawData uses the same family at a size 4
        /// larger.
        /// </summary>
        public Font Font { get; set; } = new Font("Aria", 12);
        /// <summary>
        /// Returns the backing list itself, so channels added to it later are drawn, because Render
        /// copies it on every frame.
        /// </summary>
        public List<DecodeData> DecodeDatas => _DecodeDatas;


        /// <summary>
        /// Vertical distance in axis units between neighbouring channels when more than one channel
        /// is rendered.
        /// </summary>
        public double YInterval { get; set; } = 800;
        /// <summary>
        /// Drawn when an item's text does not fit. Its measured width is also the cutoff below
        /// which an item is drawn as a plain box holding ShortDefaultString.
        /// </summary>
        public string LongDefaultString { get; set; } = "...";
        public string ShortDefaultString { get; set; } = "*";
        /// <summary>
        /// Drawn centred on the line of an empty channel, or on the single line drawn when there
        /// are no channels.
        /// </summary>
        public string NoDataString { get; set; } = "No Deocde";
        public Font LabelFont { get; set; } = new Font("Aria", 8);


        /// <summary>
        /// Pixel height of hexagons and line markers, which are centred vertically on the channel
        /// line.
        /// </summary>
        public float Height { get; set; } = 20;
        /// <summary>
        /// Horizontal pixel inset of the slanted hexagon edges from the item's start and end.
        /// </summary>
        public int XOffsetPixel { get; set; } = 5;
        /// <summary>
        /// Axis-unit y of the channel line; in multi-channel rendering each channel adds its own
        /// offset to it.
        /// </summary>
        public double YPosition { get; set; } = 0;
        /// <summary>
        /// Added to every item's XStart before it is converted to pixels.
        /// </summary>
        internal double XPosition { get; set; } = 0;
        public Color LineColor { get; set; } = Color.Red;
        public float LineWidth { get; set; } = 1;

        List<DecodeData> _DecodeDatas = new List<DecodeData>();

        /// <summary>
        /// Shared between MouseDown and rendering under locker. Rendering clears it when the
        /// selected item is found in no channel.
        /// </summary>
        private HexagonDecodeData _SelectedData { get; set; }
        /// <summary>
        /// Pixel data area set by the latest RenderOneChannel. MouseDown ignores clicks outside it,
        /// and DrawData keeps callouts 10 px inside it.
        /// </summary>
        private RectangleF _ClipRectangle { get; set; }

        /// <summary>
        /// Raised once for each item under the click, line items included, after the selection has
        /// been updated for that item.
        /// </summary>
        public event EventHandler<BaseDecodeData> DecodeDataClick;

        public bool IsVisible { get; set; } = true;
        public int XAxisIndex { get; set; } = 0;
        public int YAxisIndex { get; set; } = 0;
        public PlotType Type { get; set; } = PlotType.WavePlot;

        object locker = new object();

        /// <summary>
        /// A null or empty array adds no channel, so Render then draws only the no-data line. The
        /// label is drawn by DrawLabel.
        /// </summary>
        public DecodePlot(BaseDecodeData[] decodeDatas, string lable = "B1")
        {
            if (decodeDatas == null) return;
            if (decodeDatas.Length == 0) return;
            this._DecodeDatas.Add(new DecodeData(lable, decodeDatas));
        }

        /// <summary>
        /// Reports an unbounded x range and passes Height as the lower y value, with
        /// double.MaxValue as the upper one.
        /// </summary>
        public AxisLimits GetAxisLimits() => new AxisLimits(double.MinValue, double.MaxValue, Height, double.MaxValue);

        /// <summary>
        /// Returns a single entry labelled "B1" in the line colour with no marker, whatever the
        /// channel labels are.
        /// </summary>
        public LegendItem[] GetLegendItems()
        {
            LegendItem legendItem = new LegendItem()
            {
                label = "B1",
                color = LineColor,
                lineWidth = LineWidth,
                markerShape = MarkerShape.none
            };
            return new LegendItem[1] { legendItem };
        }


        /// <summary>
        /// Takes pixel coordinates and compares them with the rectangles stored by the last render.
        /// If several hexagons contain the point, the last one in channel order becomes the
        /// selection.
        /// </summary>
        internal void MouseDown(float mouseDownX, float mouseDownY)
        {

            if (DecodeDatas == null || DecodeDatas.Count == 0) return;
            if (!_ClipRectangle.Contains(mouseDownX, mouseDownY)) { return; }
            // Searches all channels at once. Items never rendered still have an empty rectangle,
            // which contains no point.
            var find = DecodeDatas.SelectMany(x => x.DecodeDatas).Where(x => x.Rectangle.Contains(mouseDownX, mouseDownY)).ToList();
            if (find.Count == 0)
            {
                lock (locker)
                {
                    // A click on empty space inside the data area clears the selection, so the
                    // callout disappears on the next render.
                    _SelectedData = null;
                }
            }
            else
            {
                find.ForEach(x =>
                {
                    if (x is HexagonDecodeData decodeData)
                    {
                        lock (locker)
                        {
                            _SelectedData = decodeData;
                        }
                    }

                    DecodeDataClick?.Invoke(this, x);
                });

            }

        }

        /// <summary>
        /// Draws the callout for the selected hexagon: a box with the item's full text in a larger
        /// font and a pointer to the item. It relies on _ClipRectangle and the item's rectangle,
        /// both written earlier in the same RenderOneChannel call.
        /// </summary>
        private void DrawData(Graphics graphics, HexagonDecodeData decodeData, PlotDimensions dims)
        {
            if (decodeData == null) return;
            // Builds the same text as DrawHexagon but never shortens it, because the callout is
            // sized to fit the text.
            string str = string.Empty;
            if (decodeData.IsInfoPacket)
            {
                str = System.Text.Encoding.Default.GetString(decodeData.Data);
            }
            else
            {
                str = GetHexagonDecodeDataString(decodeData);
                if (!string.IsNullOrEmpty(decodeData.Title))
                {
                    str = decodeData.Title + ":" + str;
                }
            }

            using var font = new Font(Font.FontFamily, Font.Size + 4);
            var size = graphics.MeasureString(str, font);
            // Pads the measured text by 20 px horizontally and 10 px vertically.
            size.Width += 20;
            size.Height += 10;




            // Centres the callout over the item with its bottom 10 px above the item's top.
            // Example: an item at X 100 with width 40 and a padded size of 80×30 gives a callout X
            // of 80 and a Y 40 px above the item.
            RectangleF strrec = new RectangleF(decodeData.Rectangle.X + decodeData.Rectangle.Width / 2 - size.Width / 2, decodeData.Rectangle.Y - size.Height - 10
                , size.Width, size.Height);
            bool isFixed = true;
            // Keeps a 10 px margin on the left of the data area.
            if (strrec.X < _ClipRectangle.X + 10)
            {
                strrec.X = _ClipRectangle.X + 10;
            }
            // If there is no room above, the callout moves 10 px below the item, and isFixed=false
            // selects the outline with the pointer on the top edge.
            if (strrec.Y < _ClipRectangle.Y + 10)
            {
                strrec.Y = decodeData.Rectangle.Bottom + 10;
                isFixed = false;
            }
            // Applied after the left clamp, so a callout wider than the data area ends up aligned
            // to the right margin.
            if (strrec.Right > _ClipRectangle.Right - 10)
            {
                strrec.X = _ClipRectangle.Right - strrec.Width - 10;
            }
            // If the callout then overruns the bottom, it stays below the box with the pointer on
            // its top edge.
            if (strrec.Bottom > _ClipRectangle.Bottom - 10)
            {
                strrec.Y = decodeData.Rectangle.Bottom + 10;
                isFixed = false;
            }


            // Seven-point outline: the rectangle plus a pointer 10 px wide at the callout's
            // horizontal centre. The pointer's tip is 2 px from the item's edge at the item's
            // centre, so after clamping the pointer slants toward the item.
            var pt = new PointF[7];
            // Callout above the item: corners run clockwise from top-left, and the pointer on the
            // bottom edge points down at the item's top.
            if (isFixed)
            {
                pt[0] = new PointF(strrec.X, strrec.Y);
                pt[1] = new PointF(strrec.Right, strrec.Y);
                pt[2] = new PointF(strrec.Right, strrec.Bottom);
                pt[3] = new PointF(strrec.X + strrec.Width / 2 + 5, strrec.Bottom);
                pt[4] = new PointF(decodeData.Rectangle.X + decodeData.Rectangle.Width / 2, decodeData.Rectangle.Y - 2);
                pt[5] = new PointF(strrec.X + strrec.Width / 2 - 5, strrec.Bottom);
                pt[6] = new PointF(strrec.X, strrec.Bottom);
            }
            else
            {
                pt[0] = new PointF(strrec.X, strrec.Y);
                pt[1] = new PointF(strrec.X + strrec.Width / 2 - 5, strrec.Y);
                pt[2] = new PointF(decodeData.Rectangle.X + decodeData.Rectangle.Width / 2, decodeData.Rectangle.Bottom + 2);
                pt[3] = new PointF(strrec.X + strrec.Width / 2 + 5, strrec.Y);
                pt[4] = new PointF(strrec.Right, strrec.Y);
                pt[5] = new PointF(strrec.Right, strrec.Bottom);
                pt[6] = new PointF(strrec.X, strrec.Bottom);
            }


            using var backBrush = new SolidBrush(decodeData.BackColor);
            graphics.FillPolygon(backBrush, pt);

            // The border is drawn only with a positive width and a non-transparent colour; the
            // fill is always drawn.
            if (decodeData.BorderWidth > 0 && decodeData.BorderColor != Color.Transparent)
            {
                using var borderPen = new Pen(decodeData.BorderColor, decodeData.BorderWidth);
                graphics.DrawPolygon(borderPen, pt);
            }
            using var textBrush = new SolidBrush(decodeData.Color);
            using var format = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            graphics.DrawString(str, font, textBrush, strrec, format);





        }


        /// <summary>
        /// Performs no checks and always returns true.
        /// </summary>
        public bool ValidateData(bool deep = false)
        {
            return true;
        }


        public void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {

            // Copies the channel list so the loop below and the selection check use one consistent
            // set for this frame.
            var temp = DecodeDatas?.ToList();

            if (temp.Count == 1)
            {

                // A single channel is drawn on YPosition itself, with an offset of 0.
                RenderOneChannel(temp[0], 0, dims, gfx, lowQuality);
            }
            else if (temp.Count > 1)
            {

                for (int i = 0; i < temp.Count; i++)
                {

                    // Spreads channels evenly around YPosition. Example: 3 channels with YInterval
                    // 800 get offsets -800, 0 and 800; 2 channels get -400 and 400.
                    RenderOneChannel(temp[i], YInterval * (temp.Count - 1) * -0.5 + YInterval * i, dims, gfx, lowQuality);

                }
            }
            else
            {
                // With no channels, one no-data line is drawn at YPosition.
                DrawNoData(dims, gfx, 0);
            }

            // The selection is dropped only when no channel holds it any more.
            lock (locker)
            {
                // Matching uses the Equals overrides, so a rebuilt item with the same identifying
                // values keeps the selection.
                if (!temp.Any(channel => Array.Exists(channel.DecodeDatas, x => x.Equals(_SelectedData))))
                    _SelectedData = null;
            }

        }

        /// <summary>
        /// Holds the locker for the whole channel, so MouseDown cannot change the selection or the
        /// clip rectangle mid-draw. It draws the label, then line segments in the gaps between
        /// items and the items themselves, and last the selected item's callout, so the callout
        /// lies on top of that channel's items.
        /// </summary>
        private void RenderOneChannel(DecodeData decodedata, double yoffset, PlotDimensions dims, Graphics graphics, bool lowQuality = false)
        {

            lock (locker)
            {
                // Pixel rectangle of the data area; the pixel Y of YMax is its top edge because
                // pixel Y grows downward.
                _ClipRectangle = new Rectangle((int)dims.GetPixelX(dims.XMin),
                    (int)dims.GetPixelY(dims.YMax),
                    (int)(dims.GetPixelX(dims.XMax) - dims.GetPixelX(dims.XMin)),
                    (int)(dims.GetPixelY(dims.YMin) - dims.GetPixelY(dims.YMax)));

                graphics.SetClip(_ClipRectangle);

                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                // Drawn before the empty check, so empty channels also show their label.
                DrawLabel(decodedata.Label, dims, graphics, yoffset);

                // An empty channel shows the no-data line instead. The clip is reset before the
                // early return so later drawing is not limited to the data area.
                if (decodedata.DecodeDatas.Length == 0 | decodedata == null)
                {

                    DrawNoData(dims, graphics, yoffset);
                    graphics.ResetClip();
                    return;

                }

                // startpoint tracks the right edge of the previous item and starts at the left
                // edge of the data area.
                var startpoint = new PointF(dims.GetPixelX(dims.XMin), dims.GetPixelY(this.YPosition + yoffset));
                var point = new PointF();
                using var linePen = new Pen(LineColor, LineWidth);


                foreach (var node in decodedata.DecodeDatas)
                {
                    point = new PointF(dims.GetPixelX(node.XStart + this.XPosition), dims.GetPixelY(this.YPosition + yoffset));
                    // A segment is drawn only across a real gap; items that touch or overlap the
                    // previous one get no line before them.
                    if (point.X > startpoint.X)
                    {
                        graphics.DrawLine(linePen, startpoint, point);
                    }



                    if (node is HexagonDecodeData hexdata)
                    {
                        DrawHexagon(dims, hexdata, point, graphics, yoffset);
                        // The next gap starts at the hexagon's end, XStart plus XLenght.
                        startpoint = new PointF(dims.GetPixelX(hexdata.XStart + hexdata.XLenght + this.XPosition), dims.GetPixelY(this.YPosition + yoffset));

                    }

                    if (node is LineDecodeData linedata)
                    {
                        // BorderWidth is the marker width in pixels, and the next gap starts at the
                        // marker's right edge. The marker is Height pixels tall and centred on the
                        // channel line.
                        linedata.rec = new RectangleF(dims.GetPixelX(linedata.XStart + this.XPosition), dims.GetPixelY(this.YPosition + yoffset) - Height / 2, linedata.BorderWidth, Height);
                        graphics.FillRectangle(new SolidBrush(linedata.Color), linedata.rec);
                        // The next gap starts at the bar's right edge, BorderWidth pixels after
                        // its start.
                        startpoint = new PointF(dims.GetPixelX(linedata.XStart + this.XPosition) + linedata.BorderWidth, dims.GetPixelY(this.YPosition + yoffset));
                    }

                }


                // Draws the tail of the line from the last item to the right edge of the data
                // area.
                point.X = dims.GetPixelX(dims.XMax);
                if (point.X > startpoint.X)
                {
                    graphics.DrawLine(linePen, startpoint, point);

                }

                // The selected item is looked up by Equals in this channel and drawn after all
                // items, so its callout covers neighbouring items.
                var index = -1;
                if (this._SelectedData != null)
                {
                    index = Array.FindIndex(decodedata.DecodeDatas, x => x.Equals(_SelectedData));
                }
                if (index >= 0)
                {
                    DrawData(graphics, decodedata.DecodeDatas[index] as HexagonDecodeData, dims);

                }
                graphics.ResetClip();
            }
        }

        /// <summary>
        /// Draws the label in LineColor just above the channel line. The channel at offset 0 has
        /// its label moved 120 axis units right of XMin; other channels start at the left edge.
        /// </summary>
        private void DrawLabel(string label, PlotDimensions dims, Graphics graphics, double yoffset)
        {
            if (string.IsNullOrEmpty(label)) return;
            double width = 0;
            if (yoffset == 0)
            {
                width = 120;
            }

            var rec = new RectangleF(dims.GetPixelX(dims.XMin + width), dims.GetPixelY(this.YPosition + yoffset) - LabelFont.Height, graphics.MeasureString(label, LabelFont).Width, LabelFont.Height);

            graphics.DrawString(label, LabelFont, new SolidBrush(LineColor), rec, ScottPlot.Drawing.GDI.StringFormat(HorizontalAlignment.Center, VerticalAlignment.Middle));

        }

        /// <summary>
        /// Draws a channel with no items: a full-width line, or, when NoDataString fits, the string
        /// centred with line segments on either side.
        /// </summary>
        private void DrawNoData(PlotDimensions dims, Graphics graphics, double yoffset)
        {
            var startpoint = new PointF(dims.GetPixelX(dims.XMin), dims.GetPixelY(this.YPosition + yoffset));
            var point = new PointF(dims.GetPixelX(dims.XMax), dims.GetPixelY(this.YPosition + yoffset));
            // Needs the text width plus 20 px of line; otherwise, or with an empty string, only
            // the plain line is drawn.
            if (string.IsNullOrEmpty(NoDataString) || point.X - startpoint.X < graphics.MeasureString(NoDataString, this.Font).Width + 20)
            {
                graphics.DrawLine(new Pen(LineColor, this.LineWidth), startpoint, point);
            }
            else
            {

                var textWidth = graphics.MeasureString(NoDataString, this.Font).Width;
                // Example: a 400 px span and 100 px of text give a left segment ending 150 px in,
                // text from 150 to 250, and a right segment from 250 to 400.
                point.X = (point.X - startpoint.X - textWidth) / 2 + startpoint.X;
                graphics.DrawLine(new Pen(LineColor, this.LineWidth), startpoint, point);

                var rec = new RectangleF(point.X, point.Y - Font.Height / 2, textWidth, Font.Height);
                graphics.DrawString(NoDataString, Font, new SolidBrush(LineColor), rec, ScottPlot.Drawing.GDI.StringFormat(HorizontalAlignment.Center, VerticalAlignment.Middle));

                startpoint.X = rec.Right;
                point.X = dims.GetPixelX(dims.XMax);
                graphics.DrawLine(new Pen(LineColor, this.LineWidth), startpoint, point);
            }
        }


        /// <summary>
        /// Draws one item as a hexagon, or as a plain box when it is narrow. It stores the item's
        /// pixel rectangle in rec for hit testing in MouseDown and for callout placement in
        /// DrawData.
        /// </summary>
        private void DrawHexagon(PlotDimensions dims, HexagonDecodeData hexagon, PointF startpoint, Graphics graphics, double yoffset)
        {
            string hexstring = string.Empty;
            if (hexagon.IsInfoPacket)
            {
                hexstring = System.Text.Encoding.Default.GetString(hexagon.Data);
            }
            else
            {
                hexstring = GetHexagonDecodeDataString(hexagon);
                if (!string.IsNullOrEmpty(hexagon.Title))
                {
                    hexstring = hexagon.Title + ":" + hexstring;
                }
            }

            // The width is the pixel span of XLenght, and the box is Height tall and centred on
            // the channel line.
            hexagon.rec = new RectangleF(startpoint.X,
                                       dims.GetPixelY(this.YPosition + yoffset) - Height / 2,
                                       dims.GetPixelX(hexagon.XLenght + hexagon.XStart) - dims.GetPixelX(hexagon.XStart),
                                       Height);

            // A minimum width of 2 px keeps very short items visible and clickable.
            if (hexagon.rec.Width < 2)
            {
                hexagon.rec.Width = 2;
            }

            // Items narrower than LongDefaultString are drawn as a plain rectangle, because the
            // slanted edges need room.
            if (hexagon.rec.Width < graphics.MeasureString(this.LongDefaultString, Font).Width)
            {
                if (hexagon.BackColor != Color.Transparent)
                {
                    // The fill is inset by BorderWidth on every side so the border drawn on rec
                    // sits outside it.
                    var rec2 = new RectangleF(hexagon.rec.X + hexagon.BorderWidth, hexagon.rec.Y + hexagon.BorderWidth, hexagon.rec.Width - 2 * hexagon.BorderWidth, hexagon.rec.Height - 2 * hexagon.BorderWidth);
                    graphics.FillRectangle(new SolidBrush(hexagon.BackColor), rec2);

                }
                if (hexagon.BorderWidth > 0 && hexagon.BorderColor != Color.Transparent)
                {
                    graphics.DrawRectangle(new Pen(hexagon.BorderColor, hexagon.BorderWidth), Rectangle.Round(hexagon.rec));
                }

                // ShortDefaultString is drawn only if it fits; otherwise the box stays empty.
                if (hexagon.rec.Width >= graphics.MeasureString(this.ShortDefaultString, Font).Width)
                    graphics.DrawString(this.ShortDefaultString, Font, new SolidBrush(hexagon.Color), hexagon.rec, ScottPlot.Drawing.GDI.StringFormat(HorizontalAlignment.Center, VerticalAlignment.Upper));
            }

            else
            {
                // Corners run clockwise from the left point on the line centre to the top edge,
                // which is Height/2 above the line and inset by XOffsetPixel. The path continues
                // to the right point on the line, along the bottom edge, and back to startpoint to
                // close the shape.
                var h_points = new PointF[]
                {
                startpoint,
                new PointF(dims.GetPixelX(hexagon.XStart + this.XPosition) + this.XOffsetPixel, dims.GetPixelY(this.YPosition+ yoffset) - this.Height / 2),
                new PointF(dims.GetPixelX(hexagon.XStart+ hexagon.XLenght+ XPosition) - this.XOffsetPixel, dims.GetPixelY(this.YPosition + yoffset) - this.Height /2),
                new PointF(dims.GetPixelX(hexagon.XStart+ hexagon.XLenght+XPosition),dims.GetPixelY(this.YPosition+ yoffset))   ,
                new PointF(dims.GetPixelX(hexagon.XStart+ hexagon.XLenght+XPosition) - this.XOffsetPixel,dims.GetPixelY(this.YPosition+ yoffset) +this.Height / 2),
                new PointF(dims.GetPixelX(hexagon.XStart+ this.XPosition) + this.XOffsetPixel, dims.GetPixelY(this.YPosition + yoffset) + this.Height /2)    ,
                startpoint
                };

                if (hexagon.BackColor != Color.Transparent)
                {

                    graphics.FillPolygon(new SolidBrush(hexagon.BackColor), h_points);

                }
                if (hexagon.BorderWidth > 0 && hexagon.BorderColor != Color.Transparent)
                {
                    graphics.DrawPolygon(new Pen(hexagon.BorderColor, hexagon.BorderWidth), h_points);
                }


                // Text fallback: the full text, then the value without its title, then
                // LongDefaultString if even that does not fit.
                var strwidth = graphics.MeasureString(hexstring, Font).Width;
                if (strwidth >= hexagon.rec.Width)
                {
                    if (!hexagon.IsInfoPacket && !string.IsNullOrEmpty(hexagon.Title))
                    {
                        hexstring = GetHexagonDecodeDataString(hexagon);

                        strwidth = graphics.MeasureString(hexstring, Font).Width;
                    }

                    if (strwidth >= hexagon.rec.Width)
                    {
                        graphics.DrawString(this.LongDefaultString, Font, new SolidBrush(hexagon.Color), hexagon.rec, ScottPlot.Drawing.GDI.StringFormat(HorizontalAlignment.Center, VerticalAlignment.Middle));
                    }
                    else
                    {
                        graphics.DrawString(hexstring, Font, new SolidBrush(hexagon.Color), hexagon.rec, ScottPlot.Drawing.GDI.StringFormat(HorizontalAlignment.Center, VerticalAlignment.Middle));
                    }

                }
                else
                    graphics.DrawString(hexstring, Font, new SolidBrush(hexagon.Color), hexagon.rec, ScottPlot.Drawing.GDI.StringFormat(HorizontalAlignment.Center, VerticalAlignment.Middle));


            }



        }





        /// <summary>
        /// A DataFormat delegate takes precedence and receives the raw bytes and BitCount. An enum
        /// value not listed below returns an empty string.
        /// </summary>
        private string GetHexagonDecodeDataString(HexagonDecodeData hexagon)
        {
            if (hexagon.DataFormat != null) return hexagon.DataFormat(hexagon.Data, hexagon.BitCount);

            var str = "";
            switch (hexagon.DisPlayFormat)
            {
                case DisPlayFormat.ASCII:
                    str = GetASCIIString(hexagon.Data);
                    break;

                case DisPlayFormat.Bin:

                    str = GetBinString(hexagon.Data, hexagon.BitCount);
                    break;

                case DisPlayFormat.Dec:
                    str = GetDecString(hexagon.Data, hexagon.BitCount);
                    break;
                case DisPlayFormat.Hex:
                    str = GetHexString(hexagon.Data, hexagon.BitCount);
                    break;
            }
            return str;


        }

        /// <summary>
        /// 获取二进制的比特输出字符串
        /// </summary>
        private string GetBinString(byte[] data, uint bitcount)
        {
            var str = "";
            // Example: a BitCount of 12 needs 2 bytes, and a BitCount of 8 needs 1.
            var bytecount = (int)Math.Ceiling((float)bitcount / 8);
            List<byte> newdata = new List<byte>();

            // Data shorter than needed is left-padded with zero bytes; when data is longer, only
            // its first bytecount bytes are read.
            if (data.Length < bytecount)
            {
                newdata.AddRange(Enumerable.Repeat<byte>(0, bytecount - data.Length));
            }
            newdata.AddRange(data);

            // The first byte holds BitCount % 8 bits, or 8 when that is 0, and every later byte
            // holds 8. Example: a BitCount of 12 with bytes AB,CD gives 1011 then 11001101, so
            // "101111001101b".
            for (int i = 0; i < bytecount; i++)
            {
                byte effect = 0;
                if (i == 0)
                {
                    effect = (byte)(bitcount % 8);


                }
                else
                {
                    effect = 8;
                }
                if (effect == 0) effect = 8;
                // The mask keeps effect low bits, and PadLeft pads to effect digits.
                var b = (byte)(newdata[i] & (byte)(Math.Pow(2, effect) - 1));

                str += System.Convert.ToString(b, 2).PadLeft(effect, '0');

            }
            return str + "b";
        }

        /// <summary>
        /// 按比特获取10进制数字字符串
        /// </summary>
        private string GetDecString(byte[] data, uint bitcount)
        {
            // Bits accumulate big-endian into a ulong; with more than 64 bits, the earliest bits
            // shift out of the top.
            ulong value = 0;
            var bytecount = (int)Math.Ceiling((float)bitcount / 8);
            List<byte> newdata = new List<byte>();

            if (data.Length < bytecount)
            {
                newdata.AddRange(Enumerable.Repeat<byte>(0, bytecount - data.Length));
            }
            newdata.AddRange(data);

            for (int i = 0; i < bytecount; i++)
            {
                byte effect = 0;
                if (i == 0)
                {
                    effect = (byte)(bitcount % 8);


                }
                else
                {
                    effect = 8;
                }
                if (effect == 0) effect = 8;
                var b = (byte)(newdata[i] & (byte)(Math.Pow(2, effect) - 1));

                // Example: a BitCount of 12 with bytes AB,CD gives (0xB << 8) | 0xCD = 3021.
                value <<= effect;

                value |= b;

            }
            return value.ToString();
        }

        /// <summary>
        /// 按比特获取16进制数字字符串
        /// </summary>
        private string GetHexString(byte[] data, uint bitcount)
        {
            var str = "";
            var bytecount = (int)Math.Ceiling((float)bitcount / 8);
            List<byte> newdata = new List<byte>();

            if (data.Length < bytecount)
            {
                newdata.AddRange(Enumerable.Repeat<byte>(0, bytecount - data.Length));
            }
            newdata.AddRange(data);

            for (int i = 0; i < bytecount; i++)
            {
                byte effect = 0;
                if (i == 0)
                {
                    effect = (byte)(bitcount % 8);


                }
                else
                {
                    effect = 8;
                }
                if (effect == 0) effect = 8;
                var b = (byte)(newdata[i] & (byte)(Math.Pow(2, effect) - 1));

                // Each byte gives two hex digits, even the first byte when it is masked to fewer
                // bits. Example: a BitCount of 12 with bytes AB,CD gives "0BCDh".
                str += System.Convert.ToString(b, 16).PadLeft(2, '0');

            }
            return str.ToUpper() + "h";
        }

        /// <summary>
        /// 获取ASCII字符的缩写字母
        /// </summary>
        private string GetASCIIString(byte[] data)
        {
            // Formats each byte on its own, and joins the results with single spaces.
            return string.Join(" ", data.Select<byte, string>(x =>
              {

                  switch(x)
                  {
                        // Bytes 0 to 32 map to their fixed names, with 32 shown as "SP".
                        case (0): return "NUL";
                        case (1): return "SOH";
                        case (2):return "STX";
                        case (3): return "ETX";
                        case (4): return "EOT";
                        case (5):return "ENQ";
                        case (6): return "ACK";
                        case (7): return "BEL";
                        case (8): return "BS";
                        case (9) : return "HT";
                        case (10): return "LF";
                        case (11): return "VT";
                        case (12): return "FF";
                        case (13) : return "CR";
                        case (14) : return "SO";
                        case (15) : return "SI";
                        case (16) : return "DLE";
                        case (17) : return "DC1";
                        case (18): return "DC2";
                        case (19) : return "DC3";
                        case (20): return "DC4";
                        case (21) : return "NAK";
                        case (22) : return "SYN";
                        case (23): return "ETB";
                        case (24): return "CAN";
                        case (25) : return "EM";
                        case (26): return "SUB";
                        case (27) : return "ESC";
                        case (28) : return "FS";
                        case (29) : return "GS";
                        case (30) : return "RS";
                        case (31) : return "US";
                        case (32): return "SP";
                        // Bytes 33 to 126 are shown as the character itself, and 127 as "DEL".
                        default:if(x>=33 && x<=126) { return  System.Text.Encoding.ASCII.GetString(new byte[] { (x) }); };
                        if(x == 127)
                        {
                            return "DEL";
                        }
                        // Bytes above 127 go through the ASCII encoding as well.
                        return System.Text.Encoding.ASCII.GetString(new byte[] { (x) });
                  }
              }));
        }


        /// <summary>
        /// One channel: a label and the items drawn along one line, in array order.
        /// </summary>
        public class DecodeData
        {
            public string Label { get; set; } = string.Empty;
            public BaseDecodeData[] DecodeDatas { get; set; }

            public DecodeData(string label, BaseDecodeData[] decodeDatas)
            {
                this.Label = label;
                this.DecodeDatas = decodeDatas;

            }


        }



        /// <summary>
        /// The shape each item reports through BaseDecodeData.Shape.
        /// </summary>
        public enum Shape
        {
            Line,
            Hexagon
        }
        public enum DisPlayFormat
        {
            Hex,
            Dec,
            Bin,
            ASCII
        }
        /// <summary>
        /// Common part of a channel item. XStart is in axis units. rec is the pixel rectangle
        /// written during rendering and read back through Rectangle.
        /// </summary>
        public abstract class BaseDecodeData
        {

            /// <summary>
            /// Compared by Equals in both subclasses, so it identifies an item across renders.
            /// </summary>
            public int Index { get; set; }

            public virtual Shape Shape { get; }


            public double XStart { get; set; }

            public Color Color { get; set; } = Color.Black;

            /// <summary>
            /// For line items, the bar width in pixels; for hexagons, the border pen width and the
            /// inset of the narrow-box fill.
            /// </summary>
            public int BorderWidth { get; set; } = 1;

            internal RectangleF rec;

            public RectangleF Rectangle => rec;



        }

        public class LineDecodeData : BaseDecodeData
        {

            public override Shape Shape => Shape.Line;

            /// <summary>
            /// Line items are equal when their Index matches; they are never equal to a hexagon.
            /// </summary>
            public override bool Equals(object obj)
            {

                if (obj is LineDecodeData data)
                {
                    return data.Index == this.Index;

                }
                else
                {
                    return false;
                }
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }



        }

        public class HexagonDecodeData : BaseDecodeData
        {
            public override Shape Shape => Shape.Hexagon;


            /// <summary>
            /// Length of the item in axis units, added to XStart to find its end.
            /// </summary>
            public double XLenght { get; set; } = 1;
            public Color BackColor { get; set; } = Color.Transparent;

            public byte[] Data { get; set; }


            public DisPlayFormat DisPlayFormat { get; set; } = DisPlayFormat.Hex;

            /// <summary>
            /// When true, Data is decoded as text with Encoding.Default, and no title or formatter
            /// is applied.
            /// </summary>
            public bool IsInfoPacket { get; set; } = false;


            /// <summary>
            /// Number of meaningful low-order bits, spread over ceil(BitCount/8) bytes of Data.
            /// </summary>
            public uint BitCount { get; set; } = 8;

            /// <summary>
            /// Put before the value with ":" when set; DrawHexagon drops it first when the text is
            /// too wide.
            /// </summary>
            public string Title { get; set; } = string.Empty;


            public string ShowStr { get; set; } = string.Empty;


            public Color BorderColor { get; set; } = Color.Transparent;

            public Func<byte[], uint, string> DataFormat { get; set; }

            /// <summary>
            /// Both null counts as equal and exactly one null as unequal; otherwise the lengths and
            /// then each byte must match.
            /// </summary>
            private bool EqualsBytes(byte[] first, byte[] second)
            {
                if (first == null && second == null)
                {
                    return true;
                }
                else if (first == null || second == null)
                {
                    return false;
                }
                else if (first.Length != second.Length)
                {
                    return false;
                }
                else
                {
                    for (int i = 0; i < first.Length; i++)
                    {
                        if (first[i] != second[i])
                        {
                            return false;
                        }

                    }
                    return true;
                }



            }

            public override bool Equals(object obj)
            {
                if (obj is HexagonDecodeData data)
                {

                    // Colours, XStart and XLenght are not compared, so an item with the same
                    // Index, Title, BitCount, Data and IsInfoPacket stays selected even if it has
                    // moved.
                    return data.Index == this.Index &&
                        data.Title == this.Title &&
                        data.BitCount == this.BitCount &&
                        EqualsBytes(data.Data, this.Data) &&
                        data.IsInfoPacket == this.IsInfoPacket;

                }
                else
                {
                    return false;
                }
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
    }
}
