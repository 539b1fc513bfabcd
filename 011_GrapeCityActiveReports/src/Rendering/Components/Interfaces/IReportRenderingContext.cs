using System;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Rendering.Components.Interfaces
{
    /// <summary>
    /// What report items are rendered in: their styles evaluated in a scope, the items a reader toggled, and the
    /// services the renderer's item factory reads (the reporting configuration).
    /// </summary>
    internal interface IReportRenderingContext : IServiceProvider
    {
        IStyle CreateStyle(Style style, IDataScopeInternal dataScope);

        /// <summary>Whether the reader clicked the toggle item so that what it toggles shows the other way.</summary>
        bool IsToggled(string toggleItem);
    }
}
