/*
 * Common base for legend item views: it holds the owning legend view and gives subclasses its
 * layered text style and icon color, while each subclass supplies its own measuring and layout.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class LegendItemViewBase : ChartElement3<ILegendView>
    {
        public abstract IMeasureInfo _measure(IRenderSurface a, ISize b);
        public abstract void _layout(IRectangle a);
        public LegendItemViewBase(ILegendView a)
        : base(a)
        {
        }
        protected ILegendView GetOwnerView()
        {
            return Owner;
        }
        protected IStyle2 BuildTextStyle()
        {
            // Starts from an empty style, then applies text options from the chart-wide config
            // down to this legend's own option. The order is the reverse of the fallback chain
            // LegendTitleView walks for overflow and alignment.
            IStyle2 style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
            ChartOptionConverter._applyTextStyleOption(style, GetOwnerView()._getPlotAreaView()._getDefinition()._getDvConfigOption().textStyle);
            ChartOptionConverter._applyTextStyleOption(style, GetOwnerView()._getPlotAreaView()._getDefinition()._plotAreaOption.textStyle);
            ChartOptionConverter._applyTextStyleOption(style, GetOwnerView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.textStyle);
            ChartOptionConverter._applyTextStyleOption(style, GetOwnerView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.textStyle);
            ChartOptionConverter._applyTextStyleOption(style, GetOwnerView()._option.textStyle);
            return style;
        }
        protected IColor GetIconColor()
        {
            // Falls back to the default style color when the legend view supplies no icon color.
            if (GetOwnerView()._iconColor() != null)
            {
                IColor color = GetOwnerView()._iconColor();
                if (color != null)
                {
                    return color;
                }
            }
            return ChartColor._defaultStyleColor();
        }
    }
}
