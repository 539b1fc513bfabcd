using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// An item that holds other items (a rectangle, a page of a fixed page), each at its place in it.
    /// </summary>
    public interface IReportItemContainer
    {
        IEnumerable<IReportItem> ReportItems { get; }
    }
}
