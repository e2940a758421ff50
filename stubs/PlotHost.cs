// Stand-in for the plotting core's plot control back end: it holds the figure, renders the
// plottables into a bitmap and hands them the mouse in figure pixels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ScottPlot.Plottable;
using ScottPlot.Renderable;

namespace ScottPlot
{
    public class PlotHost
    {
        /// <summary>
        /// The draggable that took the last press, until the release.
        /// </summary>
        private IDraggable _Grabbed;

        public int Width { get; }
        public int Height { get; }

        public PlotDimensions Dimensions { get; }
        public AxisDimensions XAxis { get; } = new AxisDimensions();
        public AxisDimensions YAxis { get; } = new AxisDimensions { IsInverted = true };

        /// <summary>
        /// Drawn in order, so a later plottable is on top of an earlier one and is grabbed first.
        /// </summary>
        public List<IPlottable> Plottables { get; } = new List<IPlottable>();

        public PlotHost(int width, int height, AxisLimits limits)
        {
            Width = width;
            Height = height;
            // The data area fills the figure, as on an oscilloscope screen.
            var dataArea = new RectangleF(0, 0, width, height);
            Dimensions = new PlotDimensions(height, dataArea, limits);
            SetAxis(XAxis, width, dataArea.X, dataArea.Width, limits.XMin, limits.XMax);
            SetAxis(YAxis, height, dataArea.Y, dataArea.Height, limits.YMin, limits.YMax);
        }

        private static void SetAxis(AxisDimensions axis, float figureSize, float dataOffset, float dataSize, double min, double max)
        {
            axis.FigureSizePx = figureSize;
            axis.DataOffsetPx = dataOffset;
            axis.DataSizePx = dataSize;
            axis.Min = min;
            axis.Max = max;
            // The grid has ten divisions, as on an oscilloscope screen.
            axis.Intreval = (max - min) / 10;
        }

        public Bitmap Render()
        {
            var bmp = new Bitmap(Width, Height);
            using (Graphics gfx = Graphics.FromImage(bmp))
            {
                gfx.Clear(Color.Black);
                foreach (IPlottable plottable in Plottables.ToList())
                {
                    if (plottable.IsVisible && plottable.ValidateData())
                        plottable.Render(Dimensions, gfx, bmp);
                }
            }
            return bmp;
        }

        public void MouseDown(float x, float y)
        {
            foreach (DecodePlot decode in Plottables.OfType<DecodePlot>())
                decode.MouseDown(x, y);

            _Grabbed = Plottables.Where(p => p.IsVisible).OfType<IDraggable>().Reverse()
                .FirstOrDefault(d => d.DragEnabled && d.IsUnderMouse(x, y, Dimensions.UnitsPerPxX, Dimensions.UnitsPerPxY));
            if (_Grabbed == null)
                return;
            _Grabbed.RecordMouseDownPosition(x, y);
            CallIfPresent(_Grabbed, "OnMouseDown");
        }

        /// <summary>
        /// A move drags only while the button that grabbed something is held.
        /// </summary>
        public void MouseMove(float x, float y)
        {
            _Grabbed?.DragTo(x, y, false);
        }

        public void MouseUp(float x, float y)
        {
            if (_Grabbed != null)
                CallIfPresent(_Grabbed, "OnMouseUp");
            _Grabbed = null;
        }

        /// <summary>
        /// Some draggables want to hear of the press and the release; the others have no such
        /// method.
        /// </summary>
        private static void CallIfPresent(object target, string methodName)
        {
            target.GetType().GetMethod(methodName, Type.EmptyTypes)?.Invoke(target, null);
        }
    }
}
