/*
 * Supplies the legend layer definition. It builds front legend layers with a
 * LegendLayerViewBuilder and has no back-layer builder.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendViewFactory : ILegendLayerDefinition
    {
        private readonly ILegendOptions _options;
        ILegendLayerViewBuilder _frontBuilder;
        ILegendLayerViewBuilder _backBuilder;

        public LegendViewFactory(ILegendOptions options)
        {
            _options = options;

            _frontLegendLayerViewBuilder = new LegendLayerViewBuilder(options);
            // The private setters fix both builders at construction; the back builder stays null.
            _backLegendLayerViewBuilder = null;
        }

        public ILegendLayerViewBuilder _frontLegendLayerViewBuilder
        {
            get { return _frontBuilder; }
            private set { _frontBuilder = value; }
        }

        public ILegendLayerViewBuilder _backLegendLayerViewBuilder
        {
            get { return _backBuilder; }
            private set { _backBuilder = value; }
        }

        public ILegendViewBuilder _getLegendViewBuilder()
        {
            // Each call returns a new LegendViewFactory2 that shares the same options.
            return new LegendViewFactory2(_options);
        }
    }
}
