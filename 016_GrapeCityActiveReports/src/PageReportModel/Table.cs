/*
 * A plain data holder for a table data region, extending DataRegion. Its collections start empty
 * and its header, details and footer objects start non-null, so callers can add rows and columns
 * without null checks.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A table: columns, with header rows, detail rows repeated per data row, and footer rows.
    /// </summary>
    public class Table : DataRegion
    {
        /// <summary>
        /// Get-only: callers fill this list in place rather than replacing it.
        /// </summary>
        public List<TableColumn> TableColumns { get; } = new List<TableColumn>();

        public Header Header { get; set; } = new Header();

        public Details Details { get; set; } = new Details();

        public Footer Footer { get; set; } = new Footer();

        public List<TableGroup> TableGroups { get; } = new List<TableGroup>();

        public DataElementOutput DetailDataElementOutput { get; set; }

        public string DetailDataCollectionName { get; set; }

        public string DetailDataElementName { get; set; }

        public bool RepeatToFill { get; set; }

        public RepeatBlankRows RepeatBlankRows { get; set; }

        public bool PreventOrphanedHeader { get; set; }

        public bool PreventOrphanedFooter { get; set; }

        public int FrozenRows { get; set; }

        public int FrozenColumns { get; set; }
    }
}
