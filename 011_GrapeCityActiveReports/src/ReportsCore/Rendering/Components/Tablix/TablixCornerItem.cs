using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.ReportsCore.Rendering.Components.Tablix
{
    /// <summary>
    /// The corner of a rendered tablix: its definition in the tablix's scope.
    /// </summary>
    internal sealed class TablixCornerItem : ITablixCorner
    {
        public TablixCornerItem(IReportRenderingContext renderingContext, TablixCorner definition, IDataScopeInternal dataScope)
        {
            Definition = definition;
            DataScope = dataScope;
        }

        public TablixCorner Definition { get; }

        public IDataScopeInternal DataScope { get; }
    }
}
