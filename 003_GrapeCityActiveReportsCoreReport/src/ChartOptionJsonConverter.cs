/*
 * Decides whether a value is a chart option it can serialize and writes it to JSON. It prefers the
 * option's stored JSON element and otherwise falls back to the base converter's WriteProperties.
 * _canConvert filters by the value's unique interface name, and _writeJson then treats the value
 * as an IChartOption.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartOptionJsonConverter : PropertyBagConverter
    {
        public override bool _canConvert(object value)
        {
            if (value is IChartOption)
            {
                // Four interface names return the first flag expression and a fifth returns a
                // plain equality result; values that are not IChartOption fall through to the
                // other flag.
                string name = JsonTypeChecks.GetUniqueInterfaceName(value);
                if (name == TextResources.DecodeText("", 58817)
                    || name == TextResources.DecodeText("", 62721)
                    || name == TextResources.DecodeText("", 61280)
                    || name == TextResources.DecodeText("", 63135))
                {
                    return (byte)ChartDataLoader.GetIntValue(1) != 0;
                }
                return name == TextResources.DecodeText("", 59634);
            }
            return (byte)ChartDataLoader.GetIntValue(0) != 0;
        }
        public override void _writeJson(IJsonWriter writer, object value, IJsonSerializerProvider serializer)
        {
            IChartOption option = value as IChartOption;
            JsonElement? json = option.option();
            // When the option holds a JSON element, that element is written as it is and the
            // property walk is skipped, so stored JSON takes precedence over individual property
            // values.
            if (json.HasValue)
            {
                writer._writeValue((object)json);
                return;
            }
            this.WriteProperties(writer, option, serializer);
        }

        public static readonly ChartOptionJsonConverter _defaultConverter = new ChartOptionJsonConverter();
    }
}
