/*
 * An annotation overlay whose option is an image label; it passes the plot and the option to its
 * base.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{ 
	internal class TextOverlayDefinition2: AnnotationOverlayDefinition<IImageLabel>
	{
		public TextOverlayDefinition2(IPlotDefinition2 plot, IImageLabel option) : base(plot, option) { }
	}
}
