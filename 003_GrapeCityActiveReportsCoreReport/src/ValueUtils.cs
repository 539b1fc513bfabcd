using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static class ValueUtils
    {
        /// <summary>
        /// The values without repeats, each where it first stands.
        /// </summary>
        public static List<T> Uniq<T>(IEnumerable<T> values)
        {
            return values.Distinct().ToList();
        }
    }
}
