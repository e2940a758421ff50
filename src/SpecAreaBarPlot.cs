/*
 * Keeps a draggable rectangle on a plot, stored as pixel edges and mirrored in data units, and
 * draws two histograms of the data inside it. Mouse handling runs IsUnderMouse to pick a corner,
 * edge or the body and a cursor, then RecordMouseDownPosition to set the anchor, then repeated
 * DragTo calls that move the chosen edges by the distance since the anchor and refresh RectUnit
 * through GetAreaValue. Render draws the rectangle with its handles. CalcHorBarPlotData then
 * copies the YTs columns under the rectangle into Values and counts, per column, the rows inside
 * the Y range, and CalcVerBarPlotData bins those same Values along Y. With WfmPersist at Infinity
 * and no press in progress, the bars go into a bitmap kept across frames before it is drawn.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using EventBus;
using ScottPlot.Drawing;


namespace ScottPlot.Plottable
{
    public class SpecAreaBarPlot : PolygonAreaPlotBase
    {
        /// <summary>
        /// Pixel position of the last handled pointer point. Each drag step moves edges by the
        /// target minus this value and then moves this to the target, so movement is applied
        /// incrementally.
        /// </summary>
        protected double _MouseDownPositionX;
        protected double _MouseDownPositionY;

        /// <summary>
        /// Upright bars along X, one per YTs column under the rectangle, whose heights count the
        /// rows whose value falls in the rectangle's Y range.
        /// </summary>
        protected BarPlot _HorizontalBarPlot;
        /// <summary>
        /// Sideways bars along Y, one per bin of NumBarPlotBin, whose lengths count the values
        /// falling in each bin.
        /// </summary>
        protected BarPlot _VerticalBarPlot;

        /// <summary>
        /// Edges may be stored in either order, so min and max are taken rather than trusting left
        /// and right.
        /// </summary>
        private double MinX => Math.Min(_RectLeft, _RectRight);

        private double MaxX => Math.Max(_RectLeft, _RectRight);

        /// <summary>
        /// Pixel Y grows downward, so the data maximum comes from the smaller pixel Y (the upper
        /// edge) and the minimum from the larger.
        /// </summary>
        private double MaxY => Math.Min(_RectTop, _RectBottom);

        private double MinY => Math.Max(_RectTop, _RectBottom);

        /// <summary>
        /// Rectangle in data units. Only GetAreaValue assigns it, so it lags the pixel edges until
        /// that runs.
        /// </summary>
        public (double xmin, double xmax, double ymin, double ymax) RectUnit { get; private set; }


        /// <summary>
        /// Data grid indexed [row, column]; column c lies at X = OffsetX + c / ZoomRatio, and
        /// GetValueByRect reads it under a lock on its SyncRoot.
        /// </summary>
        public double[,] YTs { get; set; }
        /// <summary>
        /// Per-row copy of the YTs columns under the rectangle, rebuilt by GetValueByRect on each
        /// Render and read by both histogram builders.
        /// </summary>
        protected double[][] _Values;
        private double[][] Values
        {
            get => _Values;
            set
            {
                // A null array is logged as an error but is still stored.
                if (value == null)
                {
                    EventBroker.Instance.GetEvent<LogEventArgs>().Publish(new object(), new LogEventArgs("Values data cannot be null", LogLevel.Error), null);
                }
                _Values = value;
            }
        }

        /// <summary>
        /// Number of equal Y bins for the sideways histogram.
        /// </summary>
        public int NumBarPlotBin { get; set; } = 30;
        /// <summary>
        /// X data value of YTs column 0.
        /// </summary>
        public double OffsetX { get; set; }
        /// <summary>
        /// YTs columns per X data unit; GetValueByRect multiplies X distances by it to get column
        /// indices.
        /// </summary>
        public double ZoomRatio { get; set; }
        /// <summary>
        /// Set true by CalcVerBarPlotData once a row overlaps the Y range, and set false when YTs
        /// is null, the column range is empty or a row is null.
        /// </summary>
        protected bool DrawBarPlot { get; set; } = false;
        public Color BarPlotColor { get; set; } = Color.Green;


        #region Persist

        /// <summary>
        /// With Infinity, Render keeps a bitmap across frames and draws bars into it; any other
        /// value drops the bitmap on each Render.
        /// </summary>
        public WaveFormPersist WfmPersist { get; set; } = WaveFormPersist.Close;

        private Bitmap _WfmPersistBitmap = null;
        /// <summary>
        /// Guards creation, drawing and disposal of the persist bitmap between Render and
        /// ClearWfmPersistCache.
        /// </summary>
        private object _WfmPersistBitmapLocker = new object();

        #endregion

        /// <summary>
        /// Pixel edges of the rectangle, starting as a 50 by 50 square at the origin; drags move
        /// these, and RectUnit is derived from them.
        /// </summary>
        protected double _RectLeft = 0;
        protected double _RectRight = 50;
        protected double _RectTop = 0;
        protected double _RectBottom = 50;
        /// <summary>
        /// True between OnMouseDown and OnMouseUp; while set, Render draws bars straight to the
        /// frame and drops the persist bitmap.
        /// </summary>
        private bool _IsMove = false;
        /// <summary>
        /// Only Width and Height are kept in step with the edges, by ResetAreaByUnit and
        /// ResetAreaWidthHeight; X and Y keep their initial values.
        /// </summary>
        public RectangleF RectangleArea = new RectangleF(0, 0, 50, 50);

        /// <summary>
        /// The two bar plots start without data; the histogram builders fill their values,
        /// positions and widths on each Render.
        /// </summary>
        public SpecAreaBarPlot(PlotDimensions plotDimensions, ScottPlot.Renderable.AxisDimensions axisDimensionsx, ScottPlot.Renderable.AxisDimensions axisDimensionsy)
            : base(PlotType.Rectangle, axisDimensionsx, axisDimensionsy)
        {
            AxisDimensionsX = axisDimensionsx;
            AxisDimensionsY = axisDimensionsy;
            PlotDimensions = plotDimensions;
            _HorizontalBarPlot = new BarPlot(null, null, null, null, BarPlotType.Regular);
            _HorizontalBarPlot.Orientation = Orientation.Vertical;
            _VerticalBarPlot = new BarPlot(null, null, null, null, BarPlotType.Regular);
            _VerticalBarPlot.Orientation = Orientation.Horizontal;
        }
        /// <summary>
        /// Only swaps the axes. ResetAreaByUnit can then put the pixel edges back on the data range
        /// held in RectUnit.
        /// </summary>
        public void UpdateAxisDimensions(ScottPlot.Renderable.AxisDimensions axisDimensionsX, ScottPlot.Renderable.AxisDimensions axisDimensionsY)
        {
            AxisDimensionsX = axisDimensionsX;
            AxisDimensionsY = axisDimensionsY;
        }

        /// <summary>
        /// Converts the four pixel edges, cast to float, to data units, stores them in RectUnit and
        /// returns them; the larger pixel Y becomes ymin.
        /// </summary>
        public (double, double, double, double) GetAreaValue()
        {
            var recta = AxisDimensionsX.GetUnit((float)MinX);
            var rectb = AxisDimensionsX.GetUnit((float)MaxX);
            var rectc = AxisDimensionsY.GetUnit((float)MinY);
            var rectd = AxisDimensionsY.GetUnit((float)MaxY);
            RectUnit = (recta, rectb, rectc, rectd);


            return RectUnit;
        }
        /// <summary>
        /// Inverse of GetAreaValue: puts the pixel edges back on RectUnit under the current axes,
        /// then refreshes RectangleArea's size. If the axes change so the same data range spans
        /// twice the pixels, the rectangle doubles in size.
        /// </summary>
        public void ResetAreaByUnit()
        {
            var (xmin, xmax, ymin, ymax) = RectUnit;

            _RectLeft = AxisDimensionsX.GetPixel((float)xmin);
            _RectRight = AxisDimensionsX.GetPixel((float)xmax);
            // ymin maps to the bottom edge, the larger pixel Y.
            _RectBottom = AxisDimensionsY.GetPixel((float)ymin);
            _RectTop = AxisDimensionsY.GetPixel((float)ymax);
            var rectMinX = Math.Min(_RectLeft, _RectRight);
            var rectMaxX = Math.Max(_RectLeft, _RectRight);
            var rectMinY = Math.Min(_RectTop, _RectBottom);
            var rectMaxY = Math.Max(_RectTop, _RectBottom);
            RectangleArea.Width = (float)Math.Abs(rectMaxX - rectMinX);
            RectangleArea.Height = (float)Math.Abs(rectMaxY - rectMinY);
        }
        /// <summary>
        /// Sets the edges from data values, slides the rectangle back inside the figure without
        /// changing its size, and refreshes RectUnit. Returns true when no shift was needed, false
        /// when any edge had to be moved in.
        /// </summary>
        public bool InitRectangleArea(double? valueMinX = null, double? valueMaxX = null, double? valueMinY = null, double? valueMaxY = null)
        {
            bool isOverRange = true;
            // Arguments are data units, and a null argument keeps the stored pixel edge.
            float LeftPixel = valueMinX == null ? (float)_RectLeft : AxisDimensionsX.GetPixel((double)valueMinX);
            float RightPixel = valueMaxX == null ? (float)_RectRight : AxisDimensionsX.GetPixel((double)valueMaxX);
            float BottomPixel = valueMinY == null ? (float)_RectBottom : AxisDimensionsY.GetPixel((double)valueMinY);
            float TopPixel = valueMaxY == null ? (float)_RectTop : AxisDimensionsY.GetPixel((double)valueMaxY);
            // Example: left -20 and right 80 in a 500 px figure become 0 and 100, keeping the 100
            // px width.
            if (LeftPixel < 0)
            {
                RightPixel -= LeftPixel;
                LeftPixel = 0;
                isOverRange = false;
            }
            // This check runs after the left one, so a rectangle wider than the figure ends flush
            // right with its left edge below zero: left -20 and right 600 in 500 px become -120
            // and 500.
            if (RightPixel > AxisDimensionsX.FigureSizePx)
            {
                LeftPixel -= RightPixel - AxisDimensionsX.FigureSizePx;
                RightPixel = AxisDimensionsX.FigureSizePx;
                isOverRange = false;
            }
            // Top is the smaller pixel Y, so it is the edge checked against zero.
            if (TopPixel < 0)
            {
                BottomPixel -= TopPixel;
                TopPixel = 0;
                isOverRange = false;
            }
            if (BottomPixel > AxisDimensionsY.FigureSizePx)
            {
                TopPixel -= BottomPixel - AxisDimensionsY.FigureSizePx;
                BottomPixel = AxisDimensionsY.FigureSizePx;
                isOverRange = false;
            }

            _RectLeft = LeftPixel;
            _RectRight = RightPixel;
            _RectBottom = BottomPixel;
            _RectTop = TopPixel;
            GetAreaValue();
            return isOverRange;
        }

        /// <summary>
        /// Draws the rectangle and handles, then builds both histograms and draws them only when
        /// both builders succeed and DrawBarPlot is set.
        /// </summary>
        public override void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            if (!IsVisible) { return; }
            PlotDimensions = dims;
            // The persist bitmap is recreated whenever the frame size changes, so it matches bmp
            // before bars are drawn into it.
            if (WfmPersist == WaveFormPersist.Infinity)
            {
                lock (_WfmPersistBitmapLocker)
                {
                    if (_WfmPersistBitmap == null || _WfmPersistBitmap.Width != bmp.Width || _WfmPersistBitmap.Height != bmp.Height)
                    {
                        _WfmPersistBitmap?.Dispose();
                        _WfmPersistBitmap = new Bitmap(bmp.Width, bmp.Height, bmp.PixelFormat);
                    }
                }
            }
            else
            {
                ClearWfmPersistCache();
            }

            using (var brush = GDI.Brush(FillColor))
            using (var edgePen = GDI.Pen(Color.Gray))
            using (var labelBrush = GDI.Brush(LabelColor))
            using (GDI.Brush(Color))
            {
                // The fill is inset 2 px from each edge, as computed by GetClippedRectangle.
                var clipRect = GetClippedRectangle(dims);
                gfx.FillRectangle(brush, clipRect);
                // Eight 8x8 handles sit centred on the corners and edge midpoints, walked
                // clockwise from the top-left, and gray segments join them, each stopping 4 px
                // short so it doesn't cross a handle.
                gfx.DrawRectangle(edgePen, new Rectangle(clipRect.Left - 4, clipRect.Top - 4, 8, 8));

                gfx.DrawLine(edgePen, new Point(clipRect.Left + 4, clipRect.Top), new Point(clipRect.Left + clipRect.Width / 2 - 4, clipRect.Top));

                gfx.DrawRectangle(edgePen, new Rectangle(clipRect.Left + clipRect.Width / 2 - 4, clipRect.Top - 4, 8, 8));

                gfx.DrawLine(edgePen, new Point(clipRect.Left + clipRect.Width / 2 + 4, clipRect.Top), new Point(clipRect.Left + clipRect.Width - 4, clipRect.Top));

                gfx.DrawRectangle(edgePen, new Rectangle(clipRect.Left + clipRect.Width - 4, clipRect.Top - 4, 8, 8));

                gfx.DrawLine(edgePen, new Point(clipRect.Left + clipRect.Width, clipRect.Top + 4), new Point(clipRect.Left + clipRect.Width, clipRect.Top + clipRect.Height / 2 - 4));

                gfx.DrawRectangle(edgePen, new Rectangle(clipRect.Left + clipRect.Width - 4, clipRect.Top + clipRect.Height / 2 - 4, 8, 8));

                gfx.DrawLine(edgePen, new Point(clipRect.Left + clipRect.Width, clipRect.Top + clipRect.Height / 2 + 4), new Point(clipRect.Left + clipRect.Width, clipRect.Top + clipRect.Height - 4));

                gfx.DrawRectangle(edgePen, new Rectangle(clipRect.Left + clipRect.Width - 4, clipRect.Top + clipRect.Height - 4, 8, 8));

                gfx.DrawLine(edgePen, new Point(clipRect.Left + clipRect.Width - 4, clipRect.Top + clipRect.Height), new Point(clipRect.Left + clipRect.Width / 2 + 4, clipRect.Top + clipRect.Height));

                gfx.DrawRectangle(edgePen, new Rectangle(clipRect.Left + clipRect.Width / 2 - 4, clipRect.Top + clipRect.Height - 4, 8, 8));

                gfx.DrawLine(edgePen, new Point(clipRect.Left + clipRect.Width / 2 - 4, clipRect.Top + clipRect.Height), new Point(clipRect.Left + 4, clipRect.Top + clipRect.Height));

                gfx.DrawRectangle(edgePen, new Rectangle(clipRect.Left - 4, clipRect.Top + clipRect.Height - 4, 8, 8));

                gfx.DrawLine(edgePen, new Point(clipRect.Left, clipRect.Top + clipRect.Height - 4), new Point(clipRect.Left, clipRect.Top + clipRect.Height / 2 + 4));

                gfx.DrawRectangle(edgePen, new Rectangle(clipRect.Left - 4, clipRect.Top + clipRect.Height / 2 - 4, 8, 8));

                gfx.DrawLine(edgePen, new Point(clipRect.Left, clipRect.Top + clipRect.Height / 2 - 4), new Point(clipRect.Left, clipRect.Top + 4));

                // The label sits at the stored top-left pixel corner, not the inset one.
                gfx.DrawString(Label, Font, labelBrush, (float)_RectLeft, (float)_RectTop);
                gfx.ResetClip();
            }

            // Short-circuit order matters: CalcHorBarPlotData fills Values, which
            // CalcVerBarPlotData then reads, and when the first fails the second is not reached.
            if (CalcHorBarPlotData() && CalcVerBarPlotData() && DrawBarPlot)
            {
                // Bars go into the kept bitmap only when one exists (persist mode Infinity) and no
                // press is in progress; the bitmap lives across frames and is copied whole onto
                // the frame at the origin.
                if (_WfmPersistBitmap != null && !_IsMove)
                {
                    lock (_WfmPersistBitmapLocker)
                    {
                        using (var pmgfx = GDI.Graphics(_WfmPersistBitmap, dims, true, true))
                        {
                            _HorizontalBarPlot.Render(dims, pmgfx, bmp, lowQuality);
                            _VerticalBarPlot.Render(dims, pmgfx, bmp, lowQuality);
                            gfx.DrawImage(_WfmPersistBitmap, 0, 0);
                        }
                    }
                }
                else
                {
                    // While pressing, or without persistence, bars draw straight to the frame and
                    // any kept bitmap is dropped so later frames start fresh.
                    _HorizontalBarPlot.Render(dims, gfx, bmp, lowQuality);
                    _VerticalBarPlot.Render(dims, gfx, bmp, lowQuality);
                    ClearWfmPersistCache();
                }
            }

        }

        /// <summary>
        /// Disposes and forgets the persist bitmap under the same lock Render uses, so Render never
        /// draws into a disposed bitmap; the ?. call skips a null bitmap.
        /// </summary>
        public void ClearWfmPersistCache()
        {
            lock (_WfmPersistBitmapLocker)
            {
                _WfmPersistBitmap?.Dispose();
                _WfmPersistBitmap = null;
            }
        }

        /// <summary>
        /// Does work only after an edge drag has set IsSizeChanged: it syncs RectangleArea's size
        /// and RectUnit with the edges and clears the flag, so repeated calls do nothing.
        /// </summary>
        public void ResetAreaWidthHeight()
        {
            if (IsSizeChanged)
            {
                var rectMinX = Math.Min(_RectLeft, _RectRight);
                var rectMaxX = Math.Max(_RectLeft, _RectRight);
                var rectMinY = Math.Min(_RectTop, _RectBottom);
                var rectMaxY = Math.Max(_RectTop, _RectBottom);

                RectangleArea.Width = (float)Math.Abs(rectMaxX - rectMinX);
                RectangleArea.Height = (float)Math.Abs(rectMaxY - rectMinY);

                GetAreaValue();
                IsSizeChanged = false;
            }
        }
        /// <summary>
        /// Returns the fill rectangle: the span including both edge pixels, inset 2 px on every
        /// side. Edges 10 and 60 give X 12 and width 51 - 4 = 47.
        /// </summary>
        private Rectangle GetClippedRectangle(PlotDimensions plotDimensions)
        {
            var rectMinX = Math.Min(_RectLeft, _RectRight);
            var rectMaxX = Math.Max(_RectLeft, _RectRight);
            var rectMinY = Math.Min(_RectTop, _RectBottom);
            var rectMaxY = Math.Max(_RectTop, _RectBottom);

            double width = rectMaxX - rectMinX + 1;
            double height = rectMaxY - rectMinY + 1;
            return new Rectangle((int)rectMinX + 2, (int)rectMinY + 2, (int)width - 4, (int)height - 4);
        }

        #region Override methods
        /// <summary>
        /// Moves the edges chosen by the last IsUnderMouse call towards the target pixel, then
        /// raises OnDragged. With dragging disabled it returns before raising the event; with
        /// nothing under the mouse it only raises it.
        /// </summary>
        public override void DragTo(double targetX, double targetY, bool fixedSize)
        {
            if (DragEnabled == false)
                return;

            if (EdgeUnderMouse == Contain.Yes)
            {
                // Y is clamped to the figure here; X is clamped inside the edge helpers.
                if (targetY > AxisDimensionsY.FigureSizePx)
                {
                    targetY = AxisDimensionsY.FigureSizePx;
                }
                if (targetY < 0)
                {
                    targetY = 0;
                }

                bool IsNeedUpdate = false;

                if (EdgeUnderMouse == Contain.Yes)
                {
                    // Corners call one X helper and one Y helper, each clamping its own target and
                    // both able to set IsNeedUpdate.
                    if (SelectedBoundary == Boundary.LeftTop)
                    {
                        DragLeft(ref targetX, ref IsNeedUpdate);
                        DragTop(ref targetY, ref IsNeedUpdate);
                    }
                    else if (SelectedBoundary == Boundary.RightTop)
                    {
                        DragRight(ref targetX, ref IsNeedUpdate);
                        DragTop(ref targetY, ref IsNeedUpdate);
                    }
                    else if (SelectedBoundary == Boundary.LeftBottom)
                    {
                        DragLeft(ref targetX, ref IsNeedUpdate);
                        DragBottom(ref targetY, ref IsNeedUpdate);
                    }
                    else if (SelectedBoundary == Boundary.RightBottom)
                    {
                        DragRight(ref targetX, ref IsNeedUpdate);
                        DragBottom(ref targetY, ref IsNeedUpdate);
                    }
                    else if (SelectedBoundary == Boundary.Right)
                    {
                        DragRight(ref targetX, ref IsNeedUpdate);
                    }
                    else if (SelectedBoundary == Boundary.Left)
                    {
                        DragLeft(ref targetX, ref IsNeedUpdate);
                    }
                    else if (SelectedBoundary == Boundary.Bottom)
                    {
                        DragBottom(ref targetY, ref IsNeedUpdate);
                    }
                    else if (SelectedBoundary == Boundary.Top)
                    {
                        DragTop(ref targetY, ref IsNeedUpdate);
                    }
                    else if (SelectedBoundary == Boundary.Body)
                    {
                        // DragBody moves its own anchor, so it doesn't depend on IsNeedUpdate.
                        DragBody(ref targetX, ref targetY);
                        GetAreaValue();
                    }
                    // Moving the anchor to the clamped target makes the next call apply only the
                    // movement since this one.
                    if (IsNeedUpdate)
                    {
                        _MouseDownPositionX = targetX;
                        _MouseDownPositionY = targetY;
                        GetAreaValue();
                    }
                }
                else
                {
                    Debug.WriteLine("DragTo() called but no selected. Call IsUnderMouse() to select a side.");
                }
            }

            OnDragged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Shifts all four edges by the pointer movement, trimming the movement on each axis so the
        /// rectangle stops flush with the figure. Example: right 480 in a 500 px figure, anchor
        /// 100, target 130 gives tempRight 510, so targetX becomes 120 and the rectangle moves 20
        /// px.
        /// </summary>
        private void DragBody(ref double targetX, ref double targetY)
        {
            // The tentative edges for both axes are taken before either axis moves.
            double tempLeft = _RectLeft + targetX - _MouseDownPositionX;
            double tempRight = _RectRight + targetX - _MouseDownPositionX;
            double tempTop = _RectTop + targetY - _MouseDownPositionY;
            double tempBottom = _RectBottom + targetY - _MouseDownPositionY;
            if (tempRight > AxisDimensionsX.FigureSizePx)
            {
                targetX -= (tempRight - AxisDimensionsX.FigureSizePx);
            }
            else if (tempLeft < 0)
            {
                targetX -= tempLeft;
            }
            _RectLeft = _RectLeft + targetX - _MouseDownPositionX;
            _RectRight = _RectRight + targetX - _MouseDownPositionX;
            _MouseDownPositionX = targetX;

            if (tempBottom > AxisDimensionsY.FigureSizePx)
            {
                targetY -= (tempBottom - AxisDimensionsY.FigureSizePx);
            }
            else if (tempTop < 0)
            {
                targetY -= tempTop;
            }
            _RectTop = _RectTop + targetY - _MouseDownPositionY;
            _RectBottom = _RectBottom + targetY - _MouseDownPositionY;
            _MouseDownPositionY = targetY;
        }
        /// <summary>
        /// Moves the upper edge (smaller pixel Y) by the pointer movement, keeping it between 0 and
        /// the lower edge; a target past the lower edge is first pulled to 10 px above it. Example:
        /// top 50, bottom 200, anchor 55, target 45 gives top 40.
        /// </summary>
        private void DragTop(ref double targetY, ref bool ischanged)
        {
            if (targetY > Math.Max(_RectTop, _RectBottom))
            {
                targetY = Math.Max(_RectTop, _RectBottom) - 10;
            }
            else if (targetY < 0)
            {
                targetY = 0;
            }
            double value = _RectTop + targetY - _MouseDownPositionY;
            if (value >= 0 && value < Math.Max(_RectTop, _RectBottom))
            {
                _RectTop = value;
                IsSizeChanged = true;
                ischanged = true;
            }
            else
            {
                if (value < 0)
                {
                    _RectTop = 0;
                    IsSizeChanged = true;
                    ischanged = true;
                }
                else if (value >= Math.Max(_RectTop, _RectBottom))
                {
                    // A step that would cross the lower edge sets the top equal to it, leaving
                    // zero height.
                    _RectTop = Math.Max(_RectTop, _RectBottom);
                    IsSizeChanged = true;
                    ischanged = true;

                }
            }
        }
        /// <summary>
        /// Moves the lower edge by the pointer movement, keeping it within the figure and below the
        /// upper edge; a target above the upper edge is first pulled to 10 px below it.
        /// </summary>
        private void DragBottom(ref double targetY, ref bool ischanged)
        {
            if (targetY > AxisDimensionsY.FigureSizePx)
            {
                targetY = AxisDimensionsY.FigureSizePx;
            }
            else if (targetY < Math.Min(_RectTop, _RectBottom))
            {
                targetY = Math.Min(_RectTop, _RectBottom) + 10;
            }
            double value = _RectBottom + targetY - _MouseDownPositionY;
            if (value <= AxisDimensionsY.FigureSizePx && value > Math.Min(_RectTop, _RectBottom))
            {
                _RectBottom = value;
                IsSizeChanged = true;
                ischanged = true;
            }
            else
            {
                if (value > AxisDimensionsY.FigureSizePx)
                {
                    _RectBottom = AxisDimensionsY.FigureSizePx;
                    IsSizeChanged = true;
                    ischanged = true;
                }
                else if (value < Math.Min(_RectTop, _RectBottom))
                {
                    // Crossing the upper edge leaves a 10 px height; a value exactly on the upper
                    // edge matches no branch and changes nothing.
                    _RectBottom = Math.Min(_RectTop, _RectBottom) + 10;
                    IsSizeChanged = true;
                    ischanged = true;
                }
            }
        }
        /// <summary>
        /// Works like DragTop for the left edge along X, bounded by 0 and the right edge.
        /// </summary>
        private void DragLeft(ref double targetX, ref bool ischanged)
        {
            if (targetX > Math.Max(_RectLeft, _RectRight))
            {
                targetX = Math.Max(_RectLeft, _RectRight) - 10;
            }
            else if (targetX < 0)
            {
                targetX = 0;
            }
            double value = _RectLeft + targetX - _MouseDownPositionX;
            if (value >= 0 && value < Math.Max(_RectLeft, _RectRight))
            {
                _RectLeft = value;
                IsSizeChanged = true;
                ischanged = true;
            }
            else
            {
                if (value < 0)
                {
                    _RectLeft = 0;
                    IsSizeChanged = true;
                    ischanged = true;
                }
                else if (value >= Math.Max(_RectLeft, _RectRight))
                {
                    _RectLeft = Math.Max(_RectLeft, _RectRight);
                    IsSizeChanged = true;
                    ischanged = true;

                }
            }
        }
        /// <summary>
        /// Works like DragBottom for the right edge along X, bounded by the left edge and the
        /// figure width.
        /// </summary>
        private void DragRight(ref double targetX, ref bool ischanged)
        {
            if (targetX > AxisDimensionsX.FigureSizePx)
            {
                targetX = AxisDimensionsX.FigureSizePx;
            }
            else if (targetX < Math.Min(_RectLeft, _RectRight))
            {
                targetX = Math.Min(_RectLeft, _RectRight) + 10;
            }
            double value = _RectRight + targetX - _MouseDownPositionX;
            if (value <= AxisDimensionsX.FigureSizePx && value > Math.Min(_RectLeft, _RectRight))
            {
                _RectRight = value;
                IsSizeChanged = true;
                ischanged = true;
            }
            else
            {
                if (value > AxisDimensionsX.FigureSizePx)
                {
                    _RectRight = AxisDimensionsX.FigureSizePx;
                    IsSizeChanged = true;
                    ischanged = true;
                }
                else if (value < Math.Min(_RectLeft, _RectRight))
                {
                    _RectRight = Math.Min(_RectLeft, _RectRight) + 10;
                    IsSizeChanged = true;
                    ischanged = true;

                }
            }
        }

        /// <summary>
        /// Hit test in pixels, strictly inside the edges. A 5 px band inside each edge selects that
        /// edge, and corners where two bands meet are checked first; the rest selects the body. The
        /// boundary and cursor are stored for DragTo. With X 10..60 and Y 20..80, (58, 78) is
        /// RightBottom, (58, 50) is Right and (30, 50) is Body.
        /// </summary>
        public override bool IsUnderMouse(double mouseX, double mouseY, double snapX, double snapY)
        {
            var rectMinX = Math.Min(_RectLeft, _RectRight);
            var rectMaxX = Math.Max(_RectLeft, _RectRight);
            var rectMinY = Math.Min(_RectTop, _RectBottom);
            var rectMaxY = Math.Max(_RectTop, _RectBottom);

            if (mouseX < rectMaxX && mouseX > rectMinX && mouseY < rectMaxY && mouseY > rectMinY)
            {
                EdgeUnderMouse = Contain.Yes;
            }
            else
            {
                EdgeUnderMouse = Contain.No;
            }
            if (EdgeUnderMouse == Contain.Yes)
            {
                // mouseY near rectMaxY is the lower edge, since pixel Y grows downward.
                if (mouseX < rectMaxX && mouseX > rectMaxX - 5 && mouseY < rectMaxY && mouseY > rectMaxY - 5)
                {
                    SelectedBoundary = Boundary.RightBottom;
                    DragCursor = Cursor.NWSE;
                }
                else if (mouseX > rectMinX && mouseX < rectMinX + 5 && mouseY < rectMaxY && mouseY > rectMaxY - 5)
                {
                    SelectedBoundary = Boundary.LeftBottom;
                    DragCursor = Cursor.NESW;
                }

                else if (mouseX > rectMinX && mouseX < rectMinX + 5 && mouseY > rectMinY && mouseY < rectMinY + 5)
                {
                    SelectedBoundary = Boundary.LeftTop;
                    DragCursor = Cursor.NWSE;
                }
                else if (mouseX < rectMaxX && mouseX > rectMaxX - 5 && mouseY > rectMinY && mouseY < rectMinY + 5)
                {
                    SelectedBoundary = Boundary.RightTop;
                    DragCursor = Cursor.NESW;
                }
                else if (mouseX < rectMaxX && mouseX > rectMaxX - 5)
                {
                    SelectedBoundary = Boundary.Right;
                    DragCursor = Cursor.WE;
                }
                else if (mouseX > rectMinX && mouseX < rectMinX + 5)
                {
                    SelectedBoundary = Boundary.Left;
                    DragCursor = Cursor.WE;
                }
                else if (mouseY < rectMaxY && mouseY > rectMaxY - 5)
                {
                    SelectedBoundary = Boundary.Bottom;
                    DragCursor = Cursor.NS;
                }
                else if (mouseY > rectMinY && mouseY < rectMinY + 5)
                {
                    SelectedBoundary = Boundary.Top;
                    DragCursor = Cursor.NS;
                }
                else
                {
                    SelectedBoundary = Boundary.Body;
                    DragCursor = Cursor.Hand;
                }
            }
            return EdgeUnderMouse != Contain.No;
        }

        /// <summary>
        /// Raises the press event and marks a press in progress, which stops Render from drawing
        /// into the persist bitmap.
        /// </summary>
        public void OnMouseDown()
        {

            OnMoueDown(this, EventArgs.Empty);
            _IsMove = true;
        }
        /// <summary>
        /// Ends the press, so the next Render in Infinity mode recreates the persist bitmap.
        /// </summary>
        public void OnMouseUp()
        {

            OnMoueUp(this, EventArgs.Empty);
            _IsMove = false;
        }
        /// <summary>
        /// Records the press point as the drag anchor only when it falls inside the rectangle.
        /// Otherwise EdgeUnderMouse becomes No, so DragTo moves nothing until a later press lands
        /// inside.
        /// </summary>
        public override void RecordMouseDownPosition(double mouseX, double mouseY)
        {
            var rectMinX = Math.Min(_RectLeft, _RectRight);
            var rectMaxX = Math.Max(_RectLeft, _RectRight);
            var rectMinY = Math.Min(_RectTop, _RectBottom);
            var rectMaxY = Math.Max(_RectTop, _RectBottom);
            if (mouseX < rectMaxX && mouseX > rectMinX && mouseY < rectMaxY && mouseY > rectMinY)
            {
                EdgeUnderMouse = Contain.Yes;
            }
            else
            {
                EdgeUnderMouse = Contain.No;
            }
            if (EdgeUnderMouse == Contain.Yes)
            {
                _MouseDownPositionY = mouseY;
                _MouseDownPositionX = mouseX;
            }
        }
        /// <summary>
        /// Builds the upright histogram: for each YTs column under the rectangle, the number of
        /// rows whose value lies in [ymin, ymax]. Returns false and clears DrawBarPlot when there
        /// is no YTs or no column range.
        /// </summary>
        private bool CalcHorBarPlotData()
        {
            if (YTs == null)
            {
                return DrawBarPlot = false;
            }
            // The lock covers the copy into Values and the counting, so other code locking the
            // same SyncRoot can't change YTs in between.
            lock (YTs.SyncRoot)
            {
                double binwidth = 0;
                if (!GetValueByRect(out binwidth))
                {
                    return DrawBarPlot = false;
                }
                // Every row has the same length, RightX - LeftX, so row 0 gives the column count.
                int columnCount = Values[0].Length;
                double[] value = new double[columnCount];
                int isValue = 0;
                for (int j = 0; j < Values.Length; j++)
                {
                    for (int i = 0; i < Values[j].Length; i++)
                    {
                        isValue = Values[j][i] >= RectUnit.ymin && Values[j][i] <= RectUnit.ymax ? 1 : 0;
                        value[i] += isValue;
                    }
                }
                double[] positions;
                // Bars start at OffsetX when the data begins inside the rectangle, otherwise at
                // the rectangle's left edge.
                if (OffsetX > RectUnit.xmin)
                {
                    // Each position is the centre of its column, e.g. OffsetX 10 and width 0.5
                    // gives 10.25, 10.75, 11.25.
                    positions = Enumerable.Range(0, columnCount).Select(x => OffsetX + binwidth * x + binwidth / 2).ToArray();
                }
                else
                {
                    positions = Enumerable.Range(0, columnCount).Select(x => RectUnit.xmin + binwidth * x + binwidth / 2).ToArray();
                }

                for (int i = 0; i < value.Length; i++)
                {
                    // Each count becomes a fifth of an axis interval above the Y axis minimum.
                    // Example: count 3, interval 10, minimum -100 gives -94.
                    value[i] = value[i] * AxisDimensionsY.Intreval/ 5 + AxisDimensionsY.Min;
                }
                // The base at the Y minimum makes bars rise from the bottom of the axis.
                _HorizontalBarPlot.ValueBase = new double[] { AxisDimensionsY.Min };
                _HorizontalBarPlot.Values = new double[][] { value };
                _HorizontalBarPlot.BarWidth = binwidth;
                _HorizontalBarPlot.Positions = new double[][] { positions };

                _HorizontalBarPlot.BorderLineWidth = 0;
                _HorizontalBarPlot.DrawColors = new Color[] { BarPlotColor };
                return true;
            }
        }
        /// <summary>
        /// Builds the sideways histogram over Values, which CalcHorBarPlotData must have filled
        /// first. The Y range is split into NumBarPlotBin equal bins and each value is counted in
        /// its bin, summed over rows. With ymin 0, ymax 30 and 30 bins, each bin is 1 wide, so 2.5
        /// falls in bin 2, centred at 2.5.
        /// </summary>
        private bool CalcVerBarPlotData()
        {
            lock (Values.SyncRoot)
            {

                double binwidth = (RectUnit.ymax - RectUnit.ymin) / NumBarPlotBin;
                double[] distance = new double[NumBarPlotBin];

                for (int j = 0; j < Values.Length; j++)
                {
                    if (Values[j] == null)
                    {
                        // A null row clears DrawBarPlot and abandons the build.
                        return DrawBarPlot = false;
                    }
                    var max = Values[j].Max();
                    var min = Values[j].Min();
                    // A row lying wholly above or below the rectangle adds nothing to the
                    // histogram.
                    if (min > RectUnit.ymax || max < RectUnit.ymin)//data out of range in space
                    {
                        continue;
                    }

                    // DrawBarPlot is set as soon as any row overlaps the Y range.
                    DrawBarPlot = true;

                    for (int i = 0; i < NumBarPlotBin; i++)
                    {
                        int count = 0;
                        foreach (double item in Values[j])
                        {
                            // Each bin holds its lower edge, and the last one ymax as well, so every
                            // value inside the rectangle's Y range is counted in exactly one bin.
                            if (item >= RectUnit.ymin + binwidth * i && (item < RectUnit.ymin + binwidth * (i + 1) || i == NumBarPlotBin - 1 && item <= RectUnit.ymax))
                            {
                                count++;
                            }
                        }
                        distance[i] += count;
                    }
                }
                // Positions are bin centres along Y.
                double[] positions = Enumerable.Range(0, distance.Length).Select(x => RectUnit.ymin + binwidth * x + binwidth / 2).ToArray();
                // The bars run from the X axis minimum, so each count is added to it.
                _VerticalBarPlot.Values = new double[][] { distance.Select(count => count + AxisDimensionsX.Min).ToArray() };
                _VerticalBarPlot.BarWidth = binwidth;
                _VerticalBarPlot.Positions = new double[][] { positions };

                _VerticalBarPlot.BorderLineWidth = 0;
                _VerticalBarPlot.DrawColors = new Color[] { BarPlotColor };
                _VerticalBarPlot.ValueBase = new double[] { AxisDimensionsX.Min };
                return true;
            }

        }
        /// <summary>
        /// Determine data needs to be read according to rect
        /// </summary>
        /// <returns></returns>
        private bool GetValueByRect(out double width)
        {
            // Turns the rectangle's X range into a YTs column range, widened by one column on each
            // side and clamped to the grid. It copies those columns of every row into Values and
            // outputs the X width of one column in data units. Example: OffsetX 0, ZoomRatio 2, X
            // 1..3 and 10 columns give columns 1 through 6 and width 2 / 6.
            int YTsWidth = YTs.GetLength(1);
            int LeftX = (int)Math.Floor((RectUnit.xmin - OffsetX) * ZoomRatio) - 1;
            int RightX = (int)Math.Ceiling((RectUnit.xmax - OffsetX) * ZoomRatio) + 1;

            // Only the left end is clamped. The width spans from xmin to xmax when OffsetX is 0,
            // otherwise from OffsetX to xmax.
            if (LeftX < 0 && RightX <= YTsWidth)
            {
                LeftX = 0;
                if (OffsetX == 0)
                {
                    width = (RectUnit.xmax - RectUnit.xmin) / (RightX - LeftX);
                }
                else
                    width = (RectUnit.xmax - OffsetX) / (RightX - LeftX);
            }
            else if (LeftX >= 0 && RightX > YTsWidth)
            {
                // Only the right end is clamped, so the width spans from xmin to the X just past
                // the last column.
                RightX = YTsWidth;
                width = (YTsWidth / ZoomRatio + OffsetX - RectUnit.xmin) / (RightX - LeftX);
            }
            else if (LeftX < 0 && RightX > YTsWidth)
            {
                // With both ends clamped, the width is one column, 1 / ZoomRatio.
                LeftX = 0;
                RightX = YTsWidth;
                width = YTsWidth / ZoomRatio / (RightX - LeftX);
            }
            else
            {
                width = (RectUnit.xmax - RectUnit.xmin) / (RightX - LeftX);
            }

            // An empty or reversed column range leaves nothing to copy.
            if (RightX - LeftX <= 0)
            {
                return false;
            }
            Values = new double[YTs.GetLength(0)][];
            for (int i = 0; i < Values.Length; i++)
            {
                Values[i] = DataGen.Zeros(RightX - LeftX);
                for (int j = LeftX; j < RightX; j++)
                {
                    // The cast truncates each value toward zero before it is stored.
                    Values[i][j - LeftX] = (int)YTs[i, j];
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the corners in data units, clockwise from the top-left, taken from the last
        /// RectUnit.
        /// </summary>
        public override List<PointF> GetVertexes()
        {
            List<PointF> axLinePoints = new List<PointF>();
            axLinePoints.Add(new PointF((float)RectUnit.xmin, (float)RectUnit.ymax));
            axLinePoints.Add(new PointF((float)RectUnit.xmax, (float)RectUnit.ymax));
            axLinePoints.Add(new PointF((float)RectUnit.xmax, (float)RectUnit.ymin));
            axLinePoints.Add(new PointF((float)RectUnit.xmin, (float)RectUnit.ymin));

            return axLinePoints;
        }
        #endregion
    }
}
