/*
 * Provides the common state of a legend layout column, namely its cell list and size, which all
 * start empty or at zero. Subclasses supply cloning and the operations that add or remove cells.
 * GetItemMargin reads a cell's margin from its view, and the result may be null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class LegendColumnBase
    {
        public LegendColumnBase()
        {
            this.items = new List<LayoutCell>();
            this.width = 0.0;
            this.height = 0.0;
        }

        public abstract object _clone();
        public List<LayoutCell> items { get; set; }
        public double width { get; set; }
        public double height { get; set; }

        public abstract LayoutCell Pop();
        public abstract void Push(LayoutCell item);
        public abstract void insert(LayoutCell item);

        protected IEdgeBox GetItemMargin(LayoutCell item)
        {
            return item.View._itemMargin();
        }
    }
}
