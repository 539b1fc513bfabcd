using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix
{
    /// <summary>
    /// The cells of a tablix: its body rows (one per row leaf) over its body columns.
    /// </summary>
    public interface ITablixBody
    {
        IItemCollection<ITableRow> Rows { get; }

        IItemCollection<ITableColumn> Columns { get; }
    }
}
