using System;
using System.Collections.Generic;
using System.Text;
using GrapeCity.SpreadBuilder.Cells;

namespace VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion
{
    /// <summary>
    /// Holds merged-cell areas in insertion order. The index returned by AddNew is the item's
    /// position in that order.
    /// </summary>
    internal class MergeAreaCollection : System.Collections.IEnumerable
    {
        #region Constants

        private const short sid = 0xe5;

        #endregion

        #region Fields

        private IList<MergeArea> items;

        #endregion

        #region .ctor

        public MergeAreaCollection()
        {
            // The list is created here, so the null check in AddNew only matters if items is reset
            // to null elsewhere in this class.
            this.items = new List<MergeArea>();
        }

        #endregion

        #region Interface
        /// <summary>
        /// Gets the count of <see cref="MergeArea">merge cell areas</see>
        /// </summary>
        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Adds a new <see cref="MergeArea"/>
        /// </summary>
        /// <param name="rowFrom">the zero-based number of inclusive starting row</param>
        /// <param name="rowTo">the zero-based number of inclusive ending row</param>
        /// <param name="columnFrom">the zero-based number of inclusive starting column</param>
        /// <param name="columnTo">the zero-based number of inclusive ending column</param>
        /// <returns>the zero-based index in the internal collection of the added <see cref="MergeArea"/> item.
        /// Index can be used to retrieve item later.</returns>
        public int AddNew(ushort rowFrom, ushort rowTo, ushort columnFrom, ushort columnTo)
        {
            if (items == null)
            {
                items = new List<MergeArea>();
            }
            // MergeArea's constructor throws for reversed bounds, so an invalid area is never
            // added to the list.
            var item = new MergeArea(rowFrom, rowTo, columnFrom, columnTo);
            items.Add(item);
            // The returned index stays valid only until RemoveAt removes an earlier item, which
            // shifts every later index down by one.
            return items.Count - 1;
        }

        /// <summary>
        /// Gets <see cref="MergeArea"/> at the specified <paramref name="index"/>.
        /// Index is the same with the returned value of <see cref="AddNew"/>.
        /// </summary>
        public MergeArea this[int index]
        {
            get { return items[index]; }
        }


        /// <summary>
        /// Removes the <see cref="MergeArea"/> at the specified index, 
        /// thus making <see cref="MergeArea"/> at the subsequent indexes shifted to -1 position.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // Throws ArgumentOutOfRangeException for an index outside 0..Count-1.
            items.RemoveAt(index);
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            var b = new StringBuilder();
            b.Append("-------------------").Append('\n');
            // Prints sid as a decimal number, so 0xe5 appears as 229.
            b.Append("RECORD : ").Append((short)sid).Append('\n');
            b.Append("count ").Append(items.Count).Append('\n');
            for (var i = 0; i < items.Count; i++)
            {
                var area = items[i];
                b.Append("rowFrom: ").Append(area.RowFrom).Append(", ");
                b.Append("columnFrom: ").Append(area.ColumnFrom).Append(", ");
                b.Append("rowTo: ").Append(area.RowTo).Append(", ");
                // Each area ends with ", " rather than a newline, so all areas appear on one line
                // after the count.
                b.Append("columnTo: ").Append(area.ColumnTo).Append(", ");
            }
            b.Append("-------------------").Append(", ");
            return b.ToString();
        }
        #endregion

        #region IEnumerable

        /// <summary>
        /// Enumerates <see cref="MergeArea"/> in the order in which they were created
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion
    }
}
