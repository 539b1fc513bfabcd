/*
 * A numeric value that also carries a previous number, which its inherited display text does not
 * include.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{   
    internal class PreviousValue : NumericValue, IPreviousValue, INumericValue, IStringFormatter, IInterfaceQuery
    {
        double? _previous;

        public double? previous => _previous;

        public PreviousValue(double? value, double? previous) : base(value)
        {
            _previous = previous;
        }
    }
}
