/*
 * Holds the state every chart field definition shares: a name, a data type fixed at construction,
 * and the name of the data source it came from. Subclasses only pick the data type and add marker
 * interfaces. _name and _type() expose the same values as Name and GetDataType().
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Options;

    internal class DataFieldBase : IFieldDefinition, IValueEquatable<IFieldDefinition>
    {
        private readonly DataType dataType;
        private string fieldName;
        private string dataSourceName;

        public DataFieldBase(string name, DataType type, string dataSource)
        {
            this.Name = name;
            this.dataType = type;
            this._dataSource = dataSource;
        }

        public string Name
        {
            get
            {
                return this.fieldName;
            }
            private set
            {
                this.fieldName = value;
            }
        }

        public string _dataSource
        {
            get
            {
                return this.dataSourceName;
            }
            private set
            {
                this.dataSourceName = value;
            }
        }

        public DataType GetDataType()
        {
            return this.dataType;
        }

        public string _name => this.Name;

        public DataType _type() => this.GetDataType();

        public virtual bool equalsWith(IFieldDefinition o)
        {
            if (this == o)
                return ChartDataLoader.GetIntValue(1) != 0;
            if (o == null)
                return ChartDataLoader.GetIntValue(0) != 0;
            // Two distinct fields match when both their data types and their names agree. The
            // data-source name is not compared, so same-named fields of the same type from
            // different sources count as equal.
            if (o.GetDataType() == this.GetDataType())
                return this.Name == o.Name;
            return ChartDataLoader.GetIntValue(0) != 0;
        }
    }
}
