/*
 * Acts as the layout policy for sunburst plot views: it decides which hierarchy points to drop and
 * which value sizes each point. Asked to build a policy, it returns the same shared instance only
 * when the plot view is both hierarchical and sunburst; otherwise it returns null, so the registry
 * moves on to the next builder.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CategoryPointViewLayoutPolicy : IHierarchyPointLayoutPolicy, IHierarchyPointLayoutPolicyBuilder, IInterfaceQuery
	{
		public static readonly CategoryPointViewLayoutPolicy _defaultPolicy = new CategoryPointViewLayoutPolicy();

		public bool _shouldFilter(IHierarchyPointView pointView)
		{
			if (pointView is IPointView)
			{
				IPointView hierarchicalPointView = pointView as IPointView;
				// Keyed points are never filtered. A keyless point is kept only at depth one or
				// less and with a positive data value.
				if (hierarchicalPointView.GetKey() == null)
				{
					if (hierarchicalPointView._depth() > 1)
						return true;
					if (_getArea(hierarchicalPointView) <= 0)
						return true;
				}
			}
			return false;
		}
		public double _getLayoutVisualValue(IHierarchyPointView pointView)
		{
			return pointView is IPointView ? _getArea(pointView as IPointView) : 0;
		}
		private double _getArea(IPointView hierarchicalPointView)
		{
			return hierarchicalPointView._getDataValue();
		}
		public IHierarchyPointLayoutPolicy _buildHierarchicalPointViewLayoutPolicy(IPlotViewBase plotView)
		{
			return plotView is IHierarchicalPlotView && plotView is ISunburstPlotView ? this : null;
		}
		public IInterfaceQuery queryInterface(string token)
		{
			if (token == InterfaceQueryTokens.QUERY_INTERFACE_SELF || token == InterfaceQueryTokens.IHierarchyPointLayoutPolicyBuilder)
				return this;
			return null;
		}
	}
}
