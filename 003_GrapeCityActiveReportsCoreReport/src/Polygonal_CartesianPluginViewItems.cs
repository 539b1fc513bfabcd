/*
 * Holds the Cartesian-polygonal coordinate system and a mirrored Cartesian view.
 * CartesianPolygonalPlugin returns a CartesianPolygonalDefinition for one decoded chart-type name,
 * and that definition is built with RadialViewBuilder's shared instance, so its view comes from
 * that builder. Separately, ForwardDirectionViewBuilderC creates ForwardDirectionViewC, a
 * CartesianSystemView that falls back to MirroredAxisLayout, reports a decoded layout type and
 * keeps only the axes whose direction matches the requested one. MirrorXyLayout only carries a
 * layout-type constant.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class MirrorXyLayout
	{
		public const string _layoutType = "MirrorXy";

		public MirrorXyLayout()
		{
		}
	}
	internal class ForwardDirectionViewC : CartesianSystemView
	{
		public ForwardDirectionViewC(IPlotView plotView, ICoordinateSystemDefinition definition) : base(plotView, definition)
		{
		}

		protected override ICoordinateSystemLayoutPolicy CreateFallbackLayoutBuilder()
		{
			// The fallback here is MirroredAxisLayout, unlike the ForwardAxisLayout used by the
			// other direction-filtering views.
			return new MirroredAxisLayout();
		}

		protected override System.Collections.Generic.List<IAxisView> GetAxisViewsForPlot(IAxisDefinition axis, System.Nullable<bool> isForward)
		{
			ForwardDirectionViewC.ForwardDirectionFilterC filter = new ForwardDirectionViewC.ForwardDirectionFilterC();
			filter.ForwardValue = isForward;
			// The base list is fetched for the same direction and then narrowed again axis by
			// axis, so an axis must pass both the base query and MatchesForwardDirection.
			return ArrayExtensions.filter<IAxisView>(base.GetAxisViewsForPlot(axis, filter.ForwardValue), new System.Func<IAxisView, bool>(filter.MatchesForwardDirection));
		}

		public override string _getLayoutType()
		{
			// This value comes from the resource table, not from MirrorXyLayout._layoutType.
			return TextResources.DecodeText("", 63307);
		}

		private sealed class ForwardDirectionFilterC
		{
			public System.Nullable<bool> ForwardValue;

			public ForwardDirectionFilterC()
			{
			}

			internal bool MatchesForwardDirection(IAxisView axisView)
			{
				System.Nullable<bool> direction = axisView._getIsForwardDirection();
				if (direction.HasValue)
				{
					bool isForward = axisView._getIsForwardDirection().Value;
					direction = ForwardValue;
					// For example, an axis reporting true with ForwardValue true gives true, and
					// with ForwardValue false gives false. A null ForwardValue gives false for any
					// axis that has a direction.
					return isForward == direction.GetValueOrDefault() & direction.HasValue;
				}
				return ChartDataLoader.GetIntValue(1) != 0;
			}
		}
	}
	internal class ForwardDirectionViewBuilderC : ICoordinateSystemViewBuilder
	{
		public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
		{
			return new ForwardDirectionViewC(plotView, definition);
		}

		public ForwardDirectionViewBuilderC()
		{
		}

		public static readonly ForwardDirectionViewBuilderC _viewBuilder = new ForwardDirectionViewBuilderC();
	}
	internal class CartesianPolygonalDefinition : CoordinateSystemDefinitionBase
	{
		public const string _type = "CartesianPolygonal";

		/// <summary>
		/// The view builder handed to the base is RadialViewBuilder's, not a builder declared in
		/// this file.
		/// </summary>
		public CartesianPolygonalDefinition(IPlotAreaDefinition plotArea, System.Nullable<GrapeCity.DataVisualization.Options.HAlign> horizontalAlign, System.Nullable<GrapeCity.DataVisualization.Options.VAlign> verticalAlign) : base(plotArea, TextResources.DecodeText("", 57440), horizontalAlign, verticalAlign, RadialViewBuilder._viewBuilder)
		{
		}
	}
	internal class CartesianPolygonalPlugin : ICoordinateSystemDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		private string _name;
		private string _type;
		private double _priority;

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

		public ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition plotArea, string chartType, System.Nullable<GrapeCity.DataVisualization.Options.HAlign> horizontalAlign, System.Nullable<GrapeCity.DataVisualization.Options.VAlign> verticalAlign)
		{
			if (chartType == TextResources.DecodeText("", 58632))
			{
				return new CartesianPolygonalDefinition(plotArea, horizontalAlign, verticalAlign);
			}
			return null;
		}

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == TextResources.DecodeText("", 60915) || interfaceName == TextResources.DecodeText("", 60726))
			{
				return this;
			}
			return null;
		}

		public static readonly CartesianPolygonalPlugin _defaultPlugin = new CartesianPolygonalPlugin();
	}
}
