using System.Linq;

namespace ScottPlot.Plottable
{
    /// <summary>
    /// A text box holding several entries, stacked or side by side, each one preceded by its data
    /// name when names are given.
    /// </summary>
    public class TextArray : Text
    {
        public string[] Labels { get; set; }

        /// <summary>
        /// Names shown before the labels of the same index; none are shown when null.
        /// </summary>
        public string[] DataName { get; set; }

        public bool IsHorizontal { get; set; } = false;

        protected override string DisplayText
        {
            get
            {
                if (Labels == null)
                    return null;
                var entries = Labels.Select((label, i) => DataName != null && i < DataName.Length ? $"{DataName[i]} {label}" : label);
                return string.Join(IsHorizontal ? "   " : "\n", entries);
            }
        }
    }
}
