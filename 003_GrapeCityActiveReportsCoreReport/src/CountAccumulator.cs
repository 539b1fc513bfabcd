/*
 * Holds a mutable integer Index that serves as a running total, such as the series-view count
 * summed in SeriesViewCounter.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CountAccumulator : CancelableIndexArgs, IIndexHolder, IEventState
    {
        private int index;
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }
        public CountAccumulator()
        {
            // The starting total comes from ChartDataLoader.GetIntValue(0) rather than a literal
            // zero.
            Index = ChartDataLoader.GetIntValue(0);
        }
    }
}
