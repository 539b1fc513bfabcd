using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;

namespace GrapeCity.ActiveReports.Rendering.Components.Interfaces
{
    /// <summary>
    /// A table as rendered: one row of filler a call, for blank rows that fill a page.
    /// </summary>
    internal interface ITableRenderItem
    {
        /// <summary>The blank rows (by index) under the group (the whole table for null); null when no row can fill.</summary>
        System.Func<int, ITableRow> CreateFillRows(ITableGroup group);
    }
}
