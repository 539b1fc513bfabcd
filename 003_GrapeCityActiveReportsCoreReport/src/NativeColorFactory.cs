/*
 * Parses a color string into an RgbaColor. A named color is first resolved through
 * NamedColorTable, and when that gives null the input string is used as it is. Transparent strings
 * give a color with every component at GetDoubleValue(0). Otherwise the string must start with one
 * of three decoded prefixes: a digit form, or one of two bracketed forms that must end with a
 * decoded closing character. Any input that fits none of these forms, or has the wrong length or
 * part count, returns null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NativeColorFactory
    {
        public static IRgbColor _buildRgbaNativeColorFromCss(string css)
        {
            System.Collections.Generic.List<string> rgbaParts = default;
            string color = NamedColorTable._namedNativeColor._toCssRgbaColor(css);
            if ((color == null ? 0 : 1) == 0)
            {
                color = css;
            }
            int transparentFlag;
            // The transparency test receives the lower-cased string, while the later prefix checks
            // use the string as resolved.
            if (ColorConverter2._isStringColorTransparent(StringExtensions.toLowerCase(color)))
            {
                transparentFlag = 0;
            }
            else
            {
                transparentFlag = 1;
            }
            if (transparentFlag == 0)
            {
                return new RgbaColor(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
            }
            // An indexOf of 0 means the string begins with the decoded prefix.
            if ((StringExtensions.indexOf(color, TextResources.DecodeText("", 59838)) == 0 ? 0 : 1) == 0)
            {
                // In the short form, each single character read by charAt is doubled before being
                // parsed in the radix from GetIntValue(32). Alpha is GetDoubleValue(1).
                if (color.Length == ChartDataLoader.GetIntValue(21))
                {
                    return new RgbaColor(DoubleHelper.parseInt(StringExtensions.charAt(color, ChartDataLoader.GetDoubleValue(1)) + StringExtensions.charAt(color, ChartDataLoader.GetDoubleValue(1)), ChartDataLoader.GetIntValue(32)), DoubleHelper.parseInt(StringExtensions.charAt(color, ChartDataLoader.GetDoubleValue(16)) + StringExtensions.charAt(color, ChartDataLoader.GetDoubleValue(16)), ChartDataLoader.GetIntValue(32)), DoubleHelper.parseInt(StringExtensions.charAt(color, ChartDataLoader.GetDoubleValue(28)) + StringExtensions.charAt(color, ChartDataLoader.GetDoubleValue(28)), ChartDataLoader.GetIntValue(32)), ChartDataLoader.GetDoubleValue(1));
                }
                else
                {
                    // In the long form, each channel is a two-character substr. Characters past
                    // the third pair are ignored, and lengths between the short and long forms
                    // return null.
                    if (color.Length >= ChartDataLoader.GetIntValue(19))
                    {
                        return new RgbaColor(DoubleHelper.parseInt(StringExtensions.substr(color, ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(16)), ChartDataLoader.GetIntValue(32)), DoubleHelper.parseInt(StringExtensions.substr(color, ChartDataLoader.GetDoubleValue(28), ChartDataLoader.GetDoubleValue(16)), ChartDataLoader.GetIntValue(32)), DoubleHelper.parseInt(StringExtensions.substr(color, ChartDataLoader.GetDoubleValue(31), ChartDataLoader.GetDoubleValue(16)), ChartDataLoader.GetIntValue(32)), ChartDataLoader.GetDoubleValue(1));
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                System.Collections.Generic.List<string> rgbParts;
                // The closing text must first occur at the last position, because indexOf reports
                // the first match. Text with a closing character earlier in the string is
                // rejected.
                if ((StringExtensions.indexOf(color, TextResources.DecodeText("", 60089)) == 0 ? 0 : 1) == 0 && StringExtensions.indexOf(color, TextResources.DecodeText("", 61440)) == color.Length - ChartDataLoader.GetIntValue(1))
                {
                    // The prefix and the final character are cut off, and the rest is split on a
                    // decoded separator. The channels are parsed with the radix from
                    // GetIntValue(6), and the fourth part is parsed with parseFloat as alpha.
                    rgbaParts = StringExtensions.split(StringExtensions.substring(color, ChartDataLoader.GetDoubleValue(31), (double)(color.Length - ChartDataLoader.GetIntValue(1))), TextResources.DecodeText("", 57807));
                    // A part count other than GetIntValue(21) returns null instead of reading
                    // missing indexes.
                    if (rgbaParts.Count == ChartDataLoader.GetIntValue(21))
                    {
                        return new RgbaColor(DoubleHelper.parseInt(ArrayExtensions.Get<string>(rgbaParts, ChartDataLoader.GetIntValue(0)), ChartDataLoader.GetIntValue(6)), DoubleHelper.parseInt(ArrayExtensions.Get<string>(rgbaParts, ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(6)), DoubleHelper.parseInt(ArrayExtensions.Get<string>(rgbaParts, ChartDataLoader.GetIntValue(3)), ChartDataLoader.GetIntValue(6)), DoubleHelper.parseFloat(ArrayExtensions.Get<string>(rgbaParts, ChartDataLoader.GetIntValue(14))));
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    // This is the same bracketed pattern with a different prefix and no alpha
                    // part: the part count must be GetIntValue(14), and alpha is fixed at
                    // GetDoubleValue(1).
                    if ((StringExtensions.indexOf(color, TextResources.DecodeText("", 62199)) == 0 ? 0 : 1) == 0 && StringExtensions.indexOf(color, TextResources.DecodeText("", 61440)) == color.Length - ChartDataLoader.GetIntValue(1))
                    {
                        rgbParts = StringExtensions.split(StringExtensions.substring(color, ChartDataLoader.GetDoubleValue(40), (double)(color.Length - ChartDataLoader.GetIntValue(1))), TextResources.DecodeText("", 57807));
                        if (rgbParts.Count == ChartDataLoader.GetIntValue(14))
                        {
                            return new RgbaColor(DoubleHelper.parseInt(ArrayExtensions.Get<string>(rgbParts, ChartDataLoader.GetIntValue(0)), ChartDataLoader.GetIntValue(6)), DoubleHelper.parseInt(ArrayExtensions.Get<string>(rgbParts, ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(6)), DoubleHelper.parseInt(ArrayExtensions.Get<string>(rgbParts, ChartDataLoader.GetIntValue(3)), ChartDataLoader.GetIntValue(6)), ChartDataLoader.GetDoubleValue(1));
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }
    }
}
