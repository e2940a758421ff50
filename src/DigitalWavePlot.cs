/*
 * Signal plot of double samples that installs a linear min/max search strategy for double data.
 */
using ScottPlot.MinMaxSearchStrategies;

namespace ScottPlot.Plottable
{
    public class DigitalWavePlot : DigitalWavePlotBase<double>
    {
        public DigitalWavePlot()
        {

            Strategy = new LinearDoubleOnlyMinMaxStrategy();

        }
        /// <summary>
        /// Shows the label in parentheses when set, then the point count.
        /// </summary>
        public override string ToString()
        {
            string label = string.IsNullOrWhiteSpace(this.Label) ? "" : $" ({this.Label})";
            return $"PlottableSignal{label} with {this.PointCount} points";
        }
    }
}
