/*
 * Holds the rows of a legend layout and keeps two totals over them: height as the sum of row
 * heights, and width as the widest row's width, with index naming that row. AppendItem updates the
 * totals as rows arrive, while onRowChange recomputes them from scratch. enlarge tries to narrow
 * the layout by repeatedly pushing cells out of the widest row into the rows below it, keeping
 * cloned snapshots of the rows so it can restore a chosen state.
 */
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendLayout
    {
        private bool _symbolContained;

        private Position _titlePosition;

        private List<LayoutRow> _items;

        private double _width;

        private double _height;

        /// <summary>
        /// Null until a row wider than the current width, which starts at 0, is seen; on ties the
        /// earlier row keeps the index.
        /// </summary>
        private double? _index;

        public bool symbolContained
        {
            get
            {
                return _symbolContained;
            }
            private set
            {
                _symbolContained = value;
            }
        }

        public Position titlePosition
        {
            get
            {
                return _titlePosition;
            }
            private set
            {
                _titlePosition = value;
            }
        }

        public List<LayoutRow> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
            }
        }

        public double width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        public double height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        public double? index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        public LegendLayout(bool symbolContained, Position titlePosition)
        {
            this.symbolContained = symbolContained;
            this.titlePosition = titlePosition;
            height = 0.0;
            width = 0.0;
            Items = new List<LayoutRow>();
        }

        public void AppendItem(LayoutRow row)
        {
            height += row._height();
            if (row.width > width)
            {
                width = row.width;
                index = Items.Count;
            }
            Items.Add(row);
        }

        public void onRowChange()
        {
            // index is not cleared here, so when no row is wider than 0 it keeps its previous
            // value.
            height = 0;
            width = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                LayoutRow currentItem = Items[i];
                if (currentItem.width > width)
                {
                    width = currentItem.width;
                    index = i;
                }
                height += currentItem._height();
            }
        }

        public List<LayoutRow> copy(List<LayoutRow> rows)
        {
            List<LayoutRow> list = new List<LayoutRow>();
            foreach (LayoutRow item in rows)
            {
                // Rows are cloned so that snapshots are not altered by later cell moves; an item
                // whose clone is not a LayoutRow becomes null.
                list.Add(item._clone() as LayoutRow);
            }
            return list;
        }

        public void enlarge()
        {
            // Without a widest row there is nothing to move.
            if (!index.HasValue)
            {
                return;
            }
            double previousWidth = width;
            double rowCount = Items.Count;

            List<LayoutRow> rows = Items;

            List<LayoutRow> snapshot = copy(rows);
            bool grown = false;
            // Each pass first re-snapshots the rows if the last move made the layout narrower. It
            // then stops and restores the snapshot if a single-cell row is as wide as the layout,
            // because that row cannot shed a cell. Otherwise it moves cells out of the widest row.
            // It breaks once two or more rows have been added before any narrowing is recorded;
            // after grown is set, only the single-cell check ends the loop.
            while (true)
            {
                if (width < previousWidth)
                {
                    snapshot = copy(rows);
                }
                for (int i = 0; i < rows.Count; i++)
                {
                    LayoutRow row = rows[i];
                    if (row.items.Count == 1 && row.width == width)
                    {
                        Items = snapshot;
                        return;
                    }
                }
                previousWidth = width;
                MoveOverflowCell(index.Value, width);
                if (!grown && Items.Count > rowCount + 1)
                {
                    break;
                }
                if (!grown && Items.Count > rowCount && width < previousWidth)
                {
                    grown = true;
                }
            }
            Items = snapshot;
            onRowChange();
        }

        private void MoveOverflowCell(double rowIndex, double maxWidth)
        {
            List<LayoutRow> rows = Items;
            // A row narrower than the limit ends the cascade, so cells move only from rows at
            // least maxWidth wide. For example, with widths 100 and 60 and a limit of 100, row 0
            // gives a cell to row 1, and row 1 passes one on to a new row only if it has reached
            // 100.
            if (rows[(int)rowIndex].width < maxWidth)
            {
                return;
            }
            if (rows.Count == rowIndex + 1.0)
            {
                rows.Add(new LayoutRow(this));
            }
            else if (rows[(int)(rowIndex + 1.0)] == null)
            {
                rows[(int)(rowIndex + 1.0)] = new LayoutRow(this);
            }
            LayoutRow row = rows[(int)rowIndex];
            LayoutCell cell = row.Pop();
            rows[(int)(rowIndex + 1.0)].insert(cell);
            MoveOverflowCell(rowIndex + 1.0, maxWidth);
        }
    }
}
