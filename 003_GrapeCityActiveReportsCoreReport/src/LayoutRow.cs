/*
 * Keeps one row of legend cells inside a LegendLayout and keeps its width, height and tallest
 * symbol height in step with its cells. A change made through insert, Push or Pop edits the cell
 * list, remeasures through UpdateSize, then calls parent.onRowChange so the parent sees the new
 * sizes. Measurements depend on margin, which varies with the parent's title position and whether
 * a cell or row is first or last.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LayoutRow : LegendColumnBase
    {
		private LegendLayout parentValue;
        private double maxSymbolHeightValue;

        public LayoutRow(LegendLayout parent)
        {
            maxSymbolHeight = 0.0;
            this.parent = parent;
        }

        public LegendLayout parent { get => parentValue; private set => parentValue = value; }

        public double maxSymbolHeight { get => maxSymbolHeightValue; set => maxSymbolHeightValue = value; }

        /// <summary>
        /// Uses the item's own margin when GetItemMargin returns one; otherwise a fresh
        /// Thickness(36, 36, 0, 0) is built on each call, so the edits below never alter a shared
        /// box.
        /// </summary>
        public IEdgeBox margin(LayoutCell cell)
        {
            IEdgeBox box = GetItemMargin(cell);
            if (box == null)
            {
                box = new Thickness(36.0, 36.0, 0.0, 0.0);
                Position titlePosition = parent.titlePosition;
                List<LayoutRow> list = parent.Items;
                // Right and bottom gain 36 only for the last cell or last row under a matching
                // title position. The first cell's left and the first row's top are zeroed unless
                // the title position is the one that sets 36 there.
                if ((int)titlePosition == 3 && ArrayExtensions.Get(base.items, base.items.Count - 1) == cell)
                {
                    box.right = 36.0;
                }
                if ((int)titlePosition == 14 && ArrayExtensions.Get(list, list.Count - 1) == this)
                {
                    box.bottom = 36.0;
                }
                if ((int)titlePosition == 0 && ArrayExtensions.Get(base.items, 0) == cell)
                {
                    box.Left = 36.0;
                }
                if ((int)titlePosition == 1 && ArrayExtensions.Get(list, 0) == this)
                {
                    box.Top = 36.0;
                }
                if ((int)titlePosition != 1 && ArrayExtensions.Get(list, 0) == this)
                {
                    box.Top = 0.0;
                }
                if ((int)titlePosition != 0 && ArrayExtensions.Get(base.items, 0) == cell)
                {
                    box.Left = 0.0;
                }
            }
            return box;
        }

        /// <summary>
        /// Cells 10 and 14 high with top 36 and bottom 0 give 46 and 50, so the row is 50; an empty
        /// row measures 0.
        /// </summary>
        private double MeasureHeight()
        {
            double num = 0.0;
            double rowHeight = 0.0;
            using (List<LayoutCell>.Enumerator enumerator = base.items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LayoutCell current = enumerator.Current;
                    IEdgeBox box = margin(current);
                    rowHeight = current.height + box.Top + box.bottom;
                    if (rowHeight > num)
                    {
                        num = rowHeight;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Widths 20 and 30, with the first cell's left zeroed, left 36 on the second and no right
        /// margins, give 20 + 66 = 86.
        /// </summary>
        private double MeasureWidth()
        {
            double num = 0.0;
            using (List<LayoutCell>.Enumerator enumerator = base.items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LayoutCell current = enumerator.Current;
                    IEdgeBox box = margin(current);
                    num += current.width + box.Left + box.right;
                }
            }
            return num;
        }

        private double MeasureMaxSymbolHeight()
        {
            double num = 0.0;
            using (List<LayoutCell>.Enumerator enumerator = base.items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    double height = enumerator.Current.View.symbolSize.height;
                    if (height > num)
                    {
                        num = height;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Carries over the stored sizes instead of remeasuring, and does not notify the parent.
        /// </summary>
        public override object _clone()
        {
            return new LayoutRow(parent)
            {
                items = ArrayExtensions.slice<LayoutCell>(base.items, 0),
                width = width,
                height = height,
                maxSymbolHeight = maxSymbolHeight
            };
        }

        private void UpdateSize()
        {
            width = MeasureWidth();
            height = MeasureHeight();
            maxSymbolHeight = MeasureMaxSymbolHeight();
        }

        /// <summary>
        /// Adds the cell at the front, while Push appends and Pop removes from the end.
        /// </summary>
        public override void insert(LayoutCell a)
        {
            ArrayExtensions.splice(base.items, 0, 0, new LayoutCell[1]
            {
                a
            });
            UpdateSize();
            parent.onRowChange();
        }

        public override void Push(LayoutCell a)
        {
            ArrayExtensions.Push(base.items, new LayoutCell[1]
            {
                a
            });
            UpdateSize();
            parent.onRowChange();
        }

        public override LayoutCell Pop()
        {
            // An empty row returns null without remeasuring or notifying the parent.
            if (this != null && base.items.Count > 0)
			{
				LayoutCell result = ArrayExtensions.Pop(base.items);
				UpdateSize();
				parent.onRowChange();
				return result;
			}
			return null;
		}

		/// <summary>
		/// When symbols are not contained in the cell height, the tallest symbol is added: height
		/// 50 and maxSymbolHeight 12 give 62.
		/// </summary>
		public double _height()
		{
            if (parent.symbolContained)
			{
				return height;
			}
            return height + maxSymbolHeight;
        }
    }
}
