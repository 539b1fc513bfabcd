/*
 * Holds an optional numeric lower and upper bound, their difference, and "lower - upper" display
 * text.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{   
    internal class NumericRange : ValueBase, IDistanceRange, IStringFormatter, IInterfaceQuery
    {
        public IDistanceRange value
        {
            get
            {
                // Returns a fresh copy without a formatter, so the copy's text uses plain value
                // formatting.
                return new NumericRange(lower, upper, null);
            }
        }

        readonly double? _lower;
        readonly double? _upper;
        readonly double _distance;
        readonly IFormatter _formatter;

        public double? lower => _lower;
        public double? upper => _upper;
        public double distance => _distance;

        public NumericRange(double? lower, double? upper, IFormatter formatter)
        {
            _lower = lower;
            _upper = upper;
            _formatter = formatter;

            // Null bounds count as 0 for the distance. Lower null with upper 10 gives 10, and both
            // null give 0.
            double valueLower = lower != null ? (double)lower : 0, valueUpper = upper != null ? (double)upper : 0;
            _distance = valueUpper - valueLower;
        }
        public override string _toString(string format = null, string locale = null)
        {
            if(_formatter != null)
            {
                if(format == null)
                {
                    format = _formatter.defaultFormat(GrapeCity.DataVisualization.Options.DataType.Number, false);
                }
                // Both bounds use the same format, which defaults to the number format, and null
                // bounds go to the formatter unchanged.
                return _formatter.format(format, _lower, locale) + " - " + _formatter.format(format, _upper, locale);
            } else
            {
                // A null bound leaves its side empty, so both null give " - ".
                return "" + (_lower != null ? ValueFormatter2.toString(_lower) : "") + " - " + (_upper != null ? ValueFormatter2.toString(_upper) : "");
            }
        }
    }
}
