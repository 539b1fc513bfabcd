/*
 * Provides the coordinate-system view that groups category line axes for one parallel-axis
 * definition. The layout policy comes from the built-in layout builders when they supply one.
 * Otherwise it is a new ParallelCoordinateSystemLayout. Axis views come from each axis
 * definition's own builder and are kept only when they are category line axes with orientation 0.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class HorizontalParallelAxisView: AxisViewGroup<ICategoryAxisLineView>, AxisSize, IAxisContainerView, ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding, IRectangularBounds, IStyleHolder, IPolarPlotPart
	{
		public HorizontalParallelAxisView(IPlotView plotView, IParallelAxisOptionSource axisDefinition): base(plotView, axisDefinition)
		{
		}

		protected override ICoordinateSystemLayoutPolicy CreateCoordinateSystem()
		{
			List<IPluginConfig> plugins = this.definition._getPlotAreaOption().plugins;
			PluginCollection pluginCollection = this.definition._pluginCollection;
			ICoordinateSystemLayoutPolicy policy = CoordinateSystemLayoutBuilders._defaultBuildInCoordinateSystemLayoutBuilderCollection()._coordinateSystemLayoutPolicy(this, plugins, pluginCollection);
			if (policy != null)
			{
				return policy;
			}
			return new ParallelCoordinateSystemLayout();
		}

		/// <summary>
		/// Returns null in three cases: the definition offers no IAxisViewBuilder, the builder
		/// returns no view, or the view is of another kind or orientation.
		/// </summary>
		protected override ICategoryAxisLineView CreateAxisView(ICoordinateSystemView view, IAxisDefinition axisDefinition)
		{
			IAxisViewBuilder builder = axisDefinition.queryInterface(TextResources.DecodeText("", 58171)) as IAxisViewBuilder;
			if (builder != null)
			{
				IAxisView axisView = builder.buildAxisView(view, axisDefinition);
				if (axisView != null)
				{
					if (axisView is ICategoryAxisLineView)
					{
						if (axisView._getDefinition()._orientation == 0)
						{
							return axisView as ICategoryAxisLineView;
						}
					}
				}
				return null;
			}
			return null;
		}
	}
}
