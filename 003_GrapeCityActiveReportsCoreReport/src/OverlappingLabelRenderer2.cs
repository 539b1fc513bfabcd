/*
 * Renders data labels for the donut points of a sunburst plot and passes the plot's
 * overlapping-label option to the base renderer. A label is drawn only when its point view has a
 * model, is visible and is first in its collection.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class OverlappingLabelRenderer2 : OverlappingLabelRenderer
	{
		public OverlappingLabelRenderer2(ISunburstPlotView plotView) : base(plotView._dataPointDataLabelOption().overlappingLabels)
		{
		}
		protected override void _renderDataLabelViewListItem(IRenderSurface surface, IRenderState state, ILabelView label)
		{
			DonutPointView pointView = (label as IPointLabelView)._getPointView() as DonutPointView;
			if (pointView._isEmptyModel() || !pointView._isVisible())
			{
				return;
			}
			// Only the point at index 0 of the collection reached through the point view draws its
			// label; labels for the other points are skipped here.
			if ((pointView.queryInterface("gcBackRef_0FA92A0814C0F72CD4C6A3F1") as IViewCollection)._indexOf(pointView) == 0)
			{
				label._render(surface, state);
			}
		}
	}
}
