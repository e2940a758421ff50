using System.Drawing;
using ScopeX.UserControls;

namespace ScottPlot.Plottable
{
    /// <summary>
    /// A wave whose colour intensity follows WfmIntensity, in percent: 100 draws Color as it is and
    /// lower values darken it toward black at 0.
    /// </summary>
    public abstract class RadioFrequencyPlotBase<T> : WavePlotBase<T>
    {
        public int WfmIntensity { get; set; } = 100;

        protected override Color RenderColor => ExtensionGDI.GetBrightnessColor(Color, WfmIntensity / 100.0 - 1);
    }
}
