using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.ActiveReports.Rendering.Data;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// A rendered fixed page: its pages once per row of its data set (once, in the report's scope,
    /// when it names none).
    /// </summary>
    internal sealed class FixedPage : IFixedPage
    {
        private readonly PageReportModel.FixedPage _definition;
        private readonly DataRegionScope _scope;

        /// <param name="outer">The scope the fixed page is placed in (the report's).</param>
        public FixedPage(IReportRenderingContext renderingContext, PageReportModel.FixedPage definition, Report parentReport, IExpressionScope outer)
        {
            RenderingContext = renderingContext;
            _definition = definition;
            ParentReport = parentReport;
            var rows = string.IsNullOrEmpty(definition.DataSetName) ? new List<IExpressionScope>() : outer.GetRows(definition.DataSetName).ToList();
            _scope = new DataRegionScope(definition.Name, rows, outer, null, null);
        }

        public IReportRenderingContext RenderingContext { get; }

        public Report ParentReport { get; }

        public IDataScopeInternal DataScope => _scope;

        public IEnumerable<IFixedPageContent> Contents =>
            (string.IsNullOrEmpty(_definition.DataSetName) ? new IDataScopeInternal[] { _scope } : _scope.GetMembers().ToArray<IDataScopeInternal>())
                .Select(scope => new Content(_definition.Pages.Select(page => (IPage)new biu(RenderingContext, page, scope)).ToList()));

        public string Name => _definition.Name;

        public Length Top => _definition.Top;

        public Length Left => _definition.Left;

        public Length Width => _definition.Width;

        public Length Height => _definition.Height;

        public int ZIndex => _definition.ZIndex;

        public IStyle Style => RenderingContext.CreateStyle(_definition.Style, _scope);

        public IAction Action => NoAction.Instance;

        public bool Hidden => false;

        public string Bookmark => _definition.Bookmark == null ? null : Convert.ToString(_scope.Evaluate(_definition.Bookmark), CultureInfo.InvariantCulture);

        public string ToolTip => _definition.ToolTip == null ? null : Convert.ToString(_scope.Evaluate(_definition.ToolTip), CultureInfo.InvariantCulture);

        public TargetDeviceKind TargetDevice => RomUtils.GetTargetDevice(_definition);

        public object GetService(Type serviceType) => null;

        private sealed class Content : IFixedPageContent
        {
            public Content(IEnumerable<IPage> pages)
            {
                Pages = pages;
            }

            public IEnumerable<IPage> Pages { get; }
        }
    }
}
