/*
 * Legend data-point policy that lists the first-level points of hierarchical plots. For a series,
 * it collects the children of the root point of each related hierarchical plot view, skipping
 * plots that are not hierarchical or have no root. It also describes itself as a plot-view plugin
 * with priority zero. It answers interface queries for itself and for the legend data-points
 * policy.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class HierarchicalPointViewPlugin : ILegendDataPointsPolicy, IInterfaceQuery, ILegendDataPointsPolicyBuilderHost, IPlugin
	{
		public static readonly HierarchicalPointViewPlugin _defaultPlugin = new HierarchicalPointViewPlugin();

		public HierarchicalPointViewPlugin()
		{
			Name = "//{3}";
			Type = "PlotView";
			priority = 0;
		}
		public string Name { get; private set; }
		public string Type { get; private set; }
		public double priority { get; private set; }
		public ILegendDataPointsPolicy _buildDataPointsPolicy(ILegend plotView)
		{
			// Accepts only legends that are a LegendBuilderFactory; any other legend gets null.
			return plotView is LegendBuilderFactory ? this : null;
		}
		public List<IChartPointView> _getPointViews(IPlotView2 plotSeries, ILegend plotView)
		{
			var result = new List<IChartPointView>();
			var relatedPlotViews = plotView._findRelatedPlotViews(plotSeries);
			foreach (var rpv in relatedPlotViews)
			{
				if (rpv is IHierarchicalPlotView)
				{
					var hierarchyPlotView = rpv as IHierarchicalPlotView;
					var rootPointView = hierarchyPlotView._getRootPointView();
					if (rootPointView != null)
					{
						foreach (var child in rootPointView._children)
							result.Add(child);
					}
				}
			}
			return result;
		}
		public IInterfaceQuery queryInterface(string token)
		{
			if (token == InterfaceQueryTokens.QUERY_INTERFACE_SELF)
				return this;
			if (token == InterfaceQueryTokens.ILegendDataPointsPolicy)
				return this;
			return null;
		}
	}
}
