/*
 * A bar plot view that creates a SeriesViewFactory for each group and renders data labels with
 * DirectLabelRenderer. It chooses a default padding for category plots on tick scales, and it
 * extends hit testing to the background shapes of individual points.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CartesianPlotView<T> : CartesianPlotView2<T, ICartesianGroupView, ICartesianSeriesView, ICartesianPointView>, IBarPlotView, ICartesianPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding where T : IPlotAreaView
	{
    public CartesianPlotView(T chartView, ICartesianPlotDefinition plot, ICartesianPlotDataModel seriesView) : base(chartView, plot, seriesView)
    {
    }

    protected override ICartesianGroupView CreateGroupView(ICartesianGroupDataModel group, int index)
    {
      return new SeriesViewFactory(this, group);
    }

    public override ILabelRenderer _getDataLabelsRender()
    {
      return new DirectLabelRenderer(this);
    }

    protected override double GetDefaultPadding()
    {
      // The special padding applies only to a category plot model whose X axis view exists and
      // whose scale is an IDataTickScale. In that case it returns the value ChartDataLoader gives
      // for 29 if the axis mode is Cartesian or the axes are not swapped; every other case falls
      // through to the base padding.
      if (_plotDataModel_ is ICategoryPlotModel && _xAxisView() != null && _xAxisView()._scaleModel._scale is IDataTickScale)
      {
        if (GetAxisMode() == AxisMode.Cartesian)
        {
          return ChartDataLoader.GetDoubleValue(29);
        }
        if (!_isSwapedAxes())
        {
          return ChartDataLoader.GetDoubleValue(29);
        }
      }
      return base.GetDefaultPadding();
    }

    public override PlotElementInfo _hitTest(IPoint p, int zLevel, IPredicate<PlotElementInfo> traverseActionProvider)
    {
      // A point matches when it has a background shape that contains p and a non-null legend
      // background color. The match is recorded as a SeriesPoint element, or as null if the
      // predicate rejects it, and _cancel is set either way.
      IViewVisitor<ICartesianSeriesView, IHitTestState> provider2 =
        (cp, action) =>
        {
          foreach (var sv in cp._getCartesianPointViews())
          {
            var background = sv._backgroundShape();
            if (background == null || !GeometryUtils._shapeContainsPoint(background, p))
            {
              continue;
            }
            if (sv._getLegendBackgroundColor() != null)
            {
              PlotElementInfo ht = new PlotElementInfo(p, sv, sv, ElementType.SeriesPoint, null);

              var htResult = action;
              htResult._hitTestResult = traverseActionProvider == null || traverseActionProvider.predicate(ht) ? ht : null;
              action._cancel = true;
            }
          }
        };

      // A view on a different z level never reports a hit.
      if (_zLevel != zLevel)
      {
        return null;
      }

      // The base hit test wins, and point backgrounds are checked only when it finds nothing.
      var e = base._hitTest(p, zLevel, traverseActionProvider);
      if (e != null)
      {
        return e;
      }

      // Each group gets a fresh HitTestArgs, and the first group that leaves a result is returned.
      foreach (var sg in GetGroupViews())
      {
        HitTestArgs action = new HitTestArgs();
        sg._traverseCartesianSeriesView<IHitTestState>(provider2, action);

        if (action._hitTestResult != null)
        {
          return action._hitTestResult;
        }
      }

      return null;
    }

    public override bool showSymbol()
    {
      // A null symbols option counts as true, so symbols are hidden only when the option is
      // explicitly false.
      return EnumHelpers._toNonNullBoolean(_plotDefinition_._plotConfigOption.symbols, true);
    }
	}
}
