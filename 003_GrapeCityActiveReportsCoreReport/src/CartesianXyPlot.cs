using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	// The cartesian xy coordinate system definition, of its chart type; its views are built by the view builder
	// given, else by CartesianSystemViewBuilder.
	internal partial class CartesianXyPlot
	{
		public CartesianXyPlot(IPlotAreaDefinition plotArea, HAlign? horizontalAlign, VAlign? verticalAlign, ICoordinateSystemViewBuilder viewBuilder)
			: base(plotArea, ChartType, horizontalAlign, verticalAlign, viewBuilder ?? CartesianSystemViewBuilder._viewBuilder)
		{
		}
	}
}
