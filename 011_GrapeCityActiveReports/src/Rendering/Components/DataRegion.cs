using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// A data region (table, tablix, ...) as rendered: its definition evaluated in its data scope.
    /// </summary>
    internal abstract class DataRegion : IDataRegion
    {
        protected DataRegion(IReportItemProgram<ReportItem> program, IDataScopeInternal dataScope)
        {
            Program = program;
            DataScope = dataScope;
        }

        public IReportItemProgram<ReportItem> Program { get; }

        public IDataScopeInternal DataScope { get; }

        public IDataScopeInternal Data => DataScope;

        public ReportItem ReportItemDefinition => Program.Definition;

        public ReportItem Definition => ReportItemDefinition;

        public IReportRenderingContext RenderingContext => Program.RenderingContext;

        /// <summary>What the region is made of, in rendering order.</summary>
        public virtual IEnumerable<IRenderComponent> RenderComponents => Enumerable.Empty<IRenderComponent>();

        public string Name => ReportItemDefinition.Name;

        public Length Top => ReportItemDefinition.Top;

        public Length Left => ReportItemDefinition.Left;

        public Length Width => ReportItemDefinition.Width;

        public Length Height => ReportItemDefinition.Height;

        public int ZIndex => ReportItemDefinition.ZIndex;

        public IStyle Style => RenderingContext.CreateStyle(ReportItemDefinition.Style, DataScope);

        public IAction Action => NoAction.Instance;

        public virtual bool Hidden => Program.Hidden(DataScope);

        public string Bookmark => Text(ReportItemDefinition.Bookmark);

        public string ToolTip => Text(ReportItemDefinition.ToolTip);

        public TargetDeviceKind TargetDevice => RomUtils.GetTargetDevice(ReportItemDefinition);

        public virtual object GetService(Type serviceType) => null;

        private string Text(ExpressionInfo value) => value == null ? null : Convert.ToString(DataScope.Evaluate(value), CultureInfo.InvariantCulture);
    }
}
