/*
 * Format context for range legend items that answers template tokens with the bounds of the item's
 * range.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RangeLegendContext
        : LegendItemFormatContext
    {
        public RangeLegendContext(LegendItemBase item, string format, IFormatter formatter)
            : base(item, format, formatter)
        {
        }

        /// <summary>
        /// Returns null when the context's item is not a RangeLegendItem, because the cast uses
        /// "as".
        /// </summary>
        public RangeLegendItem _itemizedRangePointLegendItem()
        {
            return legendItem as RangeLegendItem;
        }

        /// <summary>
        /// A null token gives null. A token equal to the first resource text yields the item's
        /// start, and one equal to the second yields its end; each is wrapped in a FormattedValue
        /// with this context's formatting. Any other token gives null.
        /// </summary>
        public override IStringFormatter getTokenValue(string token, string format, double? value = default)
        {
            switch ((token == null) ? 1 : 0)
            {
                default:
                    return null;
                case 0:
                    switch (token == TextResources.DecodeText("", 63428) ? 0 : 1)
                    {
                        default:
                            switch (token == TextResources.DecodeText("", 59611) ? 0 : 1)
                            {
                                default:
                                    return null;
                                case 0:
                                    return new FormattedValue((AggregateValue)_itemizedRangePointLegendItem().end, formatting);
                            }
                        case 0:
                            return new FormattedValue((AggregateValue)_itemizedRangePointLegendItem().start, formatting);
                    }
            }
        }
    }
}
