// Stand-in for the plotting core: the enums that the plottables use.
namespace ScottPlot
{
    public enum Cursor { Arrow, Hand, All, NS, WE, NWSE, NESW }

    public enum LineStyle { Solid, Dash }

    public enum MarkerShape { none, filledCircle }

    public enum Alignment { UpperLeft, UpperRight }

    public enum HorizontalAlignment { Center }

    public enum VerticalAlignment { Upper, Middle }

    public enum Orientation { Vertical, Horizontal }

    public enum BarPlotType { Regular }
}

namespace ScottPlot.Drawing
{
    public enum HatchStyle { None }
}
