/*
 * Point annotation definition: it ties ISizedLabel options to the shared annotation overlay logic.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{ 
	internal class PointOverlayDefinition: AnnotationOverlayDefinition<ISizedLabel>
	{
		public PointOverlayDefinition(IPlotDefinition2 plot, ISizedLabel option) : base(plot, option) { }
	}
}
