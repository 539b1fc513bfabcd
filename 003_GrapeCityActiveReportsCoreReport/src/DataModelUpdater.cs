/*
 * Provides the shared base for legend initializers that pair a legend host with its descriptor:
 * Init runs the subclass's InitializeLegend and then UpdateLegend against the same renderer, in
 * that order. The helpers all read from the descriptor's plot definition to build the legend
 * symbol view, pick a color iterator and fetch the value color provider, and they apply the
 * legend's adopter only when it has one.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class DataModelUpdater<T0, T1> : ILegendInitializer
        where T0 : ILegendDefinitionHost
        where T1 : ILegendDescriptor
    {
        protected readonly T0 _legend;

        protected readonly T1 _definition;

        protected abstract void InitializeLegend(IPlotView2 renderer);

        protected abstract void UpdateLegend(IPlotView2 renderer);

        public DataModelUpdater(T0 legend, T1 definition)
        {
            this._legend = legend;
            this._definition = definition;
        }

        public void Init(IPlotView2 renderer)
        {
            this.InitializeLegend(renderer);
            this.UpdateLegend(renderer);
        }

        protected ILegendSymbol BuildLegendSymbol()
        {
            var builder = this._definition._getPlotDefinition()._legendSymbolViewBuilder;
            return builder._buildLegendSymbolView(this._definition._getPlotDefinition());
        }

        protected void ApplyLegendAdopter(IPlotView2 renderer)
        {
            if ((!(this._legend._getLegendAdopter() == null)))
            {
                this._legend._getLegendAdopter()._apply(renderer, (ILegend)this._legend);
            }
        }

        protected IColorIterator GetColorIterator(IPlotView2 renderer)
        {
            // The plot definition's own iterator takes precedence, and the renderer's iterator is
            // used only when the definition returns null.
            var iterator = this._definition._getPlotDefinition()._getColorIterator();
            if ((iterator == null))
            {
                iterator = renderer._colorIterator;
            }

            return iterator;
        }

        protected IValueColorProvider GetValueColorProvider()
        {
            return this._definition._getPlotDefinition()._valueColorProvider;
        }
    }
}
