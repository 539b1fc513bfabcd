/*
 * Supplies the text label of a legend item, whose text is the owning item's title. Measuring,
 * layout, drawing and hit testing all go through one ChartTextView that GetLabelView creates on
 * first use and caches. The text style, hover style, overflow mode and alignment are resolved from
 * several option layers when that view is created, and the two styles are cached separately.
 * Layout and draw also record the label rectangle in the render state's _legendsLabels list. Hover
 * changes reach the text view only when the flag really changes, and ResetLabelView makes the next
 * access build a fresh view.
 */
using GrapeCity.ActiveReports.Rendering.Shapes;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Core;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Render;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendItemLabelViewBase : ChartElement4<IView>, ILegendItemLabelView, IRectangleView, IView, IInterfaceQuery, IHoverable, IMeasurable, ILayoutable, ILabelText, IElementView, IChartBinding, IShapeContainer
    {
        /// <summary>
        /// Null until the first GetLabelView call, and again after ResetLabelView.
        /// </summary>
        private ITextView labelView;

        /// <summary>
        /// Built once by GetTextStyle; ResetLabelView leaves it in place, so a rebuilt text view
        /// reuses the same resolved style, and the hover style below behaves the same way.
        /// </summary>
        private IStyle2 labelTextStyle;

        private IStyle2 labelHoverStyle;

        private bool isHover;

        public LegendItemLabelViewBase(IView owner)
            : base(owner)
        {
        }

        protected void RefreshHover()
        {
            GetLabelView()._updateHover(_isHover());
        }

        private ILegendItemView GetLegendItem()
        {
            // Yields null when the owner is not a legend item, and every caller dereferences the
            // result at once, so the owner must be an ILegendItemView, which the builder always
            // passes.
            return Owner as ILegendItemView;
        }

        protected void ResetLabelView()
        {
            labelView = null;
        }

        protected ITextView GetLabelView()
        {
            if (labelView == null)
            {
                // Text, overflow, padding, styles and alignment are read only at this point, so
                // later option changes reach the label only after ResetLabelView.
                labelView = new ChartTextView(this, text, _textOverflow(), GetPadding(), HAlign.Left, VAlign.Middle, GetTextStyle(), GetHoverStyle(), GetTextAlignment());
            }
            return labelView;
        }

        private IStyle2 GetTextStyle()
        {
            if (labelTextStyle == null)
            {
                // Starts from an empty style, then applies the layers in order from the global
                // config, the plot area, the config legend, the plot area legend and the legend
                // view to the item's own text style, so the item's style is applied last.
                IStyle2 style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                ChartOptionConverter._applyTextStyleOption(style, GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().textStyle);
                ChartOptionConverter._applyTextStyleOption(style, GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.textStyle);
                ChartOptionConverter._applyTextStyleOption(style, GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.textStyle);
                ChartOptionConverter._applyTextStyleOption(style, GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.textStyle);
                ChartOptionConverter._applyTextStyleOption(style, GetLegendItem()._getLegendView()._option.textStyle);
                ChartOptionConverter._applyTextStyleOption(style, GetLegendItem()._textStyle());
                labelTextStyle = style;
            }
            return labelTextStyle;
        }

        private IStyle2 GetHoverStyle()
        {
            if (labelHoverStyle == null)
            {
                // Hover styling uses only the three legend-level hoverStyle layers (config legend,
                // plot area legend, legend view) and no item-level layer.
                labelHoverStyle = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                ChartOptionConverter._applyTextStyleOption(labelHoverStyle, GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.hoverStyle);
                ChartOptionConverter._applyTextStyleOption(labelHoverStyle, GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.hoverStyle);
                ChartOptionConverter._applyTextStyleOption(labelHoverStyle, GetLegendItem()._getLegendView()._option.hoverStyle);
            }
            return labelHoverStyle;
        }

        private HAlign? GetTextAlignment()
        {
            // Unlike the text style layering, alignment is looked up from most specific to most
            // general and stops at the first set value: legend view, plot area legend, config
            // legend, plot area, config. The item's own style is not consulted, and the result
            // stays null if no layer sets it.
            HAlign? hAlign = GetLegendItem()._getLegendView()._option.textStyle.alignment;
            if (!hAlign.HasValue)
            {
                hAlign = GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.textStyle.alignment;
            }
            if (!hAlign.HasValue)
            {
                hAlign = GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.textStyle.alignment;
            }
            if (!hAlign.HasValue)
            {
                hAlign = GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.textStyle.alignment;
            }
            if (!hAlign.HasValue)
            {
                hAlign = GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().textStyle.alignment;
            }
            return hAlign;
        }

        private IShape BuildLabelShape()
        {
            IRectangle val = GetLabelView()._getRectangle();
            return new RotatedShape(val.center.X, val.center.Y, val.width, val.height, 0);
        }

        protected override PaddingOption3 GetPadding()
        {
            // Every side of the padding is left unset.
            return PaddingBuilder._buildPadding(null, null, null, null);
        }

        protected override IMeasureInfo MeasureContent(IRenderSurface surface, ISize size)
        {
            ITextView view = GetLabelView();
            // Assigned before each measure, so a filtered-out item gets its special label style
            // and an item that is no longer filtered gets null, clearing the style from an earlier
            // pass.
            view._externalStyle = GetExternalStyle(GetLegendItem());
            return view._measure(surface, size);
        }

        private IStyle2 GetExternalStyle(ILegendItemView item)
        {
            if (item.Data._filtered)
            {
                return item._getFilteredOutLabelStyle();
            }
            return null;
        }

        protected override void LayoutChildren(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
            GetLabelView()._layout(surface, rectangle, state);
            // The rectangle is appended on every layout and again on every draw, so a pass that
            // does both adds it twice.
            state._legendsLabels.Add(rectangle);
        }

        protected override void DrawOverlay(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
            GetLabelView()._render(surface, state);
            state._legendsLabels.Add(rectangle);
        }

        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
        {
            if (_zLevel != zLevel) return null;
            PlotElementInfo info = null;
            IRectangle val = GetLabelView()._getRectangle();
            if (val != null && val.contains(point))
            {
                PlotElementInfo candidate = new PlotElementInfo(point, this, this, ElementType.LegendItemLabel);
                // A point on the label that the predicate rejects yields null without trying the
                // base class.
                if (predicate == null || (predicate != null && predicate.predicate(candidate)))
                {
                    info = candidate;
                }
                return info;
            }
            return base._hitTest(point, zLevel, predicate);
        }

        public ElementType ElementType
        {
            get
            {
                return ElementType.LegendItemLabel;
            }
        }

        public IElementView parent
        {
            get
            {
                return GetLegendItem();
            }
        }

        public string text
        {
            get
            {
                return GetLegendItem().title;
            }
        }

        public List<IShape> shapes
        {
            get
            {
                return new List<IShape>
                {
                    BuildLabelShape()
                };
            }
        }
        public TextOverflow _textOverflow()
        {
            TextOverflow? textOverflow = GetLegendItem()._getLegendView()._option.textStyle.overflow;
            if (!textOverflow.HasValue)
            {
                textOverflow = GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.textStyle.overflow;
            }
            if (!textOverflow.HasValue)
            {
                textOverflow = GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.textStyle.overflow;
            }
            if (!textOverflow.HasValue)
            {
                textOverflow = GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.textStyle.overflow;
            }
            if (!textOverflow.HasValue)
            {
                textOverflow = GetLegendItem()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().textStyle.overflow;
            }
            // Overflow falls back through the same layers in the same order as alignment, and Wrap
            // is used when none of them sets it.
            return EnumHelpers._toNonNullEnum(textOverflow, TextOverflow.Wrap);
        }

        public bool _isHover()
        {
            return isHover;
        }

        public void _updateHover(bool hover)
        {
            // Skipping equal values avoids a needless refresh of the text view.
            if (isHover != hover)
            {
                isHover = hover;
                RefreshHover();
            }
        }

        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == "query.ext.element.hover" || name == "ext.element.hover")
            {
                return this;
            }
            return base.queryInterface(name);
        }
    }
}
