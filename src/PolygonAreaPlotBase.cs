/*
 * Base for a draggable polygon-shaped area plottable. It holds the axis dimensions, colors, font,
 * label and the drag and mouse events that subclasses raise. Subclasses supply rendering, hit
 * testing, drag movement and the vertex list. IsInPolygon tests a point against Vertexes by
 * counting edge crossings. Axis limits come back as the default value, the legend is empty and
 * validation always passes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ScottPlot.Plottable;

public abstract class PolygonAreaPlotBase : IPlottable, IPlotBase, IDraggable
{
    public PolygonAreaPlotBase(PlotType plotType, Renderable.AxisDimensions axisDimensionsx, Renderable.AxisDimensions axisDimensionsy)
    {
        Type = plotType;
        AxisDimensionsX = axisDimensionsx;
        AxisDimensionsY = axisDimensionsy;
    }

    protected enum Contain
    {
        Yes,
        No
    }
    protected Renderable.AxisDimensions AxisDimensionsX { get; set; }
    protected Renderable.AxisDimensions AxisDimensionsY { get; set; }
    protected PlotDimensions PlotDimensions { get; set; }
    public Color FillColor { get; set; } = Color.FromArgb(50, Color.Red);
    public Color BorderColor { get; set; } = Color.FromArgb(100, Color.Red);
    public Color LabelColor { get; set; } = Color.FromArgb(100, Color.White);
    public Color Color { get; set; } = Color.FromArgb(128, Color.Magenta);
    /// <summary>
    /// Edge hit, chosen boundary and size-change flag are mutable state kept here for subclasses'
    /// mouse and drag handling.
    /// </summary>
    protected Contain EdgeUnderMouse { get; set; } = Contain.No;
    protected Boundary SelectedBoundary { get; set; } = Boundary.Body;
    protected bool IsSizeChanged { get; set; } = false;


    public bool IsVisible { get; set; } = false;
    public int XAxisIndex { get; set; } = 0;
    public int YAxisIndex { get; set; } = 0;
    public int ZIndex { get; set; } = 0;

    public PlotType Type { get; set; }


    public bool DragEnabled { get; set; } = true;
    public Cursor DragCursor { get; set; } = Cursor.Hand;
    public Font Font { get; set; } = new System.Drawing.Font("Microsoft YaHei UI", 9, FontStyle.Regular, GraphicsUnit.Point);
    public string Label { get; set; } = string.Empty;


    /// <summary>
    /// Each event starts with a no-op handler, so it has a delegate before anyone subscribes.
    /// </summary>
    public event EventHandler Dragged = new((a, b) => { });
    public event EventHandler MouseDown = new((a, b) => { });
    public event EventHandler MouseUp = new((a, b) => { });

    protected virtual void OnDragged(object sender, EventArgs args) => Dragged?.Invoke(sender, args);
    protected virtual void OnMoueDown(object sender, EventArgs args) => MouseDown?.Invoke(sender, args);
    protected virtual void OnMoueUp(object sender, EventArgs args) => MouseUp?.Invoke(sender, args);

    public abstract void DragTo(double coordinateX, double coordinateY, bool fixedSize);
    public abstract bool IsUnderMouse(double coordinateX, double coordinateY, double snapX, double snapY);
    public abstract void RecordMouseDownPosition(double mouseX, double mouseY);

    public abstract void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false);
    public AxisLimits GetAxisLimits() => default;
    public LegendItem[] GetLegendItems() => Array.Empty<LegendItem>();
    public int GetRenderZIndex() => ZIndex;
    public bool ValidateData(bool deep = false) => true;

    /// <summary>
    /// Casts a ray to the right of checkPoint and counts the edges it crosses; an odd count means
    /// inside. For the square (0,0),(2,0),(2,2),(0,2) and point (1,1), only the edge x=2 is
    /// counted, so the result is inside. Vertexes must hold at least one point, since index 0 is
    /// read first.
    /// </summary>
    public bool IsInPolygon(PointF checkPoint)
    {
        int nCross = 0;
        int verticesNum = this.Vertexes.Count;
        PointF P1, P2;
        P1 = this.Vertexes[0];
        // i runs up to verticesNum so that i % verticesNum wraps to 0, closing the last edge back
        // to the first vertex.
        for (int i = 1; i <= verticesNum; i++)
        {
            P2 = this.Vertexes[i % verticesNum];

            // The Y test is open below and closed above, so a vertex shared by two edges is
            // counted once.
            if (checkPoint.Y <= Math.Max(P1.Y, P2.Y) && checkPoint.Y > Math.Min(P1.Y, P2.Y) &&
                checkPoint.X <= Math.Max(P1.X, P2.X))
            {
                // Horizontal edges are skipped, which also avoids dividing by zero below.
                if (P1.Y != P2.Y)
                {
                    // X where this edge meets the horizontal line through checkPoint.
                    double xinters = (checkPoint.Y - P1.Y) * (P2.X - P1.X) / (P2.Y - P1.Y) + P1.X;
                    if (P1.X == P2.X || checkPoint.X <= xinters)
                        nCross++;
                }
            }
            P1 = P2;
        }
        return nCross % 2 == 1;
    }

    public virtual List<PointF> Vertexes { get; set; }

    public abstract List<PointF> GetVertexes();

    /// <summary>
    /// Null when Vertexes is null.
    /// </summary>
    public virtual int? PointCount => this.Vertexes?.Count;
}
