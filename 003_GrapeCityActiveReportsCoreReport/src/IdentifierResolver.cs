/*
 * Maps an identifier to a value for one chart point. The literal "$this$" yields the point view
 * itself, and a "[DataField]." prefix reads the named member through a PropertyAccessor. Any other
 * identifier, or the prefix with a null point view, gives null.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class IdentifierResolver
    {
        public static object getIdentifierValue(IChartPointView pointView, string identifier)
        {
            if (identifier == "$this$")
            {
                return pointView;
            }

            if (identifier.Length > 0)
            {
                if (identifier.StartsWith("[DataField].", StringComparison.Ordinal))
                {
                    if (pointView != null)
                    {
                        // For "[DataField].Amount", the accessor is built with "Amount" and reads
                        // that member from the point view.
                        PropertyAccessor accessor = new PropertyAccessor(identifier.Substring("[DataField].".Length));
                        return accessor._getValue(pointView);
                    }
                }
            }

            return null;
        }
    }
}
