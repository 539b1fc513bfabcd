/*
 * Holds an optional number whose display text comes from ValueFormatter2.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{   
    internal class NumericValue : ValueBase, INumericValue, IStringFormatter, IInterfaceQuery
    {
        readonly double? _value;

        public double? value => _value;

        public NumericValue(double? value)
        {
            _value = value;
        }

        public override string _toString(string format = null, string locale = null)
        {
            // The format and locale arguments are ignored.
            return ValueFormatter2.toString(_value);
        }
    }
}
