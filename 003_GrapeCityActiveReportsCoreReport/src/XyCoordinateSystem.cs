/*
 * A coordinate system definition of type Xy. It passes its orientations to the base together with
 * the shared CoordinateSystemViewFactory that builds its views.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class XyCoordinateSystem : CoordinateSystemDefinitionBase
	{
		public const string _type = "Xy";

		public XyCoordinateSystem(IPlotAreaDefinition plotAreaDefinition, HAlign? contentOrientation, VAlign? textOrientation)
			: base(plotAreaDefinition, _type, contentOrientation, textOrientation, CoordinateSystemViewFactory.Instance)
		{
		}
	}
}
