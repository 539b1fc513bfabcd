/*
 * Legend base that keeps its items in a list created empty at construction. _items returns that
 * same list, and the __items setter can replace it.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class LegendItemContainer<T0>
        : LegendBase<T0>
        , IItemizedLegend
        where T0 : ILegendDescriptor
    {
        public LegendItemContainer(T0 legendDefinition)
            : base(legendDefinition)
        {
            __items = new List<LegendItemBase>();
        }

        public List<LegendItemBase> __items { get; set; }

        public List<LegendItemBase> _items()
        {
            return __items;
        }
    }
}
