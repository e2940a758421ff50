/*
 * Keeps a draggable, resizable selection box over a plot. Its edges are stored as pixel positions,
 * and the same edges are cached in axis data units. Pointer handling runs in order: IsUnderMouse
 * picks the edge or body under the cursor and sets the cursor shape, RecordMouseDownPosition
 * stores the anchor point, and DragTo moves an edge or the whole box by the pointer's travel since
 * the last anchor and then raises Dragged. ResetAreaWidthHeight refreshes the stored size once an
 * edge drag has changed it. Most changes end in the parameterless GetAreaValue, which converts the
 * pixel edges to data units, caches them for GetAxisLimits, and converts them back to pixels
 * through ResetAreaByUnit. Render shades the data area outside the box and draws a gray frame with
 * eight handles.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using EventBus;

namespace ScottPlot.Plottable
{
    /// <summary>
    /// Positions 1 and 2 hold the X edges and Positions 3 and 4 the Y edges, all in pixels. Most of
    /// the code reads them through Min and Max, so either member of a pair may be the larger. Pixel
    /// Y grows downward, so the smaller Y pixel stands for the larger data value.
    /// </summary>
    public abstract class DraggableZoomRectangleArea : IPlottable, IPlotBase, IDraggable
    {
        /// <summary>
        /// Pixel point of the last drag anchor. DragTo moves an edge by the target minus this value
        /// and then advances it to the target, so each call applies only the travel since the
        /// previous call.
        /// </summary>
        protected double MouseDownPositionX;
        protected double MouseDownPositionY;
        /// <summary>
        /// Distance from the mouse-down point to the box's top-left pixel corner, set by
        /// RecordMouseDownPosition when the press lands inside the box.
        /// </summary>
        protected double PictureOffsetX;
        protected double PictureOffsetY;
        /// <summary>
        /// Data-unit bounds cached by the parameterless GetAreaValue. GetAxisLimits reports them
        /// and ResetAreaByUnit turns them back into pixel edges, so they must be refreshed after
        /// the pixel edges move.
        /// </summary>
        private (double Xmin, double Xmax, double Ymin, double Ymax) AreaUnit;
        public string? Label;
        public string? Name;
        /// <summary>
        /// Normalised edges, so the pixel-to-unit conversions give the same result whichever member
        /// of each pair is larger.
        /// </summary>
        private double MinX => Math.Min(Position1, Position2);
        private double MaxX => Math.Max(Position1, Position2);
        private double MinY => Math.Min(Position3, Position4);
        private double MaxY => Math.Max(Position3, Position4);
        #region Plot DIM/AXS
        public ScottPlot.Renderable.AxisDimensions axisDimensionsX { get; set; }
        public ScottPlot.Renderable.AxisDimensions axisDimensionsY { get; set; }
        public PlotDimensions plotDimensions { get; set; }
        #endregion

        public bool DragFixedSize { get; set; }
        /// <summary>
        /// Pixel edges, whose defaults are replaced by the constructor. Position3 is meant as the
        /// upper edge on screen and maps to the data Y maximum, and Position4 to the Y minimum.
        /// </summary>
        protected double Position1 = 0.0;
        protected double Position2 = 50.0;
        protected double Position3 = 0.0;
        protected double Position4 = 50.0;
        /// <summary>
        /// Only Width and Height are read. They give the size kept when the box is centred or
        /// built, and ResetAreaByUnit rewrites them from the edges after every conversion.
        /// </summary>
        public RectangleF RectangleArea = new RectangleF(0, 0, 50, 50);
        /// <summary>
        /// FillColor shades the data area outside the box; its alpha of 50 leaves the plot
        /// underneath visible.
        /// </summary>
        public Color FillColor { get; set; } = Color.FromArgb(50, Color.Red);
        public Color BorderColor { get; set; } = Color.FromArgb(100, Color.Red);
        public Color LabelColor { get; set; } = Color.FromArgb(100, Color.White);
        public bool IgnoreAxisAuto = false;
        public int XAxisIndex { get; set; } = 0;
        public int YAxisIndex { get; set; } = 0;
        /// <summary>
        /// Starts hidden, so Render draws nothing until this is set to true.
        /// </summary>
        public bool IsVisible { get; set; } = false;
        public Color Color = Color.FromArgb(128, Color.Magenta);
        private bool IsSizeChanged { get; set; } = false;
        public Font Font { get; set; } = new Font("Microsoft YaHei UI", 9, FontStyle.Regular, GraphicsUnit.Point);
        /// <summary>
        /// if true, this plot can be dragged by the user
        /// </summary>
        public bool DragEnabled { get; set; } = true;
        public double DragLimitMin = double.NegativeInfinity;
        public double DragLimitMax = double.PositiveInfinity;
        /// <summary>
        /// the mouse cursor that will appear when this draggable plot is dragged
        /// </summary>
        public ScottPlot.Cursor DragCursor { get; set; } = ScottPlot.Cursor.Hand;
        /// <summary>
        /// render order of this plottable
        /// </summary>
        public int ZIndex { get; set; } = 0;
        public PlotType Type { get; set; } = PlotType.Other;
        /// <summary>
        /// variables to handle Contain or NotContain
        /// </summary>
        private enum Contain { Yes, No }
        /// <summary>
        /// variables to record edge status
        /// </summary>
        private Contain edgeUnderMouse = Contain.No;
        /// <summary>
        /// Edge chosen by IsUnderMouse and acted on by DragTo. It keeps its last value when the
        /// mouse is outside the box.
        /// </summary>
        private Boundary selectedBoundary = Boundary.Body;
        /// <summary>
        /// this raised event will be used outside to get a new value
        /// </summary>
        public event EventHandler Dragged = delegate { };

        /// <summary>
        /// Centres the default 50 by 50 box in the data area. Example: DataOffsetX 40 and DataWidth
        /// 600 give X edges 40 + 300 - 25 = 315 and 40 + 300 + 25 = 365. The axes are stored before
        /// GetAreaValue because that call converts through them and fills AreaUnit.
        /// </summary>
        public DraggableZoomRectangleArea(PlotDimensions plotDimensions, ScottPlot.Renderable.AxisDimensions axisDimensionsx, ScottPlot.Renderable.AxisDimensions axisDimensionsy)
        {
            Position1 = plotDimensions.DataOffsetX + Math.Floor(plotDimensions.DataWidth / 2) - Math.Floor(RectangleArea.Width / 2);
            Position2 = plotDimensions.DataOffsetX + Math.Floor(plotDimensions.DataWidth / 2) + Math.Floor(RectangleArea.Width / 2);
            Position3 = plotDimensions.DataOffsetY + Math.Floor(plotDimensions.DataHeight / 2) - Math.Floor(RectangleArea.Height / 2);
            Position4 = plotDimensions.DataOffsetY + Math.Floor(plotDimensions.DataHeight / 2) + Math.Floor(RectangleArea.Height / 2);
            axisDimensionsX = axisDimensionsx;
            axisDimensionsY = axisDimensionsy;
            this.plotDimensions = plotDimensions;
            AreaUnit = GetAreaValue();
        }

        public bool ValidateData(bool deep = false)
        {
            // Checks the edges in order and stops at the first one that is NaN or infinite,
            // publishing a warning through the event broker and returning false without checking
            // the rest.
            if (double.IsNaN(this.Position1) || double.IsInfinity(Position1))
            {
                EventBroker.Instance.GetEvent<LogEventArgs>().Publish(new object(), new LogEventArgs("position1 must be a valid number", LogLevel.Warn), null);
                return false;
            }
            if (double.IsNaN(this.Position2) || double.IsInfinity(Position2))
            {
                EventBroker.Instance.GetEvent<LogEventArgs>().Publish(new object(), new LogEventArgs("position2 must be a valid number", LogLevel.Warn), null);
                return false;
            }
            if (double.IsNaN(this.Position3) || double.IsInfinity(Position3))
            {
                EventBroker.Instance.GetEvent<LogEventArgs>().Publish(new object(), new LogEventArgs("position3 must be a valid number", LogLevel.Warn), null);
                return false;
            }
            if (double.IsNaN(this.Position4) || double.IsInfinity(Position4))
            {
                EventBroker.Instance.GetEvent<LogEventArgs>().Publish(new object(), new LogEventArgs("position4 must be a valid number", LogLevel.Warn), null);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns list of LegendItems that represent this Plottable.
        /// Each LegendItem has a color, label, and a marker shape (rectangle by default).
        /// </summary>
        public LegendItem[] GetLegendItems()
        {
            // Builds a single entry from Label and Color, with a zero marker size and a line width
            // of 10.
            LegendItem item = new LegendItem()
            {
                label = Label,
                color = Color,
                markerSize = 0,
                lineWidth = 10,
            };

            return new LegendItem[] { item };
        }
        /// <summary>
        /// Return the range of the plottable data
        /// </summary>
        public AxisLimits GetAxisLimits()
        {
            // Reports the cached AreaUnit rounded to three decimals, so it is only as current as
            // the last parameterless GetAreaValue call. Example: 12.34567 is reported as 12.346.
            return new(Math.Round(AreaUnit.Xmin, 3), Math.Round(AreaUnit.Xmax, 3), Math.Round(AreaUnit.Ymin, 3), Math.Round(AreaUnit.Ymax, 3));
        }
        /// <summary>
        /// returns the current data values
        /// </summary>
        public (double Xmin, double Xmax, double Ymin, double Ymax) GetAreaValue(ScottPlot.Renderable.AxisDimensions axisDimensionsX, ScottPlot.Renderable.AxisDimensions axisDimensionsY)
        {
            // Converts with the passed axes, and neither caches the result nor rewrites the edges.
            // The bottom pixel MaxY gives the data Y minimum and the top pixel MinY the maximum,
            // because pixel Y grows downward.
            var xMin = axisDimensionsX.GetUnit((float)MinX);
            var xMax = axisDimensionsX.GetUnit((float)MaxX);
            var yMin = axisDimensionsY.GetUnit((float)MaxY);
            var yMax = axisDimensionsY.GetUnit((float)MinY);
            return (xMin, xMax, yMin, yMax);
        }
        /// <summary>
        /// moves the rectangle so that it is centered on the given values
        /// </summary>
        public void SetAreaCenter(PlotDimensions plotDimensions, ScottPlot.Renderable.AxisDimensions axisDimensionsX, ScottPlot.Renderable.AxisDimensions axisDimensionsY, double valueX, double valueY)
        {
            // Only the centre is clamped into the data area, so the box's edges can still extend
            // past it when the centre lies near the border.
            double pixelX = axisDimensionsX.GetPixel(valueX);
            double pixelY = axisDimensionsY.GetPixel(valueY);
            // Example: with DataOffsetX 40 and DataWidth 600, a centre at pixel 700 is pulled to
            // 640 and one at 10 is pushed to 40.
            pixelX = pixelX > plotDimensions.DataWidth + plotDimensions.DataOffsetX ? plotDimensions.DataWidth + plotDimensions.DataOffsetX : pixelX;
            pixelX = pixelX < plotDimensions.DataOffsetX ? plotDimensions.DataOffsetX : pixelX;
            pixelY = pixelY > plotDimensions.DataHeight + plotDimensions.DataOffsetY ? plotDimensions.DataHeight + plotDimensions.DataOffsetY : pixelY;
            pixelY = pixelY < plotDimensions.DataOffsetY ? plotDimensions.DataOffsetY : pixelY;
            // Floor keeps whole-pixel halves. A width of 51 gives 25 on each side, so the box
            // comes out 50 wide.
            double halfWidth = Math.Floor(RectangleArea.Width / 2);
            double halfHeight = Math.Floor(RectangleArea.Height / 2);
            Position1 = pixelX - halfWidth;
            Position2 = pixelX + halfWidth;
            Position3 = pixelY - halfHeight;
            Position4 = pixelY + halfHeight;
            // The cached units and the rebuilt edges come from the stored axes fields, not the
            // axes passed to this method.
            GetAreaValue();
        }
        public void SetAreaBoundary(PlotDimensions plotDimensions, ScottPlot.Renderable.AxisDimensions axisDimensionsX, ScottPlot.Renderable.AxisDimensions axisDimensionsY, double? valueMinX = null, double? valueMaxX = null, double? valueMinY = null, double? valueMaxY = null)
        {
            // Converts the given values with the passed axes, and a null keeps that edge; the Y
            // minimum goes to Position4 and the maximum to Position3. Nothing is clamped here.
            double pixelMinX = valueMinX == null ? this.Position1 : axisDimensionsX.GetPixel((double)valueMinX);
            double pixelMaxX = valueMaxX == null ? this.Position2 : axisDimensionsX.GetPixel((double)valueMaxX);
            double pixelMinY = valueMinY == null ? this.Position4 : axisDimensionsY.GetPixel((double)valueMinY);
            double pixelMaxY = valueMaxY == null ? this.Position3 : axisDimensionsY.GetPixel((double)valueMaxY);
            Position1 = pixelMinX;
            Position2 = pixelMaxX;
            Position4 = pixelMinY;
            Position3 = pixelMaxY;
            // Rebuilds the edges through the stored axes and refreshes AreaUnit and RectangleArea
            // to match the new box.
            GetAreaValue();
        }
        /// <summary>
        /// Converts data values to pixels, a null keeping that edge, and slides the rectangle back
        /// inside 0..FigureSizePx while keeping its pixel size. Returns false if any edge had to
        /// be moved. Example: X edges at -20 and 80 become 0 and 100. The Y minimum is stored in
        /// Position4 and the maximum in Position3.
        /// </summary>
        public bool SetAreaBoundaryOnly(double? valueMinX = null, double? valueMaxX = null, double? valueMinY = null, double? valueMaxY = null)
        {
            // Becomes false as soon as any edge has to be shifted back inside the figure.
            bool validate = true;
            var pixelMinX = valueMinX == null ? this.Position1 : axisDimensionsX.GetPixel((double)valueMinX);
            var pixelMaxX = valueMaxX == null ? this.Position2 : axisDimensionsX.GetPixel((double)valueMaxX);
            var pixelMinY = valueMinY == null ? this.Position4 : axisDimensionsY.GetPixel((double)valueMinY);
            var pixelMaxY = valueMaxY == null ? this.Position3 : axisDimensionsY.GetPixel((double)valueMaxY);
            // Each shift moves the opposite edge by the same amount, so the box slides rather than
            // shrinks. The left check runs before the right one.
            if (pixelMinX < 0)
            {
                pixelMaxX -= pixelMinX;
                pixelMinX = 0;
                validate = false;
            }
            if(pixelMaxX > axisDimensionsX.FigureSizePx)
            {
                pixelMinX -= pixelMaxX - axisDimensionsX.FigureSizePx;
                pixelMaxX = axisDimensionsX.FigureSizePx;
                validate = false;
            }
            // Position3 is treated as the upper edge here. Example: an upper edge at -15 with a
            // lower edge at 35 becomes 0 and 50.
            if (pixelMaxY < 0)
            {
                pixelMinY -= pixelMaxY;
                pixelMaxY = 0;
                validate = false;
            }
            // Example with a FigureSizePx of 400: a lower edge at 420 and an upper edge at 370
            // become 400 and 350.
            if (pixelMinY > axisDimensionsY.FigureSizePx)
            {
                pixelMaxY -= pixelMinY - axisDimensionsY.FigureSizePx;
                pixelMinY = axisDimensionsY.FigureSizePx;
                validate = false;
            }

            Position1 = pixelMinX;
            Position2 = pixelMaxX;
            Position4 = pixelMinY;
            Position3 = pixelMaxY;
            // The edges are written before GetAreaValue, so the cached units and RectangleArea
            // describe the shifted box.
            GetAreaValue();
            return validate;
        }
        /// <summary>
        /// Uses the same conversion as the nullable-parameter overload, through the stored axes,
        /// but with no clamping and no result. A null member keeps that edge.
        /// </summary>
        public void SetAreaBoundaryOnly((double? xmin, double? xmax, double? ymin, double? ymax) zoomunitarea)
        {
            var pixelMinX = zoomunitarea.xmin == null ? this.Position1 : axisDimensionsX.GetPixel((double)zoomunitarea.xmin);
            var pixelMaxX = zoomunitarea.xmax == null ? this.Position2 : axisDimensionsX.GetPixel((double)zoomunitarea.xmax);
            var pixelMinY = zoomunitarea.ymin == null ? this.Position4 : axisDimensionsY.GetPixel((double)zoomunitarea.ymin);
            var pixelMaxY = zoomunitarea.ymax == null ? this.Position3 : axisDimensionsY.GetPixel((double)zoomunitarea.ymax);
            this.Position1 = pixelMinX;
            this.Position2 = pixelMaxX;
            this.Position4 = pixelMinY;
            this.Position3 = pixelMaxY;
            GetAreaValue();
        }
        /// <summary>
        /// determines whether the mouse is inside the rectangle and which of its edges is under the mouse
        /// </summary>
        public bool IsUnderMouse(double mouseX, double mouseY, double snapX, double snapY)
        {
            // The containment test is strict, so a point exactly on an edge counts as outside and
            // sets edgeUnderMouse to No.
            double minX = Math.Min(Position1, Position2);
            double maxX = Math.Max(Position1, Position2);
            double minY = Math.Min(Position3, Position4);
            double maxY = Math.Max(Position3, Position4);
            if (mouseX < maxX && mouseX > minX && mouseY < maxY && mouseY > minY) edgeUnderMouse = Contain.Yes;
            else edgeUnderMouse = Contain.No;
            // Edges are tried in the order right, left, bottom, top, each with a 5-pixel band just
            // inside the box, so near a corner the X edge wins. Example: with X from 100 to 200
            // and Y well inside, mouseX 197 selects Right, 103 selects Left, and 150 falls through
            // to Body with the hand cursor.
            if (edgeUnderMouse == Contain.Yes)
            {
                if (mouseX < maxX && mouseX > maxX - 5)
                {
                    selectedBoundary = Boundary.Right;
                    DragCursor = ScottPlot.Cursor.WE;
                }
                else if (mouseX > minX && mouseX < minX + 5)
                {
                    selectedBoundary = Boundary.Left;
                    DragCursor = ScottPlot.Cursor.WE;
                }
                else if (mouseY < maxY && mouseY > maxY - 5)
                {
                    // maxY is the larger pixel value, which is the lower edge on screen.
                    selectedBoundary = Boundary.Bottom;
                    DragCursor = ScottPlot.Cursor.NS;
                }
                else if (mouseY > minY && mouseY < minY + 5)
                {
                    selectedBoundary = Boundary.Top;
                    DragCursor = ScottPlot.Cursor.NS;
                }
                else
                {
                    selectedBoundary = Boundary.Body;
                    DragCursor = ScottPlot.Cursor.Hand;
                }
            }


            // The result matches edgeUnderMouse, which DragTo reads to decide whether to move
            // anything.
            return edgeUnderMouse != Contain.No;
        }
        /// <summary>
        /// records the location where the mouse was pressed down  
        /// </summary>
        public void RecordMouseDownPosition(double mouseX, double mouseY)
        {
            double minX = Math.Min(Position1, Position2);
            double maxX = Math.Max(Position1, Position2);
            double minY = Math.Min(Position3, Position4);
            double maxY = Math.Max(Position3, Position4);

            // Repeats the containment test, so a press outside the box keeps the previous anchor
            // and sets edgeUnderMouse to No. DragTo then leaves the box alone until a later test
            // hits it.
            if (mouseX < maxX && mouseX > minX && mouseY < maxY && mouseY > minY) edgeUnderMouse = Contain.Yes;
            else edgeUnderMouse = Contain.No;
            if (edgeUnderMouse == Contain.Yes)
            {
                MouseDownPositionY = mouseY;
                MouseDownPositionX = mouseX;
                // Offsets from the box's top-left corner to the press point.
                PictureOffsetY = MouseDownPositionY - Math.Min(Position3, Position4);
                PictureOffsetX = MouseDownPositionX - Math.Min(Position1, Position2);
            }
        }
        /// <summary>
        /// updates the stored width and height after the rectangle was resized
        /// </summary>
        public void ResetAreaWidthHeight()
        {
            // Only edge drags in DragTo set IsSizeChanged, and body moves keep the size, so after
            // a body drag this does nothing.
            if (IsSizeChanged)
            {
                double minX = Math.Min(Position1, Position2);
                double maxX = Math.Max(Position1, Position2);
                double minY = Math.Min(Position3, Position4);
                double maxY = Math.Max(Position3, Position4);
                RectangleArea.Width = (float)Math.Abs(maxX - minX);
                RectangleArea.Height = (float)Math.Abs(maxY - minY);
                // GetAreaValue rebuilds the edges from units, and ResetAreaByUnit writes the width
                // and height again from those rebuilt edges.
                GetAreaValue();
                IsSizeChanged = false;
            }
        }
        /// <summary>
        /// returns the current data values
        /// </summary>
        public (double Xmin, double Xmax, double Ymin, double Ymax) GetAreaValue()
        {
            var xMin = axisDimensionsX.GetUnit((float)MinX);
            var xMax = axisDimensionsX.GetUnit((float)MaxX);
            var yMin = axisDimensionsY.GetUnit((float)MaxY);
            var yMax = axisDimensionsY.GetUnit((float)MinY);
            AreaUnit = (xMin, xMax, yMin, yMax);
            ResetAreaByUnit();
            return (xMin, xMax, yMin, yMax);
        }
        /// <summary>
        /// Converts the cached data range back to pixels with the current axes. After
        /// UpdateAxisDimensions, calling this keeps the same data range on the new scale, while
        /// calling GetAreaValue instead keeps the pixels and changes the data range.
        /// </summary>
        public void ResetAreaByUnit()
        {
            var (xMin, xMax, yMin, yMax) = AreaUnit;
            Position1 = axisDimensionsX.GetPixel((float)xMin);
            Position2 = axisDimensionsX.GetPixel((float)xMax);
            // The data maximum goes to Position3, the upper pixel edge, and the minimum to
            // Position4.
            Position3 = axisDimensionsY.GetPixel((float)yMax);
            Position4 = axisDimensionsY.GetPixel((float)yMin);
            double minX = Math.Min(Position1, Position2);
            double maxX = Math.Max(Position1, Position2);
            double minY = Math.Min(Position3, Position4);
            double maxY = Math.Max(Position3, Position4);
            RectangleArea.Width = (float)Math.Abs(maxX - minX);
            RectangleArea.Height = (float)Math.Abs(maxY - minY);
        }
        /// <summary>
        /// set the parameters that reference XY asix
        /// </summary>
        public void UpdateAxisDimensions(ScottPlot.Renderable.AxisDimensions axisDimensionsX, ScottPlot.Renderable.AxisDimensions axisDimensionsY)
        {
            // Only swaps the axes. The edges and AreaUnit stay as they are until GetAreaValue or
            // ResetAreaByUnit is called.
            this.axisDimensionsX = axisDimensionsX;
            this.axisDimensionsY = axisDimensionsY;
        }
        /// <summary>
        /// move to new value and raise event for the new Value
        /// </summary>
        public void DragTo(double targetX, double targetY, bool fixedSize)
        {
            // A disabled drag returns before Dragged is raised, so listeners hear nothing.
            if (!DragEnabled) return;

            // edgeUnderMouse comes from the last IsUnderMouse or RecordMouseDownPosition call.
            // When it is No nothing moves, but Dragged is still raised below.
            if (edgeUnderMouse == Contain.Yes)
            {
                // make sure targetY is in the actual bitmap area
                if (targetY > axisDimensionsY.FigureSizePx)//图形区放大缩小后TargetY不超过最大坐标
                {
                    targetY = axisDimensionsY.FigureSizePx;
                }
                else if (targetY < 0)//TargetY不能小于0
                {
                    targetY = 0;
                }
                // you know what point was selected by the user when the drag was started
                // So it's necessary to adjust drag target position with drag start position
                bool changed = false;
                if (edgeUnderMouse == Contain.Yes)
                {
                    // Right moves Position2 by the pointer travel since the anchor, kept between
                    // the left edge and FigureSizePx. Example: Position2 300, anchor 295 and
                    // target 310 give 315. The anchor then becomes 310, so a next target of 312
                    // adds only 2 more.
                    if (selectedBoundary == Boundary.Right)
                    {
                        if (targetX > axisDimensionsX.FigureSizePx)//图形区放大缩小后TargetX不超过最大坐标
                        {
                            targetX = axisDimensionsX.FigureSizePx;
                        }
                        else if (targetX < Math.Min(Position1, Position2))//TargetX不能在小于最小值
                        {
                            // A target left of the box is replaced by a point 10 pixels right of
                            // the left edge.
                            targetX = Math.Min(Position1, Position2) + 10;
                        }
                        double comparePosition2 = Position2 + targetX - MouseDownPositionX;
                        if (comparePosition2 <= axisDimensionsX.FigureSizePx
                            && comparePosition2 > Math.Min(Position1, Position2))
                        {
                            Position2 = comparePosition2;
                            IsSizeChanged = true;
                            changed = true;
                        }
                        else
                        {
                            if (comparePosition2 > axisDimensionsX.FigureSizePx)
                            {
                                Position2 = axisDimensionsX.FigureSizePx;
                                IsSizeChanged = true;
                                changed = true;
                            }
                            else if (comparePosition2 < Math.Min(Position1, Position2))
                            {
                                // Keeps at least 10 pixels of width when the move would carry the
                                // right edge past the left one.
                                Position2 = Math.Min(Position1, Position2) + 10;
                                IsSizeChanged = true;
                                changed = true;
                            }
                        }
                    }
                    else if (selectedBoundary == Boundary.Left)
                    {
                        // Left moves Position1 between 0 and the right edge. A target beyond the
                        // right edge is pulled back to 10 pixels inside it.
                        if (targetX > Math.Max(Position1, Position2))//TargetX不能在大于最大值
                        {

                            targetX = Math.Max(Position1, Position2) - 10;
                        }
                        else if (targetX < 0)
                        {
                            targetX = 0;
                        }

                        double comparePosition1 = Position1 + targetX - MouseDownPositionX;
                        if (comparePosition1 >= 0 && comparePosition1 < Math.Max(Position1, Position2))
                        {
                            Position1 = comparePosition1;
                            IsSizeChanged = true;
                            changed = true;
                        }
                        else
                        {
                            if (comparePosition1 < 0)
                            {
                                Position1 = 0;
                                IsSizeChanged = true;
                                changed = true;
                            }
                            else if (comparePosition1 >= Math.Max(Position1, Position2))
                            {
                                // An overshoot pins Position1 to the right edge.
                                Position1 = Math.Max(Position1, Position2);
                                IsSizeChanged = true;
                                changed = true;
                            }
                        }
                    }
                    else if (selectedBoundary == Boundary.Bottom)
                    {
                        if (targetY > axisDimensionsY.FigureSizePx)//图形区放大缩小后TargetY不超过最大坐标
                        {
                            targetY = axisDimensionsY.FigureSizePx;
                        }
                        else if (targetY < Math.Min(Position3, Position4))//TargetY不能小于最小值
                        {
                            targetY = Math.Min(Position3, Position4) + 10;
                        }

                        // Bottom works like Right, but moves Position4 between the upper edge and
                        // the figure's pixel height, with the same 10-pixel fallback.
                        double comparePosition4 = Position4 + targetY - MouseDownPositionY;

                        if (comparePosition4 <= axisDimensionsY.FigureSizePx
                            && comparePosition4 > Math.Min(Position3, Position4))
                        {
                            Position4 = comparePosition4;
                            IsSizeChanged = true;
                            changed = true;
                        }
                        else
                        {
                            if (comparePosition4 > axisDimensionsY.FigureSizePx)
                            {
                                Position4 = axisDimensionsY.FigureSizePx;
                                IsSizeChanged = true;
                                changed = true;
                            }
                            else if (comparePosition4 < Math.Min(Position3, Position4))
                            {
                                Position4 = Math.Min(Position3, Position4) + 10;
                                IsSizeChanged = true;
                                changed = true;
                            }
                        }
                    }
                    else if (selectedBoundary == Boundary.Top)
                    {
                        if (targetY > Math.Max(Position3, Position4))//TargetY不能在大于最大值
                        {

                            targetY = Math.Max(Position3, Position4) - 10;
                        }
                        else if (targetY < 0)
                        {
                            targetY = 0;
                        }

                        // Top works like Left, but moves Position3 between 0 and the lower edge.
                        double comparePosition3 = Position3 + targetY - MouseDownPositionY;
                        if (comparePosition3 >= 0 && comparePosition3 < Math.Max(Position3, Position4))
                        {
                            Position3 = comparePosition3;
                            IsSizeChanged = true;
                            changed = true;
                        }
                        else
                        {
                            if (comparePosition3 < 0)
                            {
                                Position3 = 0;
                                IsSizeChanged = true;
                                changed = true;
                            }
                            else if (comparePosition3 >= Math.Max(Position3, Position4))
                            {
                                Position3 = Math.Max(Position3, Position4);
                                IsSizeChanged = true;
                                changed = true;
                            }
                        }
                    }
                    else if (selectedBoundary == Boundary.Body)
                    {
                        // Body moves all four edges by the same travel. An overflow on one side
                        // shortens targetX or targetY by the excess, so the box stops flush
                        // against 0 or FigureSizePx with its size unchanged. Example: edges 10 and
                        // 60, anchor 30 and target 15 give a left candidate of -5, so targetX
                        // becomes 20 and the edges land at 0 and 50.
                        double comparePosition1 = Position1 + targetX - MouseDownPositionX;
                        double comparePosition2 = Position2 + targetX - MouseDownPositionX;
                        double comparePosition3 = Position3 + targetY - MouseDownPositionY;
                        double comparePosition4 = Position4 + targetY - MouseDownPositionY;
                        if (comparePosition2 > axisDimensionsX.FigureSizePx)
                        {
                            targetX -= comparePosition2 - axisDimensionsX.FigureSizePx;
                        }
                        else if (comparePosition1 < 0)
                        {
                            targetX -= comparePosition1;
                        }
                        Position1 = Position1 + targetX - MouseDownPositionX;
                        Position2 = Position2 + targetX - MouseDownPositionX;
                        // The anchor is set to the adjusted target rather than the pointer, so
                        // later moves are measured from where the box actually stopped.
                        MouseDownPositionX = targetX;

                        if (comparePosition4 > axisDimensionsY.FigureSizePx)
                        {
                            targetY -= comparePosition4 - axisDimensionsY.FigureSizePx;
                        }
                        else if (comparePosition3 < 0)
                        {
                            targetY -= comparePosition3;
                        }
                        Position3 = Position3 + targetY - MouseDownPositionY;
                        Position4 = Position4 + targetY - MouseDownPositionY;
                        MouseDownPositionY = targetY;

                        // Body moves leave changed false, so this is the only refresh of the
                        // cached units for them.
                        GetAreaValue();
                    }

                    // After an edge move, the anchor advances to the clamped target so the next
                    // call applies only new travel, and the cached units are rebuilt.
                    if (changed)
                    {
                        MouseDownPositionX = targetX;
                        MouseDownPositionY = targetY;
                        GetAreaValue();
                    }
                }
                else
                {
                    Debug.WriteLine($"DragTo() called but no selected. Call IsUnderMouse() to select a side.");
                }
            }
            // Raised on every call with dragging enabled, whether or not an edge moved.
            Dragged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same bounds as GetClippedRectangle but in floating point: one pixel larger each way and
        /// without the inset.
        /// </summary>
        private RectangleF GetClippedRectangleF()
        {
            float minX = (float)Math.Min(Position1, Position2);
            float maxX = (float)Math.Max(Position1, Position2);
            float minY = (float)Math.Min(Position3, Position4);
            float maxY = (float)Math.Max(Position3, Position4);
            // apply padding and snap to exact pixels
            float width = maxX - minX + 1;
            float height = maxY - minY + 1;
            return new RectangleF(minX, minY, width, height);
        }
        private Rectangle GetClippedRectangle()
        {
            float minX = (float)Math.Min(Position1, Position2);
            float maxX = (float)Math.Max(Position1, Position2);
            float minY = (float)Math.Min(Position3, Position4);
            float maxY = (float)Math.Max(Position3, Position4);
            // apply padding and snap to exact pixels
            float width = maxX - minX + 1;
            float height = maxY - minY + 1;
            // Truncates to whole pixels, then insets 2 pixels on each side. Example: X edges 100
            // and 200 give a left of 102 and a width of 101 - 4 = 97.
            return new Rectangle((int)minX + 2, (int)minY + 2, (int)width - 4, (int)height - 4);
        }
        public void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            if (IsVisible == false) return;

            using (Brush fillBrush = ScottPlot.Drawing.GDI.Brush(FillColor))
            {
                // The frame always uses a 2-pixel gray pen.
                using (Pen pen = ScottPlot.Drawing.GDI.Pen(Color.Gray, 2))
                {
                    using (Brush brush = ScottPlot.Drawing.GDI.Brush(LabelColor))
                    {
                        using (Brush brush2 = ScottPlot.Drawing.GDI.Brush(Color))
                        {
                            Rectangle clip = GetClippedRectangle();
                            // Excluding the inset rectangle from the clip lets one fill shade the
                            // whole data area except the selection. The clip is reset before the
                            // frame is drawn.
                            gfx.SetClip(clip, CombineMode.Exclude);
                            gfx.FillRectangle(fillBrush, new RectangleF(dims.DataOffsetX, dims.DataOffsetY, dims.DataWidth, dims.DataHeight));
                            gfx.ResetClip();
                            // Eight 8 by 8 handles sit centred on the corners and edge midpoints
                            // of the inset rectangle. The lines that join them stop 4 pixels short
                            // of each handle.
                            gfx.DrawRectangle(pen, new Rectangle(clip.Left - 4, clip.Top - 4, 8, 8));
                            gfx.DrawLine(pen, new Point(clip.Left + 4, clip.Top), new Point(clip.Left + clip.Width / 2 - 4, clip.Top));
                            gfx.DrawRectangle(pen, new Rectangle(clip.Left + clip.Width / 2 - 4, clip.Top - 4, 8, 8));
                            gfx.DrawLine(pen, new Point(clip.Left + clip.Width / 2 + 4, clip.Top), new Point(clip.Left + clip.Width - 4, clip.Top));
                            gfx.DrawRectangle(pen, new Rectangle(clip.Left + clip.Width - 4, clip.Top - 4, 8, 8));

                            gfx.DrawLine(pen, new Point(clip.Left + clip.Width, clip.Top + 4), new Point(clip.Left + clip.Width, clip.Top + clip.Height / 2 - 4));
                            gfx.DrawRectangle(pen, new Rectangle(clip.Left + clip.Width - 4, clip.Top + clip.Height / 2 - 4, 8, 8));
                            gfx.DrawLine(pen, new Point(clip.Left + clip.Width, clip.Top + clip.Height / 2 + 4), new Point(clip.Left + clip.Width, clip.Top + clip.Height - 4));
                            gfx.DrawRectangle(pen, new Rectangle(clip.Left + clip.Width - 4, clip.Top + clip.Height - 4, 8, 8));

                            gfx.DrawLine(pen, new Point(clip.Left + clip.Width - 4, clip.Top + clip.Height), new Point(clip.Left + clip.Width / 2 + 4, clip.Top + clip.Height));
                            gfx.DrawRectangle(pen, new Rectangle(clip.Left + clip.Width / 2 - 4, clip.Top + clip.Height - 4, 8, 8));
                            gfx.DrawLine(pen, new Point(clip.Left + clip.Width / 2 - 4, clip.Top + clip.Height), new Point(clip.Left + 4, clip.Top + clip.Height));
                            gfx.DrawRectangle(pen, new Rectangle(clip.Left - 4, clip.Top + clip.Height - 4, 8, 8));

                            gfx.DrawLine(pen, new Point(clip.Left, clip.Top + clip.Height - 4), new Point(clip.Left, clip.Top + clip.Height / 2 + 4));
                            gfx.DrawRectangle(pen, new Rectangle(clip.Left - 4, clip.Top + clip.Height / 2 - 4, 8, 8));
                            gfx.DrawLine(pen, new Point(clip.Left, clip.Top + clip.Height / 2 - 4), new Point(clip.Left, clip.Top + 4));
                            // The label is drawn at Position1 and Position3, which is the top-left
                            // corner when both pairs are in ascending order.
                            gfx.DrawString(Label, Font, brush, (float)Position1, (float)Position3);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns ZIndex as the render order of this plottable.
        /// </summary>
        public int GetRenderZIndex()
        {
            return ZIndex;
        }
    }
}
