/*
 * Gives the fallback legend layer setup: a FrontLegendLayerViewBuilder for legends placed on the
 * plot, a BackLegendLayerViewBuilder for legends docked at the edges, and a LegendViewBase3 as
 * legend view builder. The two layer builders are made once in the constructor and can't be
 * replaced from outside, since their setters are private.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DefaultLegendLayerDefinition : ILegendLayerDefinition
    {
        private ILegendLayerViewBuilder frontLegendLayerViewBuilder;
        private ILegendLayerViewBuilder backLegendLayerViewBuilder;
        public DefaultLegendLayerDefinition()
        {
            _frontLegendLayerViewBuilder = new FrontLegendLayerViewBuilder();
            _backLegendLayerViewBuilder = new BackLegendLayerViewBuilder();
        }

        public ILegendLayerViewBuilder _frontLegendLayerViewBuilder
        {
            get
            {
                return frontLegendLayerViewBuilder;
            }

            private set
            {
                frontLegendLayerViewBuilder = value;
            }
        }

        public ILegendLayerViewBuilder _backLegendLayerViewBuilder
        {
            get
            {
                return backLegendLayerViewBuilder;
            }

            private set
            {
                backLegendLayerViewBuilder = value;
            }
        }

        public virtual ILegendViewBuilder _getLegendViewBuilder()
        {
            // A new instance is made on every call, and nothing is cached.
            return new LegendViewBase3();
        }
    }
}
