/*
 * Draws a pair of draggable cursor lines, A and B, on a plot, and draws the parts that go with
 * them. These are a dashed connector between the lines, value labels, indication-area markers and,
 * for vertical cursors, short cross segments. The public tuple properties store state and push it
 * into the child plottables through the Update methods. Render refreshes the drag limits, draws
 * every child and then recomputes line, label and area positions from the current PlotDimensions.
 * Mouse handling runs IsUnderMouse for hit testing, then RecordMouseDownPosition to choose the
 * focused line, then DragTo to move it. The constructor builds the lines, texts and areas before
 * it sets the limits, because later updates read those children.
 */
using ScopeX.UserControls;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ScottPlot.Plottable
{
    /// <summary>
    /// Composite plottable: each visual piece is its own child plottable, and this class forwards
    /// Render, drag and visibility calls to them.
    /// </summary>
    public class CursorPlot : IDraggable, IPlottable, IPlotBase
    {
        /// <summary>
        /// 在x轴的初始位置
        /// </summary>
        private int _InitPositionH = 18;

        /// <summary>
        /// 在y轴的初始位置
        /// </summary>
        private int _InitPositionV = 35;

        /// <summary>
        /// Holds an HLine in horizontal mode and a VLine otherwise, and the casts in the update and
        /// position methods rely on that pairing.
        /// </summary>
        private AxisLine _AxisLineA;
        private AxisLine _AxisLineB;
        /// <summary>
        /// Two-point dashed scatter that joins A and B at a fixed pixel offset from the left edge
        /// (horizontal) or the top edge (vertical).
        /// </summary>
        private ScatterPlot _AxisLineC;
        /// <summary>
        /// Created only in vertical mode: two-point segments about ten pixels wide (±5 px) centred
        /// on a line, with their Ys taken from LinePositions.Item3 or Item4.
        /// </summary>
        private ScatterPlot _CrossLineA;
        private ScatterPlot _CrossLineB;

        /// <summary>
        /// Last dimensions seen; replaced by every Render, SetChangeLimit, UpdateLinePosition and
        /// UpdateTextPosition call, so property setters used before the first render work with the
        /// constructor's dimensions.
        /// </summary>
        private PlotDimensions _PlotDimensions;

        /// <summary>
        /// A直线和B直线的区域，显示A和B的数值
        /// </summary>
        private VLIndicationArea _VLIndicationAreaA;
        /// <summary>
        /// Only the VL areas exist in horizontal mode and only the HT areas in vertical mode; the
        /// other set stays null, which is why each use checks for null.
        /// </summary>
        private VLIndicationArea _VLIndicationAreaB;
        private VLIndicationArea _VLIndicationAreaLock;
        private HTIndicationArea _HTIndicationAreaA;
        private HTIndicationArea _HTIndicationAreaB;
        private HTIndicationArea _HTIndicationAreaLock;

        /// <summary>
        /// Item1 is used for area A and Item2 for area B.
        /// </summary>
        private (Bitmap, Bitmap) _IndicationAreaBmps;
        public (Bitmap, Bitmap) IndicationAreaBmps
        {
            private get { return _IndicationAreaBmps; }
            set
            {
                _IndicationAreaBmps = value;
                // Both offsets become the width of the first bitmap. This moves the connector and
                // the labels by that many pixels from the plot edge, and it means Item1 must not
                // be null.
                _InitPositionV = value.Item1.Width;
                _InitPositionH = value.Item1.Width;
                // Pushes the new pair into whichever set of areas exists; the areas are built in
                // the constructor, so this reaches them.
                UpdateIndicationAreaBmp();
            }
        }

        private Bitmap _IndicationAreaLockBmp;

        public Bitmap IndicationAreaLockBmp
        {
            private get { return _IndicationAreaLockBmp; }
            set
            {
                // One bitmap serves every state of the lock area.
                _IndicationAreaLockBmp = value;
                if (_VLIndicationAreaLock != null)
                {
                    this._VLIndicationAreaLock.UnFullBitmap = IndicationAreaLockBmp;
                    this._VLIndicationAreaLock.FullBitmap = IndicationAreaLockBmp;
                    this._VLIndicationAreaLock.DownBitmap = IndicationAreaLockBmp;
                    this._VLIndicationAreaLock.DownFullBitmap = IndicationAreaLockBmp;
                    this._VLIndicationAreaLock.UpFullBitmap = IndicationAreaLockBmp;
                    this._VLIndicationAreaLock.UpBitmap = IndicationAreaLockBmp;
                }
                if (_HTIndicationAreaLock != null)
                {
                    this._HTIndicationAreaLock.FullBitmap = IndicationAreaLockBmp;
                    this._HTIndicationAreaLock.FullBitmap = IndicationAreaLockBmp;
                    this._HTIndicationAreaLock.DownBitmap = IndicationAreaLockBmp;
                    this._HTIndicationAreaLock.DownFullBitmap = IndicationAreaLockBmp;
                    this._HTIndicationAreaLock.UpFullBitmap = IndicationAreaLockBmp;
                    this._HTIndicationAreaLock.UpBitmap = IndicationAreaLockBmp;
                }
            }
        }

        /// <summary>
        /// 直线的左边界偏移值
        /// </summary>
        private int _DISTANCE = 20;
        /// <summary>
        /// Fixed at construction; it chooses which children exist and how each position is read and
        /// written.
        /// </summary>
        private readonly bool _IsHorizontal;

        public bool IsMouseDown { get; set; } = false;

        public bool IsMoved { get; set; } = false;

        /// <summary>
        /// Item1 and Item2 are the axis coordinates of lines A and B. Item3 and Item4 are the
        /// two-value Y arrays of cross segments A and B, used only in vertical mode.
        /// </summary>
        private (double, double, double[], double[]) _LinePositions = (0, 0, new double[] { 0, 0 }, new double[] { 0, 0 });
        /// <summary>
        /// A线和B线的横坐标或者纵坐标值
        /// </summary>
        public (double, double, double[], double[]) LinePositions
        {
            get { return _LinePositions; }
            set
            {
                // Lines are updated first because UpdateIndicationAreaPosition reads positions
                // back from the lines, not from this tuple.
                _LinePositions = value;
                UpdateLinePosition(_PlotDimensions);
                UpdateTextPosition(_PlotDimensions);
                UpdateIndicationAreaPosition(_PlotDimensions);
            }
        }

        /// <summary>
        /// Item1 styles line A and Item2 styles line B; the connector keeps its dashed style.
        /// </summary>
        private (LineStyle, LineStyle) _LineStyles = (LineStyle.Solid, LineStyle.Solid);
        public (LineStyle, LineStyle) LineStyles
        {
            get { return _LineStyles; }
            set
            {
                _LineStyles = value;
                UpdateLineStyle();
            }
        }

        /// <summary>
        /// 线的Width，不能用line的Width，因为有拖动更新机制
        /// </summary>
        public float _LineWidth = 1;

        /// <summary>
        /// Only the line colour is applied, and it goes to both A and B.
        /// </summary>
        private (Color line, Color? down, Color? up) _Colors;

        public (Color, Color?, Color?) Colors
        {
            get { return _Colors; }
            set
            {
                _Colors = value;
                UpdateLineColor();
            }
        }

        /// <summary>
        /// 设置线段的描述
        /// </summary>
        public (string, string, string) LineLables { get; set; }

        private Text _TextLeft;
        private Text _TextRight;
        /// <summary>
        /// Multi-label text for the centre, filled from TextLables.Item3 with optional names from
        /// DataName.
        /// </summary>
        private TextArray _TextCenter;

        private (string, string, string[]) _TextLables;

        /// <summary>
        /// 文本的显示，这里输出刻度值
        /// </summary>
        public (string, string, string[]) TextLables
        {
            // Item1 is the label for A, Item2 the label for B, Item3 the array for the centre.
            get { return _TextLables; }
            set
            {
                _TextLables = value;
                UpdateTextLabel();
            }
        }

        /// <summary>
        /// Gray at alpha 150, so the plot shows through the label backgrounds.
        /// </summary>
        public Color _TextBackgroundColor = Color.FromArgb(150, Color.Gray);

        /// <summary>
        /// 文本组件的背景颜色
        /// </summary>
        public Color TextBackgroundColor
        {
            get { return _TextBackgroundColor; }
            set
            {
                // Children are touched only when the colour actually changes.
                if (_TextBackgroundColor != value)
                {
                    _TextBackgroundColor = value;
                    if (_TextLeft != null)
                        _TextLeft.BackgroundColor = _TextBackgroundColor;

                    if (_TextCenter != null)
                        _TextCenter.BackgroundColor = _TextBackgroundColor;

                    if (_TextRight != null)
                        _TextRight.BackgroundColor = _TextBackgroundColor;
                }

            }
        }

        /// <summary>
        /// Null by default, which CheckLength accepts.
        /// </summary>
        private string[] _DataName = null;

        /// <summary>
        /// 数据的名字，如果null的话就不显示数据名称
        /// </summary>
        public string[] DataName
        {
            get { return _DataName; }
            set
            {
                _DataName = value;
                UpdateTextDataType();
            }
        }

        /// <summary>
        /// Item1 shows the lines, Item2 the texts, Item3 area A, Item4 area B, Item5 the lock area.
        /// Item5 also changes how SetChangeLimit bounds line B. All five false makes the cursor
        /// ignore hit tests and drags.
        /// </summary>
        private (bool, bool, bool, bool, bool) _Visiable = (true, true, true, true, false);

        public (bool, bool, bool, bool, bool) Visiable
        {
            get { return _Visiable; }
            set
            {
                _Visiable = value;
                UpdateLineVisible(value.Item1);
                UpdateTextVisible(value.Item2);
                UpdateIndicationAreaVisible(value.Item3, value.Item4, value.Item5);//修改所有显示区间的显示状态
            }
        }


        /// <summary>
        /// Records whether the last IsUnderMouse call landed inside indication area A or B.
        /// </summary>
        private enum Contain
        {
            Yes,
            No
        }

        /// <summary>
        /// Which line the current drag moves; Not means neither line was near the mouse-down point.
        /// </summary>
        public enum LineFocus
        {
            A,
            B,
            Not
        }

        /// <summary>
        /// Set by RecordMouseDownPosition and read by DragTo.
        /// </summary>
        public LineFocus lineFocus = LineFocus.Not;
        private Contain edgeUnderMouse = Contain.No;

        public bool DragEnabled { get; set; } = true;

        /// <summary>
        /// Start as infinities and are replaced from the plot dimensions by SetChangeLimit on every
        /// render.
        /// </summary>
        public double DragLimitMin = double.NegativeInfinity;
        public double DragLimitMax = double.PositiveInfinity;
        /// <summary>
        /// One-pixel inset applied to one end of the drag range.
        /// </summary>
        protected float DragLimitOffset = 1;
        /// <summary>
        /// Pixel band, 0 to 24, in which indication areas are hit-tested: an X band in horizontal
        /// mode and a Y band in vertical mode.
        /// </summary>
        protected double LimitPosition1 = 0;
        protected double LimitPosition2 = 24;

        /// <summary>
        /// Horizontal lines move up and down, vertical lines sideways.
        /// </summary>
        public Cursor DragCursor => _IsHorizontal ? Cursor.NS : Cursor.WE;

        /// <summary>
        /// Both events start with an empty handler, so raising them needs no null check.
        /// </summary>
        public event EventHandler Dragged = delegate { };

        public event EventHandler MouseDown = delegate { };

        /// <summary>
        /// Order matters: AddLine, AddText and AddIndicationArea create the children that the later
        /// updates and SetChangeLimit write into.
        /// </summary>
        public CursorPlot(PlotDimensions plotDimensions, bool isHorizontal)
        {
            this._PlotDimensions = plotDimensions;
            this._IsHorizontal = isHorizontal;

            this.AddLine();
            this.AddText();
            this.AddIndicationArea();

            // Runs after AddLine so that the limits reach lines A and B.
            SetChangeLimit(_PlotDimensions);//设置拖动限制
        }

        /// <summary>
        /// Raised at the end of every RecordMouseDownPosition call with the chosen focus, including
        /// Not.
        /// </summary>
        public event CursorIDChangeEventHandler OnCursorIDChanged;

        public delegate void CursorIDChangeEventHandler(LineFocus lineFocus);
        /**
         * 添加所有的线
         */

        private void AddLine()
        {
            //初始化线
            if (_IsHorizontal)
            {
                // Built from the current property values, which are mostly still at their defaults
                // here. LineLables is read only at this point, so setting it later does not
                // relabel the lines.
                this._AxisLineA = new HLine
                {
                    Y = LinePositions.Item1,
                    Color = Colors.Item1,
                    LineWidth = _LineWidth,
                    LineStyle = this.LineStyles.Item1,
                    Label = LineLables.Item1
                };
                this._AxisLineB = new HLine
                {
                    Y = LinePositions.Item2,
                    Color = Colors.Item1,
                    LineWidth = _LineWidth,
                    LineStyle = this.LineStyles.Item2,
                    Label = LineLables.Item2
                };
                // The connector X sits 1.5 times the horizontal offset from XMin. For example,
                // with an offset of 18 px it sits 27 px in. Its two Ys run from line A to line B.
                this._AxisLineC = new ScatterPlot(new double[] { _PlotDimensions.XMin + _PlotDimensions.UnitsPerPxX * this._InitPositionH * 1.5, _PlotDimensions.XMin + _PlotDimensions.UnitsPerPxX * this._InitPositionH * 1.5 },
                                                    new double[] { LinePositions.Item1, LinePositions.Item2 })
                { Xs = new double[] { _PlotDimensions.XMin + _PlotDimensions.UnitsPerPxX * this._InitPositionH * 1.5, _PlotDimensions.XMin + _PlotDimensions.UnitsPerPxX * this._InitPositionH * 1.5 },
                    Ys = new double[] { LinePositions.Item1, LinePositions.Item2 },
                    Color = ExtensionGDI.GetBrightnessColor(Color.White, -0.5),
                    LineWidth = _LineWidth,
                    MarkerSize = 0,
                    MarkerShape = MarkerShape.filledCircle,
                    LineStyle = LineStyle.Dash
                };
            }
            else
            {
                // Vertical mode: the lines carry an X coordinate and are dragged sideways.
                this._AxisLineA = new VLine
                {
                    X = LinePositions.Item1,
                    Color = Colors.Item1,
                    LineWidth = _LineWidth,
                    LineStyle = this.LineStyles.Item1,
                    Label = LineLables.Item1
                };
                this._AxisLineB = new VLine
                {
                    X = LinePositions.Item2,
                    Color = Colors.Item1,
                    LineWidth = _LineWidth,
                    LineStyle = this.LineStyles.Item2,
                    Label = LineLables.Item2
                };
                // The connector Y sits _InitPositionV pixels below YMax, 35 px by default, and its
                // Xs span from line A to line B.
                this._AxisLineC = new ScatterPlot(new double[] { LinePositions.Item1, LinePositions.Item2 },
                                                    new double[] { _PlotDimensions.YMax - _PlotDimensions.UnitsPerPxY * this._InitPositionV, _PlotDimensions.YMax - _PlotDimensions.UnitsPerPxY * this._InitPositionV })
                { Ys = new double[] { _PlotDimensions.YMax - _PlotDimensions.UnitsPerPxY * this._InitPositionV, _PlotDimensions.YMax - _PlotDimensions.UnitsPerPxY * this._InitPositionV },
                    Xs = new double[] { LinePositions.Item1, LinePositions.Item2 },
                    Color = ExtensionGDI.GetBrightnessColor(Color.White, -0.5),
                    LineWidth = _LineWidth,
                    MarkerSize = 0,
                    MarkerShape = MarkerShape.filledCircle,
                    LineStyle = LineStyle.Dash
                };
                // A ±5-pixel X span around line A; Item3 supplies the two Ys, so its length must
                // match the two Xs.
                _CrossLineA = new ScatterPlot(new double[] { LinePositions.Item1 - _PlotDimensions.UnitsPerPxX * 5, LinePositions.Item1 + _PlotDimensions.UnitsPerPxX * 5 },
                                      LinePositions.Item3)
                {
                    Color = Color.White,
                    LineWidth = _LineWidth,
                    MarkerSize = 0,
                    MarkerShape = MarkerShape.filledCircle,
                    LineStyle = LineStyle.Solid
                };
                // Built like cross line A; UpdateLinePosition later centres it on line B and takes
                // its Ys from Item4.
                _CrossLineB = new ScatterPlot(new double[] { LinePositions.Item1 - _PlotDimensions.UnitsPerPxX * 5, LinePositions.Item1 + _PlotDimensions.UnitsPerPxX * 5 },
                                      LinePositions.Item3)
                {
                    Color = Color.White,
                    LineWidth = _LineWidth,
                    MarkerSize = 0,
                    MarkerShape = MarkerShape.filledCircle,
                    LineStyle = LineStyle.Solid
                };

            }
        }
        /// <summary>
        /// Writes straight to both lines, which AddLine creates in the constructor.
        /// </summary>
        private void UpdateLineStyle()
        {
            this._AxisLineA.LineStyle = this.LineStyles.Item1;
            this._AxisLineB.LineStyle = this.LineStyles.Item2;
        }
        /// <summary>
        /// Syncs the children to LinePositions, converting pixel offsets with the dims it is given
        /// and keeping those dims for later calls.
        /// </summary>
        private void UpdateLinePosition(PlotDimensions dim)
        {
            this._PlotDimensions = dim;
            if (this._IsHorizontal)
            {
                if (_AxisLineA != null)
                    ((HLine)this._AxisLineA).Y = LinePositions.Item1;
                if (_AxisLineB != null)
                    ((HLine)this._AxisLineB).Y = LinePositions.Item2;
                if (_AxisLineC != null)
                {
                    // Later updates place the connector at XMin plus _InitPositionH pixels, then
                    // span it from A to B.
                    this._AxisLineC.Xs = new double[] { dim.XMin + dim.UnitsPerPxX * this._InitPositionH, dim.XMin + dim.UnitsPerPxX * this._InitPositionH };
                    this._AxisLineC.Ys = new double[] { LinePositions.Item1, LinePositions.Item2 };
                }
            }
            else
            {
                if (_AxisLineA != null)
                    ((VLine)this._AxisLineA).X = LinePositions.Item1;
                if (_AxisLineB != null)
                    ((VLine)this._AxisLineB).X = LinePositions.Item2;
                if (_AxisLineC != null)
                {
                    this._AxisLineC.Xs = new double[] { LinePositions.Item1, LinePositions.Item2 };
                    // Keeps the connector row _InitPositionV pixels below the top as the axis
                    // scale changes.
                    this._AxisLineC.Ys = new double[] { dim.YMax - dim.UnitsPerPxY * this._InitPositionV, dim.YMax - dim.UnitsPerPxY * this._InitPositionV };
                }
                if (_CrossLineA != null)
                {
                    // Rebuilt on every update so that the ±5 px width stays constant in pixels
                    // after zooming.
                    this._CrossLineA.Xs = new double[] { LinePositions.Item1 - dim.UnitsPerPxX * 5, LinePositions.Item1 + dim.UnitsPerPxX * 5 };
                    this._CrossLineA.Ys = LinePositions.Item3;
                }
                if (_CrossLineB != null)
                {
                    this._CrossLineB.Xs = new double[] { LinePositions.Item2 - dim.UnitsPerPxX * 5, LinePositions.Item2 + dim.UnitsPerPxX * 5 };
                    this._CrossLineB.Ys = LinePositions.Item4;
                }
            }
        }
        /// <summary>
        /// Toggles only A, B and the connector; Render also gates the cross segments by
        /// Visiable.Item1.
        /// </summary>
        private void UpdateLineVisible(bool Visible)
        {
            _AxisLineA.IsVisible = Visible;
            _AxisLineB.IsVisible = Visible;
            _AxisLineC.IsVisible = Visible;
        }

        /// <summary>
        /// Applies the first colour in Colors to both lines; the connector and cross segments keep
        /// their fixed colours.
        /// </summary>
        private void UpdateLineColor()
        {
            if (_AxisLineA != null)
                this._AxisLineA.Color = Colors.Item1;
            if (_AxisLineB != null)
                this._AxisLineB.Color = Colors.Item1;
        }

        /**
         * 添加所有的文本
         */
        private void AddText()
        {
            // Horizontal labels are 130 wide; vertical ones are 120, with 170 for the centre
            // array.
            if (this._IsHorizontal)
            {
                this._TextLeft = new Text
                {
                    Label = this.TextLables.Item1,
                    Width = 130,
                    Color = Color.White,
                    FontName = "MiSans",
                    FontSize = 15,
                    FontBold = false,
                    CornerRadius = 5,
                    BackgroundFill = true,
                    BackgroundColor = TextBackgroundColor
                };
                this._TextRight = new Text
                {
                    Label = this.TextLables.Item2,
                    Width = 130,
                    Color = Color.White,
                    FontName = "MiSans",
                    FontSize = 15,
                    FontBold = false,
                    CornerRadius = 5,
                    BackgroundFill = true,
                    BackgroundColor = TextBackgroundColor
                };
                // DataName is normally still null here; UpdateTextDataType pushes later values.
                this._TextCenter = new TextArray
                {
                    Labels = this.TextLables.Item3,
                    DataName = this.DataName,
                    Width = 130,
                    Color = Color.White,
                    FontName = "MiSans",
                    FontSize = 15,
                    FontBold = false,
                    CornerRadius = 5,
                    BackgroundFill = true,
                    BackgroundColor = TextBackgroundColor
                };
            }
            else
            {
                this._TextLeft = new Text
                {
                    Label = this.TextLables.Item1,
                    Width = 120,
                    Color = Color.White,
                    FontName = "MiSans",
                    FontSize = 15,
                    FontBold = false,
                    CornerRadius = 5,
                    BackgroundFill = true,
                    BackgroundColor = TextBackgroundColor
                };
                this._TextRight = new Text
                {
                    Label = this.TextLables.Item2,
                    Width = 120,
                    Color = Color.White,
                    FontName = "MiSans",
                    FontSize = 15,
                    FontBold = false,
                    CornerRadius = 5,
                    BackgroundFill = true,
                    BackgroundColor = TextBackgroundColor
                };
                // The vertical centre array is created with IsHorizontal set.
                this._TextCenter = new TextArray
                {
                    Labels = this.TextLables.Item3,
                    Width = 170,
                    DataName = this.DataName,
                    Color = Color.White,
                    FontName = "MiSans",
                    FontSize = 15,
                    FontBold = false,
                    IsHorizontal = true,
                    CornerRadius = 5,
                    BackgroundFill = true,
                    BackgroundColor = TextBackgroundColor
                };
            }
        }

        /**
         * 更新文本的位置
         */
        private void UpdateTextPosition(PlotDimensions dim)
        {
            // Keeps the dims for later setter-triggered updates. The horizontal and vertical
            // branches lay the three labels out differently.
            this._PlotDimensions = dim;

            // If line A lies within one label height of the bottom edge, its label is raised by
            // _InitPositionH pixels. For example, with a 20 px label and 0.1 units/px the
            // threshold is 2 units, so a line at YMin+1 gets its label at line+1.8.
            if (_IsHorizontal)
            {
                //显示靠左靠右的文本
                if (Math.Abs(dim.YMin - LinePositions.Item1) < _TextLeft.LableSize.Height * dim.UnitsPerPxY)
                    this._TextLeft.Y = LinePositions.Item1 + dim.UnitsPerPxY * _InitPositionH;
                else this._TextLeft.Y = LinePositions.Item1;

                // Same bottom-edge rule for line B's label.
                if (Math.Abs(dim.YMin - LinePositions.Item2) < _TextRight.LableSize.Height * dim.UnitsPerPxY)
                    this._TextRight.Y = LinePositions.Item2 + dim.UnitsPerPxY * _InitPositionH;
                else this._TextRight.Y = LinePositions.Item2;

                // The centre label sits midway between the A and B labels.
                this._TextCenter.Y = (_TextLeft.Y + _TextRight.Y) / 2;
                float SumHeight = _TextLeft.LableSize.Height + _TextRight.LableSize.Height + _TextCenter.LableSize.Height;
                // Compares the pixel gap between the lines with the three label heights combined.
                // For example, a gap of 3 units at 10 px/unit is 30 px; against labels totalling
                // 60 px, the labels go side by side.
                if (Math.Abs(LinePositions.Item1 - LinePositions.Item2) * dim.PxPerUnitY > SumHeight)
                {
                    // With enough room, all three labels share one column, _InitPositionH pixels
                    // from XMin, and each keeps its own Y.
                    this._TextCenter.X = this._TextRight.X = this._TextLeft.X = dim.XMin + dim.UnitsPerPxX * _InitPositionH;

                }
                else
                {
                    // Label A starts at the same X as the stacked labels.
                    this._TextLeft.X = dim.XMin + dim.UnitsPerPxX * _InitPositionH;
                    // The centre starts 1.5 left-label widths after A; the right label follows
                    // after the centre width plus half a left-label width. For example, with A at
                    // 100 px and the centre at 130 px, the centre is at +150 px and the right
                    // label at +330 px.
                    this._TextCenter.X = this._TextLeft.X + _TextLeft.LableSize.Width * dim.UnitsPerPxX + _TextLeft.LableSize.Width / 2 * dim.UnitsPerPxX;
                    this._TextRight.X = this._TextCenter.X + _TextCenter.LableSize.Width * dim.UnitsPerPxX + _TextLeft.LableSize.Width / 2 * dim.UnitsPerPxX;
                }
            }
            else
            {
                //显示靠左靠右的文本
                if (this._TextLeft != null)
                {
                    this._TextLeft.X = LinePositions.Item1;
                    // Flips to UpperRight when the label would not fit between the line and XMax.
                    // For example, a 120 px label at 0.01 units/px needs 1.2 units, so a line at
                    // XMax-1 flips.
                    this._TextLeft.Alignment = dim.XMax - LinePositions.Item1 < dim.UnitsPerPxX * _TextLeft.LableSize.Width ? Alignment.UpperRight : Alignment.UpperLeft;
                }


                if (this._TextRight != null)
                {
                    this._TextRight.X = LinePositions.Item2;
                    this._TextRight.Alignment = dim.XMax - LinePositions.Item2 < dim.UnitsPerPxX * _TextRight.LableSize.Width ? Alignment.UpperRight : Alignment.UpperLeft;
                }
                // In vertical mode the sum of the label widths decides whether the labels fit in
                // one row between the lines.
                float SumWidth = _TextLeft.LableSize.Width + _TextRight.LableSize.Width + _TextCenter.LableSize.Width;
                if (Math.Abs(LinePositions.Item1 - LinePositions.Item2) * dim.PxPerUnitX > SumWidth)
                {
                    // Subtracting half the centre width centres that label on the midpoint between
                    // A and B.
                    this._TextCenter.X = this._TextLeft.X - _TextCenter.LableSize.Width / 2 * dim.UnitsPerPxX + (_TextRight.X - _TextLeft.X) / 2;
                    // All three share the row _InitPositionV pixels below YMax.
                    this._TextCenter.Y = this._TextRight.Y = this._TextLeft.Y = dim.YMax - dim.UnitsPerPxY * this._InitPositionV;
                }
                else
                {
                    // Label A keeps the top row, and the others are stepped down from it.
                    this._TextLeft.Y = dim.YMax - dim.UnitsPerPxY * this._InitPositionV;
                    if (this._TextCenter != null)
                    {
                        // The centre stays at the horizontal midpoint even when it is stepped
                        // down.
                        this._TextCenter.X = (_TextLeft.X + _TextRight.X) / 2;
                        // When there is no room, label A keeps that row and the others are stepped
                        // downward below it. The centre label goes two left-label heights below the
                        // left label, and the right label goes further down by the centre label's
                        // height plus one left-label height.
                        this._TextCenter.Y = _TextLeft.Y - (_TextLeft.LableSize.Height) * dim.UnitsPerPxY - dim.UnitsPerPxY * (_TextLeft.LableSize.Height);
                    }
                    if (this._TextRight != null)
                    {
                        // Uses the centre label's new Y, so the centre must be placed before this
                        // line.
                        this._TextRight.Y = _TextCenter.Y - (_TextCenter.LableSize.Height) * dim.UnitsPerPxY - dim.UnitsPerPxY * (_TextLeft.LableSize.Height);
                    }
                }
                if (this._TextCenter != null)
                {

                    // Same right-edge flip as the line labels, measured from the centre label's
                    // final X.
                    this._TextCenter.Alignment = dim.XMax - this._TextCenter.X < dim.UnitsPerPxX * _TextCenter.LableSize.Width ? Alignment.UpperRight : Alignment.UpperLeft;
                }
            }
        }
        /// <summary>
        /// Writes straight to all three labels, which AddText creates in the constructor.
        /// </summary>
        private void UpdateTextLabel()
        {
            this._TextLeft.Label = this.TextLables.Item1;
            this._TextRight.Label = this.TextLables.Item2;
            this._TextCenter.Labels = this.TextLables.Item3;
        }

        /// <summary>
        /// Only sets the flags; Render itself does not check Visiable.Item2.
        /// </summary>
        private void UpdateTextVisible(bool IsVisible)
        {
            _TextLeft.IsVisible = _TextRight.IsVisible = _TextCenter.IsVisible = IsVisible;
        }

        /// <summary>
        /// The centre label's name list, when set, must stay the same length as TextLables.Item3, or
        /// rendering throws.
        /// </summary>
        private void UpdateTextDataType()
        {
            // Only forwards the names; the length check happens in Render through CheckLength.
            if (_TextCenter != null)
            {
                _TextCenter.DataName = this._DataName;
            }
        }

        /**
         * 添加所有的显示区间
         */
        private void AddIndicationArea()
        {
            // The areas are built with hit testing off (DragEnabled false) and marked as belonging
            // to a cursor plot. Only the lock area has a non-zero margin, and IsUnderMouse adds
            // that margin as an offset.
            if (this._IsHorizontal)
            {
                this._VLIndicationAreaA = new VLIndicationArea(this._PlotDimensions, false)
                {
                    Margin = (0, 0, 0, 0),
                    DragEnabled = false,
                    IsCursorPlot = true
                };
                this._VLIndicationAreaB = new VLIndicationArea(this._PlotDimensions, false)
                {
                    Margin = (0, 0, 0, 0),
                    DragEnabled = false,
                    IsCursorPlot = true
                };
                // Margin.Item2 of -23 shifts the lock area along Y in horizontal mode.
                this._VLIndicationAreaLock = new VLIndicationArea(this._PlotDimensions, false)
                {
                    Margin = (0, -23, 0, 0),
                    DragEnabled = false,
                    IsCursorPlot = true
                };
            }
            else
            {
                this._HTIndicationAreaA = new HTIndicationArea(this._PlotDimensions, false)
                {
                    Margin = (0, 0, 0, 0),
                    DragEnabled = false,
                    IsCursorPlot = true
                };
                this._HTIndicationAreaB = new HTIndicationArea(this._PlotDimensions, false)
                {
                    Margin = (0, 0, 0, 0),
                    DragEnabled = false,
                    IsCursorPlot = true
                };
                // Margin.Item1 of -24 shifts the lock area along X in vertical mode.
                this._HTIndicationAreaLock = new HTIndicationArea(this._PlotDimensions, false)
                {
                    Margin = (-24, 0, 0, 0),
                    DragEnabled = false,
                    IsCursorPlot = true
                };
            }
        }

        /// <summary>
        /// Reads each position back from its line and converts it to pixels, so the lines must
        /// already be updated. The lock area follows line B.
        /// </summary>
        private void UpdateIndicationAreaPosition(PlotDimensions dim)
        {
            if (_IsHorizontal)
            {
                // The horizontal areas are placed by the pixel Y of their lines.
                if (_VLIndicationAreaA != null)
                    _VLIndicationAreaA.SetPosition(dim.GetPixelY(((HLine)_AxisLineA).Y));
                if (_VLIndicationAreaB != null)
                    _VLIndicationAreaB.SetPosition(dim.GetPixelY(((HLine)_AxisLineB).Y));
                if (_VLIndicationAreaLock != null)
                    _VLIndicationAreaLock.SetPosition(dim.GetPixelY(((HLine)_AxisLineB).Y));
            }
            else
            {
                // The vertical areas are placed by the pixel X of their lines.
                if (_HTIndicationAreaA != null)
                    _HTIndicationAreaA.SetPosition(dim.GetPixelX(((VLine)_AxisLineA).X));
                if (_HTIndicationAreaB != null)
                    _HTIndicationAreaB.SetPosition(dim.GetPixelX(((VLine)_AxisLineB).X));
                if (_HTIndicationAreaLock != null)
                    _HTIndicationAreaLock.SetPosition(dim.GetPixelX(((VLine)_AxisLineB).X));
            }
        }

        /// <summary>
        /// 更新显示区域的图片
        /// </summary>
        private void UpdateIndicationAreaBmp()
        {
            // Assigns the A bitmap to every state of area A and the B bitmap to every state of
            // area B, in whichever orientation's areas exist.
            if (_IsHorizontal)
            {
                if (_VLIndicationAreaA != null)
                {
                    _VLIndicationAreaA.UnFullBitmap = IndicationAreaBmps.Item1;
                    _VLIndicationAreaA.DownFullBitmap = IndicationAreaBmps.Item1;
                    _VLIndicationAreaA.DownBitmap = IndicationAreaBmps.Item1;
                    _VLIndicationAreaA.UpBitmap = IndicationAreaBmps.Item1;
                }
                if (_VLIndicationAreaB != null)
                {
                    _VLIndicationAreaB.UnFullBitmap = IndicationAreaBmps.Item2;
                    _VLIndicationAreaB.DownFullBitmap = IndicationAreaBmps.Item2;
                    _VLIndicationAreaB.DownBitmap = IndicationAreaBmps.Item2;
                    _VLIndicationAreaB.UpBitmap = IndicationAreaBmps.Item2;
                }
            }
            else
            {
                if (_HTIndicationAreaA != null)
                {
                    _HTIndicationAreaA.FullBitmap = IndicationAreaBmps.Item1;
                    _HTIndicationAreaA.DownFullBitmap = IndicationAreaBmps.Item1;
                    _HTIndicationAreaA.DownBitmap = IndicationAreaBmps.Item1;
                    _HTIndicationAreaA.UpBitmap = IndicationAreaBmps.Item1;
                    _HTIndicationAreaA.UpFullBitmap = IndicationAreaBmps.Item1;
                }
                if (_HTIndicationAreaB != null)
                {
                    _HTIndicationAreaB.FullBitmap = IndicationAreaBmps.Item2;
                    _HTIndicationAreaB.DownFullBitmap = IndicationAreaBmps.Item2;
                    _HTIndicationAreaB.DownBitmap = IndicationAreaBmps.Item2;
                    _HTIndicationAreaB.UpBitmap = IndicationAreaBmps.Item2;
                    _HTIndicationAreaB.UpFullBitmap = IndicationAreaBmps.Item2;
                }
            }
        }

        /// <summary>
        /// 更新显示区域的可见性
        /// </summary>
        private void UpdateIndicationAreaVisible(bool IsAreaAVisible, bool IsAreaBVisible, bool lockVisible)
        {
            // Sets both orientation sets and skips the null set, so no orientation check is
            // needed.
            if (_VLIndicationAreaA != null)
                _VLIndicationAreaA.IsVisible = IsAreaAVisible;

            if (_VLIndicationAreaB != null)
                _VLIndicationAreaB.IsVisible = IsAreaBVisible;

            if (_VLIndicationAreaLock != null)
                _VLIndicationAreaLock.IsVisible = lockVisible;

            if (_HTIndicationAreaA != null)
                _HTIndicationAreaA.IsVisible = IsAreaAVisible;

            if (_HTIndicationAreaB != null)
                _HTIndicationAreaB.IsVisible = IsAreaBVisible;

            if (_HTIndicationAreaLock != null)
                _HTIndicationAreaLock.IsVisible = lockVisible;
        }

        /// <summary>
        /// Members required by IPlottable; ZIndex is also returned by GetRenderZIndex.
        /// </summary>
        public int XAxisIndex { get; set; } = 0;
        public int YAxisIndex { get; set; } = 0;
        public int ZIndex { get; set; } = 0;
        public PlotType Type { get; set; } = PlotType.Cursor;
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// Takes pixel coordinates. It returns true only when the mouse is within _DISTANCE (20 px)
        /// of line A or B. The indication-area hit is stored in edgeUnderMouse instead and does not
        /// change the return value.
        /// </summary>
        public bool IsUnderMouse(double coordinateX, double coordinateY, double snapX, double snapY)
        {
            // With every part hidden, the cursor cannot be hit.
            if (!this.Visiable.Item1 && !this.Visiable.Item2 && !this.Visiable.Item3 && !this.Visiable.Item4 && !this.Visiable.Item5)
            {
                return false;
            }

            bool IsContain = false;
            if (_IsHorizontal)
            {
                // For example, line A at pixel 200 and the mouse at y=215 gives 15 ≤ 20, a hit.
                if (Math.Abs(_PlotDimensions.GetPixelY(LinePositions.Item1) - coordinateY) <= _DISTANCE || Math.Abs(_PlotDimensions.GetPixelY(LinePositions.Item2) - coordinateY) <= _DISTANCE)
                {
                    IsContain = true;
                }

                // The area extents come from Y1 and Y2, ordered with Min and Max and offset by
                // Margin.Item2, matching the margins set in AddIndicationArea.
                double AreaMinA = Math.Min(_VLIndicationAreaA.Y1, _VLIndicationAreaA.Y2) + _VLIndicationAreaA.Margin.Item2;
                double AreaMaxA = Math.Max(_VLIndicationAreaA.Y1, _VLIndicationAreaA.Y2) + _VLIndicationAreaA.Margin.Item2;
                double AreaMinB = Math.Min(_VLIndicationAreaB.Y1, _VLIndicationAreaB.Y2) + _VLIndicationAreaB.Margin.Item2;
                double AreaMaxB = Math.Max(_VLIndicationAreaB.Y1, _VLIndicationAreaB.Y2) + _VLIndicationAreaB.Margin.Item2;

                // X must also fall strictly inside the 0–24 px band; a point on an edge does not
                // count.
                double Min = Math.Min(LimitPosition1, LimitPosition2);
                double Max = Math.Max(LimitPosition1, LimitPosition2);
                if ((coordinateX < Max && coordinateX > Min && coordinateY < AreaMaxA && coordinateY > AreaMinA) ||
                    (coordinateX < Max && coordinateX > Min && coordinateY < AreaMaxB && coordinateY > AreaMinB))
                {
                    this.edgeUnderMouse = Contain.Yes;
                }
                else
                {
                    this.edgeUnderMouse = Contain.No;
                }
            }
            else
            {
                // Vertical mode also requires the mouse to be above the plot's pixel Height, so
                // clicks below the data area are ignored.
                if ((Math.Abs(_PlotDimensions.GetPixelX(LinePositions.Item1) - coordinateX) <= _DISTANCE || Math.Abs(_PlotDimensions.GetPixelX(LinePositions.Item2) - coordinateX) <= _DISTANCE) && coordinateY < _PlotDimensions.Height)
                {
                    IsContain = true;
                }

                // Same test as the horizontal branch, with the axes swapped: X extents plus
                // Margin.Item1, and Y inside the band.
                double AreaMinA = Math.Min(_HTIndicationAreaA.X1, _HTIndicationAreaA.X2) + _HTIndicationAreaA.Margin.Item1;
                double AreaMaxA = Math.Max(_HTIndicationAreaA.X1, _HTIndicationAreaA.X2) + _HTIndicationAreaA.Margin.Item1;
                double AreaMinB = Math.Min(_HTIndicationAreaB.X1, _HTIndicationAreaB.X2) + _HTIndicationAreaB.Margin.Item1;
                double AreaMaxB = Math.Max(_HTIndicationAreaB.X1, _HTIndicationAreaB.X2) + _HTIndicationAreaB.Margin.Item1;

                double Min = Math.Min(LimitPosition1, LimitPosition2);
                double Max = Math.Max(LimitPosition1, LimitPosition2);
                if ((coordinateX < AreaMaxA && coordinateX > AreaMinA && coordinateY < Max && coordinateY > Min) ||
                    (coordinateX < AreaMaxB && coordinateX > AreaMinB && coordinateY < Max && coordinateY > Min))
                {
                    this.edgeUnderMouse = Contain.Yes;
                }
                else
                {
                    this.edgeUnderMouse = Contain.No;
                }
            }

            return IsContain;
        }

        /// <summary>
        /// Raises MouseDown only when the preceding IsUnderMouse found an indication area; the
        /// pressed and moved flags are set either way.
        /// </summary>
        public void OnMouseDown()
        {
            if (this.edgeUnderMouse == Contain.Yes)
            {
                this.MouseDown(this, EventArgs.Empty);
            }
            IsMouseDown = true;
            IsMoved = true;
        }
        /// <summary>
        /// Clears both flags that OnMouseDown set.
        /// </summary>
        public void OnMouseUp()
        {
            IsMouseDown = false;
            IsMoved = false;
        }

        /// <summary>
        /// Takes pixel targets and converts them to plot coordinates before passing them to the
        /// focused line, which applies its own drag limits.
        /// </summary>
        public void DragTo(double targetX, double targetY, bool fixedSize)
        {
            if (!DragEnabled)
            {
                return;
            }

            // Hidden cursors cannot be dragged even when DragEnabled is true.
            if (!this.Visiable.Item1 && !this.Visiable.Item2 && !this.Visiable.Item3 && !this.Visiable.Item4 && !this.Visiable.Item5)
            {
                return;
            }

            if (this.lineFocus != LineFocus.Not)
            {
                switch (this.lineFocus)
                {
                    case LineFocus.A:
                        this._AxisLineA.DragTo(this._PlotDimensions.GetCoordinateX((float)targetX), this._PlotDimensions.GetCoordinateY((float)targetY), fixedSize);
                        break;
                    case LineFocus.B:
                        this._AxisLineB.DragTo(this._PlotDimensions.GetCoordinateX((float)targetX), this._PlotDimensions.GetCoordinateY((float)targetY), fixedSize);
                        break;
                    case LineFocus.Not:
                        break;
                }
                // Raised after any focused move, whether or not the position changed.
                this.Dragged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Line A is tested first, so when both lines are within 20 px (for example, when they
        /// overlap) A always gets the focus.
        /// </summary>
        public void RecordMouseDownPosition(double mouseX, double mouseY)
        {
            if (_IsHorizontal)
            {
                if (Math.Abs(_PlotDimensions.GetPixelY(LinePositions.Item1) - mouseY) <= _DISTANCE)
                    lineFocus = LineFocus.A;
                else if (Math.Abs(_PlotDimensions.GetPixelY(LinePositions.Item2) - mouseY) <= _DISTANCE)
                    lineFocus = LineFocus.B;
                else lineFocus = LineFocus.Not;
            }
            else
            {
                if (Math.Abs(_PlotDimensions.GetPixelX(LinePositions.Item1) - mouseX) <= _DISTANCE)
                    lineFocus = LineFocus.A;
                else if (Math.Abs(_PlotDimensions.GetPixelX(LinePositions.Item2) - mouseX) <= _DISTANCE)
                    lineFocus = LineFocus.B;
                else lineFocus = LineFocus.Not;
            }

            // Only the focused line records the start point, so a later DragTo moves that line
            // alone.
            if (this.lineFocus != LineFocus.Not)
            {
                switch (this.lineFocus)
                {
                    case LineFocus.A:
                        this._AxisLineA.RecordMouseDownPosition(this._PlotDimensions.GetCoordinateX((float)mouseX), this._PlotDimensions.GetCoordinateY((float)mouseY));
                        break;
                    case LineFocus.B:
                        this._AxisLineB.RecordMouseDownPosition(this._PlotDimensions.GetCoordinateX((float)mouseX), this._PlotDimensions.GetCoordinateY((float)mouseY));
                        break;
                    case LineFocus.Not:
                        break;
                }
            }

            // Raised even when no line was hit, so listeners can clear their selection.
            OnCursorIDChanged?.Invoke(lineFocus);
        }

        public int GetRenderZIndex() => this.ZIndex;

        /// <summary>
        /// Sets the drag range from the plot edges, with a one-pixel inset at one end. Horizontal
        /// mode uses YMin + 1 px up to YMax; vertical mode uses XMin up to XMax − 1 px.
        /// </summary>
        private void SetChangeLimit(PlotDimensions plotDimensions)
        {
            this._PlotDimensions = plotDimensions;
            this.DragLimitMax = this._IsHorizontal ? plotDimensions.YMax : plotDimensions.XMax - plotDimensions.UnitsPerPxX * DragLimitOffset;
            this.DragLimitMin = this._IsHorizontal ? plotDimensions.YMin + plotDimensions.UnitsPerPxY * DragLimitOffset : plotDimensions.XMin;
            if (_AxisLineA != null)
            {
                this._AxisLineA.DragLimitMax = this.DragLimitMax;
                this._AxisLineA.DragLimitMin = this.DragLimitMin;
            }
            if (_AxisLineB != null)
            {
                // When the lock area is shown, line B's range is narrowed by the current gap
                // between B and A.
                if (Visiable.Item5)
                {
                    double Gap = LinePositions.Item2 - LinePositions.Item1;
                    // For example, with limits 0 to 10, A at 2 and B at 5, the gap is 3 and B is
                    // held in [3, 10]. If instead A is 5 and B is 2, the gap is -3 and B is held
                    // in [0, 7].
                    if (Gap > 0)
                    {
                        this._AxisLineB.DragLimitMin = DragLimitMin + Gap;
                        this._AxisLineB.DragLimitMax = DragLimitMax;
                    }
                    else
                    {
                        this._AxisLineB.DragLimitMin = DragLimitMin;
                        this._AxisLineB.DragLimitMax = DragLimitMax + Gap;
                    }
                }
                else
                {
                    // Without the lock area, B gets the same range as A.
                    this._AxisLineB.DragLimitMax = this.DragLimitMax;
                    this._AxisLineB.DragLimitMin = this.DragLimitMin;
                }

            }

        }

        /// <summary>
        /// Draw order: the lines, cross segments and connector (all gated by Visiable.Item1), then
        /// the three labels, then areas B, lock and A. Area A is drawn last, so it lands on top.
        /// </summary>
        public void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality)
        {
            this._PlotDimensions = dims;

            // Limits are recomputed every frame so the drag range follows zooming and panning.
            SetChangeLimit(dims);

            if (this._AxisLineA != null && this.Visiable.Item1)
                this._AxisLineA.Render(dims, gfx, bmp, false);
            if (this._AxisLineB != null && this.Visiable.Item1)
                this._AxisLineB.Render(dims, gfx, bmp, false);
            if (this._AxisLineC != null && this.Visiable.Item1)
                this._AxisLineC.Render(dims, gfx, bmp, false);

            if (this._CrossLineA != null && this.Visiable.Item1)
                this._CrossLineA.Render(dims, gfx, bmp, false);
            if (this._CrossLineB != null && this.Visiable.Item1)
                this._CrossLineB.Render(dims, gfx, bmp, false);
            // The labels are rendered whenever they exist; their visibility comes from the flags
            // set by UpdateTextVisible.
            if (this._TextLeft != null)
                this._TextLeft.Render(dims, gfx, bmp, false);
            if (this._TextCenter != null)
            {
                // This throws during rendering when a DataName is set with a different length than
                // the centre labels, so both must be changed together.
                CheckLength();
                this._TextCenter.Render(dims, gfx, bmp, false);
            }
            if (this._TextRight != null)
                this._TextRight.Render(dims, gfx, bmp, false);
            // Each area is gated by its own Visiable flag.
            if (this._VLIndicationAreaB != null && this.Visiable.Item4)
                this._VLIndicationAreaB.Render(dims, gfx, bmp, false);
            if (this._VLIndicationAreaLock != null && this.Visiable.Item5)
                this._VLIndicationAreaLock.Render(dims, gfx, bmp, false);
            if (this._VLIndicationAreaA != null && this.Visiable.Item3)
                this._VLIndicationAreaA.Render(dims, gfx, bmp, false);
            if (this._HTIndicationAreaB != null && this.Visiable.Item4)
                this._HTIndicationAreaB.Render(dims, gfx, bmp, false);
            if (this._HTIndicationAreaLock != null && this.Visiable.Item5)
                this._HTIndicationAreaLock.Render(dims, gfx, bmp, false);
            if (this._HTIndicationAreaA != null && this.Visiable.Item3)
                this._HTIndicationAreaA.Render(dims, gfx, bmp, false);

            // Positions are recomputed from dims after drawing, so they take effect on the next
            // render.
            this.UpdateLinePosition(dims);
            this.UpdateTextPosition(dims);
            this.UpdateIndicationAreaPosition(dims);
        }

        /// <summary>
        /// Contributes no legend items.
        /// </summary>
        public LegendItem[] GetLegendItems()
        {
            return null;
        }

        /// <summary>
        /// Returns a default AxisLimits, built with no values from the cursor.
        /// </summary>
        public AxisLimits GetAxisLimits()
        {
            return new AxisLimits();
        }

        /// <summary>
        /// Reports valid without inspecting anything.
        /// </summary>
        public bool ValidateData(bool deep)
        {
            return true;
        }

        /// <summary>
        /// Returns the current coordinate of the chosen line: Y for an HLine, X for a VLine. Not
        /// returns 0, as does a line of neither type.
        /// </summary>
        public double GetPosition(LineFocus lineFocus)
        {
            switch (lineFocus)
            {
                case LineFocus.A:
                    if (_AxisLineA is HLine hLineA)
                        return hLineA.Y;
                    else if (_AxisLineA is VLine vLineA)
                        return vLineA.X;
                    return 0;
                case LineFocus.B:
                    if (_AxisLineB is HLine hLineB)
                        return hLineB.Y;
                    else if (_AxisLineB is VLine vLineB)
                        return vLineB.X;
                    return 0;
                case LineFocus.Not:
                    return 0;
            }

            return 0;

        }

        /// <summary>
        /// If DataName is set while TextLables.Item3 is null, the null-conditional length is null,
        /// the comparison is true and it throws.
        /// </summary>
        private void CheckLength()
        {
            // A null DataName shows no names and passes; a DataName of another length than the
            // centre labels does not.
            if (DataName != null && DataName.Length != TextLables.Item3?.Length)
            {
                throw new Exception("数据类型个数和数据个数不相等！");
            }
        }
    }
}
