using ScottPlot.MinMaxSearchStrategies;

namespace ScottPlot.Plottable
{
    /// <summary>
    /// One trace of a RadioFrequencyPlot.
    /// </summary>
    public class RFPlot : RadioFrequencyPlotBase<double>
    {
        /// <summary>Signal visual effect</summary>
        public LineType Line { get; set; } = LineType.Sample;

        public RFPlot()
        {
            Strategy = new LinearDoubleOnlyMinMaxStrategy();
        }
    }
}
