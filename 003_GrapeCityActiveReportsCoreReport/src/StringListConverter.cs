/*
 * Converts a JSON array into a list of strings. Each item is read by StringConverter with the same
 * strict mode, and a JSON null for the whole list gives null.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StringListConverter : JsonConverterBase<List<string>>
    {
        public StringListConverter(bool strictMode) : base(strictMode)
        {
        }

        public override List<string> _fromJson(JsonElement element, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(new JsonElement?(element))) return null;
            // An empty list is passed as the third argument here, where DoubleListConverter passes
            // null.
            return DynamicJsonConverter._toArrayOption<string>(element, options, new List<string>(), new JsonValueReader<string>(ReadItem), false);
        }

        private string ReadItem(JsonElement element, ExpressionOptions options)
        {
            // A new StringConverter is built for each item, so an item that is not a string
            // becomes null in the list.
            return new StringConverter(strictMode)._fromJson(element, options);
        }
    }
}
