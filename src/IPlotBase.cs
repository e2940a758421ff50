namespace ScottPlot.Plottable
{
    /// <summary>
    /// Marks the interactive plottables of this library: cursors, indication areas, zoom and
    /// polygon areas, trigger regions and bus decodes.
    /// </summary>
    public interface IPlotBase
    {
    }

    public enum PlotType
    {
        Polygon,
        Rectangle,
        Other,
        Cursor,
        IndicationArea,
        WavePlot
    }

    /// <summary>
    /// The part of an area that the mouse grabbed.
    /// </summary>
    public enum Boundary
    {
        Body,
        Left,
        Right,
        Top,
        Bottom,
        LeftTop,
        RightTop,
        LeftBottom,
        RightBottom
    }

    /// <summary>
    /// The edge of the data area an indication sits on.
    /// </summary>
    public enum Location
    {
        Top,
        Bottom,
        Left,
        Right
    }

    public enum CursorShapeType
    {
        Pentagon,
        Arrow,
        Triangle
    }

    /// <summary>
    /// Whether an indication lies inside its travel or has been pushed past its low or high end.
    /// </summary>
    public enum DirectionIndication
    {
        Normal,
        Min,
        Max
    }

    public enum LineType
    {
        Sample
    }

    public enum WaveFormPersist
    {
        Close,
        Infinity
    }

    public enum PolygonShapes
    {
        Triangle,
        Rectangle,
        Polygon
    }
}
