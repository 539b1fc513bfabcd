/*
 * Hides treemap points whose share of their parent's content area falls below 28. Non-treemap
 * points and treemap points without a parent are always visible.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PointVisibilityFilter : IPointVisibilityPolicy
	{
		private readonly double _minThreshold = 28;

		public bool _shouldVisible(IChartPointView pointView)
		{
			if (pointView is ITreeMapPointView)
			{
				var categoryPointView = pointView as ITreeMapPointView;
				var parentPointView = categoryPointView._getParentPointView();
				if (parentPointView != null)
				{
					var layoutPolicy = parentPointView._getHierarchicalPlotView()._getPointViewLayoutPolicy();
					var parentRect = parentPointView._calculateContentRectangle();
					var childValue = layoutPolicy._getLayoutVisualValue(categoryPointView);
					var parentValue = layoutPolicy._getLayoutVisualValue(parentPointView);
					if (parentValue == 0)
						return false;
					// Child area is the parent area scaled by the value ratio. A 100 by 50 parent
					// holding value 200 gives a child of value 2 an area of 50, which passes.
					return parentRect.height * parentRect.width / parentValue * childValue >= _minThreshold;
				}
			}
			return true;
		}
	}
}
