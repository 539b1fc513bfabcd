using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// One content of a fixed page (the pages for one instance of its data).
    /// </summary>
    public interface IFixedPageContent
    {
        IEnumerable<IPage> Pages { get; }
    }
}
