/*
 * Keeps one editable polygon for a plot. Its vertices are held in _Points as plot coordinates.
 * RecalculatePoints builds them from the shape settings, and UpdateRenderPoints merges them
 * through a Clipper union into the outlines in Polygons and _Paths64. Mouse handling is a
 * three-call sequence: IsUnderMouse classifies the pointer as on a vertex, inside or out and
 * stores that in PlotBoundary and _SelectedVertexIndex; RecordMouseDownPosition saves the press
 * point; DragTo then moves the whole polygon or the selected vertex. Render converts the outlines
 * to pixels, draws them with vertex handles, and refreshes PlotDimensions, which every conversion
 * here reads. _Locker serializes the shared lists between rendering and rebuilding.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Clipper2Lib;
using ScottPlot.Drawing;

namespace ScottPlot.Plottable
{

    public class PolygonConfig
    {
        /// <summary>
        /// Result of CheckPosition, which returns only Vertex, In or Out; IsUnderMouse maps it to a
        /// cursor.
        /// </summary>
        private enum Boundary
        {
            In,
            Out,
            Edge,
            Vertex,
        }

        #region Field
        /// <summary>
        /// Hit tolerance in pixels around each vertex. CheckPosition converts it to plot units per
        /// axis, so with 0.5 units per pixel a vertex is hit within 12.5 units.
        /// </summary>
        private const int _AreaTouchExpand = 25;//25px

        //record mouse down position
        protected double _MouseDownPositionX;
        /// <summary>
        /// Last pointer position in pixels. DragTo measures its delta from here and then overwrites
        /// it, so successive drag calls move by increments rather than from the original press.
        /// </summary>
        protected double _MouseDownPositionY;

        //generated polygon shape
        private int _PolygonEdgeNumber;
        private PointF _PolygonCenter;
        private float _PolygonRadius;
        private PolygonShapes _PolygonShape;        
        private bool _ReSet=false;

        /// <summary>
        /// Replaced on every Render, so pixel/coordinate conversions between renders use the most
        /// recent layout.
        /// </summary>
        private PlotDimensions PlotDimensions { get; set; }
        /// <summary>
        /// Set by IsUnderMouse and read by RecordMouseDownPosition and DragTo; Out makes both of
        /// them do nothing.
        /// </summary>
        private Boundary PlotBoundary { get; set; }
        /// <summary>
        /// Index into _Points of the vertex within touch range, or -1; DragTo uses it only while
        /// PlotBoundary is Vertex.
        /// </summary>
        private int _SelectedVertexIndex = -1;
        /// <summary>
        /// Guards _Points, Polygons, _Paths64 and _VertexRects while rendering and rebuilding.
        /// </summary>
        private readonly object _Locker = new object();
        /// <summary>
        /// Pixel rectangles of the vertex handles, rebuilt on each Render.
        /// </summary>
        private List<RectangleF> _VertexRects = new List<RectangleF>();
        /// <summary>
        /// Integer outlines from the last union; CheckPosition tests pointer positions against
        /// these.
        /// </summary>
        private Paths64 _Paths64 = new Paths64(0);

        #endregion

        #region Property
        public Color FillColor { get; set; } = Color.FromArgb(50, Color.Red);
        public Color BorderColor { get; set; } = Color.FromArgb(100, Color.Red);
        public Color LabelColor { get; set; } = Color.FromArgb(100, Color.White);
        /// <summary>
        /// Pen color used for the polygon outline in Render.
        /// </summary>
        public Color Color { get; set; } = Color.FromArgb(128, Color.Magenta);
        /// <summary>
        /// Render draws nothing while false, which is the starting state.
        /// </summary>
        public bool IsVisible { get; set; } = false;
        /// <summary>
        /// <para>the whole path every polygon: </para> 
        /// <para>OuterPath,InnerPath,PointFs</para>
        /// </summary>
        public List<List<PointF>> Polygons { get; private set; } = new List<List<PointF>>();

        /// <summary>
        /// Starts with an empty handler so it is never null; raised after Reset turns true and the
        /// points are rebuilt.
        /// </summary>
        public event EventHandler ReSetCompleted = (a, b) => { };

        #endregion

        #region Generated Polygon Config
        /// <summary>
        /// These dimensions serve conversions until the first Render replaces them, so shape
        /// properties set before rendering are converted with them.
        /// </summary>
        public PolygonConfig(PlotDimensions dim)
        {
            PlotDimensions = dim;
        }


        /// <summary>
        /// <para>Internal points</para>
        /// <para>PointFs Length at lest equal to 3</para>
        /// </summary>
        private List<PointF> _Points = new List<PointF>();

        /// <summary>
        /// <para>How many points specified PointFs has</para>
        /// </summary>
        public int PolygonEdgeNumber
        {
            get => _PolygonEdgeNumber;
            set
            {
                // Equal values return early; any real change rebuilds every vertex from the shape
                // settings, discarding dragged positions.
                if (_PolygonEdgeNumber == value) return;
                _PolygonEdgeNumber = value;
                RecalculatePoints();
            }
        }

        /// <summary>
        /// <para>Polygon Point Middle</para>
        /// <para> default pointf value convert to Pixel</para>
        /// </summary>
        public PointF PolygonCenter
        {
            get => _PolygonCenter;
            set
            {
                // The center is in plot coordinates; RecalculatePoints converts it to pixels
                // before placing Polygon-shape vertices.
                if (_PolygonCenter == value) return;
                _PolygonCenter = value;
                RecalculatePoints();
            }
        }

        /// <summary>
        /// Polygon radius
        /// </summary>
        public float PolygonRadius
        {
            get => _PolygonRadius;
            set
            {
                if (_PolygonRadius == value) return;
                // The radius is used in pixels, and only by the Polygon shape.
                _PolygonRadius = value;
                RecalculatePoints();
            }

        }

        public PolygonShapes PolygonShape
        {
            get => _PolygonShape;
            set
            {
                // Triangle and Rectangle placement ignores center and radius.
                if (_PolygonShape == value) return;
                _PolygonShape = value;
                RecalculatePoints();
            }
        }

        public bool Reset
        {
            get => _ReSet;
            set 
            {
                // Only a false-to-true change rebuilds the points and raises ReSetCompleted, so
                // Reset must be set back to false before it can fire again.
                if(_ReSet==value) return;
                _ReSet=value;
                if(_ReSet)
                {
                    RecalculatePoints();
                    ReSetCompleted?.Invoke(this, EventArgs.Empty);
                }
            }

        }

        /// <summary>
        /// SetPoints
        /// </summary>
        private List<PointF> Points
        {

            get => _Points;
            set
            {

                // A null assignment is ignored and leaves the current points.
                if (value is null) return;
                _Points = value;

                UpdateRenderPoints();
            }
        }
        #endregion

        #region Method

        public Cursor IsUnderMouse(double mouseX, double mouseY,ref bool isOn)
        {
            // Mouse pixels become plot coordinates, matching _Points and the touch test.
            float mpx = (float)PlotDimensions.GetCoordinateX((float)mouseX);
            float mpy = (float)PlotDimensions.GetCoordinateY((float)mouseY);
            var cursor = Cursor.Arrow;
            // Stores the classification and the vertex index for the following
            // RecordMouseDownPosition and DragTo calls.
            PlotBoundary = CheckPosition(new PointF(mpx, mpy), ref _SelectedVertexIndex);
            switch (PlotBoundary)
            {
                case Boundary.In: cursor = Cursor.Hand; break;
                case Boundary.Edge: break;
                case Boundary.Out: break;
                case Boundary.Vertex: cursor = Cursor.All; break;
            }

            isOn = PlotBoundary != Boundary.Out;
            return cursor;
        }

        public void RecordMouseDownPosition(double mouseX, double mouseY)
        {
            // Presses outside the polygon leave the previous position untouched.
            if (PlotBoundary==Boundary.Out) return;
            _MouseDownPositionX = mouseX;
            _MouseDownPositionY = mouseY;
        }

        public void DragTo(double targetX, double targetY, bool fixedSize)
        {
            if(PlotBoundary==Boundary.Out)return;

            // Clamps the pointer to the data area in pixels so a drag cannot push points past the
            // visible region.
            if (targetY > PlotDimensions.DataOffsetY + PlotDimensions.DataHeight) targetY = PlotDimensions.DataOffsetY + PlotDimensions.DataHeight;
            if (targetY < PlotDimensions.DataOffsetY) targetY = PlotDimensions.DataOffsetY;
            if (targetX > PlotDimensions.DataOffsetX + PlotDimensions.DataWidth) targetX = PlotDimensions.DataOffsetX + PlotDimensions.DataWidth;
            if (targetX < PlotDimensions.DataOffsetX) targetX = PlotDimensions.DataOffsetX;
            // The pixel delta becomes plot units; for example a press at x 100, a target of 110
            // and 0.5 units per pixel give dx of 5 units.
            double dx = (targetX - _MouseDownPositionX) * PlotDimensions.UnitsPerPxX;
            double dy = (targetY - _MouseDownPositionY) * PlotDimensions.UnitsPerPxY;

            switch (PlotBoundary)
            {
                case Boundary.In:
                    // Y is subtracted because pixel Y grows downward while plot Y grows upward.
                    for (int i = 0; i < _Points.Count; i++)
                        _Points[i] = new(_Points[i].X + (float)dx, _Points[i].Y - (float)dy);
                    break;
                case Boundary.Vertex:
                    // Moves only the vertex found by the last IsUnderMouse.
                    _Points[_SelectedVertexIndex] = new(_Points[_SelectedVertexIndex].X + (float)dx, _Points[_SelectedVertexIndex].Y - (float)dy);
                    break;
            }
            // The outlines and hit paths must be rebuilt after points move, or CheckPosition would
            // test stale shapes.
            UpdateRenderPoints();
            _MouseDownPositionX = targetX;
            _MouseDownPositionY = targetY;
        }

        public void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            // Stored before the visibility check so conversions stay current even while hidden.
            this.PlotDimensions = dims;
            if (!IsVisible) return;
            if (Polygons.Count == 0) return;
            

                using Brush fillBrush = GDI.Brush(FillColor);
                using Pen borderPen = GDI.Pen(Color, 1);
                using Pen closePen = GDI.Pen(Color.White);

            lock (_Locker)
            {
                Polygons.ForEach(polygon =>
                {
                    List<PointF> points = new();
                    // Outlines are stored in plot coordinates and converted to pixels at draw
                    // time.
                    polygon.ForEach(p => points.Add(new(dims.GetPixelX(p.X), dims.GetPixelY(p.Y))));
                    gfx.FillPolygon(fillBrush, points.ToArray());
                    gfx.DrawPolygon(borderPen, points.ToArray());
                });

                // Handles are rebuilt as 10-pixel squares centered on each vertex and outlined in
                // white.
                _VertexRects.Clear();
                _Points.ForEach(p => 
                { 
                    var rect = GetRectangle(p,10);
                    _VertexRects.Add(rect); 
                });

                
                gfx.DrawRectangles(closePen,_VertexRects.ToArray());
            }
            
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Center point need converte to Pixel value
        /// </summary>
        private void RecalculatePoints()
        {
            var tmpCenter = new PointF(PlotDimensions.GetPixelX(_PolygonCenter.X), PlotDimensions.GetPixelY(_PolygonCenter.Y));
            List<PointF> targPoints = new();
            switch (_PolygonShape)
            {
                case PolygonShapes.Triangle:
                    // Triangle and Rectangle start from the fixed plot point (4000, -1000), with
                    // sides spanning 2000 plot units converted to pixels.
                    float x = PlotDimensions.GetPixelX(4000); float y = PlotDimensions.GetPixelY(-1000);
                    double lineWidth = PlotDimensions.PxPerUnitX * 2000;  
                    double lineHeight=PlotDimensions.PxPerUnitY * 2000;    
                    targPoints.Add(new(x,y));
                    // The apex sits at half the width and one full height above the base, since
                    // pixel Y decreases upward.
                    targPoints.Add(new(x+(float)lineWidth/2,y-(float)lineHeight));
                    targPoints.Add(new(x+(float)lineWidth, y));
                    break;
                case PolygonShapes.Rectangle:
                    float rx = PlotDimensions.GetPixelX(4000); float ry = PlotDimensions.GetPixelY(-1000);
                    double rlineWidth = PlotDimensions.PxPerUnitX * 2000;
                    double rlineHeight = PlotDimensions.PxPerUnitY * 2000;
                    targPoints.Add(new(rx, ry));
                    // Corners run base-left, top-left, top-right, base-right.
                    targPoints.Add(new(rx, ry-(float)rlineHeight));
                    targPoints.Add(new(rx+(float)rlineWidth, ry - (float)rlineHeight));
                    targPoints.Add(new(rx + (float)rlineWidth, ry));

                    break;
                case PolygonShapes.Polygon:
                    // Built in pixel space around the converted center.
                    targPoints = GetPolygon(tmpCenter, PolygonRadius, PolygonEdgeNumber);
                    break;
            }
            lock (_Locker)
            {
                // Clears and refills the existing list through the getter, so the Points setter
                // and its null check are not involved.
                Points.Clear();
                targPoints.ForEach(p =>
                {
                    // Pixel vertices are converted back to plot coordinates for storage.
                    var point = new PointF((float) PlotDimensions.GetCoordinateX(p.X),
                                                               (float) PlotDimensions.GetCoordinateY(p.Y));
                    Points.Add(point);
                });
            }


            UpdateRenderPoints();
        }

        /// <summary>
        /// Merges _Points through Clipper into the closed outlines kept in Polygons.
        /// </summary>
        private void UpdateRenderPoints()
        {
            lock (_Locker)
            {
                Polygons.Clear();
                // The points form one path, and a NonZero union splits a self-crossing outline
                // into separate non-overlapping outlines. Point64 holds integers, so coordinates
                // lose their fractional part here.
                _Paths64 = Clipper.Union(new Paths64 { new Path64(_Points.ConvertAll(p => new Point64(p.X, p.Y))) }, FillRule.NonZero);
                _Paths64.ForEach(path => {
                List<PointF> borderlist = new();
                path.ForEach(p => borderlist.Add(new((float)p.X, (float)p.Y)));
                Polygons.Add(borderlist);
                });
            }
        }

        /// <summary>
        /// Check is point in the specify range
        /// Include Polygon and border
        /// </summary>
        private Boundary CheckPosition(PointF point, ref int index)
        {
            // The first vertex within touch range on both axes wins, so vertex hits take priority
            // over the inside test.
            index = _Points.FindIndex(p => Math.Abs(p.X- point.X)< _AreaTouchExpand * PlotDimensions.UnitsPerPxX && Math.Abs (p.Y - point.Y) < _AreaTouchExpand * PlotDimensions.UnitsPerPxY);

            if (index != -1) return Boundary.Vertex;
            var result = PointInPolygonResult.IsOutside;
            lock (_Locker)
            {

                foreach (var path in _Paths64)
                {
                    // Any path reporting IsInside counts; a point exactly on an outline gives IsOn
                    // and falls through to Out.
                    result = Clipper.PointInPolygon(new(point.X, point.Y), path);
                    if (result == PointInPolygonResult.IsInside) return Boundary.In;
                }
                
            }
            return Boundary.Out;

        }

        /// <summary>
        /// Get point for RegularPolygon
        /// </summary>
        /// <param name="center">polygon center</param>
        /// <param name="radius">polygon rectangle half side length</param>
        /// <param name="sideCount">Edge</param>
        private List<PointF> GetPolygon(PointF center, float radius, int sideCount = 3)
        {
            // Fewer than three sides is raised to three.
            if (sideCount < 3) { sideCount = 3; }
            double angle = (2.0 * Math.PI) / sideCount;
            List<PointF> pts = new();
            for (int i = 0; i < sideCount; i++)
            {
                // Vertex i sits at angle i times 2π/n from the +X axis. For example, n=4, radius
                // 10 and center (100,100) give (110,100), (100,110), (90,100) and (100,90), with
                // offsets rounded to two decimals.
                double theta = angle * i;
                PointF point = new()
                {
                    X = (float)(center.X + Math.Round(radius * Math.Cos(theta),2)),
                    Y = (float)(center.Y + Math.Round(radius * Math.Sin(theta),2))
                };
                pts.Add(point);
            }
            return pts;
        }

        private RectangleF GetRectangle(PointF pointf,int pixel=5)
        {
            // Builds a square whose side is pixel, centered on the vertex's pixel position; Render
            // passes 10.
            float x = PlotDimensions.GetPixelX(pointf.X);
            float y = PlotDimensions.GetPixelY(pointf.Y);
            RectangleF rect = new ();
            rect.Width=rect.Height=pixel;
            rect.Location = new PointF(x-rect.Width/2, y-rect.Height/2);
            return rect;
        }
        #endregion
    }

}
