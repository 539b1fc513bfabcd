using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static partial class ArrayExtensions
    {
        /// <summary>
        /// Each item as script text, a missing item as the empty text (as a list is joined).
        /// </summary>
        private static List<string> ToStringList<T>(List<T> items)
        {
            var texts = new List<string>(items.Count);
            foreach (var item in items)
            {
                texts.Add(NumberConverter.ToString(item));
            }
            return texts;
        }
    }
}
