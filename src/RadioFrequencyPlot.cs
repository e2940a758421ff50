/*
 * Draws one signal as up to four traces (normal, average, max hold and min hold), each held in its
 * own RFPlot object. The settings all traces share (intensity, line style, sample rate and X
 * offset) are written to the base class and then forwarded to all four traces. Per-trace settings
 * and data are read and written as four-field tuples in Normal, Average, MaxHold, MinHold order.
 * Render draws only the visible traces, in that same order.
 */
using System.Drawing;

namespace ScottPlot.Plottable
{
    public class RadioFrequencyPlot : RadioFrequencyPlotBase<double>
    {
        #region Param
        /// <summary>
        /// Each trace starts as its own instance, so none is null before first use. A replacement
        /// object assigned later does not get settings that were forwarded earlier until the
        /// matching setter runs again.
        /// </summary>
        public RFPlot RFPlotNormal { get; set; } = new RFPlot();
        public RFPlot RFPlotAverage { get; set; } = new RFPlot();
        public RFPlot RFPlotMaxHold { get; set; } = new RFPlot();
        public RFPlot RFPlotMinHold { get; set; } = new RFPlot();
        /// <summary>Time display persistence</summary>
        public bool IsPersist { get; set; } = false;
        /// <summary>Signal visual effect</summary>
        public LineType Line { get; set; } = LineType.Sample;
        #endregion End-Param

        public RadioFrequencyPlot()
        {
            // The min/max search strategy is set once here and is inherited from the base class.
            Strategy = new ScottPlot.MinMaxSearchStrategies.LinearDoubleOnlyMinMaxStrategy();
        }

        public override string ToString()
        {
            // A null, empty or whitespace label adds nothing. For example, Label "A" with 100
            // points gives "PlottableSignal (A) with 100 points".
            string label = string.IsNullOrWhiteSpace(Label) ? "" : $" ({Label})";
            return $"PlottableSignal{label} with {PointCount} points";
        }

        #region Set-Get value

        /// <summary>IQ wfm Color-Intensity : Get or Set</summary>
        public new int WfmIntensity
        {
            // The getter reports only the base value, so a trace changed directly can differ from
            // what it returns.
            get { return base.WfmIntensity; }
            set
            {
                // These properties hide rather than override the base members. A caller that holds
                // this object through a base-class reference sets only the base value, and the
                // four traces are not updated.
                base.WfmIntensity = value;
                this.RFPlotNormal.WfmIntensity = value;
                this.RFPlotAverage.WfmIntensity = value;
                this.RFPlotMaxHold.WfmIntensity = value;
                this.RFPlotMinHold.WfmIntensity = value;
            }
        }

        /// <summary>Signal visual style: Line, Dot, etc. : Get or Set</summary>
        public new LineStyle LineStyle
        {
            get { return base.LineStyle; }
            set
            {
                base.LineStyle = value;
                this.RFPlotNormal.LineStyle = value;
                this.RFPlotAverage.LineStyle = value;
                this.RFPlotMaxHold.LineStyle = value;
                this.RFPlotMinHold.LineStyle = value;
            }
        }

        /// <summary>Sample rate : Get or Set</summary>
        public new double SampleRate
        {
            get { return base.SampleRate; }
            set
            {
                // The same rate goes to every trace so that all four map sample indices to the
                // same X positions.
                base.SampleRate = value;
                this.RFPlotNormal.SampleRate = value;
                this.RFPlotAverage.SampleRate = value;
                this.RFPlotMaxHold.SampleRate = value;
                this.RFPlotMinHold.SampleRate = value;
            }
        }

        /// <summary>Time position of  Start point : Get or Set</summary>
        public new double OffsetX
        {
            get { return base.OffsetX; }
            set
            {
                // The start position is copied to all four traces so they stay aligned on the X
                // axis.
                base.OffsetX = value;
                this.RFPlotNormal.OffsetX = value;
                this.RFPlotAverage.OffsetX = value;
                this.RFPlotMaxHold.OffsetX = value;
                this.RFPlotMinHold.OffsetX = value;
            }
        }

        #endregion End-Set-Get

        #region Set-Get by tuple (All)

        /// <summary>Signal visual effect : Get or Set</summary>
        public (LineType Normal, LineType Average, LineType MaxHold, LineType MinHold) LineTypeAll
        {
            get { return (this.RFPlotNormal.Line, this.RFPlotAverage.Line, this.RFPlotMaxHold.Line, this.RFPlotMinHold.Line); }
            set
            {
                // Each tuple field goes to the trace of the same name, so the field order decides
                // which trace gets which value.
                this.RFPlotNormal.Line = value.Normal;
                this.RFPlotAverage.Line = value.Average;
                this.RFPlotMaxHold.Line = value.MaxHold;
                this.RFPlotMinHold.Line = value.MinHold;
            }
        }

        /// <summary>Detecting panel whether is display : Get or Set</summary>
        public (bool Normal, bool Average, bool MaxHold, bool MinHold) IsVisibleAll
        {
            get { return (this.RFPlotNormal.IsVisible, this.RFPlotAverage.IsVisible, this.RFPlotMaxHold.IsVisible, this.RFPlotMinHold.IsVisible); }
            set
            {
                this.RFPlotNormal.IsVisible = value.Normal;
                this.RFPlotAverage.IsVisible = value.Average;
                this.RFPlotMaxHold.IsVisible = value.MaxHold;
                this.RFPlotMinHold.IsVisible = value.MinHold;
            }
        }

        /// <summary>Signal color : Get or Set</summary>
        public (Color Normal, Color Average, Color MaxHold, Color MinHold) ColorAll
        {
            get { return (this.RFPlotNormal.Color, this.RFPlotAverage.Color, this.RFPlotMaxHold.Color, this.RFPlotMinHold.Color); }
            set
            {
                this.RFPlotNormal.Color = value.Normal;
                this.RFPlotAverage.Color = value.Average;
                this.RFPlotMaxHold.Color = value.MaxHold;
                this.RFPlotMinHold.Color = value.MinHold;
            }
        }

        /// <summary>Detecting value : Get or Set</summary>
        public (double[,] Normal, double[,] Average, double[,] MaxHold, double[,] MinHold) YTsAll
        {
            get { return (this.RFPlotNormal.YTs, this.RFPlotAverage.YTs, this.RFPlotMaxHold.YTs, this.RFPlotMinHold.YTs); }
            set
            {
                // Each trace gets the array from its own tuple field, and a trace with IsVisible
                // false keeps its data but is not drawn.
                this.RFPlotNormal.YTs = value.Normal;
                this.RFPlotAverage.YTs = value.Average;
                this.RFPlotMaxHold.YTs = value.MaxHold;
                this.RFPlotMinHold.YTs = value.MinHold;
            }
        }

        #endregion End-tuple

        public override void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            // Traces are drawn one after another in a fixed order, so a later trace is painted
            // after, and can overlap, an earlier one. The base class's own Render is not called
            // here.
            if (this.RFPlotNormal.IsVisible)
                RFPlotNormal.Render(dims, gfx, bmp, lowQuality);

            if (this.RFPlotAverage.IsVisible)
                RFPlotAverage.Render(dims, gfx, bmp, lowQuality);

            if (this.RFPlotMaxHold.IsVisible)
                RFPlotMaxHold.Render(dims, gfx, bmp, lowQuality);

            if (this.RFPlotMinHold.IsVisible)
                RFPlotMinHold.Render(dims, gfx, bmp, lowQuality);
        }
    }
}
