/*
 * Hosts a fixed number of PolygonConfig instances as one plottable and routes mouse and render
 * calls to them. IsUnderMouse checks the configs in index order and remembers the first one hit in
 * _CurrentIndex. RecordMouseDownPosition and DragTo then act on that config, so they must follow
 * an IsUnderMouse call that returned true. Each config's ReSetCompleted is re-raised through this
 * class's event, with the config as sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ScottPlot.Plottable
{
    public class VisualTriggerPlot:IPlottable,IPlotBase,IDraggable
    {        
        protected PlotDimensions PlotDim { get; set; }

        /// <summary>
        /// Created once in the constructor; its length never changes.
        /// </summary>
        private PolygonConfig[] _PolygonConfigs;
        #region Property

        public event EventHandler Dragged;
        /// <summary>
        /// Starts with an empty handler and forwards every config's ReSetCompleted.
        /// </summary>
        public event EventHandler ReSetCompleted = (a, b) => { };
        public int Length
        {
            get => _PolygonConfigs.Length;
        }
        public bool IsVisible { get; set; } = false;

        public int XAxisIndex { get; set; } = 0;

        public int YAxisIndex { get; set; } = 0;

        public int ZIndex { get; set; } = 0;

        public bool DragEnabled { get; set; } = true;

        public Cursor DragCursor { get; set; } = Cursor.Hand;
        public PlotType Type { get; set; } = PlotType.Polygon;
        public PolygonConfig this[int index]
        {
            get => this._PolygonConfigs[index];
        }
        #endregion

        /// <summary>
        /// -1 when no config is under the mouse.
        /// </summary>
        private int _CurrentIndex = -1;

        public VisualTriggerPlot(PlotDimensions plotDimensions,int length)
        {
            PlotDim = plotDimensions;

            _PolygonConfigs = new PolygonConfig[length];
            for (int i = 0; i < _PolygonConfigs.Length; i++)
            {
                // Each config starts hidden and shares the constructor's dimensions until its
                // first Render.
                _PolygonConfigs[i] = new PolygonConfig(PlotDim) { IsVisible = false};
                _PolygonConfigs[i].ReSetCompleted+=(s,o) => ReSetCompleted?.Invoke(s,o);
            }
        }

        #region Method
        public void DragTo(double targetX, double targetY, bool fixedSize)
        {
            // Acts on the config chosen by the last IsUnderMouse, then raises Dragged.
            _PolygonConfigs[_CurrentIndex].DragTo(targetX, targetY, fixedSize);
            Dragged?.Invoke(this, EventArgs.Empty);
        }

        public bool IsUnderMouse(double mouseX, double mouseY, double snapX, double snapY)
        {
            bool isOn = false;
            for (int i = 0; i < _PolygonConfigs.Length; i++)
            {
                // DragCursor takes the cursor of each config checked, so it ends as the hit
                // config's cursor, or the last config's Arrow when nothing is hit.
                DragCursor = _PolygonConfigs[i].IsUnderMouse(mouseX,mouseY,ref isOn);
                if (isOn)
                {
                    _CurrentIndex = i;
                    return true;
                }
            }
            _CurrentIndex = -1;

            return false; 
        }

        public void RecordMouseDownPosition(double mouseX, double mouseY)
        {
            _PolygonConfigs[_CurrentIndex].RecordMouseDownPosition(mouseX, mouseY);
        }

        public void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            // Plot-level visibility gates all drawing, and each config also checks its own
            // IsVisible.
            if (!IsVisible) return;

            _PolygonConfigs.ToList().ForEach(config => { config.Render(dims, gfx, bmp, lowQuality); });
        }

        public AxisLimits GetAxisLimits()
        {
            // Returns default limits rather than a range taken from the polygons.
            return new AxisLimits();
        }

        public LegendItem[] GetLegendItems()
        {
            return new List<LegendItem>().ToArray();
        }

        public bool ValidateData(bool deep = false)
        {
            return true;
        }

        public int GetRenderZIndex() => ZIndex;
        #endregion
    }

}
