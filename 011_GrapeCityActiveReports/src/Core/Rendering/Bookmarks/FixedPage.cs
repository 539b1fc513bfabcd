/*
 * Stands for a fixed-page definition during rendering and produces its page contents. The public
 * constructor builds a DataRegionScope over the rows of the named data set, or over no rows when
 * none is named. Contents then yields one Content per row scope, or one for the fixed page's own
 * scope, and each holds a ScopedPage for every page of the definition, bound to that scope.
 */
using System.Collections.Generic;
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
    internal sealed class FixedPage : ReportItemBase, IFixedPage
    {
        /// <summary>
        /// Read for the data set name and page list each time Contents is enumerated.
        /// </summary>
        private readonly PageReportModel.FixedPage _definition;
        private readonly DataRegionScope _scope;

        /// <param name="outer">The scope the fixed page is placed in (the report's).</param>
        public FixedPage(IReportRenderingContext renderingContext, PageReportModel.FixedPage definition, Report parentReport, IExpressionScope outer)
            : this(renderingContext, definition, parentReport, new DataRegionScope(definition.Name,
                string.IsNullOrEmpty(definition.DataSetName) ? new List<IExpressionScope>() : outer.GetRows(definition.DataSetName).ToList(), outer, null, null))
        {
        }

        /// <summary>
        /// One scope serves both the base item and DataScope.
        /// </summary>
        private FixedPage(IReportRenderingContext renderingContext, PageReportModel.FixedPage definition, Report parentReport, DataRegionScope scope)
            : base(renderingContext, definition, scope)
        {
            RenderingContext = renderingContext;
            _definition = definition;
            ParentReport = parentReport;
            _scope = scope;
        }

        public IReportRenderingContext RenderingContext { get; }

        public Report ParentReport { get; }

        public IDataScopeInternal DataScope => _scope;

        /// <summary>
        /// Built anew on every enumeration: nothing is cached, so enumerating twice creates new
        /// Content objects and new ScopedPage instances. Example: a data set of three rows and a
        /// definition of two pages give three contents of two pages each.
        /// </summary>
        public IEnumerable<IFixedPageContent> Contents =>
            (string.IsNullOrEmpty(_definition.DataSetName) ? new IDataScopeInternal[] { _scope } : _scope.GetMembers().ToArray<IDataScopeInternal>())
                .Select(scope => new Content(_definition.Pages.Select(page => (IPage)new ScopedPage(RenderingContext, page, scope)).ToList()));

        /// <summary>A fixed page is never hidden.</summary>
        public override bool Hidden => false;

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
