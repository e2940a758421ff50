/*
 * Keeps a draggable rectangular area over a plot's data region, holding it both as four pixel
 * edges and as an axis-unit copy, and draws it while focused as two vertical brackets with a
 * translucent fill. Setters take axis values or a center, turn them into pixels, then call
 * GetAreaValue, which converts the pixel edges to units, stores them and rebuilds the pixels from
 * those units through ResetAreaByUnit. A drag starts with RecordMouseDownPosition, which decides
 * whether the press fell inside the area and stores the grab offset; DragTo then moves the edges
 * and raises Dragged. The axis dimensions must be set before any conversion runs.
 */
using ScottPlot.Renderable;
using System;
using System.Drawing;
using System.Linq;

namespace ScottPlot.Plottable
{
    public abstract class ZoomArea : IPlottable, IDraggable
    {
        public Color FillColor { get; set; } = Color.FromArgb(50, Color.Red);
        public Color BorderColor { get; set; } = Color.FromArgb(100, Color.Red);
        public Color LabelColor { get; set; } = Color.FromArgb(100, Color.White);
        public int ZIndex { get; set; } = 0;

        public bool IgnoreAxisAuto = false;

        public bool DragEnabled { get; set; } = true;

        public PlotType Type { get; set; } = PlotType.Other;

        public bool IsFocused { get; set; } = false;
        public int DefaultHeight { get; set; } = 400;

        /// <summary>
        /// DragTo applies this one pair of limits to both the X and the Y target after the grab
        /// offset is removed; the infinite defaults leave the target unclamped.
        /// </summary>
        public double DragLimitMin = double.NegativeInfinity;
        public double DragLimitMax = double.PositiveInfinity;

        /// <summary>
        /// Starts with a no-op handler, so the call at the end of DragTo has a target even when
        /// nothing has subscribed.
        /// </summary>
        public event EventHandler Dragged = new EventHandler((a, b) => { });

        public Cursor DragCursor { get; set; } = Cursor.Hand;

        /// <summary>
        /// Set only when a press lands inside the area; DragTo adds these back in after subtracting
        /// them, so they cancel out of the final edge positions.
        /// </summary>
        protected double MouseDownPositionX;
        protected double MouseDownPositionY;
        /// <summary>
        /// Distance from the press point to the area's left and top edges, so a drag places the
        /// edge at the cursor minus this gap instead of jumping the edge to the cursor.
        /// </summary>
        protected double PictureOffsetX;
        protected double PictureOffsetY;

        /// <summary>
        /// Axis-unit copy of the edges (x min, x max, y from the larger pixel Y, y from the smaller
        /// pixel Y); GetAxisLimits reports it and ResetAreaByUnit rebuilds the pixel edges from it.
        /// </summary>
        private (double x1, double x2, double y1, double y2) AreaUnit;

        /// <summary>
        /// Order-independent edges, so the Position pairs may be stored in either order.
        /// </summary>
        private double MinX => Math.Min(Position1, Position2);
        private double MaxX => Math.Max(Position1, Position2);
        private double MinY => Math.Min(Position3, Position4);
        private double MaxY => Math.Max(Position3, Position4);

        /// <summary>
        /// Pixel coordinates: Position1 and Position2 are the X edges, Position3 and Position4 the
        /// Y edges, with Position3 the smaller pixel Y after the setters and ResetAreaByUnit run.
        /// </summary>
        protected double Position1 = 0;
        protected double Position2 = 50;
        protected double Position3 = 0;
        protected double Position4 = 50;

        public double YPosIndexBymDiv { get; set; } = 0; 

        /// <summary>
        /// Its Width and Height carry the area's pixel size, used as the half-size in SetAreaCenter
        /// and as the span added to the left or top edge in DragTo.
        /// </summary>
        public RectangleF RectangleArea = new RectangleF(0, 0, 50, 50);

        public int XAxisIndex { get; set; } = 0;

        public int YAxisIndex { get; set; } = 0;

        public AxisDimensions axisDimensionsX { get; set; }

        public AxisDimensions axisDimensionsY { get; set; }

        public PlotDimensions plotDimensions { get; set; }

        public Color Color = Color.FromArgb(128, Color.Magenta);

        enum Contain { Yes, No };

        /// <summary>
        /// Yes only when the last press was strictly inside the area; DragTo moves nothing while
        /// this is No.
        /// </summary>
        private Contain edgeUnderMouse = Contain.No;

        private Boundary selectedBoundary = Boundary.Body;

        public bool IsVisible { get; set; } = true;
        public string Label;
        public string Name;

        public Font Font { get; set; } = new Font("Microsoft YaHei UI", 10, FontStyle.Regular, GraphicsUnit.Point);

        /// <summary>
        /// Set by edge drags so that ResetAreaWidthHeight knows to re-measure the size and resync
        /// the unit copy.
        /// </summary>
        private bool IsSizeChanged { get; set; } = false;

        public bool DragFixedSize { get; set; }

        public ZoomArea(PlotDimensions plotDimensions, AxisDimensions axisDimensionsx, AxisDimensions axisDimensionsy)
        {
            // Centers the initial 50x50 area in the data region: with DataOffsetX 40 and DataWidth
            // 600, the center is 340, so Position1 is 315 and Position2 is 365.
            Position1 = plotDimensions.DataOffsetX + Math.Floor(plotDimensions.DataWidth / 2) - Math.Floor(RectangleArea.Width / 2);
            Position2 = plotDimensions.DataOffsetX + Math.Floor(plotDimensions.DataWidth / 2) + Math.Floor(RectangleArea.Width / 2);

            Position3 = plotDimensions.DataOffsetY + Math.Floor(plotDimensions.DataHeight / 2) - Math.Floor(RectangleArea.Height / 2);
            Position4 = plotDimensions.DataOffsetY + Math.Floor(plotDimensions.DataHeight / 2) + Math.Floor(RectangleArea.Height / 2);

            // The axes must be stored before GetAreaValue, since it reads these properties to
            // convert the pixel edges.
            axisDimensionsX = axisDimensionsx;
            axisDimensionsY = axisDimensionsy;
            this.plotDimensions = plotDimensions;
            AreaUnit = GetAreaValue();
        }

        public bool ValidateData(bool deep = false)
        {
            // Checks the edges in order and stops at the first NaN or infinite one, publishing an
            // error log event and returning false.
            if (double.IsNaN(Position1) || double.IsInfinity(Position1))
            {
                EventBus.EventBroker.Instance.GetEvent<EventBus.LogEventArgs>().Publish(new object(), new EventBus.LogEventArgs("position1 must be a valid number", EventBus.LogLevel.Error));
                return false;
            }
            if (double.IsNaN(Position2) || double.IsInfinity(Position2))
            {
                EventBus.EventBroker.Instance.GetEvent<EventBus.LogEventArgs>().Publish(new object(), new EventBus.LogEventArgs("position2 must be a valid number", EventBus.LogLevel.Error));
                return false;
            }

            if (double.IsNaN(Position3) || double.IsInfinity(Position3))
            {
                EventBus.EventBroker.Instance.GetEvent<EventBus.LogEventArgs>().Publish(new object(), new EventBus.LogEventArgs("position3 must be a valid number", EventBus.LogLevel.Error));
                return false;
            }

            if (double.IsNaN(Position4) || double.IsInfinity(Position4))
            {
                EventBus.EventBroker.Instance.GetEvent<EventBus.LogEventArgs>().Publish(new object(), new EventBus.LogEventArgs("position4 must be a valid number", EventBus.LogLevel.Error));
                return false;
            }
            return true;
        }

        public LegendItem[] GetLegendItems()
        {

            LegendItem horizline = new LegendItem();
            horizline.label = this.Label;
            horizline.color = this.Color;

            // A zero marker size and a width of 10 make the legend entry a thick bar in the area's
            // Color.
            horizline.markerSize = 0;
            horizline.lineWidth = 10;
            return new LegendItem[] { horizline };
        }

        public AxisLimits GetAxisLimits()
        {
            // Reports the stored unit copy, so it reflects the last GetAreaValue call, not edges
            // moved since.
            return new AxisLimits(AreaUnit.x1, AreaUnit.x2, AreaUnit.y1, AreaUnit.y2);
        }

        /// <summary>
        /// Same conversion as the parameterless GetAreaValue but with the given axes; it returns
        /// the tuple without storing it or touching the pixel edges.
        /// </summary>
        public (double x1, double x2, double y1, double y2) GetAreaValue(AxisDimensions axisDimensionsX, AxisDimensions axisDimensionsY)
        {
            var x1 = axisDimensionsX.GetUnit((float)MinX);
            var x2 = axisDimensionsX.GetUnit((float)MaxX);

            // y1 comes from the larger pixel Y and y2 from the smaller, keeping the same tuple
            // layout as AreaUnit.
            var y1 = axisDimensionsY.GetUnit((float)MaxY);
            var y2 = axisDimensionsY.GetUnit((float)MinY);

            return (x1, x2, y1, y2);
        }

        public void SetAreaCenter(PlotDimensions plotDimensions, AxisDimensions axisDimensionsX, AxisDimensions axisDimensionsY, double valueX, double valueY)
        {
            var x = axisDimensionsX.GetPixel(valueX);
            var y = axisDimensionsY.GetPixel(valueY);

            // Only the center is clamped to the data region, so the edges can still reach up to
            // half the area's size past it.
            x = x > plotDimensions.DataWidth + plotDimensions.DataOffsetX ? plotDimensions.DataWidth + plotDimensions.DataOffsetX : x;
            x = x < plotDimensions.DataOffsetX ? plotDimensions.DataOffsetX : x;
       
            y = y > plotDimensions.DataHeight + plotDimensions.DataOffsetY ? plotDimensions.DataHeight + plotDimensions.DataOffsetY : y;            
            y = y < plotDimensions.DataOffsetY ? plotDimensions.DataOffsetY : y;

            var width = Math.Floor(RectangleArea.Width / 2);
            var height = Math.Floor(RectangleArea.Height / 2);

            // With a width of 50 the half-width is 25, so a center at pixel 300 gives Position1
            // 275 and Position2 325.
            Position1 = x - width;
            Position2 = x + width;
            Position3 = y - height;
            Position4 = y + height;

            // The pixels above use the passed axes, but this call converts back with the stored
            // axisDimensionsX and axisDimensionsY.
            GetAreaValue();
        }

        /// <summary>
        /// A null argument keeps the matching Position field. The minimum Y goes to Position4, the
        /// bottom edge, and the maximum to Position3.
        /// </summary>
        public void SetAreaBoundary(PlotDimensions plotDimensions, AxisDimensions axisDimensionsX, AxisDimensions axisDimensionsY, double? valueMinX = null, double? valueMaxX = null, double? valueMinY = null, double? valueMaxY = null)
        {
            var minx = valueMinX == null ? Position1 : axisDimensionsX.GetPixel((double)valueMinX);
            var maxx = valueMaxX == null ? Position2 : axisDimensionsX.GetPixel((double)valueMaxX);

            var miny = valueMinY == null ? Position4 : axisDimensionsY.GetPixel((double)valueMinY);
            var maxy = valueMaxY == null ? Position3 : axisDimensionsY.GetPixel((double)valueMaxY);

            // The new pixels come from the passed axes, while GetAreaValue below converts back
            // with the stored ones.
            Position1 = minx;
            Position2 = maxx;
            Position4 = miny;
            Position3 = maxy;
            GetAreaValue();
        }

        public void SetAreaBoundaryOnly(double? valueMinX = null, double? valueMaxX = null, double? valueMinY = null, double? valueMaxY = null)
        {
            // Unlike SetAreaBoundary, the pixel conversion uses the stored axis dimensions.
            var minx = valueMinX == null ? Position1 : axisDimensionsX.GetPixel((double)valueMinX);
            var maxx = valueMaxX == null ? Position2 : axisDimensionsX.GetPixel((double)valueMaxX);

            var miny = valueMinY == null ? Position4 : axisDimensionsY.GetPixel((double)valueMinY);
            var maxy = valueMaxY == null ? Position3 : axisDimensionsY.GetPixel((double)valueMaxY);

            Position1 = minx;
            Position2 = maxx;
            Position4 = miny;
            Position3 = maxy;
            GetAreaValue();
        }

        /// <summary>
        /// The tuple follows the layout GetAreaValue returns, so passing its result back assigns
        /// each unit to the same edge it came from.
        /// </summary>
        public void SetAreaBoundaryOnly((double? x1, double? x2, double? y1, double? y2) zoomunitarea)
        {
            var minx = zoomunitarea.x1 == null ? Position1 : axisDimensionsX.GetPixel((double)zoomunitarea.x1);
            var maxx = zoomunitarea.x2 == null ? Position2 : axisDimensionsX.GetPixel((double)zoomunitarea.x2);

            var miny = zoomunitarea.y1 == null ? Position4 : axisDimensionsY.GetPixel((double)zoomunitarea.y1);
            var maxy = zoomunitarea.y2 == null ? Position3 : axisDimensionsY.GetPixel((double)zoomunitarea.y2);

            Position1 = minx;
            Position2 = maxx;
            Position4 = miny;
            Position3 = maxy;
            GetAreaValue();
        }

        public bool IsUnderMouse(double mouseX, double mouseY, double snapX, double snapY)
        {
            return false;
        }

        public void RecordMouseDownPosition(double mouseX, double mouseY)
        {
            var minx = Math.Min(Position1, Position2);
            var maxx = Math.Max(Position1, Position2);
            var miny = Math.Min(Position3, Position4);
            var maxy = Math.Max(Position3, Position4);

            // The test is strict, so a press exactly on an edge counts as outside and the later
            // drag does nothing.
            if (mouseX < maxx && mouseX > minx && mouseY < maxy && mouseY > miny)
            {
                this.edgeUnderMouse = Contain.Yes;
            }
            else this.edgeUnderMouse = Contain.No;


            if (this.edgeUnderMouse == Contain.Yes)
            {
                this.MouseDownPositionY = mouseX;
                this.MouseDownPositionX = mouseY;

                // Each offset is the press coordinate minus the smaller edge on the same axis, the
                // gap DragTo later subtracts from the target.
                PictureOffsetY = MouseDownPositionX - Math.Min(Position3, Position4);
                PictureOffsetX = MouseDownPositionY - Math.Min(Position1, Position2);
            }
        }

        public void ResetAreaWidthHeight()
        {

            // Does nothing unless an edge drag set IsSizeChanged; the flag is cleared afterwards
            // so repeated calls cost nothing.
            if (IsSizeChanged)
            {
                var minx = Math.Min(Position1, Position2);
                var maxx = Math.Max(Position1, Position2);
                var miny = Math.Min(Position3, Position4);
                var maxy = Math.Max(Position3, Position4);

                RectangleArea.Width = (float)Math.Abs(maxx - minx);
                RectangleArea.Height = (float)Math.Abs(maxy - miny);

                GetAreaValue();
                IsSizeChanged = false;
            }
        }

        /// <summary>
        /// Converts the current pixel edges to axis units, stores them as AreaUnit, and then
        /// rebuilds the pixel edges from those units, so every setter ends with edges and units in
        /// step.
        /// </summary>
        public (double x1, double x2, double y1, double y2) GetAreaValue()
        {
            var x1 = axisDimensionsX.GetUnit((float)MinX);
            var x2 = axisDimensionsX.GetUnit((float)MaxX);

            // The larger pixel Y gives y1 and the smaller gives y2.
            var y1 = axisDimensionsY.GetUnit((float)MaxY);
            var y2 = axisDimensionsY.GetUnit((float)MinY);

            AreaUnit = (x1, x2, y1, y2);
            // Values pass through float both ways, and RectangleArea is re-measured from the
            // rebuilt edges.
            ResetAreaByUnit();
            return (x1, x2, y1, y2);
        }

        public void ResetAreaByUnit()
        {
            var (Unit1, Unit2, Unit3, Unit4) = AreaUnit;

            // Position1 is rebuilt from the unit of MinX and Position2 from the unit of MaxX.
            Position1 = axisDimensionsX.GetPixel((float)Unit1);// x1
            Position2 = axisDimensionsX.GetPixel((float)Unit2);// x2

            // As in the setters, the Y maximum goes to Position3 and the minimum to Position4.
            Position3 = axisDimensionsY.GetPixel((float)Unit4);// y2
            Position4 = axisDimensionsY.GetPixel((float)Unit3);// y1

            var minx = Math.Min(Position1, Position2);
            var maxx = Math.Max(Position1, Position2);
            var miny = Math.Min(Position3, Position4);
            var maxy = Math.Max(Position3, Position4);

            // Keeps the stored size in step with the rebuilt edges, so the next center or body
            // drag uses it.
            RectangleArea.Width = (float)Math.Abs(maxx - minx);
            RectangleArea.Height = (float)Math.Abs(maxy - miny);
        }

        /// <summary>
        /// Only swaps the axes; the pixel edges and AreaUnit stay as they are until a conversion
        /// such as ResetAreaByUnit runs.
        /// </summary>
        public void UpdateAxisDimensions(AxisDimensions axisDimensionsX, AxisDimensions axisDimensionsY)
        {
            this.axisDimensionsX = axisDimensionsX;
            this.axisDimensionsY = axisDimensionsY;
        }

        public void DragTo(double targetX, double targetY, bool fixedSize)
        {
            // When dragging is disabled it returns before raising Dragged.
            if (!DragEnabled) return;

            if (this.edgeUnderMouse == Contain.Yes)
            {
                
                // Turns the cursor X into the new left edge by removing the grab gap.
                targetX -= PictureOffsetX;

                // Prevent moving beyond limits
                targetX = Math.Max(targetX, DragLimitMin);
                targetX = Math.Min(targetX, DragLimitMax);

                // Adding this offset back to MouseDownPositionX cancels it, leaving the edge equal
                // to the clamped target.
                var offsetX = targetX - MouseDownPositionX;

                targetY -= PictureOffsetY;

                // Prevent moving beyond limits
                targetY = Math.Max(targetY, DragLimitMin);
                targetY = Math.Min(targetY, DragLimitMax);
                var offsetY = targetY - MouseDownPositionY;

                if (this.edgeUnderMouse == Contain.Yes)
                {
                    // Edge drags move one edge and only flag the size change; AreaUnit and
                    // RectangleArea stay as they were until ResetAreaWidthHeight runs.
                    if (selectedBoundary == Boundary.Right)
                    {
                        Position2 = MouseDownPositionX + RectangleArea.Width + offsetX;
                        IsSizeChanged = true;
                    }
                    else if (selectedBoundary == Boundary.Left)
                    {
                        Position1 = MouseDownPositionX + offsetX;
                         IsSizeChanged = true;
                    }
                    else if (selectedBoundary == Boundary.Bottom)
                    {
                        Position4 = MouseDownPositionY + RectangleArea.Height + offsetY;
                         IsSizeChanged = true;
                    }
                    else if (selectedBoundary == Boundary.Top)
                    {
                        Position3 = MouseDownPositionY + offsetY;
                         IsSizeChanged = true;
                    }
                    else if(selectedBoundary == Boundary.Body)
                    {
                        // Moves the whole area at its stored size: from 275..325 with a press at
                        // 300, the grab gap is 25, so a drag to 340 gives Position1 315 and
                        // Position2 365.
                        Position1 = MouseDownPositionX + offsetX;
                        Position2 = MouseDownPositionX + RectangleArea.Width + offsetX;
                        Position3 = MouseDownPositionY + offsetY;
                        Position4 = MouseDownPositionY + RectangleArea.Height + offsetY;

                        // Body drags resync the unit copy right away, unlike edge drags.
                        GetAreaValue();
                    }
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine("DragTo() called but no selected. Call IsUnderMouse() to select a side.");
                }
            }
            // Raised whenever dragging is enabled, including when the press was outside the area
            // and nothing moved.
            Dragged(this, EventArgs.Empty);
        }

        private RectangleF GetClippedRectangleF()
        {
            float minx = (float)Math.Min(Position1, Position2);
            float maxx = (float)Math.Max(Position1, Position2);
            float miny = (float)Math.Min(Position3, Position4);
            float maxy = (float)Math.Max(Position3, Position4);
            float width = maxx - minx + 1;
            float height = maxy - miny + 1;
            return new RectangleF(minx, miny, width, height);

        }

        /// <summary>
        /// Treats both edges as inclusive, so 275..325 gives a width of 51; the float values are
        /// truncated to int.
        /// </summary>
        private Rectangle GetClippedRectangle()
        {
            float minx = (float)Math.Min(Position1, Position2);
            float maxx = (float)Math.Max(Position1, Position2);
            float miny = (float)Math.Min(Position3, Position4);
            float maxy = (float)Math.Max(Position3, Position4);
            float width = maxx - minx + 1;
            float height = maxy - miny + 1;
            return new Rectangle((int)minx, (int)miny, (int)width, (int)height);

        }

        public void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            // The fill and the outline are derived from Color, at alpha 50 and alpha 255.
            using (var fillBrush = ScottPlot.Drawing.GDI.Brush(Color.FromArgb(50, Color), null, Drawing.HatchStyle.None))
            using (var pen = ScottPlot.Drawing.GDI.Pen(Color.FromArgb(255, Color), 1, LineStyle.Solid))

            using (var labelBrush = ScottPlot.Drawing.GDI.Brush(LabelColor, null, Drawing.HatchStyle.None))
            using (var lineBrush = ScottPlot.Drawing.GDI.Brush(Color, null, Drawing.HatchStyle.None))
            {

                // Nothing is drawn unless the area is focused.
                if (IsFocused)
                {
                    Rectangle rec = GetClippedRectangle();
                    // Only the X extent comes from the edges; the drawn rectangle spans the full
                    // data height, inset 5 pixels at the top and bottom, so the Y edges do not
                    // affect drawing.
                    rec = new Rectangle(rec.Left + 1, (int)dims.DataOffsetY + 5, rec.Width - 1, (int)dims.DataHeight - 10);
                    // The left bracket is drawn only while its X lies within the data region: a
                    // vertical line with 5-pixel ticks pointing right.
                    if (rec.Left >= dims.DataOffsetX && rec.Left <= (dims.DataOffsetX + dims.DataWidth))
                    {
                        gfx.DrawLine(pen, new Point(rec.Left, rec.Top), new Point(rec.Left, rec.Top + rec.Height));
                        gfx.DrawLine(pen, new Point(rec.Left, rec.Top), new Point(rec.Left + 5, rec.Top));
                        gfx.DrawLine(pen, new Point(rec.Left, rec.Top + rec.Height), new Point(rec.Left + 5, rec.Top + rec.Height));
                    }

                    // The right bracket has ticks pointing left and is drawn only while its X lies
                    // within the data region.
                    if ((rec.Left + rec.Width >= dims.DataOffsetX) && (rec.Left + rec.Width - 1) <= dims.DataOffsetX + dims.DataWidth)
                    {
                        gfx.DrawLine(pen, new Point(rec.Left + rec.Width, rec.Top), new Point(rec.Left + rec.Width, rec.Top + rec.Height));

                        gfx.DrawLine(pen, new Point(rec.Left + rec.Width, rec.Top), new Point(rec.Left + rec.Width - 5, rec.Top));
                        gfx.DrawLine(pen, new Point(rec.Left + rec.Width, rec.Top + rec.Height), new Point(rec.Left + rec.Width - 5, rec.Top + rec.Height));
                    }

                    // The fill is clipped horizontally to the data region, so an area partly
                    // off-screen fills only its visible part.
                    var minx = rec.Left < dims.DataOffsetX ? dims.DataOffsetX : rec.Left;
                    var maxx = rec.Left + rec.Width > dims.DataOffsetX + dims.DataWidth ? dims.DataOffsetX + dims.DataWidth : rec.Left + rec.Width;

                    var miny = rec.Top;
                    var maxy = rec.Top + rec.Height;

                    // Skips the fill when the clipped left edge lies at or past the right side of
                    // the data region.
                    if (minx < dims.DataOffsetX + dims.DataWidth)
                    {
                        RectangleF region = new RectangleF(minx, miny, maxx - minx, maxy - miny);
                        gfx.FillRectangle(fillBrush, region);
                    }

                }

            }

        }

        /// <summary>
        /// Returns ZIndex, which decides this area's drawing order among the plottables.
        /// </summary>
        public int GetRenderZIndex()
        {
            return ZIndex;
        }
    }
}
