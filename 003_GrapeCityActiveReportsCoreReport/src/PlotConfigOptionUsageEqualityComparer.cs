/*
 * Compares plot config options for legend use: symbols are compared only if that option was
 * chosen, and then a style comparison decides, with the symbol-style or the plain style rules
 * according to the useSymbolStyle flag.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PlotConfigOptionUsageEqualityComparer : IValueEquality<PlotConfigOption>
    {
        private readonly bool _compareSymbols;
        private readonly bool _useSymbolStyle;

        public PlotConfigOptionUsageEqualityComparer(bool compareSymbols = false, bool useSymbolStyle = true)
        {
            _compareSymbols = compareSymbols;
            _useSymbolStyle = useSymbolStyle;
        }

        /// <summary>
        /// The same reference, including two nulls, counts as equal, and exactly one null counts as
        /// unequal. Only after those checks are symbols and style compared.
        /// </summary>
        public bool _equalsWith(PlotConfigOption first, PlotConfigOption second)
        {
            if ((object)first == (object)second)
            {
                return true;
            }
            if ((object)first == null || (object)second == null)
            {
                return false;
            }
            if (_compareSymbols && first.symbols != second.symbols)
            {
                return false;
            }
            if (_useSymbolStyle)
            {
                return SymbolDataPointStyleEqualityComparer._symbolDataPointStyleOptionEqualityComparer._equalsWith(first.style, second.style);
            }
            return StyleDataPointStyleEqualityComparer._styleDataPointStyleOptionEqualityComparer._equalsWith(first.style, second.style);
        }
    }
}
