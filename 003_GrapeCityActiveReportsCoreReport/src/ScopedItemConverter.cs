/*
 * Reads a JSON object into a TooltipOption by applying it onto a new DefaultChartEntry, then
 * overriding scope with the scope property converted by StringConverter.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ScopedItemConverter : CollectionJsonConverter<TooltipOption>
    {
        public ScopedItemConverter(bool strict)
            : base(strict)
        {
        }

        public override TooltipOption _fromJson(System.Text.Json.JsonElement element, ExpressionOptions options)
        {
            TooltipOption result = default;
            System.Nullable<System.Text.Json.JsonElement> source = default;
            if (JsonElementReader.IsNull(new System.Nullable<System.Text.Json.JsonElement>(element)))
            {
                return null;
            }

            // Null and non-object input both return null without reporting an error, unlike the
            // sibling converters.
            if (!JsonElementReader.IsObject(element))
            {
                return null;
            }

            source = default(System.Nullable<System.Text.Json.JsonElement>);
            result = OptionHelper.ApplyOption<DefaultChartEntry>(new DefaultChartEntry(source, options.strictMode), new System.Nullable<System.Text.Json.JsonElement>(element), options);
            if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 63293)))
            {
                // StringConverter is built with this converter's strictMode field, not
                // options.strictMode; scope keeps whatever ApplyOption set when the property is
                // absent.
                result.scope = new StringConverter(strictMode)._fromJson(JsonElementReader.GetProperty(element, TextResources.DecodeText("", 63293)), options);
            }

            return result;
        }
    }
}
