/*
 * Turns a gradient's color-stop JSON into a list of stops. JSON null gives null, and a single
 * object is treated as a one-item array. Each object item is read into a new stop option.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Reads the color stops of a gradient: an array of stop objects (color, stop), or one stop object.
    /// </summary>
    internal class ColorStopListConverter : JsonConverterBase<List<IGradientStop>>
    {
        public ColorStopListConverter(bool strictMode) : base(strictMode)
        {
        }

        public override List<IGradientStop> _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                return null;
            }
            var items = JsonElementReader.IsArray(json) ? JsonElementReader.GetArray(json) : new List<JsonElement> { json };
            var stops = new List<IGradientStop>();
            foreach (JsonElement item in items)
            {
                // A non-object item is passed to ThrowConversionError; the continue skips it if
                // that call returns, so only object items are ever added.
                if (!JsonElementReader.IsObject(item))
                {
                    ThrowConversionError(item, options);
                    continue;
                }
                stops.Add(OptionHelper.ApplyOption(new ColorStopOption(null, options.strictMode), item, options));
            }
            return stops;
        }
    }
}
