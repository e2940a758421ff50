using System.Drawing;

namespace ScopeX.UserControls
{
    public static class ExtensionGDI
    {
        /// <summary>
        /// Moves each channel toward black for a negative factor and toward white for a positive
        /// one; -1 gives black, 0 the colour itself and 1 white. Alpha is kept.
        /// </summary>
        public static Color GetBrightnessColor(Color color, double factor)
        {
            int Adjust(byte channel) => (int)(factor < 0 ? channel * (1 + factor) : channel + (255 - channel) * factor);
            return Color.FromArgb(color.A, Adjust(color.R), Adjust(color.G), Adjust(color.B));
        }
    }
}
