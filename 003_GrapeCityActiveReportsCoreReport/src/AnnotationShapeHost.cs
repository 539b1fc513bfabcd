/*
 * Binds a plot definition and a ChartOverlay to the generic annotation overlay definition and adds
 * no behaviour of its own.
 */
using GrapeCity.ActiveReports.Core.ComponentModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <internalapi/>
    internal class AnnotationShapeHost : AnnotationOverlayDefinition<ChartOverlay>
    {
        public AnnotationShapeHost(IPlotDefinition2 definition, ChartOverlay overlay) : base(definition, overlay)
        {
        }
    }
}
