/*
 * Declares data field definitions: every field definition wraps an IFieldDefinition with a format
 * and a label and supports value equality, and the bin, date and number variants each add one
 * accessor for their specialised field. A builder makes a definition from a field name, a schema
 * and a format, and a value encoding builder makes an IValueEncoding from a plot definition and a
 * field aggregate option.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IBinDataFieldDefinition : IDataFieldDefinition, IValueEquatable<IDataFieldDefinition>
    {
        IOriginalFieldSteps binDataField();
    }

    internal interface IDataFieldDefinition : IValueEquatable<IDataFieldDefinition>
    {
        IFieldDefinition _dataField
        {
            get;
        }

        string _format { get; }

        string _label { get; }
    }

    internal interface IDataFieldDefinitionBuilder
    {
        IDataFieldDefinition _buildDataFieldDefinition(string fieldName, ISchema schema, string format);
    }

    internal interface IDateDataFieldDefinition : IDataFieldDefinition, IValueEquatable<IDataFieldDefinition>
    {
        IDateFieldDefinition dateDataField();
    }

    internal interface INumberDataFieldDefinition : IDataFieldDefinition, IValueEquatable<IDataFieldDefinition>
    {
        INumericDataField numberDataField();
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IValueEncodingBuilder
    {
        IValueEncoding _buildValueEncodingDefinition(IPlotDefinition2 plotDefinition, IFieldAggregate option);
    }
}
