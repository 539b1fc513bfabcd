/*
 * Parses shorthand into per-side or per-corner Dimension values. _parseString splits a trimmed
 * string, spreads the parts over top, right, bottom and left, and parses every side as a pixel, a
 * percentage or a bare number with the same bounds. _parseNumber parses a single number once and
 * shares the resulting Dimension across all four corners of a new CornerRadii.
 */
using System.Collections.Generic;
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ValueOptionParser
    {
        public static List<Dimension> _parseString(string value)
        {
            string top = "";
            string right = "";
            string bottom = "";
            string left = "";
            Dimension topOption = null;
            Dimension rightOption = null;
            Dimension bottomOption = null;
            Dimension leftOption = null;
            var values = StringExtensions.split(StringExtensions.trim(value), TextResources.DecodeText("", 61702), ChartDataLoader.GetDoubleValue(40));
            // A null or empty split result skips all parsing, and the returned list then holds
            // four nulls.
            if ((values != null
                && values.Count > ChartDataLoader.GetIntValue(0)))
            {
                // In this branch every side reads its own part.
                if (values.Count == ChartDataLoader.GetIntValue(21))
                {
                    top = ArrayExtensions.Get(values, ChartDataLoader.GetIntValue(0));
                    right = ArrayExtensions.Get(values, ChartDataLoader.GetIntValue(1));
                    bottom = ArrayExtensions.Get(values, ChartDataLoader.GetIntValue(3));
                    left = ArrayExtensions.Get(values, ChartDataLoader.GetIntValue(14));
                }
                else
                {
                    if (values.Count == ChartDataLoader.GetIntValue(14))
                    {
                        top = ArrayExtensions.Get(values, ChartDataLoader.GetIntValue(0));
                        // Here right and left share one part, while top and bottom each have their
                        // own.
                        right = left = ArrayExtensions.Get(values, ChartDataLoader.GetIntValue(1));
                        bottom = ArrayExtensions.Get(values, ChartDataLoader.GetIntValue(3));
                    }
                    else
                    {
                        if (values.Count == ChartDataLoader.GetIntValue(3))
                        {
                            // Here the first part serves top and bottom, and the second serves
                            // right and left.
                            top = bottom = ArrayExtensions.Get(values, ChartDataLoader.GetIntValue(0));
                            right = left = ArrayExtensions.Get(values, ChartDataLoader.GetIntValue(1));
                        }
                        else
                        {
                            if (values.Count == ChartDataLoader.GetIntValue(1))
                            {
                                // A single part is copied to all four sides. If the count fits
                                // none of these branches, every side stays an empty string and is
                                // still parsed.
                                var temp = ArrayExtensions.Get(values, ChartDataLoader.GetIntValue(0));
                                bottom = temp;
                                left = temp;
                                right = temp;
                                top = temp;
                            }
                        }
                    }
                }
                // All sides use the same arguments: a lower bound, no upper bound and two flags
                // from ChartDataLoader. Only the lower bound can therefore turn a bare number into
                // pixels.
                topOption = ValueOptionFactory._parseStringPixelPercentageValueOption(top
                    , default(JsonElement?), ChartDataLoader.GetDoubleValue(0), default(double?), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0);
                rightOption = ValueOptionFactory._parseStringPixelPercentageValueOption(right
                    , default(JsonElement?), ChartDataLoader.GetDoubleValue(0), default(double?), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0);
                bottomOption = ValueOptionFactory._parseStringPixelPercentageValueOption(bottom
                    , default(JsonElement?), ChartDataLoader.GetDoubleValue(0), default(double?), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0);
                leftOption = ValueOptionFactory._parseStringPixelPercentageValueOption(left
                    , default(JsonElement?), ChartDataLoader.GetDoubleValue(0), default(double?), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0);
            }
            // The list is ordered top, right, left, bottom, which is not the order the sides are
            // filled in, so callers must index it in this order.
            return new List<Dimension>() {topOption,rightOption,leftOption,bottomOption};
        }
        /// <summary>
        /// strictScope is read without a null check, so callers must pass an instance.
        /// </summary>
        public static ICornerSet _parseNumber(double value, ExpressionOptions strictScope)
        {
            var option = new CornerRadii(default(JsonElement?), strictScope.strictMode);
            var vOption = ValueOptionFactory._parseNumberPixelPercentageValueOption(value
                , default(JsonElement?), ChartDataLoader.GetDoubleValue(0), default(double?), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0);
            // All four corners refer to the same Dimension object. A NaN input leaves all four
            // corners null.
            option.topLeft = vOption;
            option.topRight = vOption;
            option.bottomLeft = vOption;
            option.bottomRight = vOption;
            return option;
        }
    }
}
