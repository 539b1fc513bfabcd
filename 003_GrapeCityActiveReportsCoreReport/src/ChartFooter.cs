/*
 * Chart footer element that measures, lays out, draws and hit-tests one block of text showing the
 * footer title. Each setting is read from the footer's own IFooter options, with the chart-wide
 * config (reached through Owner's definition) as the fallback or as the layer applied first. The
 * text style, the text view and the element style are each built on first use and cached, so later
 * measure, layout and render calls all share one ChartTextView. _measure gets a size from the base
 * measurement and then overrides it with the width, height and max-height options. Rendering also
 * records the text rectangle in the render state's header label list.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartFooter : StyledChartElement<IChartView>, FooterView, IRectangleView, IView, IInterfaceQuery, IMeasurable, ILayoutable, IRectangularBounds, IStyleHolder, IElementView, IChartBinding, ITitle, IShapeContainer
    {
        /// <summary>
        /// Created by _getTextView on first use and reused afterwards; nothing in this class clears
        /// it, so the view keeps the title and options read at that first call.
        /// </summary>
        private ITextView? _textView;
        /// <summary>
        /// Cache for _getTextStyle, filled on its first call.
        /// </summary>
        private IStyle2? _textStyle;
        protected readonly IFooter _option;

        public ChartFooter(IChartView area, IFooter headerOrFooterDvtControllerOption) : base(area)
        {
            _option = headerOrFooterDvtControllerOption;
        }

        /// <summary>
        /// Chart-wide config that supplies values the footer's own options leave unset.
        /// </summary>
        protected IChartConfig _getConfigOption()
        {
            return Owner._getDefinition()._dvConfigOption;
        }

        /// <summary>
        /// Rebuilt from the current rectangle's center, width and height on every call, so it
        /// follows the latest layout.
        /// </summary>
        public IShape _shape()
        {
            return new RotatedShape(_getRectangle().center.X, _getRectangle().center.Y, _getRectangle().width, _getRectangle().height, 0);
        }

        private string? _getTitle()
        {
            return _option.title;
        }

        protected override string GetGroupName()
        {
            return "cov";
        }

        /// <summary>
        /// Footer overflow first, then the config's; if both are null, _toNonNullEnum is given
        /// Visible as the value to use.
        /// </summary>
        public TextOverflow _textOverflow()
        {
            var option = _option.textStyle.overflow;
            if (option == null)
                option = _getConfigOption().textStyle.overflow;
            return EnumHelpers._toNonNullEnum(option, TextOverflow.Visible);
        }

        /// <summary>
        /// Same fallback order as _textOverflow, but the result may still be null.
        /// </summary>
        private HAlign? _textAlignment()
        {
            var option = _option.textStyle.alignment;
            if (option == null)
                option = _getConfigOption().textStyle.alignment;
            return option;
        }

        private IStyle2 _getTextStyle()
        {
            if (_textStyle == null)
            {
                // The chart-wide config text style is applied first and the footer's own after it,
                // so the footer's settings are laid on top.
                var style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                ChartOptionConverter._applyTextStyleOption(style, _getConfigOption().textStyle);
                ChartOptionConverter._applyTextStyleOption(style, _option.textStyle);
                _textStyle = style;
            }
            return _textStyle;
        }

        protected ITextView _getTextView()
        {
            if (_textView == null)
                _textView = new ChartTextView(this, _getTitle(), _textOverflow(), _option.padding, _option.hAlign, _option.vAlign, _getTextStyle(), null, _textAlignment(), null);
            return _textView;
        }

        /// <summary>
        /// Width starts as the full available width and height as the full available height, then
        /// the options narrow them before and after the base measurement.
        /// </summary>
        public override IMeasureInfo _measure(IRenderSurface dvgRender, ISize area)
        {
            var width = area.width;
            var widthAuto = false;
            var widthSpecified = _option.width;
            if (widthSpecified != null)
                switch (widthSpecified.type)
                {
                    // The calc type with the enum's default value marks an automatic width, so the
                    // measured width is kept instead of being overwritten below.
                    case ValueOptionType.HeaderFooterWidthCalc when EnumHelpers._equalWithEnum<HeaderFooterWidthOptionType>(widthSpecified.value, default(HeaderFooterWidthOptionType)):
                        width = ChartDataLoader.GetDoubleValue(39);
                        widthAuto = true;
                        break;
                    case ValueOptionType.Number:
                        width = (double)widthSpecified.value;
                        break;
                    case ValueOptionType.Percentage:
                        // A percentage is a fraction of the available width, e.g. 0.25 of 800
                        // gives 200.
                        width = (double)widthSpecified.value * area.width;
                        break;
                }

            var height = area.height;

            var heightAuto = false;
            var maxHeight = ChartDataLoader.GetDoubleValue(39);
            var maxHeightSpecified = _option.maxHeight;
            var heightSpecified = _option.height;
            // A plain height only applies when no max height is given; it is then forced onto the
            // result after measuring.
            if (maxHeightSpecified == null && heightSpecified != null)
                switch (heightSpecified.type)
                {
                    case ValueOptionType.Percentage:
                        height = (double)heightSpecified.value * area.height;
                        heightAuto = true;
                        break;
                    case ValueOptionType.Number:
                        height = (double)heightSpecified.value;
                        heightAuto = true;
                        break;
                }
            else if (maxHeightSpecified != null)
                switch (maxHeightSpecified.type)
                {
                    // A max height sets both the available height and the clamp limit, e.g. 0.2 of
                    // an area 500 high gives 100 for each.
                    case ValueOptionType.Percentage:
                        height = maxHeight = (double)maxHeightSpecified.value * area.height;
                        break;
                    case ValueOptionType.Number:
                        height = maxHeight = (double)maxHeightSpecified.value;
                        break;
                }

            // Measures with the adjusted width and height as the available size.
            var measure = base._measure(dvgRender, new RegionSize(width, height));
            if (widthAuto == false)
                measure.Size.width = width;
            // The clamp wins over a fixed height: with limit 100, a measured 140 becomes 100,
            // while 60 stays 60 unless a plain height was set.
            if (measure.Size.height > maxHeight)
                measure.Size.height = maxHeight;
            else if (heightAuto)
                measure.Size.height = height;

            return measure;
        }

        protected override IMeasureInfo MeasureContent(IRenderSurface dvgRender, ISize area)
        {
            return _getTextView()._measure(dvgRender, area);
        }

        protected override void LayoutChildren(IRenderSurface dvgRender, IRectangle rectangle, IRenderState dvtRender)
        {
            _getTextView()._layout(dvgRender, rectangle, dvtRender);
        }

        protected override void DrawOverlay(IRenderSurface dvgRender, IRectangle rectangle, IRenderState renderCore)
        {
            // Works on a clone of the rectangle, so building the clip region cannot change the
            // element's own rectangle.
            var cachedRectangle = _getRectangle().clone();
            IRegion? rectangleRegion = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(new double?(cachedRectangle.Left), new double?(cachedRectangle.Top), new double?(cachedRectangle.width), new double?(cachedRectangle.height));

            // Outside its own z-level the text is drawn directly, without the grouped region.
            if (_zLevel != renderCore._currentZLevel)
            {
                render1(dvgRender);
                return;
            }

            dvgRender.drawGroup(null, rectangleRegion, null, new RenderCallback(render1));
            void render1(IRenderSurface dvgRender1)
            {
                _getTextView()._render(dvgRender1, renderCore);
                // Each render appends the text view's rectangle to the shared header label list.
                ArrayExtensions.Push(renderCore._headerLabels, new IRectangle[] { _getTextView()._getRectangle() });
            }
        }

        public override PlotElementInfo? _hitTest(IPoint hitTestPoint, int zLevel, IPredicate<PlotElementInfo>? filter)
        {
            // Only answers for its own z-level; other levels get null without checking the base.
            if (_zLevel != zLevel)
                return null;
            var rectangle = _getRectangle();
            if (rectangle != null && rectangle.contains(hitTestPoint))
            {
                var cmpHitTestResult = new PlotElementInfo(hitTestPoint, this, this, ElementType.XAxis, null);
                // A filter that rejects the hit yields null rather than falling through to the
                // base test.
                if (filter != null && !filter.predicate(cmpHitTestResult))
                    return null;
                return cmpHitTestResult;
            }
            return base._hitTest(hitTestPoint, zLevel, filter);
        }

        public override IStyle2 _getStyle()
        {
            // Built once: default border and no fill first, then config style, then the footer's
            // own style on top.
            if (Style == null)
            {
                Style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                StyleBuilder._applyStyle(Style, BorderStyles._defaultBorderStyle());
                StyleBuilder._applyFill(Style, ChartColor.None());
                ChartOptionConverter._applyStyleOption(Style, _getConfigOption().style);
                ChartOptionConverter._applyStyleOption(Style, _option.style);
            }
            return Style;
        }

        public string title => _getTitle();

        /// <summary>
        /// Creates a new one-element list on each access.
        /// </summary>
        public List<IShape> shapes => new List<IShape>(1)
        {
            _shape()
        };

        public ElementType ElementType => ElementType.XAxis;

        public IElementView parent => Owner;

        public override IInterfaceQuery? queryInterface(string qit)
        {
            // Answers only these three identifiers, returning null for all others without asking
            // the base class.
            if (qit == TextResources.DecodeText("", 60815) || qit == TextResources.DecodeText("", 63159) || qit == TextResources.DecodeText("", 58561))
                return this;
            return null;
        }
    }
}
