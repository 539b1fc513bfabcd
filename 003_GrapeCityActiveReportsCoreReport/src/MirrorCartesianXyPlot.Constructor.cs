using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	// The mirrored cartesian xy coordinate system definition, of its chart type; its views are built by the view
	// builder given, else by ForwardDirectionViewBuilderC (the cartesian view whose axes run forward and mirrored).
	internal partial class MirrorCartesianXyPlot
	{
		public MirrorCartesianXyPlot(IPlotAreaDefinition plotArea, HAlign? horizontalAlign, VAlign? verticalAlign, ICoordinateSystemViewBuilder viewBuilder)
			: base(plotArea, ChartType, horizontalAlign, verticalAlign, viewBuilder ?? ForwardDirectionViewBuilderC._viewBuilder)
		{
		}
	}
}
