/*
 * Built-in overlay legend builder: it scans a plot definition's overlays for the first one that
 * hosts a legend overlay definition and wraps it in a LegendItemsView. It returns null when there
 * is none, so a registry looping over builders moves on to the next one.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DefaultOverlayLegendDataModelBuilder : IOverlayLegendBuilderHost, IInterfaceQuery
    {
        public ILegend _buildOverlayLegendDataModel(IPlotDefinition2 plotDefinition)
        {
            ILegendOverlayDefinition overlayDefinition = FindLegendOverlayDefinition(plotDefinition._overlayDefinitions());
            if (overlayDefinition != null)
            {
                return new LegendItemsView(overlayDefinition);
            }
            return null;
        }

        /// <summary>
        /// Collects each overlay implementing ILegendOverlayHost in list order. The as cast gives
        /// null for a host whose definition is not an ILegendOverlayDefinition, so that host adds a
        /// null entry, and that entry can come out as the first.
        /// </summary>
        protected ILegendOverlayDefinition FindLegendOverlayDefinition(List<IOverlayDefinition> overlays)
        {
            List<ILegendOverlayDefinition> definitions = new List<ILegendOverlayDefinition>();
            foreach (IOverlayDefinition overlay in overlays)
            {
                if (overlay is ILegendOverlayHost legendOverlay)
                {
                    ArrayExtensions.Push(definitions, new ILegendOverlayDefinition[] { legendOverlay._legendOverlayDefinition as ILegendOverlayDefinition });
                }
            }
            return FirstOrNull(definitions);
        }

        /// <summary>
        /// Returns null for an empty list instead of reading element 0.
        /// </summary>
        private ILegendOverlayDefinition FirstOrNull(List<ILegendOverlayDefinition> definitions)
        {
            if (definitions.Count == 0)
            {
                return null;
            }
            return ArrayExtensions.Get(definitions, 0);
        }

        /// <summary>
        /// Returns this builder only when the requested type equals the resource text from
        /// TextResources; any other type yields null.
        /// </summary>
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
