/*
 * Repeats ForwardDirectionView's direction filtering on a CoordinateSystemView base that also
 * implements the mirror, radial-traversal and Cartesian interfaces. ForwardDirectionViewBuilderB's
 * shared instance creates ForwardDirectionViewB. Its axis list is the base class's list for the
 * requested direction, narrowed to the axes whose own direction equals that request, and
 * ForwardAxisLayout is its fallback layout.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ForwardDirectionViewB : CoordinateSystemView, IMirrorCoordinateSystem, IRadialAxisTraversal, ICartesianCoordinateSystem, ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding
	{
		public ForwardDirectionViewB(IPlotView plotView, ICoordinateSystemDefinition definition) : base(plotView, definition)
		{
		}

		protected override ICoordinateSystemLayoutPolicy CreateFallbackLayoutBuilder()
		{
			return new ForwardAxisLayout();
		}

		protected override System.Collections.Generic.List<IAxisView> GetAxisViewsForPlot(IAxisDefinition axis, System.Nullable<bool> isForward)
		{
			ForwardDirectionViewB.ForwardDirectionFilterB filter = new ForwardDirectionViewB.ForwardDirectionFilterB();
			filter.ForwardValue = isForward;
			// With isForward false, an axis reporting false is kept and one reporting true is
			// dropped. An axis reporting no direction depends on the ChartDataLoader call.
			return ArrayExtensions.filter<IAxisView>(base.GetAxisViewsForPlot(axis, filter.ForwardValue), new System.Func<IAxisView, bool>(filter.MatchesForwardDirection));
		}

		private sealed class ForwardDirectionFilterB
		{
			public System.Nullable<bool> ForwardValue;

			public ForwardDirectionFilterB()
			{
			}

			internal bool MatchesForwardDirection(IAxisView axisView)
			{
				System.Nullable<bool> direction = axisView._getIsForwardDirection();
				if (direction.HasValue)
				{
					// Reads the direction a second time; the first read only checked HasValue.
					bool isForward = axisView._getIsForwardDirection().Value;
					direction = ForwardValue;
					return isForward == direction.GetValueOrDefault() & direction.HasValue;
				}
				return ChartDataLoader.GetIntValue(1) != 0;
			}
		}
	}
	internal class ForwardDirectionViewBuilderB : ICoordinateSystemViewBuilder
	{
		public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
		{
			return new ForwardDirectionViewB(plotView, definition);
		}

		public ForwardDirectionViewBuilderB()
		{
		}

		public static readonly ForwardDirectionViewBuilderB _viewBuilder = new ForwardDirectionViewBuilderB();
	}
}
