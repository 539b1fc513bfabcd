/*
 * Runs an action on each element of a sequence in order, enumerating it once and returning
 * nothing.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static class EnumerableExtensions
    {
        internal static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var el in source)
            {
                action(el);
            }
        }
    }
}
