/*
 * Decides whether two dimension values are equal by comparing their raw values and then their key
 * arrays with the shared data-value comparers.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DimensionValueComparer : IValueEquality<IDimensionValue>
    {
        public static readonly DimensionValueComparer _dimensionValueEqualityComparer = new DimensionValueComparer();

        public bool _equalsWith(IDimensionValue first, IDimensionValue second)
        {
            // The same reference, including both null, is equal and exactly one null is unequal;
            // otherwise the raw values must match before the keys are compared.
            if (object.ReferenceEquals(first, second))
            {
                return true;
            }
            else if (first == null || second == null)
            {
                return false;
            }
            else if (DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(first.rawValue, second.rawValue))
            {
                return DataValueEqualityComparer._dataValueTypeArrayEqualityComparer._equalsWith(first.Keys, second.Keys);
            }
            else
            {
                return false;
            }
        }
    }
}
