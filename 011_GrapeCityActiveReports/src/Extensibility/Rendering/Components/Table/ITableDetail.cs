using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table
{
    /// <summary>
    /// The detail rows of a table laid out for one data row.
    /// </summary>
    public interface ITableDetail : IRenderComponent
    {
        IEnumerable<ITableRow> Rows { get; }
    }
}
