using System.Collections;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static class ArrayUtil
    {
        /// <summary>
        /// Whether the value is a list of items (an array or a list).
        /// </summary>
        public static bool isArray(object value)
        {
            return value is IList;
        }
    }
}
