/*
 * Pairs a field definition that keeps a numeric data field with a builder that creates one only
 * when the given field is numeric. For any other field the builder returns null.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NumberDataFieldDefinition : FieldDefinition, INumberDataFieldDefinition, IDataFieldDefinition, IValueEquatable<IDataFieldDefinition>
    {
        public NumberDataFieldDefinition(INumericDataField dataField, string name, string label) : base(dataField, name, label)
        {
        }
        public INumericDataField numberDataField()
        {
            return _dataField as INumericDataField;
        }
    }
    internal class NumberDataFieldDefinitionBuilder : FieldDefinitionBuilder
    {
        protected override IDataFieldDefinition CreateFieldDefinition(IFieldDefinition dataField, string name, string label)
        {
            // The type test decides the result: a numeric field is wrapped along with its name and
            // label, and anything else gives no definition.
            if (dataField is INumericDataField)
            {
                return new NumberDataFieldDefinition(dataField as INumericDataField, name, label);
            }
            return null;
        }
        public static readonly NumberDataFieldDefinitionBuilder _numberDataFieldDefinitionBuilder = new NumberDataFieldDefinitionBuilder();
    }
}
