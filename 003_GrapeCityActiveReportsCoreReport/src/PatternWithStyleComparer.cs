/*
 * Supplies shared static comparers for pattern items: one for single items, and one for whole
 * lists that reuses it.
 */
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class PatternWithStyleComparer : EquatableComparer<IPatternItem>
    {
        public static readonly PatternWithStyleComparer _patternWithStyleEqualityComparer = new PatternWithStyleComparer();

        /// <summary>
        /// Static initializers run in declaration order, so the item comparer must stay declared
        /// above this field or the list comparer would receive null.
        /// </summary>
        public static readonly ListEqualityComparer<IPatternItem> _patternWithStyleArrayEqualityComparer = new ListEqualityComparer<IPatternItem>(_patternWithStyleEqualityComparer);

        public PatternWithStyleComparer()
        {
        }
    }
}
