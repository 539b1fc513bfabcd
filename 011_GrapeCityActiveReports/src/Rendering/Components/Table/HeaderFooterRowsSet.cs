/*
 * Presents rendered header or footer rows as a read-only collection, wrapping the given row
 * sequence once in an item collection that answers count, index and enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Rendering.Components.Table
{
    /// <summary>
    /// The rendered header or footer rows of a table or of a group instance.
    /// </summary>
    internal sealed class HeaderFooterRowsSet : ITableHeaderFooterRows
    {
        private readonly IItemCollection<ITableRow> _rows;

        public HeaderFooterRowsSet(HeaderFooter definition, IEnumerable<ITableRow> rows)
        {
            _rows = rows.ToLazyItemCollection();
        }

        public int Count => _rows.Count;

        public ITableRow this[int index] => _rows[index];

        public IEnumerator<ITableRow> GetEnumerator() => _rows.GetEnumerator();

        /// <summary>
        /// The non-generic enumerator forwards to the typed one, so both walk the same rows.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
