/*
 * Represents one column of legend layout cells inside a ColumnLayout and keeps its width, height
 * and widest symbol up to date. Each insert, Push or Pop recomputes those three values with
 * reCalcped and then tells the parent through onColumChange. Cell margins come from the cell's
 * view when it has one. Otherwise a default thickness is adjusted by the parent's title position,
 * so the outer edge that faces the title gets 36 and the outer left or top edge away from it gets
 * 0. _width adds the widest symbol unless the parent reports that symbols are already contained in
 * the widths.
 */
using System.Collections.Generic;
using Position = GrapeCity.DataVisualization.Options.Position;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendColumn : LegendColumnBase
    {
        public LegendColumn(ColumnLayout parent)
        {
            this.maxSymbolWidth = 0.0;
            this.parent = parent;
        }

        private ColumnLayout parentField;

        public ColumnLayout parent
        {
            get
            {
                return this.parentField;
            }
            private set
            {
                this.parentField = value;
            }
        }
        private double maxSymbolWidthField;

        public double maxSymbolWidth
        {
            get
            {
                return this.maxSymbolWidthField;
            }
            set
            {
                this.maxSymbolWidthField = value;
            }
        }

        /// <summary>
        /// A margin the item defines itself is returned unchanged. Otherwise a new thickness is
        /// built on every call, so changing it does not affect the item. For example, with the
        /// title on the right, the last column gets right 36, the first column gets left 0 and each
        /// column's first item gets top 0.
        /// </summary>
        public IEdgeBox margin(LayoutCell item)
        {
            IEdgeBox m = base.GetItemMargin(item);
            if (m == null)
            {
                m = new Thickness(36, 36, 0, 0);
                Position titlePosition = this.parent.titlePosition;
                List<LegendColumn> list = this.parent.Columns;
                // The title-side rules only ever widen the edge that faces the title: the last
                // column or item for right or bottom, and the first for left or top.
                if (titlePosition == Position.right)
                {
                    if (ArrayExtensions.Get(list, list.Count - 1) == this)
                    {
                        m.right = 36;
                    }
                }
                if (titlePosition == Position.bottom)
                {
                    if (ArrayExtensions.Get(this.items, this.items.Count - 1) == item)
                    {
                        m.bottom = 36;
                    }
                }
                if (titlePosition == Position.left)
                {
                    if (ArrayExtensions.Get(list, 0) == this)
                    {
                        m.Left = 36;
                    }
                }
                if (titlePosition == Position.top)
                {
                    if (ArrayExtensions.Get(this.items, 0) == item)
                    {
                        m.Top = 36;
                    }
                }

                // Away from a title on that side, the outer left edge of the first column and the
                // top of each column's first item are cleared to 0.
                if (titlePosition != Position.left)
                {
                    if (ArrayExtensions.Get(list, 0) == this)
                    {
                        m.Left = 0;
                    }
                }
                if (titlePosition != Position.top)
                {
                    if (ArrayExtensions.Get(this.items, 0) == item)
                    {
                        m.Top = 0;
                    }
                }
            }

            return m;
        }

        /// <summary>
        /// sum(item height)
        /// </summary>
        /// <returns></returns>
        private double _calcHeight()
        {
            double sum = 0.0;
            foreach (var item in this.items)
            {
                var margin = this.margin(item);
                sum += item.height + margin.Top + margin.bottom;
            }

            return sum;
        }

        /// <summary>
        /// max(item width + item margin horizontal)
        /// </summary>
        /// <returns></returns>
        private double _calcWidth()
        {
            IEdgeBox margin = null;
            double max = 0.0;
            double tmpW = 0.0;
            foreach (var item in this.items)
            {
                margin = this.margin(item);
                tmpW = item.width + margin.Left + margin.right;
                if (tmpW > max)
                {
                    max = tmpW;
                }
            }

            return max;
        }

        //max(symbol width)
        private double _calcMaxSymbolWidth()
        {
            double maxSymbolWidth = 0.0;
            double symbolWidth = 0.0;
            foreach (var item in this.items)
            {
                symbolWidth = item.View.symbolSize.width;
                if (symbolWidth > maxSymbolWidth)
                {
                    maxSymbolWidth = symbolWidth;
                }
            }

            return maxSymbolWidth;
        }

        /// <summary>
        /// Recomputes all three measurements from the full item list rather than incrementally, so
        /// the result is the same whichever operation changed the list.
        /// </summary>
        private void reCalcped()
        {
            this.width = this._calcWidth();
            this.height = this._calcHeight();
            this.maxSymbolWidth = this._calcMaxSymbolWidth();
        }

        /// <summary>
        /// Copies the item list with slice, so the clone shares the same cells and parent but can
        /// be changed on its own. Cloning neither recalculates nor notifies the parent.
        /// </summary>
        public override object _clone()
        {
            var column = new LegendColumn(this.parent);
            column.items = ArrayExtensions.slice(this.items, 0);
            column.width = this.width;
            column.height = this.height;
            column.maxSymbolWidth = this.maxSymbolWidth;
            return column;
        }

        /// <summary>
        /// Adds the cell at the front of the column, unlike Push, which appends it at the end.
        /// </summary>
        public override void insert(LayoutCell item)
        {
            ArrayExtensions.splice(this.items, 0, 0, item);
            this.reCalcped();
            this.parent.onColumChange();
        }

        public override void Push(LayoutCell item)
        {
            ArrayExtensions.Push(this.items, item);
            this.reCalcped();
            this.parent.onColumChange();
        }

        /// <summary>
        /// Removes the last cell. An empty column returns null without recalculating or notifying
        /// the parent.
        /// </summary>
        public override LayoutCell Pop()
        {
            if (this != null && this.items.Count > 0)
            {
                var item = ArrayExtensions.Pop(this.items);
                this.reCalcped();
                this.parent.onColumChange();
                return item;
            }

            return null;
        }

        /// <summary>
        /// When the parent does not contain the symbols, the widest symbol is added once to the
        /// column width. For example, a width of 80 with a widest symbol of 12 gives 92.
        /// </summary>
        public double _width()
        {
            if (this.parent.symbolContained)
            {
                return this.width;
            }

            return this.width + this.maxSymbolWidth;
        }
    }
}
