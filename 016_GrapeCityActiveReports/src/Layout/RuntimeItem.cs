using System;
using System.Globalization;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// A report item placed on a page, as the renderers see it: the template item with its
    /// expressions evaluated in the scope (row and page) it was placed in.
    /// </summary>
    internal class RuntimeItem : IReportItem
    {
        protected RuntimeItem(ReportItem definition, DataScope scope)
        {
            Definition = definition;
            Scope = scope;
        }

        public ReportItem Definition { get; }

        public DataScope Scope { get; }

        /// <summary>The runtime item for a template item: text box, line, image, chart (converted to the chart definition), or a frame for the rest.</summary>
        public static RuntimeItem Create(ReportItem definition, DataScope scope)
        {
            switch (definition)
            {
                case PageReportModel.TextBox textBox: return new RuntimeTextBox(textBox, scope);
                case PageReportModel.Line line: return new RuntimeLine(line, scope);
                case PageReportModel.Image image: return new Rendering.Core.MemoryImage(image, scope);
                case PageReportModel.Chart chart: return new Core.ReportItems.Chart.ChartComponent(Core.ReportItems.Chart.Legends.ChartConverter.Convert(chart), scope);
                default: return new RuntimeRectangle(definition, scope);
            }
        }

        protected string Text(ExpressionInfo value) => value == null ? null : Convert.ToString(value.Evaluate(Scope), CultureInfo.CurrentCulture);

        public string Name => Definition.Name;

        public Length Top => Definition.Top;

        public Length Left => Definition.Left;

        public Length Width => Definition.Width;

        public Length Height => Definition.Height;

        public int ZIndex => Definition.ZIndex;

        public IStyle Style => new RuntimeStyle(Definition.Style, Scope);

        public IAction Action => NoAction.Instance;

        public bool Hidden => false;

        public string Bookmark => Text(Definition.Bookmark);

        public string ToolTip => Text(Definition.ToolTip);

        public TargetDeviceKind TargetDevice => TargetDeviceKind.All;

        public virtual object GetService(Type serviceType) => null;

        /// <summary>A built-in item takes its data scope and values when it is made.</summary>
        public void Initialize(IDataScope dataContext, IPropertyBag properties)
        {
        }
    }

    /// <summary>A placed text box; its value is evaluated once, when first read.</summary>
    internal sealed class RuntimeTextBox : RuntimeItem, ITextBox
    {
        private readonly Lazy<object> _value;

        public RuntimeTextBox(PageReportModel.TextBox definition, DataScope scope) : base(definition, scope)
        {
            _value = new Lazy<object>(() => definition.Value.Evaluate(scope));
        }

        public object Value => _value.Value;

        /// <summary>The text shown: the value formatted with the style's Format when it has one.</summary>
        public string ContentValue
        {
            get
            {
                var value = Value;
                var format = Text(Definition.Style.Format);
                if (!string.IsNullOrEmpty(format) && value is IFormattable formattable)
                    return formattable.ToString(format, CultureInfo.CurrentCulture);
                return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            }
        }
    }

    internal sealed class RuntimeLine : RuntimeItem, ILine
    {
        public RuntimeLine(PageReportModel.Line definition, DataScope scope) : base(definition, scope)
        {
        }
    }

    /// <summary>A frame: a rectangle of the template, or the frame a data region's cells are placed in.</summary>
    internal sealed class RuntimeRectangle : RuntimeItem, IRectangle
    {
        public RuntimeRectangle(ReportItem definition, DataScope scope) : base(definition, scope)
        {
        }
    }
}
