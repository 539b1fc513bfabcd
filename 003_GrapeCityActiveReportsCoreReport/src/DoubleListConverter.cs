/*
 * Converts a JSON array into a list of doubles. Each item is first read as a nullable double, and
 * the list can be held to a fixed length. Null items are then replaced by a configured default, or
 * the conversion fails with ChartFormatException.
 */
using System.Collections.Generic;
using System.Text.Json;
using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DoubleListConverter : JsonConverterBase<List<double>>
    {
        private readonly int? length;

        private readonly double? defaultValue;

        public DoubleListConverter(bool strictMode, int? length = null, double? defaultValue = null) : base(strictMode)
        {
            this.length = length;
            this.defaultValue = defaultValue;
        }

        public override List<double> _fromJson(JsonElement element, ExpressionOptions options)
        {
            // Items are read one by one through ReadItem, so a bad item turns into null here
            // instead of stopping the whole array.
            List<double?> items = DynamicJsonConverter._toArrayOption<double?>(element, options, null, new JsonValueReader<double?>(ReadItem), false);
            // On a length mismatch an error is raised. If ThrowConversionError returns, a longer
            // list is cut to its first length items and a shorter one becomes null. For example,
            // length 2 with [1, null, 3] gives [1, null].
            if (items != null && length.HasValue && items.Count != length.Value)
            {
                ThrowConversionError(element, options, (ErrorCode)ChartDataLoader.GetIntValue(17));
                items = items.Count > length.Value ? ArrayExtensions.slice<double?>(items, 0, length.Value) : null;
            }

            if (items == null) return null;
            List<double> result = new List<double>();
            foreach (double? item in items)
            {
                // Continuing the example: a default of 0 turns [1, null] into [1, 0]. With no
                // default, the first null throws.
                if (!item.HasValue)
                {
                    if (defaultValue.HasValue)
                    {
                        ArrayExtensions.Push<double>(result, new double[] { defaultValue.Value });
                    }
                    else
                    {
                        throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(16), System.Array.Empty<object>());
                    }
                }
                else
                {
                    ArrayExtensions.Push<double>(result, new double[] { item.Value });
                }
            }

            return result;
        }

        private double? ReadItem(JsonElement element, ExpressionOptions options)
        {
            // A new converter is built for each item with no default and integerOnly off, so a
            // null or unreadable item comes back as null.
            return new NullableDoubleConverter(strictMode, null, false, (ErrorCode)ChartDataLoader.GetIntValue(20))._fromJson(element, options);
        }
    }
}
