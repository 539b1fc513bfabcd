/*
 * Default legend view builder. For an available legend it creates a LinearColorLegendView for
 * linear color legends or an ItemizedLegendView for itemized legends that have items, and null
 * otherwise.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendViewBase3 : ILegendViewBuilder, IInterfaceQuery
    {
        /// <summary>
        /// The linear color check runs first, so a legend implementing both interfaces gets the
        /// color view. An itemized legend with zero items yields no view.
        /// </summary>
        public ILegendView _buildLegendView(IPlotView2 plotView, ILegend legend)
        {
            if (legend._getAvailable())
            {
                if (legend is ILinearColorLegend linearColorLegend)
                {
                    return CreateLinearColorLegendView(plotView, linearColorLegend);
                }
                if (legend is IItemizedLegend itemizedLegend)
                {
                    if (itemizedLegend._items().Count == 0)
                    {
                        return null;
                    }
                    return CreateLegendView(plotView, itemizedLegend);
                }
            }
            return null;
        }

        /// <summary>
        /// Because this is virtual, a subclass can swap the itemized view type; the linear color
        /// view has no such hook.
        /// </summary>
        protected virtual ILegendView CreateLegendView(IPlotView2 plotView, IItemizedLegend legend)
        {
            return new ItemizedLegendView(plotView, legend);
        }

        protected ILegendView CreateLinearColorLegendView(IPlotView2 plotView, ILinearColorLegend legend)
        {
            return new LinearColorLegendView(plotView, legend);
        }

        /// <summary>
        /// Returns this builder only when the requested type equals the resource text from
        /// TextResources.
        /// </summary>
        public IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("", 59729))
            {
                return this;
            }
            return null;
        }
    }
}
