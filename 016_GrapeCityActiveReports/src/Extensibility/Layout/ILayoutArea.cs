using System.Collections.Generic;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// A placed rectangle of a page, in twips relative to its parent, with the report item it shows
    /// and its child areas.
    /// </summary>
    public interface ILayoutArea
    {
        float Left { get; }

        float Top { get; }

        float Width { get; }

        float Height { get; }

        IContentRange ContentRange { get; }

        bool IsFirstHorizontally { get; }

        bool IsLastHorizontally { get; }

        bool IsFirstVertically { get; }

        bool IsLastVertically { get; }

        IReadOnlyList<ILayoutArea> Children { get; }

        ILayoutPage Page { get; }

        ILayoutArea Parent { get; }

        string Name { get; }

        IReportItem ReportItem { get; }
    }
}
