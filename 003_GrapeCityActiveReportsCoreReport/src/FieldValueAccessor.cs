/*
 * Reads a field's value from a row through the PropertyPath base, using the field name as one
 * unsplit path segment. For date fields the result is normalised: date-time values are converted,
 * and strings the field's parser accepts become dates. Other fields, and strings that fail to
 * parse, keep the raw AggregateValue, and unresolvable paths yield null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class FieldValueAccessor : PropertyPath<AggregateValue>
    {
        private readonly IFieldDefinition field;

        public FieldValueAccessor(IFieldDefinition field)
          : base(field.Name)
        {
            this.field = field;
        }

        protected override List<string> SplitPath(string token)
        {
            return token != null ? new List<string>()
      {
        token
      } : new List<string>();
        }

        protected override AggregateValue ConvertResult(object o)
        {
            AggregateValue value = DataValueConverter.FromObject(o);
            if (this.field is IDateFieldDefinition)
            {
                IDateFieldDefinition dateField = (IDateFieldDefinition)this.field;
                // Date-time values are checked before strings, so a value that already holds a
                // date never reaches the parser.
                if (DataValueConverter.IsDateTimeValue(value))
                    return (AggregateValue)DataValueConverter.ToDateTimeValue(value);
                if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("", 60393))
                {
                    ScriptDate date = dateField._dateParser()._parseDate((string)value);
                    if (date != null)
                        return (AggregateValue)date;
                }
            }
            return value;
        }

        protected override object GetFallbackValue(object o, string p)
        {
            return (object)null;
        }
    }
}
