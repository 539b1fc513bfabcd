/*
 * Holds one tick of a parallel-chart axis: the formatted title and numeric value fixed at
 * construction, and a layout rectangle that stays the read-only default until a subclass calls
 * SetRectangle.
 */
using GrapeCity.ActiveReports.Core;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AxisTick : ChartElement3<ParallelAxisBase>, IAxisTickInfo, IView, IInterfaceQuery
    {
        /// <summary>
        /// Starts as the shared read-only rectangle, so _rectangle returns that until a layout step
        /// replaces it.
        /// </summary>
        private IRectangle rectangle = Rectangle.ReadOnlyRect;
        private readonly string title;
        private readonly double tick;
        public AxisTick(ParallelAxisBase parent, string title, double tick) : base(parent)
        {
            this.title = title;
            this.tick = tick;
        }
        public IRectangle _rectangle()
        {
            return rectangle;
        }
        protected void SetRectangle(IRectangle value)
        {
            rectangle = value;
        }
        public string _title()
        {
            return title;
        }
        public double TickValue()
        {
            return tick;
        }
        protected ParallelAxisBase Owner2()
        {
            return base.Owner;
        }
    }
}
