using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{ 
	internal class TextOverlayDefinition: AnnotationOverlayDefinition<IImageLabel>
	{
		public TextOverlayDefinition(IPlotDefinition2 plot, IImageLabel option) : base(plot, option) { }
	}
}
