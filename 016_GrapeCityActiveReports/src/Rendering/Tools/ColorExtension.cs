using System;
using System.Drawing;
using System.Globalization;

namespace GrapeCity.ActiveReports.Rendering.Tools
{
    /// <summary>
    /// Reads the colors that report styles and settings write: "#RGB", "#RRGGBB", "#AARRGGBB", or
    /// a known color name.
    /// </summary>
    public static class ColorExtension
    {
        /// <summary>
        /// The color the text names; <see cref="Color.Empty"/> for an empty text or an unknown
        /// name. Text that starts with "#" but is no hex color throws a <see cref="FormatException"/>.
        /// </summary>
        public static Color ToColor(this string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return Color.Empty;
            text = text.Trim();
            if (text[0] != '#')
            {
                var named = Color.FromName(text);
                return named.IsKnownColor ? named : Color.Empty;
            }
            var hex = text.Substring(1);
            if (hex.Length == 3)
                hex = string.Concat(hex[0], hex[0], hex[1], hex[1], hex[2], hex[2]);
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                throw new FormatException("Not a color: " + text);
            return Color.FromArgb(hex.Length == 6 ? (int)(value | 0xFF000000) : (int)value);
        }

        /// <summary>The color the text names, or <paramref name="defaultColor"/> when it names none.</summary>
        public static Color ToColor(this string text, Color defaultColor)
        {
            try
            {
                var color = text.ToColor();
                return color.IsEmpty ? defaultColor : color;
            }
            catch (FormatException)
            {
                return defaultColor;
            }
        }

        /// <summary>"#RRGGBB", or "#AARRGGBB" when the color is not opaque.</summary>
        public static string ToRgbString(Color color)
        {
            return color.A == 255
                ? string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B)
                : string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
        }

        /// <summary>Whether the color is one of the known colors, so that its name can be written.</summary>
        public static bool IsKnownColor(Color color)
        {
            return color.IsKnownColor;
        }
    }
}
