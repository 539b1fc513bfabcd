using System;
using System.Globalization;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// An item of a data region's cell in the scope of its row (and column): its definition's values
    /// evaluated there.
    /// </summary>
    internal sealed class ReportItemInstance : ITextItem, ITableItemAccess
    {
        private readonly IReportRenderingContext _context;

        public ReportItemInstance(IReportRenderingContext context, ReportItem definition, IDataScopeInternal dataScope)
        {
            _context = context;
            Definition = definition;
            DataScope = dataScope;
        }

        public ReportItem Definition { get; }

        public IDataScopeInternal DataScope { get; }

        public object Value => Definition is PageReportModel.TextBox textBox ? DataScope.Evaluate(textBox.Value) : null;

        public string Name => Definition.Name;

        public Length Top => Definition.Top;

        public Length Left => Definition.Left;

        public Length Width => Definition.Width;

        public Length Height => Definition.Height;

        public int ZIndex => Definition.ZIndex;

        public IStyle Style => _context.CreateStyle(Definition.Style, DataScope);

        public IAction Action => NoAction.Instance;

        public bool Hidden => new ReportItemProgram<ReportItem>(_context, Definition, null, null, false).Hidden(DataScope);

        public string Bookmark => Text(Definition.Bookmark);

        public string ToolTip => Text(Definition.ToolTip);

        public TargetDeviceKind TargetDevice => RomUtils.GetTargetDevice(Definition);

        public object GetService(Type serviceType) => null;

        private string Text(ExpressionInfo value) => value == null ? null : Convert.ToString(DataScope.Evaluate(value), CultureInfo.InvariantCulture);
    }
}
