/*
 * Draws a legend entry as a gradient-filled bar with a tick and a formatted label for each
 * supplied value. _measure must run first, because it builds the ticks and the ColorBarLayout and
 * stores them in fields that _layout and RenderContent then read. Until then those fields are
 * null. _layout moves the measured layout to its assigned rectangle and places the ticks, and
 * RenderContent draws the bar, then every tick mark, then every label.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendColorBarView : LegendItemViewBase
    {
        /// <summary>
        /// Fill for the bar, set on the surface by ApplyBarStyle.
        /// </summary>
        private readonly ILinearGradient gradient;
        /// <summary>
        /// One tick is built per entry, in list order, during _measure.
        /// </summary>
        private readonly System.Collections.Generic.List<double> values;
        private ColorBarLayout layout;
        private System.Collections.Generic.List<LegendTick> ticks;
        /// <summary>
        /// Format pattern for tick labels; when null, FormatValue falls back to the formatter's
        /// default number format.
        /// </summary>
        private readonly string labelFormat;
        public LegendColorBarView(ILegendView a, ILinearGradient b, System.Collections.Generic.List<double> c, string d)
        : base(a)
        {
            gradient = b;
            values = c;
            labelFormat = d;
        }
        private double MeasureLabelHeight(IRenderSurface a)
        {
            // Label height comes from a fixed sample string, so it does not depend on the actual
            // label texts.
            return a.measureSingleLineString("123").height;
        }
        private void ApplyBarStyle(IRenderSurface a)
        {
            StyleBuilder._applyStyle(a, BorderStyles._defaultLineStyle());
            // Set after the default line style so that the bar is filled with the gradient.
            a.fill = gradient;
        }
        private void ApplyTextStyle(IRenderSurface a)
        {
            IStyle2 style = BuildTextStyle();
            if (style != null)
            {
                StyleBuilder._applyAllStyle(a, style);
            }
        }
        public override IMeasureInfo _measure(IRenderSurface a, ISize b = null)
        {
            System.Collections.Generic.List<LegendTick> measuredTicks;
            ColorBarLayout barLayout;
            bool isHorizontal = false;
            ApplyBarStyle(a);
            a.beginTransform();
            // An orientation value of 0 is treated as horizontal, and this flag is passed to every
            // tick and to the layout.
            isHorizontal = ((int)GetOwnerView()._orientation() == 0);
            measuredTicks = ArrayExtensions.Map(values, new System.Func<double, LegendTick>(value => new LegendTick(value, FormatValue((AggregateValue)value), isHorizontal)));
            // Text style is applied before the ticks measure themselves, so label sizes use the
            // legend's text style.
            ApplyTextStyle(a);
            foreach (var tick in measuredTicks)
            {
                tick._measure(a);
            }
            var labelHeight = MeasureLabelHeight(a);
            barLayout = new ColorBarLayout(measuredTicks, labelHeight, isHorizontal);
            barLayout._init(a);
            // Kept for _layout and RenderContent, which reuse this measurement instead of
            // measuring again.
            layout = barLayout;
            ticks = measuredTicks;
            a.restoreTransform();
            return new MeasureResult(barLayout.size.clone());
        }
        private string FormatValue(AggregateValue a)
        {
            // The formatter comes from the plot area's plugin collection; if none is found the
            // label is null.
            IFormatter formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, GetOwnerView()._getPlotAreaView()._getDefinition()._pluginCollection);
            if (formatter != null)
            {
                string pattern = labelFormat;
                if (labelFormat == null)
                {
                    pattern = formatter.defaultFormat(DataType.Number, false);
                }
                // If neither labelFormat nor a default pattern exists, the label is null.
                if (pattern != null)
                {
                    return formatter.format(pattern, a, null);
                }
            }
            return null;
        }
        public override void _layout(IRectangle a)
        {
            // Moves the layout built in _measure to the rectangle's top-left corner before tick
            // positions are computed.
            layout._translateTo(a.Left, a.Top);
            layout._layoutTicks();
        }
        protected override void RenderContent(IRenderSurface a, IRenderState b)
        {
            a.beginTransform();
            ApplyBarStyle(a);
            ApplyTextStyle(a);
            RenderBar(a, b);
            // All tick marks are drawn before any label, so labels paint over ticks where they
            // overlap.
            foreach (var tick in ticks)
            {
                tick._renderTick(a);
            }
            foreach (var tick in ticks)
            {
                tick._renderLabel(a);
            }
            a.restoreTransform();
        }
        private void RenderBar(IRenderSurface a, IRenderState b)
        {
            IRectangle barRect;
            a.beginTransform();
            barRect = layout._getBarRect();
            a.drawRect(barRect.Left, barRect.Top, barRect.width, barRect.height, null, null);
            // Orientation 0 adds a line along the bar's top edge; any other value adds it along
            // the right edge.
            if ((int)GetOwnerView()._orientation() == 0)
            {
                a.drawLine(barRect.Left, barRect.Top, barRect.right, barRect.Top, null, null);
            }
            else
            {
                a.drawLine(barRect.right, barRect.Top, barRect.right, barRect.bottom, null, null);
            }
            a.restoreTransform();
        }
    }
}
