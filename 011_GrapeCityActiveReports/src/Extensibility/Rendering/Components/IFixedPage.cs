using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A fixed page: its pages laid out as they stand, once for each of its contents (each instance of its data).
    /// </summary>
    public interface IFixedPage : IReportItem
    {
        IEnumerable<IFixedPageContent> Contents { get; }
    }
}
