/*
 * Holds a four-part stock value and the step that turns raw encoding values into typed field
 * aggregates. OhlcValue keeps high, low, open and close as nullable doubles and renders them as
 * one separated string, through an optional formatter. TrendlineOptionParser rewrites an
 * encoding's value list in place. Each untyped entry that has a raw JSON option is replaced with a
 * DataField2 or StockField parsed from it, or dropped when parsing gives nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using GrapeCity.ActiveReports;
using GrapeCity.DataVisualization.Options;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.ActiveReports.Data;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OhlcValue : ValueBase, IStockValue, IStringFormatter, IInterfaceQuery
    {
        private readonly double? highValue;
        private readonly double? lowValue;
        private readonly double? openValue;
        private readonly double? closeValue;
        private readonly IFormatter formatter;
        /// <summary>
        /// Returns a new value with the same four numbers but no formatter, so its string form
        /// takes the unformatted path.
        /// </summary>
        public IStockValue value
        {
            get
            {
                return new OhlcValue(highValue, lowValue, openValue, closeValue, null);
            }
        }

        public double? High
        {
            get
            {
                return highValue;
            }
        }

        public double? Low
        {
            get
            {
                return lowValue;
            }
        }

        public double? Open
        {
            get
            {
                return openValue;
            }
        }

        public double? close
        {
            get
            {
                return closeValue;
            }
        }

        public OhlcValue(double? high, double? low, double? open, double? close, IFormatter valueFormatter)
        {
            highValue = high;
            lowValue = low;
            openValue = open;
            closeValue = close;
            formatter = valueFormatter;
        }

        /// <summary>
        /// With a formatter, a missing format is replaced by the formatter's default for a loaded
        /// data type. The four formatted numbers and three copies of one separator are then placed
        /// into an array at loaded indices and concatenated in array order.
        /// </summary>
        public override string _toString(string format = null, string culture = null)
        {
            if (formatter != null)
            {
                if (format == null)
                {
                    format = formatter.defaultFormat((DataType)ChartDataLoader.GetIntValue(27), ChartDataLoader.GetIntValue(0) != 0);
                }

                string[] parts = new string[ChartDataLoader.GetIntValue(19)];
                parts[ChartDataLoader.GetIntValue(0)] = formatter.format(format, (AggregateValue)highValue, culture);
                parts[ChartDataLoader.GetIntValue(1)] = TextResources.DecodeText("", 57884);
                parts[ChartDataLoader.GetIntValue(3)] = formatter.format(format, (AggregateValue)lowValue, culture);
                parts[ChartDataLoader.GetIntValue(14)] = TextResources.DecodeText("", 57884);
                parts[ChartDataLoader.GetIntValue(21)] = formatter.format(format, (AggregateValue)openValue, culture);
                parts[ChartDataLoader.GetIntValue(27)] = TextResources.DecodeText("", 57884);
                parts[ChartDataLoader.GetIntValue(20)] = formatter.format(format, (AggregateValue)closeValue, culture);
                return string.Concat(parts);
            }

            // Without a formatter the order is fixed: high, separator, low, separator, open,
            // separator, close. A missing value contributes an empty string, so with high 10, low
            // 5, open 6 and no close, the text ends with a separator after the open value.
            return string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat("", highValue.HasValue ? ValueFormatter2.toString(highValue) : ""), TextResources.DecodeText("", 57884)), lowValue.HasValue ? ValueFormatter2.toString(lowValue) : ""), TextResources.DecodeText("", 57884)), openValue.HasValue ? ValueFormatter2.toString(openValue) : ""), TextResources.DecodeText("", 57884)), closeValue.HasValue ? ValueFormatter2.toString(closeValue) : "");
        }
    }

    internal class TrendlineOptionParser
    {
        /// <summary>
        /// The list returned is the encoding's own values list, changed in place rather than
        /// copied. Only entries with no type and a present raw option are touched. Such an entry is
        /// replaced by its parsed form or removed when parsing gives null.
        /// </summary>
        public static List<IFieldAggregate> _fromEncodingOption(IEncodingsOption encodings)
        {
            List<IFieldAggregate> values = encodings.values;
            for (int index = values.Count - ChartDataLoader.GetIntValue(1); index >= ChartDataLoader.GetIntValue(0); index -= ChartDataLoader.GetIntValue(1))
            {
                IFieldAggregate value = ArrayExtensions.Get<IFieldAggregate>(values, index);
                if (value.type == null)
                {
                    if (value.option().HasValue)
                    {
                        IFieldAggregate parsed = ParseFieldOption(value);
                        if (parsed != null)
                        {
                            ArrayExtensions.Set<IFieldAggregate>(values, index, parsed);
                        }
                        else
                        {
                            values.RemoveAt(index);
                        }
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Parses an entry's raw JSON option, and a null option gives null. An object whose key
        /// property is a string becomes a DataField2, and one whose key property is an object
        /// becomes a StockField. Either is returned only if its field resolved to non-null. Any
        /// other JSON shape gives null, which makes the caller remove the entry.
        /// </summary>
        private static IFieldAggregate ParseFieldOption(IFieldAggregate value)
        {
            JsonElement? option = value.option();
            if (JsonElementReader.IsNull(option))
            {
                return null;
            }

            JsonElement element = option.Value;
            // Strict mode carries over from the entry when it implements IStrictModeOption and is
            // null otherwise.
            bool? strictMode = value is IStrictModeOption ? ((IStrictModeOption)value)._strictMode : default(bool?);
            if (JsonElementReader.IsObject(element))
            {
                if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 62830)))
                {
                    if (JsonElementReader.IsString(JsonElementReader.GetProperty(element, TextResources.DecodeText("", 62830))))
                    {
                        DataField2 dataField = new DataField2(new JsonElement?(element), strictMode);
                        if (dataField.@field != null)
                        {
                            return dataField;
                        }

                        return null;
                    }
                }
            }

            if (JsonElementReader.IsObject(element))
            {
                if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 62830)))
                {
                    if (JsonElementReader.IsObject(JsonElementReader.GetProperty(element, TextResources.DecodeText("", 62830))))
                    {
                        StockField stockField = new StockField(new JsonElement?(element), strictMode);
                        if (stockField.@field != null)
                        {
                            return stockField;
                        }

                        return null;
                    }
                }
            }

            return null;
        }
    }
}
