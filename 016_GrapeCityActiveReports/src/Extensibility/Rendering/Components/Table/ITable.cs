namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table
{
    /// <summary>
    /// A table: columns with header, detail and footer rows.
    /// </summary>
    public interface ITable : IDataRegion
    {
        ITableHeaderFooterRows Header { get; }

        ITableHeaderFooterRows Footer { get; }

        /// <summary>The instances of the first group level; empty when the table has no groups.</summary>
        IItemCollection<ITableGroup> TableGroups { get; }

        /// <summary>All detail instances, in order (those of every group when the table has groups).</summary>
        IItemCollection<ITableDetail> Details { get; }

        IItemCollection<ITableColumn> Columns { get; }

        /// <summary>Whether the table may grow wider than its columns across pages.</summary>
        bool CanGrowHorizontally { get; }

        /// <summary>This property is obsolete. Use RepeatBlankRows instead.</summary>
        [System.Obsolete("This property is obsolete. Use RepeatBlankRows instead.")]
        bool RepeatToFill { get; }
    }
}
