using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DefaultOverlayLegendDataModelBuilder : IOverlayLegendBuilderHost, IInterfaceQuery
    {
        public ILegend _buildOverlayLegendDataModel(IPlotDefinition2 plotDefinition)
        {
            crh overlayDefinition = FindLegendOverlayDefinition(plotDefinition._overlayDefinitions());
            if (overlayDefinition != null)
            {
                return new LegendItemsView(overlayDefinition);
            }
            return null;
        }

        protected crh FindLegendOverlayDefinition(List<IOverlayDefinition> overlays)
        {
            List<crh> definitions = new List<crh>();
            foreach (IOverlayDefinition overlay in overlays)
            {
                if (overlay is ILegendOverlayHost legendOverlay)
                {
                    ArrayExtensions.Push(definitions, new crh[] { legendOverlay._legendOverlayDefinition as crh });
                }
            }
            return FirstOrNull(definitions);
        }

        private crh FirstOrNull(List<crh> definitions)
        {
            if (definitions.Count == 0)
            {
                return null;
            }
            return ArrayExtensions.Get(definitions, 0);
        }

        public IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("", 59769))
            {
                return this;
            }
            return null;
        }
    }
}
