using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// A report item of the template made ready to render: its definition and what it evaluates in a data scope.
    /// </summary>
    internal interface IReportItemProgram<out T> where T : ReportItem
    {
        T Definition { get; }

        IReportRenderingContext RenderingContext { get; }

        Style Style { get; }

        /// <summary>Whether rendering the item needs the renderers' services.</summary>
        bool RequiresRenderingServices { get; }

        /// <summary>The item's Hidden expression in the scope (false when it has none).</summary>
        bool Hidden(IDataScope dataScope);
    }
}
