using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.ReportsCore.Rendering.Components
{
    /// <summary>
    /// The data-region base as the ReportsCore regions name it: their files import both the model's
    /// namespace and the rendering one, which each have a DataRegion, so the name must stand in their
    /// own namespace. It is the rendering base, nothing added.
    /// </summary>
    internal abstract class DataRegion : GrapeCity.ActiveReports.Rendering.Components.DataRegion
    {
        protected DataRegion(IReportItemProgram<ReportItem> program, IDataScopeInternal dataScope)
            : base(program, dataScope)
        {
        }
    }
}
