/*
 * Shows a legend's title as a single text view and exposes it for hit testing, interface queries
 * and shape lookup. The text view and its style are built lazily on first use and then cached, so
 * options and the title are read once and later changes are not picked up. Overflow and alignment
 * are each resolved through an eight-step fallback chain, and the first value that is set wins.
 * Measuring uses the resolved overflow to decide whether the text gets the offered size or
 * unlimited room. Both layout and overlay drawing record the title's rectangle in the render
 * state's legend label list.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendTitleView : ChartElement4<ILegendView>, ILegendTitleView, IRectangleView, IView, IInterfaceQuery, IMeasurable, ILayoutable, IShapeView, ITitled, IElementView, IChartBinding, IShapeContainer
    {
        /// <summary>
        /// Created once by _textView; every measure, layout, render, translate and shape call goes
        /// through this same instance.
        /// </summary>
        private ITextView textViewCache;
        /// <summary>
        /// Filled on the first call to BuildTitleStyle and reused after that.
        /// </summary>
        private IStyle2 titleStyleCache;
        public GrapeCity.DataVisualization.Options.ElementType ElementType
        {
            get
            {
                return GrapeCity.DataVisualization.Options.ElementType.LegendTitle;
            }
        }
        public IElementView parent
        {
            get
            {
                // The parent element is the owning legend view.
                return _legendView();
            }
        }
        public string title
        {
            get
            {
                return GetTitle();
            }
        }
        public System.Collections.Generic.List<IShape> shapes
        {
            get
            {
                // A new single-item list is built on each read, holding a shape derived from the
                // text view's current rectangle.
                return new System.Collections.Generic.List<IShape>
                {
                    _shape()
                };
            }
        }
        public ILegendView _legendView()
        {
            return Owner;
        }
        private IStyle2 BuildTitleStyle()
        {
            if (titleStyleCache == null)
            {
                // Text styles are applied from the chart-wide config to the legend's own option,
                // and then the title styles follow in the same order, so title-specific settings
                // are applied last.
                IStyle2 style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
                ChartOptionConverter._applyTextStyleOption(style, _legendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().textStyle);
                ChartOptionConverter._applyTextStyleOption(style, _legendView()._getPlotAreaView()._getDefinition()._plotAreaOption.textStyle);
                ChartOptionConverter._applyTextStyleOption(style, _legendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.textStyle);
                ChartOptionConverter._applyTextStyleOption(style, _legendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.textStyle);
                ChartOptionConverter._applyTextStyleOption(style, _legendView()._option.textStyle);
                ChartOptionConverter._applyTextStyleOption(style, _legendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.titleStyle);
                ChartOptionConverter._applyTextStyleOption(style, _legendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.titleStyle);
                ChartOptionConverter._applyTextStyleOption(style, _legendView()._option.titleStyle);
                titleStyleCache = style;
            }
            return titleStyleCache;
        }
        public GrapeCity.DataVisualization.Options.TextOverflow _textOverflow()
        {
            // The lookup order is the legend's title style, then the plot-area and config legend
            // title styles, then the same three text styles, then the plot-area and config text
            // styles; the first set value stops the search. Example: if only the plot-area text
            // style sets overflow, the six earlier checks miss and the seventh supplies the value.
            TextOverflow? overflow = _legendView()._option.titleStyle.overflow;
            if (!overflow.HasValue)
            {
                overflow = _legendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.titleStyle.overflow;
            }
            if (!overflow.HasValue)
            {
                overflow = _legendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.titleStyle.overflow;
            }
            if (!overflow.HasValue)
            {
                overflow = _legendView()._option.textStyle.overflow;
            }
            if (!overflow.HasValue)
            {
                overflow = _legendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.textStyle.overflow;
            }
            if (!overflow.HasValue)
            {
                overflow = _legendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.textStyle.overflow;
            }
            if (!overflow.HasValue)
            {
                overflow = _legendView()._getPlotAreaView()._getDefinition()._plotAreaOption.textStyle.overflow;
            }
            if (!overflow.HasValue)
            {
                overflow = _legendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().textStyle.overflow;
            }
            // With no source set, the enum's default value is returned, which is the value
            // MeasureContent tests for.
            return EnumHelpers._toNonNullEnum<GrapeCity.DataVisualization.Options.TextOverflow>(overflow, default(GrapeCity.DataVisualization.Options.TextOverflow));
        }
        private HAlign? ResolveAlignment()
        {
            // Uses the same eight-source order as _textOverflow, but the result may stay null and
            // is passed on to the text view as is.
            HAlign? alignment = _legendView()._option.titleStyle.alignment;
            if (!alignment.HasValue)
            {
                alignment = _legendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.titleStyle.alignment;
            }
            if (!alignment.HasValue)
            {
                alignment = _legendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.titleStyle.alignment;
            }
            if (!alignment.HasValue)
            {
                alignment = _legendView()._option.textStyle.alignment;
            }
            if (!alignment.HasValue)
            {
                alignment = _legendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.textStyle.alignment;
            }
            if (!alignment.HasValue)
            {
                alignment = _legendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.textStyle.alignment;
            }
            if (!alignment.HasValue)
            {
                alignment = _legendView()._getPlotAreaView()._getDefinition()._plotAreaOption.textStyle.alignment;
            }
            if (!alignment.HasValue)
            {
                alignment = _legendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().textStyle.alignment;
            }
            return alignment;
        }
        public ITextView _textView()
        {
            if (textViewCache == null)
            {
                // The title text, overflow, style and alignment are read only here, on first use,
                // so later changes to them do not reach the cached view.
                textViewCache = new ChartTextView(this, GetTitle(), _textOverflow(), null, HAlign.Center, VAlign.Middle, BuildTitleStyle(), null, ResolveAlignment(), null);
            }
            return textViewCache;
        }
        protected override string GetGroupName()
        {
            return "LegendItem";
        }
        private string GetTitle()
        {
            return _legendView().title;
        }
        protected override PaddingOption3 GetPadding()
        {
            return PaddingBuilder._buildPadding(null, null, null, null);
        }
        public LegendTitleView(ILegendView a)
        : base(a)
        {
        }
        protected override IMeasureInfo MeasureContent(IRenderSurface a, ISize b)
        {
            // When overflow resolves to the enum default, measuring uses an infinite size, so the
            // offered size b does not constrain the text.
            if (_textOverflow() == default(GrapeCity.DataVisualization.Options.TextOverflow))
            {
                b = new RegionSize(double.PositiveInfinity, double.PositiveInfinity);
            }
            return _textView()._measure(a, b);
        }
        protected override void LayoutChildren(IRenderSurface a, IRectangle b, IRenderState c)
        {
            _textView()._layout(a, b, c);
            // The title's rectangle is added to the render state's legend label list; DrawOverlay
            // adds it again when rendering.
            ArrayExtensions.Push(c._legendsLabels, new IRectangle[]
            {
                b
            });
        }
        protected override void DrawOverlay(IRenderSurface a, IRectangle b, IRenderState c)
        {
            _textView()._render(a, c);
            ArrayExtensions.Push(c._legendsLabels, new IRectangle[]
            {
                b
            });
        }
        public void _translate(double a, double b)
        {
            // Shifts the text view's rectangle by a horizontally and b vertically; the text view
            // is created here if it does not exist yet.
            IRectangle rectangle = _textView()._getRectangle();
            rectangle.Left = rectangle.Left + a;
            rectangle.Top = rectangle.Top + b;
        }
        public IShape _shape()
        {
            IRectangle rectangle = _textView()._getRectangle();
            // Unrotated shape (angle 0) centred on the text rectangle, with that rectangle's width
            // and height.
            return new RotatedShape(rectangle.center.X, rectangle.center.Y, rectangle.width, rectangle.height, 0);
        }
        public override PlotElementInfo _hitTest(IPoint a, int b, IPredicate<PlotElementInfo> c)
        {
            // Only a request for this element's own z-level can hit it; any other level returns
            // null without consulting the base.
            if (_zLevel != b)
            {
                return null;
            }
            IRectangle d = _getRectangle();
            if (d != null && d.contains(a))
            {
                PlotElementInfo e = new PlotElementInfo(a, this, this, GrapeCity.DataVisualization.Options.ElementType.LegendTitle, null);
                // A hit inside the title that the predicate rejects returns null instead of
                // falling through to the base hit test.
                if (c != null && !c.predicate(e))
                {
                    return null;
                }
                return e;
            }
            // Points outside the title's rectangle, or a missing rectangle, are handed to the base
            // hit test.
            return base._hitTest(a, b, c);
        }
        public override IInterfaceQuery queryInterface(string a)
        {
            // Answers for both the "Legend" and "LegendTitle" names; any other name goes to the
            // base.
            if (a == "Legend" || a == "LegendTitle")
            {
                return this;
            }
            return base.queryInterface(a);
        }
    }
}
