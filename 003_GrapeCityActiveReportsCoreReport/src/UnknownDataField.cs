/*
 * Placeholder field for newly seen properties, replaced by DataSchemaBuilder once a value is
 * recognised. DataFieldValueConverter._toItem gives null for it.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Options;

    internal class UnknownDataField : DataFieldBase, IChartDataField, IFieldDefinition, IValueEquatable<IFieldDefinition>
    {
        public UnknownDataField(string name, string dataSource)
          : base(name, (DataType)ChartDataLoader.GetIntValue(0), dataSource)
        {
        }
    }
}
