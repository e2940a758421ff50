// Stand-in for the plotting core: what the plot host asks of every plottable and of draggable ones.
using System;
using System.Drawing;

namespace ScottPlot.Plottable
{
    public interface IPlottable
    {
        bool IsVisible { get; set; }
        int XAxisIndex { get; set; }
        int YAxisIndex { get; set; }
        void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false);
        LegendItem[] GetLegendItems();
        AxisLimits GetAxisLimits();
        bool ValidateData(bool deep = false);
    }

    /// <summary>
    /// Mouse positions are pixels of the figure.
    /// </summary>
    public interface IDraggable
    {
        bool DragEnabled { get; }
        Cursor DragCursor { get; }
        bool IsUnderMouse(double coordinateX, double coordinateY, double snapX, double snapY);
        void RecordMouseDownPosition(double mouseX, double mouseY);
        void DragTo(double coordinateX, double coordinateY, bool fixedSize);
        event EventHandler Dragged;
    }
}
