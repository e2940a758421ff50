/*
 * Specializes WavePlotBase for double values and installs LinearDoubleOnlyMinMaxStrategy as its
 * min/max search strategy at construction.
 */
using System;
using ScottPlot.MinMaxSearchStrategies;

namespace ScottPlot.Plottable
{
    public class WavePlot : WavePlotBase<double>
    {
        public WavePlot() : base()
        {
            Strategy = new LinearDoubleOnlyMinMaxStrategy();
        }
        public override string ToString()
        {
            // The label is appended in parentheses only when it has non-whitespace text; for
            // example, Label "A" gives " (A)".
            string labelText = String.IsNullOrWhiteSpace(Label) ? "" : $" ({Label})";
            return $"PlottableSignal{labelText} with {PointCount} points";
        }

    }
}
