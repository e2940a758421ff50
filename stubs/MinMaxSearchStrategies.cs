// Stand-in for the plotting core: the min/max search that wave plots use for their axis limits.
using System;

namespace ScottPlot.MinMaxSearchStrategies
{
    public interface IMinMaxSearchStrategy<T>
    {
        T[] SourceArray { get; set; }
        void MinMaxRangeQuery(int l, int r, out double lowestValue, out double highestValue);
    }

    /// <summary>
    /// Scans the range from l to r, both included.
    /// </summary>
    public class LinearDoubleOnlyMinMaxStrategy : IMinMaxSearchStrategy<double>
    {
        public double[] SourceArray { get; set; }

        public void MinMaxRangeQuery(int l, int r, out double lowestValue, out double highestValue)
        {
            lowestValue = double.PositiveInfinity;
            highestValue = double.NegativeInfinity;
            for (int i = l; i <= r; i++)
            {
                lowestValue = Math.Min(lowestValue, SourceArray[i]);
                highestValue = Math.Max(highestValue, SourceArray[i]);
            }
        }
    }
}
