using System.Collections.Generic;
using System.Drawing;

namespace ScottPlot.Plottable
{
    /// <summary>
    /// Samples drawn as logic levels: each level is held until the next sample, so every change is
    /// a vertical edge.
    /// </summary>
    public abstract class DigitalWavePlotBase<T> : WavePlotBase<T>
    {
        protected override List<PointF> GetPoints(PlotDimensions dims, int row)
        {
            List<PointF> samples = base.GetPoints(dims, row);
            var steps = new List<PointF>(samples.Count * 2);
            for (int j = 0; j < samples.Count; j++)
            {
                if (j > 0)
                    steps.Add(new PointF(samples[j].X, samples[j - 1].Y));
                steps.Add(samples[j]);
            }
            return steps;
        }
    }
}
