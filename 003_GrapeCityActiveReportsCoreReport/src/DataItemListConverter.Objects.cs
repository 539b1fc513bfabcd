namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class DataItemListConverter
    {
        /// <summary>
        /// An item written as an object: a symbol item with the object's options.
        /// </summary>
        private ChartDataItem ReadObjectItem(System.Text.Json.JsonElement element, ExpressionOptions options)
        {
            return OptionHelper.ApplyOption(new SymbolItemOptions(default(System.Nullable<System.Text.Json.JsonElement>), options.strictMode), element, options);
        }
    }
}
