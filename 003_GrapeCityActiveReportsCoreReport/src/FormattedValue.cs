/*
 * Wraps an aggregate value with an optional formatter and produces its display text.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{   
    internal class FormattedValue : ValueBase, IValueHolder2, IStringFormatter, IInterfaceQuery
    {
        readonly AggregateValue _value;
        readonly IFormatter _formatter;

        public AggregateValue value => _value;

        public FormattedValue(AggregateValue value, IFormatter formatter)
        {
            _value = value;
            _formatter = formatter;
        }

        public override string _toString(string format = null, string locale = null)
        {
            // With no explicit format, the formatter's default number or date-time format is
            // chosen by the value's kind. Other kinds keep a null format.
            if(_formatter != null && format == null)
            {
                if(DataValueConverter.IsNumberValue(_value)) {
                    format = _formatter.defaultFormat(GrapeCity.DataVisualization.Options.DataType.Number, false);
                } else if(DataValueConverter.IsDateTimeValue(_value)){
                    format = _formatter.defaultFormat(GrapeCity.DataVisualization.Options.DataType.DateTime, false);
                }
            }

            if(_formatter != null)
            {
                return _formatter.format(format, _value, locale);
            }

            // Without a formatter, the value's own text is used, or "" when the value is null.
            return _value != null ? _value.toString() : "";
        }
    }
}
