/*
 * Registers a coordinate-system plugin and a view that filters axes by direction.
 * PlainCoordinatePlugin answers a chart-type request with a MirrorCartesianPolygonalView when the
 * type matches one decoded resource name, and with null otherwise. ForwardDirectionViewBuilder's
 * shared instance creates ForwardDirectionView. That view uses ForwardAxisLayout as its fallback
 * layout and narrows the base class's axis list to the axes whose direction agrees with the
 * requested one.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PlainCoordinatePlugin : ICoordinateSystemDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		private string _name;
		private string _type;
		private double _priority;

		public ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition plotArea, string chartType, System.Nullable<GrapeCity.DataVisualization.Options.HAlign> horizontalAlign, System.Nullable<GrapeCity.DataVisualization.Options.VAlign> verticalAlign)
		{
			// Any chartType other than the decoded name, including null, falls through to return
			// null.
			if (chartType == TextResources.DecodeText("", 58806))
			{
				return new MirrorCartesianPolygonalView(plotArea, horizontalAlign, verticalAlign);
			}
			return null;
		}

		public string Name
		{
			get
			{
				return _name;
			}

			private set
			{
				_name = value;
			}
		}

		public string Type
		{
			get
			{
				return _type;
			}

			private set
			{
				_type = value;
			}
		}

		public double priority
		{
			get
			{
				return _priority;
			}

			private set
			{
				_priority = value;
			}
		}

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			// Answers two decoded interface names with the plugin itself; any other name gets
			// null.
			if (interfaceName == TextResources.DecodeText("", 62049) || interfaceName == TextResources.DecodeText("", 60334))
			{
				return this;
			}
			return null;
		}

		public static readonly PlainCoordinatePlugin _defaultPlugin = new PlainCoordinatePlugin();
	}
	internal class ForwardDirectionView : RadialSystemView
	{
		public ForwardDirectionView(IPlotView plotView, ICoordinateSystemDefinition definition) : base(plotView, definition)
		{
		}

		protected override ICoordinateSystemLayoutPolicy CreateFallbackLayoutBuilder()
		{
			return new ForwardAxisLayout();
		}

		protected override System.Collections.Generic.List<IAxisView> GetAxisViewsForPlot(IAxisDefinition axis, System.Nullable<bool> isForward)
		{
			// The filter object carries isForward into the predicate handed to the filter helper.
			ForwardDirectionView.ForwardDirectionFilter filter = new ForwardDirectionView.ForwardDirectionFilter();
			filter.ForwardValue = isForward;
			return ArrayExtensions.filter<IAxisView>(base.GetAxisViewsForPlot(axis, filter.ForwardValue), new System.Func<IAxisView, bool>(filter.MatchesForwardDirection));
		}

		private sealed class ForwardDirectionFilter
		{
			public System.Nullable<bool> ForwardValue;

			public ForwardDirectionFilter()
			{
			}

			internal bool MatchesForwardDirection(IAxisView axisView)
			{
				System.Nullable<bool> direction = axisView._getIsForwardDirection();
				if (direction.HasValue)
				{
					bool isForward = axisView._getIsForwardDirection().Value;
					direction = ForwardValue;
					// The non-short-circuit & makes a null ForwardValue reject every axis that has
					// a direction: an axis reporting true with a null ForwardValue gives true ==
					// false, which is false, and HasValue is false as well.
					return isForward == direction.GetValueOrDefault() & direction.HasValue;
				}
				// Axes that report no direction are kept or dropped by the result of this call,
				// not by ForwardValue.
				return ChartDataLoader.GetIntValue(1) != 0;
			}
		}
	}
	internal class ForwardDirectionViewBuilder : ICoordinateSystemViewBuilder
	{
		public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
		{
			return new ForwardDirectionView(plotView, definition);
		}

		public ForwardDirectionViewBuilder()
		{
		}

		public static readonly ForwardDirectionViewBuilder _viewBuilder = new ForwardDirectionViewBuilder();
	}
}
