/*
 * Layout policy for treemap plot views, mirroring the sunburst policy but testing points as
 * ITreeMapPointView. It filters keyless points that are deeper than level one or have a
 * non-positive data value. It sizes each point by its data value and returns 0 for other point
 * types. Its builder returns the shared instance only for plot views that are both hierarchical
 * and treemap.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SeriesPointViewLayoutPolicy : IHierarchyPointLayoutPolicy, IHierarchyPointLayoutPolicyBuilder, IInterfaceQuery
	{
		public static readonly SeriesPointViewLayoutPolicy _defaultPolicy = new SeriesPointViewLayoutPolicy();

		public bool _shouldFilter(IHierarchyPointView pointView)
		{
			if (pointView is ITreeMapPointView)
			{
				ITreeMapPointView categoryPointView = pointView as ITreeMapPointView;
				if (categoryPointView.GetKey() == null)
				{
					if (categoryPointView._depth() > 1)
						return true;
					if (_getSelfValue(categoryPointView) <= 0)
						return true;
				}
			}
			return false;
		}
		public double _getLayoutVisualValue(IHierarchyPointView pointView)
		{
			return pointView is ITreeMapPointView ? _getSelfValue(pointView as ITreeMapPointView) : 0;
		}
		private double _getSelfValue(ITreeMapPointView categoryPointView)
		{
			return categoryPointView._getDataValue();
		}
		public IHierarchyPointLayoutPolicy _buildHierarchicalPointViewLayoutPolicy(IPlotViewBase plotView)
		{
			// Returning null for other plots lets the registry try the next builder.
			return plotView is IHierarchicalPlotView && plotView is ITreeMapPlotView ? this : null;
		}
		public IInterfaceQuery queryInterface(string token)
		{
			if (token == InterfaceQueryTokens.QUERY_INTERFACE_SELF || token == InterfaceQueryTokens.IHierarchyPointLayoutPolicyBuilder)
				return this;
			return null;
		}
	}
}
