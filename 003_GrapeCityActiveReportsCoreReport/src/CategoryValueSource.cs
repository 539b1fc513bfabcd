/*
 * Exposes a list of axis ticks as category values for code that reads ICategoryAxisData, and
 * answers no interface queries.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class CategoryValueSource : ICategoryAxisData, IInterfaceQuery
    {
        private readonly List<IAxisTick> ticks;

        public CategoryValueSource(List<IAxisTick> ticks)
        {
            this.ticks = ticks;
        }

        /// <summary>
        /// This is recomputed on each read, with one entry per tick, null where a tick is not
        /// ICategoryAxisData or not an IPointGroup.
        /// </summary>
        public List<IPointGroup> categoryValues => ArrayExtensions.Map(ticks, tick => tick is ICategoryAxisData ? tick as IPointGroup : null);

        public IInterfaceQuery queryInterface(string interfaceId)
        {
            return null;
        }
    }
}
