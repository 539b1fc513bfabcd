/*
 * Serves a template item's name, place, size and order straight from its definition, and evaluates
 * its style, hidden state, bookmark and tooltip in the data scope given at construction, afresh on
 * each read; its action is always none.
 */
using System;
using System.Globalization;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// A rendered report item: its definition's place, size, style, bookmark and tooltip evaluated in its data scope.
    /// </summary>
    internal abstract class ReportItemBase : IReportItem
    {
        private readonly IReportRenderingContext _context;
        private readonly ReportItem _definition;
        private readonly IDataScopeInternal _dataScope;

        protected ReportItemBase(IReportRenderingContext context, ReportItem definition, IDataScopeInternal dataScope)
        {
            _context = context;
            _definition = definition;
            _dataScope = dataScope;
        }

        public string Name => _definition.Name;

        public Length Top => _definition.Top;

        public Length Left => _definition.Left;

        public Length Width => _definition.Width;

        public Length Height => _definition.Height;

        public int ZIndex => _definition.ZIndex;

        public IStyle Style => _context.CreateStyle(_definition.Style, _dataScope);

        public IAction Action => NoAction.Instance;

        /// <summary>
        /// A throwaway program with no content or parent reuses the shared Hidden rule: no
        /// expression gives false, a bool is used as is, and any other value counts as true only
        /// when its trimmed text is "true" in any case.
        /// </summary>
        public virtual bool Hidden => new ReportItemProgram<ReportItem>(_context, _definition, null, null, false).Hidden(_dataScope);

        public string Bookmark => Text(_definition.Bookmark);

        public string ToolTip => Text(_definition.ToolTip);

        public TargetDeviceKind TargetDevice => RomUtils.GetTargetDevice(_definition);

        public virtual object GetService(Type serviceType) => null;

        /// <summary>A built-in item takes its data scope and values when it is made.</summary>
        public void Initialize(IDataScope dataContext, IPropertyBag properties)
        {
        }

        /// <summary>
        /// A missing expression gives null; a result is formatted with the invariant culture, so
        /// 1.5 reads "1.5" in any locale.
        /// </summary>
        private string Text(ExpressionInfo value) => value == null ? null : Convert.ToString(_dataScope.Evaluate(value), CultureInfo.InvariantCulture);
    }
}
