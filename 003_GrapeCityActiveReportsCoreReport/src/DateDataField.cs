/*
 * Field definition for date columns. It carries the date parser chosen when the schema was built,
 * so readers turn string cells into dates using the same formats that detected the column.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Options;

    internal class DateDataField : DataFieldBase, IDateFieldDefinition, IFieldDefinition, IValueEquatable<IFieldDefinition>
    {
        private readonly IDateParser2 dateParser;

        public IDateParser2 _dateParser()
        {
            return this.dateParser;
        }

        public DateDataField(string name, string dataSource, IDateParser2 dateParser)
          : base(name, (DataType)ChartDataLoader.GetIntValue(27), dataSource)
        {
            this.dateParser = dateParser;
        }
    }
}
