/*
 * Chooses the label layouter for a plot view. Cartesian views in axis mode 3 or 1, and all
 * non-Cartesian views, get LabelLayout2; every other Cartesian view gets PointLabelLayout3.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LayoutFactory
	{
		public static IRenderLayouter build(IPlotViewBase plotView, IDataLabelLayout dataLabelLayout)
		{
			if (((object)(plotView) is ICartesianPlotView))
			{
				var cartesianView = ((ICartesianPlotView)(object)(plotView));
				var axisMode = cartesianView._getCartesianPlotDefinition()._getAxisMode();
				if ((((int)(axisMode) == 3)) || (((int)(axisMode) == 1)))
				{
					return new LabelLayout2(plotView, dataLabelLayout);
				}

				return new PointLabelLayout3(cartesianView, dataLabelLayout);
			}

			return new LabelLayout2(plotView, dataLabelLayout);
		}
	}
}
