/*
 * Holds a lower and upper ScriptDate bound, with optional formatting into "lower - upper" text.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{   
    internal class ValueRange : ValueBase, IRangeValue, IStringFormatter, IInterfaceQuery
    {
        public IRangeValue value
        {
            get
            {
                // Returns a fresh copy without a formatter, so the copy's text falls back to each
                // date's own string.
                return new ValueRange(lower, upper, null);
            }
        }

        readonly ScriptDate _lower;
        readonly ScriptDate _upper;
        readonly IFormatter _formatter;

        public ScriptDate lower => _lower;
        public ScriptDate upper => _upper;

        public ValueRange(ScriptDate lower, ScriptDate upper, IFormatter formatter)
        {
            _lower = lower;
            _upper = upper;
            _formatter = formatter;
        }
        public override string _toString(string format = null, string locale = null)
        {
            if(_formatter != null)
            {
                if(format == null)
                {
                    // Both dates use the same format, which defaults to the date-time format when
                    // none is given.
                    format = _formatter.defaultFormat(GrapeCity.DataVisualization.Options.DataType.DateTime, false);
                }
                return _formatter.format(format, _lower, locale) + " - " + _formatter.format(format, _upper, locale);
            } else
            {
                // A null bound leaves its side empty, so both null give " - ".
                return "" + (_lower != null ? ObjectExtensions.toString(_lower) : "") + " - " + (_upper != null ? ObjectExtensions.toString(_upper) : "");
            }
        }
    }
}
