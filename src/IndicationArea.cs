/*
 * Implements a draggable plot marker kept as two pixel edges along one axis and a fixed band
 * across the other, lying against one edge of the data area. The constructor centers it, and
 * SetChangeLimit, rerun by every Render, rebuilds the drag range and band from the plot
 * dimensions. A host hit-tests with IsUnderMouse or RecordMouseDownPosition, then DragTo moves the
 * edges within limits, while OnMouseDown and OnMouseUp toggle the flags that show a dashed guide
 * line. Render snaps out-of-range edges back, picks a direction state and dispatches on shape and
 * location to a drawing routine; a static flag links left and right pentagons.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Numerics;
using System.Windows.Forms;
using ScottPlot.Drawing;
using ScottPlot.Plottable;
using ScottPlot.Renderable;

namespace ScottPlot.Plottable
{
    /// <summary>
    /// Abstract, indication line
    /// </summary>
    public abstract class IndicationArea : IPlottable, IPlotBase, IDraggable
    {
        /// <summary>
        /// Shared by every instance, not kept per marker: RenderIndicationLeft clears it while its
        /// own guide line is active and sets it back on any idle render, and RenderIndicationRight
        /// draws its active guide line only while it is true.
        /// </summary>
        private static volatile bool _IsRightDrawDottedLine = true;

        //point of intersection
        private enum Contain
        {
            Yes,
            No,
        }

        //Location of the indication
        private Location _IndicationLocation = Location.Left;

        //Positioning
        protected double MouseDownPositionX;
        protected double MouseDownPositionY;
        /// <summary>
        /// Distance from the grab point to the marker's lower edge, set by RecordMouseDownPosition
        /// on a hit. DragTo subtracts it so the marker keeps its offset under the cursor instead of
        /// jumping its edge to the pointer. Both are measured from the edge along the moving axis;
        /// DragTo reads only the X one for horizontal markers and only the Y one otherwise.
        /// </summary>
        protected double PictureOffsetX;
        protected double PictureOffsetY;

        //Horizontal vertical mark
        private readonly bool IsHorizontal;

        /// <summary>
        /// Whether the automatic scaling of the coordinate axis is ignored
        /// </summary>
        public bool IgnoreAxisAuto = false;

        //Bounds
        protected double LimitPosition1 = 0;
        /// <summary>
        /// LimitPosition1 and LimitPosition2 are the marker's extent on the cross axis, the band it
        /// occupies beside the data area edge. SetChangeLimit rewrites them for the four edge
        /// locations on every render, so values given through SetPositionLimit hold only until the
        /// next Render.
        /// </summary>
        protected double LimitPosition2 = 24;

        //location
        protected double Position1 = 0;
        protected double Position2 = 24;
        /// <summary>
        /// displayed name
        /// </summary>
        public string Label;
        public string Name;

        /// <summary>
        /// Plot dimensions from the constructor or the latest SetChangeLimit call; GetAxisLimits
        /// converts pixels through it, and the pentagon guide lines take the data area offsets and
        /// sizes from it.
        /// </summary>
        private PlotDimensions _PlotDimensions;
        /// <summary>
        /// Hit-test tolerance in pixels, added on all four sides of the box tested by IsUnderMouse
        /// and RecordMouseDownPosition.
        /// </summary>
        private const int _AreaMouseExpand = 15;

        //Width and Height
        public int _IndicationImageWidth = 24;
        /// <summary>
        /// Image size in pixels. Along the moving axis it sets the marker's length (width for
        /// horizontal, height for vertical); SetChangeLimit also uses the other dimension as the
        /// band thickness and subtracts the moving one from the far drag bound.
        /// </summary>
        public int _IndicationImageHeight = 24;

        //Indicated background image
        public Bitmap UnFullBitmap = null;
        /// <summary>
        /// Images for each state; a null image is skipped when drawing. Triangle, arrow and left
        /// pentagon markers pick the Full variant when IsFocused, while top, bottom and right
        /// pentagons always use the Full variants. In pentagon drawing, the Up and Down images
        /// replace the plain one when GetDirectionIndication reports Min or Max.
        /// </summary>
        public Bitmap FullBitmap = null;
        public Bitmap DownBitmap = null;
        public Bitmap DownFullBitmap = null;
        public Bitmap UpBitmap = null;
        public Bitmap UpFullBitmap = null;

        //Define the color tint of this indication
        public Color Color = Color.FromArgb(128, Color.Magenta);

        /// <summary>
        /// The color of the sign text
        /// </summary>
        public Color LabelColor { get; set; } = Color.Black;

        /// <summary>
        /// The color of the eye line
        /// </summary>
        public Color TriggerDottedLineColor { get; set; } = Color.White;

        /// <summary>
        /// Whether to draw the eye line
        /// </summary>
        public bool IsRenderDottedLine { get; set; } = true;

        /// <summary>
        /// The font of the sign text
        /// </summary>
        public Font LabelFont { get; set; } = new Font("微软雅黑", 12);
        /// <summary>
        /// Longest label drawn in full; a longer label is cut to this many characters and followed
        /// by three dots, e.g. a 25-character label with the default 20 shows its first 20
        /// characters plus the dots.
        /// </summary>
        public int LabelLimit { get; set; } = 20;

        /// <summary>
        /// Is dragging enabled
        /// </summary>
        public bool DragEnabled { get; set; } = true;

        /// <summary>
        /// Whether to limit the drag
        /// </summary>
        public bool DragFixedSize { get; set; }= false;

        /// <summary>
        /// Limit the moving travel
        /// </summary>
        public double LimitMin = double.NegativeInfinity;
        /// <summary>
        /// Limit the moving travel
        /// </summary>
        public double LimitMax = double.PositiveInfinity;
        /// <summary>
        /// Limit the moving travel when fixing the size
        /// </summary>
        public double DragLimitMin = double.NegativeInfinity;
        /// <summary>
        /// Limit the moving travel when fixing the size
        /// </summary>
        public double DragLimitMax = double.PositiveInfinity;

        /// <summary>
        /// Is the indication under the mouse?
        /// </summary>
        private Contain edgeUnderMouse = Contain.No;

        /// <summary>
        /// Left and right boundaries or upper and lower boundaries
        /// </summary>
        private double Min => Math.Min(Position1, Position2);
        private double Max => Math.Max(Position1, Position2);

        /// <summary>
        /// Whether to draw a dotted line
        /// </summary>
        public bool IsDrawDottedLine { get; set; }

        public int XAxisIndex { get; set; } = 0;
        public int YAxisIndex { get; set; } = 0;
        public bool IsVisible { get; set; } = true;
        /// <summary>
        /// When set, triangle and arrow markers draw their label in red and use FullBitmap, and
        /// left pentagons switch to the Full image variants; the other pentagons do not read it.
        /// </summary>
        public bool IsFocused { get; set; } = false;

        /// <summary>
        /// Location in plot
        /// </summary>
        public Location IndicationLocation
        {
            get
            {
                return _IndicationLocation;
            }
            set
            {
                _IndicationLocation = value;
            }
        }

        /// <summary>
        /// Whether it is currently moving
        /// </summary>
        public bool IsMoved { get; set; } = false;

        /// <summary>
        /// Cursor shape when mouse is over the drag target while dragging
        /// </summary>
        public Cursor DragCursor => IsHorizontal
            ? Cursor.WE
            : Cursor.NS;

        /// <summary>
        /// Drag event
        /// </summary>
        public event EventHandler Dragged = delegate { };
        /// <summary>
        /// Mouse down event
        /// </summary>
        public event EventHandler MouseDown = delegate { };
        /// <summary>
        /// Mouse up event
        /// </summary>
        public event EventHandler MouseUp = delegate { };
         
        #region Drawing virtual line timer
        /// <summary>
        /// Time of the last render that drew an active guide line. Pentagon renderers keep drawing
        /// the line on later renders until _LineTimeout (500) milliseconds have passed since then,
        /// so it lingers briefly after the mouse is released.
        /// </summary>
        DateTime _DrawDottedLineTime = DateTime.Now;
        private int _LineTimeout = 500;
        #endregion

        #region Implement IPlottable
        public int ZIndex { get; set; } = 0;
        public PlotType Type { get; set; } = PlotType.IndicationArea;

        /// <summary>
        /// Edit the rectangular area that the indication should be inset to refer to the white space of the icon
        /// </summary>
        public (int Left, int Top, int Right, int Bottom) Margin { get; set; } = (0, 0, 0, 0);
        /// <summary>
        /// Set by OnMouseDown and cleared by OnMouseUp; together with IsMoved it decides whether a
        /// pentagon draws its guide line as active.
        /// </summary>
        private bool _IsMouseDown = false;
        /// <summary>
        /// position before changed
        /// </summary>
        private double _PositionTemp = double.NaN;

        public IndicationArea(Location location, PlotDimensions plotDimensions, CursorShapeType cursorShapeType, bool isDrawDottedLine)
        {
            _CursorShapeType = cursorShapeType;
            IsDrawDottedLine = isDrawDottedLine;
            // Top and bottom markers slide along X, left and right along Y. This flag is readonly,
            // so assigning IndicationLocation later changes the band and the drawing routine but
            // not the moving axis.
            IsHorizontal = location == Location.Top || location == Location.Bottom;
            _IndicationLocation = location;
            _PlotDimensions = plotDimensions;
            // SetChangeLimit reads IsHorizontal and the location, so it must come after the
            // assignments above. Because it is virtual, an override runs here before the derived
            // constructor's body.
            SetChangeLimit(plotDimensions);
            // Centers the marker in the data area: e.g. DataOffsetX 50, DataWidth 400 and image
            // width 24 give Position1 = 50 + 200 − 12 = 238 and Position2 = 50 + 200 + 12 = 262.
            Position1 = IsHorizontal ? plotDimensions.DataOffsetX + Math.Floor(plotDimensions.DataWidth / 2f) - Math.Floor(_IndicationImageWidth / 2d)
                                     : plotDimensions.DataOffsetY + Math.Floor(plotDimensions.DataHeight / 2f) - Math.Floor(_IndicationImageHeight / 2d);
            Position2 = IsHorizontal ? plotDimensions.DataOffsetX + Math.Floor(plotDimensions.DataWidth / 2f) + Math.Floor(_IndicationImageWidth / 2d)
                                     : plotDimensions.DataOffsetY + Math.Floor(plotDimensions.DataHeight / 2f) + Math.Floor(_IndicationImageHeight / 2d);
        }

        /// <summary>
        /// Checks that both positions are finite numbers
        /// </summary>
        public bool ValidateData(bool deep = false)
        {
            if (double.IsNaN(Position1) || double.IsInfinity(Position1))
                return false;
            if (double.IsNaN(Position2) || double.IsInfinity(Position2))
                return false;

            return true;
        }

        /// <summary>
        /// Returns the items to show in the legend
        /// </summary>
        public LegendItem[] GetLegendItems()
        {
            LegendItem legend = new LegendItem()
            {
                label = Label,
                color = Color,
                markerSize = 0,
                lineWidth = 10
            };
            return new LegendItem[] { legend };
        }

        /// <summary>
        /// Declare the minimum and maximum requirements of the plot
        /// </summary>
        public AxisLimits GetAxisLimits()
        {
            // With IgnoreAxisAuto set, all four bounds are NaN; otherwise the axis the marker does
            // not move along is always NaN, so the marker constrains at most one axis.
            if (IgnoreAxisAuto)
                return new AxisLimits(double.NaN, double.NaN, double.NaN, double.NaN);

            // The positions are pixels, converted here to axis units; the larger pixel Y is the
            // lower Y value.
            return IsHorizontal
                ? new AxisLimits(_PlotDimensions.GetCoordinateX((float)Min), _PlotDimensions.GetCoordinateX((float)Max), double.NaN, double.NaN)
                : new AxisLimits(double.NaN, double.NaN, _PlotDimensions.GetCoordinateY((float)Max), _PlotDimensions.GetCoordinateY((float)Min));
        }
        #endregion

        /// <summary>
        /// Gets the current indicator coordinates
        /// </summary>
        public double GetIndicationValue()
        {
            // Returns the marker's center as a pixel, not an axis value: the lower edge plus half
            // the image size rounded down, e.g. edges 238 and 262 with width 24 give 250. It
            // undoes SetPosition, so SetPosition(250) followed by this returns 250.
            return Math.Min(Position1, Position2) + (float)Math.Floor((IsHorizontal ? _IndicationImageWidth : _IndicationImageHeight) / 2d);
        }

        /// <summary>
        /// Set the current indicator coordinates
        /// </summary>
        [Obsolete]
        public void SetIndicationValue(PlotDimensions plotDimensions, ScottPlot.Renderable.AxisDimensions axisDimensions, double position)
        {
            // Converts the axis value to a pixel, clamps it into the data area along the moving
            // axis, then centers the marker there. e.g. DataOffsetX 50 and DataWidth 400 with a
            // value mapping to pixel 480 clamp to 450, giving edges 438 and 462 for width 24.
            // Because the center is clamped rather than the edge, the edges may reach half an
            // image past the data area.
            double tempPos = axisDimensions.GetPixel(position);
            if (IsHorizontal)
            {
                tempPos = tempPos > plotDimensions.DataWidth + plotDimensions.DataOffsetX ? plotDimensions.DataWidth + plotDimensions.DataOffsetX : tempPos;
                tempPos = tempPos < plotDimensions.DataOffsetX ? plotDimensions.DataOffsetX : tempPos;
            }
            else
            {
                tempPos = tempPos > plotDimensions.DataHeight + plotDimensions.DataOffsetY ? plotDimensions.DataHeight + plotDimensions.DataOffsetY : tempPos;
                tempPos = tempPos < plotDimensions.DataOffsetY ? plotDimensions.DataOffsetY : tempPos;
            }


            double halfWH = (float)Math.Floor((IsHorizontal ? _IndicationImageWidth : _IndicationImageHeight) / 2d);
            // Update pixel position
            Position1 = tempPos - halfWH;
            Position2 = tempPos + halfWH;
        }

        /// <summary>
        /// Set the display range of the indication line
        /// </summary>
        public void SetPositionLimit(double limitPosition1, double limitPosition2)
        {
            LimitPosition1 = limitPosition1;
            LimitPosition2 = limitPosition2;
        }

        /// <summary>
        /// 设置indication移动范围
        /// modify indication movement range
        /// </summary>
        public virtual void SetChangeLimit(PlotDimensions plotDimensions)
        {
            _PlotDimensions = plotDimensions;

            //Horizontal move limit
            LimitMin = IsHorizontal ? plotDimensions.DataOffsetX : plotDimensions.DataOffsetY;
            // LimitMin and LimitMax bound the lower edge along the moving axis. The far bound
            // subtracts one image size so the whole image stays in the data area, e.g. DataOffsetX
            // 50, DataWidth 400 and width 24 give 50 to 426. Render calls this every time, so
            // values assigned to these fields from outside last only until the next render.
            LimitMax = IsHorizontal ? plotDimensions.DataWidth + plotDimensions.DataOffsetX - _IndicationImageWidth
                                    : plotDimensions.DataHeight + plotDimensions.DataOffsetY - _IndicationImageHeight;
            //position limit
            switch (_IndicationLocation)
            {
                // Each band is one image size thick and lies against the matching edge of the data
                // area, e.g. Top with DataOffsetY 30 and image height 24 spans 30 to 54, while
                // Bottom ends at DataOffsetY + DataHeight.
                case Location.Top:
                    LimitPosition1 = plotDimensions.DataOffsetY;
                    LimitPosition2 = plotDimensions.DataOffsetY + _IndicationImageHeight;
                    break;
                case Location.Bottom:
                    LimitPosition1 = plotDimensions.DataOffsetY + plotDimensions.DataHeight - _IndicationImageHeight;
                    LimitPosition2 = plotDimensions.DataOffsetY + plotDimensions.DataHeight;
                    break;

                case Location.Left:
                    LimitPosition1 = plotDimensions.DataOffsetX;
                    LimitPosition2 = plotDimensions.DataOffsetX + _IndicationImageWidth;
                    break;
                case Location.Right:
                    LimitPosition1 = plotDimensions.DataOffsetX + plotDimensions.DataWidth - _IndicationImageWidth;
                    LimitPosition2 = plotDimensions.DataOffsetX + plotDimensions.DataWidth;
                    break;
            }

        }

        /// <summary>
        /// Centers the marker on a pixel position along its moving axis, e.g. 250 with width 24
        /// gives edges 238 and 262. For an odd size the span is one pixel short of the image, e.g.
        /// 25 gives a half of 12 and the same edges. No clamping happens here; GetClippedRectangle
        /// snaps the marker back during the next render.
        /// </summary>
        public void SetPosition(double position)
        {
            // NaN marks that no earlier call happened, so the first call only records the position
            // and leaves IsMoved as it was. Later calls set IsMoved to whether the position
            // changed, which keeps the pentagon guide line active while the value keeps changing.
            if (double.IsNaN(_PositionTemp))
            {
                _PositionTemp = position;
            }
            else
            {
                IsMoved = _PositionTemp != position;
                _PositionTemp = position;
            }

            var halfWH = (float)Math.Floor((IsHorizontal ? _IndicationImageWidth : _IndicationImageHeight) / 2d);
            Position1 = position - halfWH;
            Position2 = position + halfWH;
        }

        /// <summary>
        /// Determine whether the border is selected
        /// </summary>
        public bool IsUnderMouse(double mouseX, double mouseY, double snapX, double snapY)
        {
            // Tests a box made from the edges on the moving axis and the band on the other,
            // widened by 15 pixels on every side, with strict comparisons. e.g. a horizontal
            // marker with edges 238..262 and band 30..54 gives an X range of 223 to 277 exclusive,
            // so (270, 40) hits and (280, 40) misses. The result is also kept in edgeUnderMouse,
            // arming or disarming the next DragTo.
            if (IsHorizontal)
            {
                var min = Math.Min(Position1, Position2);
                var max = Math.Max(Position1, Position2);

                var minLimit = Math.Min(LimitPosition1, LimitPosition2);
                var maxLimit = Math.Max(LimitPosition1, LimitPosition2);

                if ((mouseX < max + _AreaMouseExpand) && (mouseX > min - _AreaMouseExpand)
                    && (mouseY < maxLimit + _AreaMouseExpand) && (mouseY > minLimit - _AreaMouseExpand))
                {
                    edgeUnderMouse = Contain.Yes;
                }
                else
                {
                    edgeUnderMouse = Contain.No;
                }
            }
            else
            {
                // Vertical markers swap the roles: the band gives the X range and the edges give
                // the Y range.
                var min = Math.Min(LimitPosition1, LimitPosition2);
                var max = Math.Max(LimitPosition1, LimitPosition2);

                var minLimit = Math.Min(Position1, Position2);
                var maxLimit = Math.Max(Position1, Position2);

                if ((mouseX < max + _AreaMouseExpand) && (mouseX > min - _AreaMouseExpand)
                    && (mouseY < maxLimit + _AreaMouseExpand) && (mouseY > minLimit - _AreaMouseExpand))
                {
                    edgeUnderMouse = Contain.Yes;
                }
                else
                {
                    edgeUnderMouse = Contain.No;
                }
            }

            return edgeUnderMouse != Contain.No;
        }

        public int GetRenderZIndex()
        {
            return ZIndex;
        }

        public void OnMouseDown()
        {
            // Handlers run before the flags change, so they still see the earlier IsMoved. Setting
            // IsMoved makes pentagons draw their guide line as active.
            MouseDown(this, EventArgs.Empty);
            _IsMouseDown = true;
            IsMoved = true;
        }

        public void OnMouseUp()
        {
            // Clearing both flags ends the active guide line; pentagons then keep drawing it until
            // 500 ms after the last active render.
            MouseUp(this, EventArgs.Empty);
            _IsMouseDown = false;
            IsMoved = false;
        }

        /// <summary>
        /// Record the starting point of the drag
        /// </summary>
        public void RecordMouseDownPosition(double mouseX, double mouseY)
        {
            //检测定位是否选中border
            if (IsHorizontal)
            {
                // Same hit test as IsUnderMouse, repeated here so that a press also arms DragTo.
                var min = Math.Min(Position1, Position2);
                var max = Math.Max(Position1, Position2);

                var minLimit = Math.Min(LimitPosition1, LimitPosition2);
                var maxLimit = Math.Max(LimitPosition1, LimitPosition2);

                if ((mouseX < max + _AreaMouseExpand) && (mouseX > min - _AreaMouseExpand)
                    && (mouseY < maxLimit + _AreaMouseExpand) && (mouseY > minLimit - _AreaMouseExpand))
                {
                    edgeUnderMouse = Contain.Yes;
                }
                else
                {
                    edgeUnderMouse = Contain.No;
                }
            }
            else
            {
                var min = Math.Min(LimitPosition1, LimitPosition2);
                var max = Math.Max(LimitPosition1, LimitPosition2);

                var minLimit = Math.Min(Position1, Position2);
                var maxLimit = Math.Max(Position1, Position2);

                if ((mouseX < max + _AreaMouseExpand) && (mouseX > min - _AreaMouseExpand)
                    && (mouseY < maxLimit + _AreaMouseExpand) && (mouseY > minLimit - _AreaMouseExpand))
                {
                    edgeUnderMouse = Contain.Yes;
                }
                else
                {
                    edgeUnderMouse = Contain.No;
                }
            }

            // Offsets are recorded only on a hit; after a miss edgeUnderMouse is No, so DragTo
            // leaves the marker where it is and the old offsets go unused.
            if (edgeUnderMouse == Contain.Yes)
            {
                MouseDownPositionY = mouseY;
                MouseDownPositionX = mouseX;

                // Grab offset from the lower edge: e.g. a press at X 245 on edges 238..262 stores
                // 7, so a later drag to 300 puts the lower edge at 293.
                PictureOffsetX = MouseDownPositionX - Math.Min(Position1, Position2);
                PictureOffsetY = MouseDownPositionY - Math.Min(Position1, Position2);

            }
        }

        /// <summary>
        /// Process drag event
        /// </summary>
        public void DragTo(double targetX, double targetY, bool fixedSize)
        {
            if (!DragEnabled)
                return;
            if (edgeUnderMouse == Contain.Yes)
            {
                // Clamp range for the lower edge: DragLimitMin and DragLimitMax when the
                // DragFixedSize property is set, otherwise LimitMin and LimitMax as last refreshed
                // by SetChangeLimit.
                double limitMin = LimitMin;
                double limitMax = LimitMax;
                if (DragFixedSize)
                {
                    limitMin = DragLimitMin;
                    limitMax = DragLimitMax;
                }
                if (IsHorizontal)
                {
                    // Only the moving axis is used: the grab offset is subtracted, then the value
                    // is clamped. e.g. target 300, offset 7 and range 50 to 426 give 293, while
                    // target 500 gives 426, keeping the image inside the data area.
                    targetX -= PictureOffsetX;
                    targetX = Math.Max(targetX, limitMin);
                    targetX = Math.Min(targetX, limitMax);
                }
                else
                {
                    targetY -= PictureOffsetY;
                    targetY = Math.Max(targetY, limitMin);
                    targetY = Math.Min(targetY, limitMax);
                }
                if (edgeUnderMouse == Contain.Yes)
                {
                    Position1 = IsHorizontal ? targetX : targetY;
                    // The edges are set exactly one image size apart, starting at the clamped
                    // lower edge.
                    Position2 = IsHorizontal ? targetX + _IndicationImageWidth : targetY + _IndicationImageHeight;
                }
                else
                {
                    Debug.WriteLine("DragTo() called but no selected. Call IsUnderMouse() to select a side.");
                }
            }
            // Raised after every call on an enabled marker, including when no hit was recorded and
            // nothing moved.
            Dragged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Limit the coloring rectangle of the range
        /// </summary>
        private Rectangle GetClippedRectangle(PlotDimensions dims)
        {
            // Besides building the drawing rectangle, this writes the edges back when the lower
            // edge is below LimitMin or the upper edge is beyond LimitMax plus one image size,
            // snapping the marker to that limit.
            float pos1 = (float)Math.Min(Position1, Position2);
            float pos2 = (float)Math.Max(Position1, Position2);
            float Limit1 = (float)Math.Min(LimitPosition1, LimitPosition2);
            float Limit2 = (float)Math.Max(LimitPosition1, LimitPosition2);


            if (pos1 < LimitMin)
            {
                // correct rectangle position
                pos1 = (float)LimitMin;
                pos2 = pos1 + (IsHorizontal ? _IndicationImageWidth : _IndicationImageHeight);
                // The stored edges are widened by 0.01 past the snapped span, so the lower edge
                // stays just below LimitMin and the next render's GetDirectionIndication again
                // reports Min. The Up image keeps showing until the marker is moved back inside,
                // e.g. LimitMin 50 and width 24 store 49.99 and 74.01.
                Position1 = pos1 - 0.01;
                Position2 = pos2 + 0.01;
            }
            else if (pos2 > (LimitMax + (IsHorizontal ? _IndicationImageWidth : _IndicationImageHeight)))
            {
                // correct rectangle position
                pos1 = (float)LimitMax;
                pos2 = pos1 + (IsHorizontal ? _IndicationImageWidth : _IndicationImageHeight);
                // On the far side the upper edge ends 0.01 past LimitMax plus one image size, so
                // Max is reported again on the next render, e.g. LimitMax 426 and width 24 store
                // 425.99 and 450.01.
                Position1 = pos1 - 0.01;
                Position2 = pos2 + 0.01;
            }

            // The moving axis takes the edges and the cross axis takes the band, so left and right
            // follow the edges for horizontal markers, and top and bottom follow them for vertical
            // ones.
            float left = IsHorizontal ? pos1 : Limit1;
            float right = IsHorizontal ? pos2 : Limit2;
            float top = IsHorizontal ? Limit1 : pos1;
            float bottom = IsHorizontal ? Limit2 : pos2;
            // The +1 counts both end pixels, e.g. edges 238 and 262 give a width of 25.
            float width = right - left + 1;
            float height = bottom - top + 1;

            // Margin moves the origin by Left and Top but shrinks the size only by Right and
            // Bottom, e.g. Margin (2, 2, 2, 2) on a 25-pixel width gives X + 2 and width 23.
            return new Rectangle(
                (int)left + Margin.Left, (int)top + Margin.Top,
                (int)width - Margin.Right, (int)height - Margin.Bottom);
        }

        /// <summary>
        /// Set Render method flag
        /// </summary>
        private CursorShapeType _CursorShapeType;

        public CursorShapeType CursorShapeType
        {
            get
            {
                return _CursorShapeType;
            }
            set
            {
                _CursorShapeType = value;
            }
        }

        #region Render Methods


        /// <summary>
        /// Rebuilds the limits, reads the direction state from the current edges, then builds the
        /// rectangle, which may snap the edges; each drawing routine receives that rectangle and
        /// direction.
        /// </summary>
        public void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            //recalculate the movement limit (must recalculate every time)
            SetChangeLimit(dims);
            //direction of the indication
            var directionIndication = GetDirectionIndication();
            // Indicate rectangle
            Rectangle rect = GetClippedRectangle(dims);
            switch (_CursorShapeType)
            {
                case CursorShapeType.Pentagon:
                    RenderPentagon(Color, directionIndication, gfx, rect);
                    break;
                case CursorShapeType.Arrow:
                    RenderArrow(gfx, rect);
                    break;
                case CursorShapeType.Triangle:
                    RenderTriangle(gfx, rect);
                    break;
            }
        }

        private void RenderTriangle(Graphics gfx, Rectangle rect)
        {
            switch (_IndicationLocation)
            {
                case Location.Top:
                    RenderTriangleIndicationTop(gfx, rect);
                    break;

                case Location.Bottom:
                    break;
                case Location.Left:
                    break;
                case Location.Right:
                    break;
            }
        }

        private void RenderArrow(Graphics gfx, Rectangle rect)
        {
            switch (_IndicationLocation)
            {
                case Location.Top:
                    break;

                case Location.Bottom:
                    break;

                case Location.Left:
                    RenderArrowIndicationLeft(gfx, rect);
                    break;

                case Location.Right:
                    break;
            }
        }

        private void RenderPentagon(Color tempColor, DirectionIndication directionIndication, Graphics gfx, Rectangle rect)
        {
            switch (_IndicationLocation)
            {
                case Location.Top:
                    RenderIndicationTop(directionIndication, gfx, rect);
                    break;

                case Location.Bottom:
                    RenderIndicationBottom(directionIndication, gfx, rect);
                    break;

                case Location.Left:
                    RenderIndicationLeft(tempColor, directionIndication, gfx, rect);
                    break;

                case Location.Right:
                    RenderIndicationRight(directionIndication, gfx, rect);
                    break;
            }
        }

        /// <summary>
        /// top flat
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="rect"></param>
        private void RenderTriangleIndicationTop(Graphics gfx, Rectangle rect)
        {
            // Focus turns the label red; here the tint only affects the label brush.
            Color tempColor = Color;
            //select indication
            if (IsFocused)
            {
                tempColor = Color.Red;
            }

            using (var brush = GDI.Brush(tempColor))
            {
                //draw text below triangle
                if (!string.IsNullOrEmpty(Label))
                {
                    var showText = Label.Length > LabelLimit ? Label.Substring(0, LabelLimit) + "..." : Label;
                    Size tempSize = TextRenderer.MeasureText(showText, LabelFont);
                    // The label starts at the rectangle's right edge and is centered on it
                    // vertically using the measured text height with integer division, e.g. a
                    // rectangle height of 25 and a text height of 20 give an offset of 2.
                    gfx.DrawString(showText, LabelFont, brush, new PointF(rect.X + rect.Width, rect.Y + (rect.Height - tempSize.Height) / 2));
                }

                var bitmap = IsFocused ? FullBitmap : UnFullBitmap;
                //Draw an indicator image
                if (bitmap != null)
                {
                    // The image is drawn at its own pixel size from the rectangle's origin, not
                    // stretched to the rectangle.
                    gfx.DrawImage(bitmap, rect.X, rect.Y, bitmap.Width, bitmap.Height);
                }
            }
        }

        /// <summary>
        /// horizontal right arrow
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="rect"></param>
        private void RenderArrowIndicationLeft(Graphics gfx, Rectangle rect)
        {
            Color tempColor = Color;
            //select indication
            if (IsFocused)
            {
                tempColor = Color.Red;
            }
            using (var brush = GDI.Brush(tempColor))
            {
                if (!string.IsNullOrEmpty(Label))
                {
                    var showText = Label.Length > LabelLimit ? Label.Substring(0, LabelLimit) + "..." : Label;
                    Size tempSize = TextRenderer.MeasureText(showText, LabelFont);
                    gfx.DrawString(showText, LabelFont, brush, new PointF(rect.X + rect.Width, rect.Y + (rect.Height - tempSize.Height) / 2));
                }

                var bitmap = IsFocused ? FullBitmap : UnFullBitmap;
                if (bitmap != null)
                {
                    // Unlike the triangle, the image is stretched to the rectangle's width after
                    // margins but kept at the configured image height.
                    gfx.DrawImage(bitmap, rect.X, rect.Y, rect.Width, _IndicationImageHeight);
                }
            }
        }

        /// <summary>
        /// horizontal 
        /// </summary>
        /// <param name="directionIndication"></param>
        /// <param name="gfx"></param>
        /// <param name="rect"></param>
        private void RenderIndicationRight(DirectionIndication directionIndication, Graphics gfx, Rectangle rect)
        {
            //辅助虚线
            if ((_IsMouseDown || IsMoved) && IsDrawDottedLine && _IsRightDrawDottedLine)
            {

                // The active guide line runs from the data area's left edge to the marker's left
                // side, 2 pixels above the rectangle's vertical center. Through the shared static
                // flag, it is suppressed while a left pentagon is drawing its own active line.
                using (var pen = GDI.Pen(TriggerDottedLineColor, 1, LineStyle.Dash))
                {
                    gfx.DrawLine(pen, new Point((int)_PlotDimensions.DataOffsetX, rect.Y + (rect.Height / 2) - 2), new Point(rect.X, rect.Y + (rect.Height / 2) - 2));
                }

                _DrawDottedLineTime = DateTime.Now;
            }
            else
            {
                // In the idle branch the line keeps drawing until 500 ms after the last active
                // render, then stops.
                if (DateTime.Now.Subtract(_DrawDottedLineTime).TotalMilliseconds < _LineTimeout)
                {
                    using (var pen = GDI.Pen(TriggerDottedLineColor, 1, LineStyle.Dash))
                    {
                        gfx.DrawLine(pen, new Point((int)_PlotDimensions.DataOffsetX, rect.Y + (rect.Height / 2) - 2), new Point(rect.X, rect.Y + (rect.Height / 2) - 2));
                    }
                }
            }

            //draw indicator image
            Bitmap Bitmap = null;
            // Up and Down images mark a marker held past the lower or upper limit; focus is not
            // consulted here.
            if (directionIndication == DirectionIndication.Min)
            {
                Bitmap = UpFullBitmap;
            }
            else if (directionIndication == DirectionIndication.Max)
            {
                Bitmap = DownFullBitmap;
            }
            else
            {
                Bitmap = FullBitmap;
            }
            if (Bitmap != null)
            {
                // Drawn one pixel above the rectangle at the configured image size.
                gfx.DrawImage(Bitmap, rect.X, rect.Y - 1, _IndicationImageWidth, _IndicationImageHeight);
            }
        }

        /// <summary>
        /// vertical
        /// </summary>
        /// <param name="directionIndication"></param>
        /// <param name="gfx"></param>
        /// <param name="rect"></param>
        private void RenderIndicationTop(DirectionIndication directionIndication, Graphics gfx, Rectangle rect)
        {
            //辅助虚线
            if ((_IsMouseDown || IsMoved) && IsDrawDottedLine)
            {

                // Vertical guide line through the rectangle's horizontal center, from one pixel
                // below the data area's top down to its bottom.
                using (var pen = GDI.Pen(TriggerDottedLineColor, 1, LineStyle.Dash))
                {
                    gfx.DrawLine(pen, new Point(rect.X + (rect.Width / 2), (int)_PlotDimensions.DataOffsetY + 1), new Point(rect.X + (rect.Width / 2), (int)(_PlotDimensions.DataOffsetY + _PlotDimensions.DataHeight)));
                }

                _DrawDottedLineTime = DateTime.Now;
            }
            else
            {
                if (DateTime.Now.Subtract(_DrawDottedLineTime).TotalMilliseconds < _LineTimeout)
                {
                    using (var pen = GDI.Pen(TriggerDottedLineColor, 1, LineStyle.Dash))
                    {
                        gfx.DrawLine(pen, new Point(rect.X + (rect.Width / 2), (int)_PlotDimensions.DataOffsetY+1),
                            new Point(rect.X + (rect.Width / 2),(int)(_PlotDimensions.DataOffsetY+ _PlotDimensions.DataHeight)));
                    }
                }
            }

            //Draw an indicator image
            Bitmap Bitmap = null;
            if (directionIndication == DirectionIndication.Min)
            {
                Bitmap = UpFullBitmap;
            }
            else if (directionIndication == DirectionIndication.Max)
            {
                Bitmap = DownFullBitmap;
            }
            else
            {
                Bitmap = FullBitmap;
            }
            if (Bitmap != null)
            {
                gfx.DrawImage(Bitmap, rect.X, rect.Y, _IndicationImageWidth, _IndicationImageHeight);
            }
        }

        /// <summary>
        /// horizontal downward
        /// </summary>
        /// <param name="directionIndication"></param>
        /// <param name="gfx"></param>
        /// <param name="rect"></param>
        private void RenderIndicationBottom(DirectionIndication directionIndication, Graphics gfx, Rectangle rect)
        {
            //辅助虚线
            if ((_IsMouseDown || IsMoved) && IsDrawDottedLine)
            {
                using (var pen = GDI.Pen(TriggerDottedLineColor, 1, LineStyle.Dash))
                {
                    // Vertical guide line through the rectangle's horizontal center, spanning the
                    // full data area height.
                    gfx.DrawLine(pen, new Point(rect.X + (rect.Width / 2), (int)_PlotDimensions.DataOffsetY), new Point(rect.X + (rect.Width / 2), (int)(_PlotDimensions.DataOffsetY + _PlotDimensions.DataHeight)));
                }

                _DrawDottedLineTime = DateTime.Now;
            }
            else
            {
                if (DateTime.Now.Subtract(_DrawDottedLineTime).TotalMilliseconds < _LineTimeout)
                {
                    using (var pen = GDI.Pen(TriggerDottedLineColor, 1, LineStyle.Dash))
                    {
                        gfx.DrawLine(pen, new Point(rect.X + (rect.Width / 2), (int)_PlotDimensions.DataOffsetY), new Point(rect.X + (rect.Width / 2), (int)(_PlotDimensions.DataOffsetY + _PlotDimensions.DataHeight)));
                    }
                }
            }

            //Draw an indicator image
            Bitmap Bitmap = null;
            if (directionIndication == DirectionIndication.Min)
            {
                Bitmap = UpFullBitmap;
            }
            else if (directionIndication == DirectionIndication.Max)
            {
                Bitmap = DownFullBitmap;
            }
            else
            {
                Bitmap = FullBitmap;
            }
            if (Bitmap != null)
            {
                // Drawn one pixel left of the rectangle at the configured image size.
                gfx.DrawImage(Bitmap, rect.X - 1, rect.Y, _IndicationImageWidth, _IndicationImageHeight);
            }
        }

        /// <summary>
        /// vertical
        /// </summary>
        /// <param name="tempColor"></param>
        /// <param name="directionIndication"></param>
        /// <param name="gfx"></param>
        /// <param name="rect"></param>
        private void RenderIndicationLeft(Color tempColor, DirectionIndication directionIndication, Graphics gfx, Rectangle rect)
        {
            //辅助虚线
            if ((_IsMouseDown || IsMoved) && IsDrawDottedLine)
            {
                using (var pen = GDI.Pen(TriggerDottedLineColor, 1, LineStyle.Dash))
                {
                    // Horizontal guide line across the whole data area width at the rectangle's
                    // vertical center.
                    gfx.DrawLine(pen, new Point((int)_PlotDimensions.DataOffsetX, rect.Y + (rect.Height / 2)), new Point((int)(_PlotDimensions.DataOffsetX + _PlotDimensions.DataWidth), rect.Y + (rect.Height / 2)));
                }
                // Clearing the shared flag stops every right pentagon from drawing its active
                // guide line. With several left pentagons, the one rendered last in a frame
                // decides the value, and right pentagons rendered earlier in the same frame see
                // the previous value.
                _IsRightDrawDottedLine = false;
                _DrawDottedLineTime = DateTime.Now;
            }
            else
            {
                // Any idle render of a left pentagon sets the shared flag back, which lets right
                // pentagons draw their active lines again.
                _IsRightDrawDottedLine = true;
                if (DateTime.Now.Subtract(_DrawDottedLineTime).TotalMilliseconds < _LineTimeout)
                {
                    using (var pen = GDI.Pen(TriggerDottedLineColor, 1, LineStyle.Dash))
                    {
                        gfx.DrawLine(pen, new Point((int)_PlotDimensions.DataOffsetX, rect.Y + (rect.Height / 2)), new Point((int)(_PlotDimensions.DataOffsetX + _PlotDimensions.DataWidth), rect.Y + (rect.Height / 2)));
                    }
                }
            }

            //Draw an indicator image
            Bitmap Bitmap = null;
            if (directionIndication == DirectionIndication.Min)
            {
                // Direction chooses the Up, Down or plain image, and focus picks the Full variant
                // of each.
                Bitmap = IsFocused == false ? UpBitmap : UpFullBitmap;
            }
            else if (directionIndication == DirectionIndication.Max)
            {
                Bitmap = IsFocused == false ? DownBitmap : DownFullBitmap;
            }
            else
            {
                Bitmap = IsFocused == false ? UnFullBitmap : FullBitmap;
            }
            if (Bitmap != null)
            {
                gfx.DrawImage(Bitmap, rect.X, rect.Y, _IndicationImageWidth, _IndicationImageHeight);
            }

            //Indicate text
            if (!string.IsNullOrEmpty(Label))
            {
                // The label uses Color directly, with no red tint for focus, and is drawn after
                // the image at the rectangle's right edge.
                using (var brush = GDI.Brush(Color))
                {
                    var showText = Label.Length > LabelLimit ? Label.Substring(0, LabelLimit) + "..." : Label;
                    Size tempSize = TextRenderer.MeasureText(showText, LabelFont);
                    gfx.DrawString(showText, LabelFont, brush, new PointF(rect.X + rect.Width, rect.Y + (rect.Height - tempSize.Height) / 2));
                }
            }
        }
        #endregion

        /// <summary>
        /// Determine indicator dragging direction
        /// </summary>
        private DirectionIndication GetDirectionIndication()
        {
            //Drag direction
            DirectionIndication directionIndication = DirectionIndication.Normal;
            //position
            float pos1 = (float)Math.Min(Position1, Position2);
            float pos2 = (float)Math.Max(Position1, Position2);
            // Min when the lower edge lies below LimitMin, Max when the upper edge passes LimitMax
            // plus one image size (LimitMax bounds the lower edge), else Normal. e.g. LimitMin 50
            // with edges 40..64 gives Min; LimitMax 426, width 24 and edges 440..464 give Max,
            // since 464 > 450.
            if (pos1 < LimitMin)
            {
                //The symbol needs to be corrected, and let it stick to the y-axis
                directionIndication = DirectionIndication.Min;
            }
            else if (pos2 > (LimitMax + (IsHorizontal ? _IndicationImageWidth : _IndicationImageHeight)))
            {
                //The marker needs to be corrected, letting it stick to the edge of the range
                directionIndication = DirectionIndication.Max;
            }
            return directionIndication;
        }
    }
}
