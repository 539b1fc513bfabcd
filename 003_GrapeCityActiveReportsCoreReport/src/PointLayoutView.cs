/*
 * One chart point is laid out as a container that hosts plot views of its own. The constructor
 * builds a data source from the point's data slices for each child plot view. Layout and rendering
 * pass each child a fresh label state. Hit testing tries the children before falling back to the
 * base view. The plot area and id are taken from the owning point's plot view.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PointLayoutView : LayoutViewBase<IChartPointView, IChartModel>, IDataLabelContent, IPlotAreaContainer, IRectangleView, IView, IInterfaceQuery, ILayoutable, IIdentifiable, IDisposableView
  {
    /// <summary>
    /// The builder is called once per child view with the owning plot definition's plugins; a view
    /// whose source comes back null is left without data.
    /// </summary>
    public PointLayoutView(IChartPointView value, IChartModel owner) : base(value, owner)
    {
      PluginCollection plugins = value._getPlotView()._getDefinition()._pluginCollection;
      foreach(IPlotView plotView in this._getLayoutViews())
      {
        IDataSource dataSourceSlice = DataSourceBuilderRegistry._defaultBuildInDataSourceBuilders()._buildDataSourceWithSlices(value._dataSlices, null, plugins);
        if(dataSourceSlice != null)
          plotView._loadDataSource(dataSourceSlice);
      }
    }
    /// <summary>
    /// Reaches the same plot area as _getPlotAreaView, through the owner returned by _pointView.
    /// </summary>
    public IPlotView2 _plotAreaView()
    {
      return this._pointView()._getPlotView()._getLayoutView()._getPlotAreaView();
    }
    public IChartPointView _pointView()
    {
      return this.Owner;
    }

    /// <summary>
    /// The incoming state is not used; children lay out against a separate state with empty label
    /// lists, so their label placement neither sees nor adds to the caller's collected labels. The
    /// lists are replaced again after the loop, discarding what the children added.
    /// </summary>
    protected override void LayoutLabels(IRenderSurface surface, IRectangle bounds, IRenderState state)
    {
      IRenderState coll4arrangePlot = new ChartElementState();
      coll4arrangePlot._footerLabels = new List<IRectangle>();
      coll4arrangePlot._axisLabels = new List<RotatedShape>();
      coll4arrangePlot._headerLabels = new List<IRectangle>();
      coll4arrangePlot._labels = new List<RotatedShape>();
      coll4arrangePlot._legendsLabels = new List<IRectangle>();
      foreach(IPlotView plotView in _getLayoutViews())
        plotView._layout(surface, bounds, coll4arrangePlot);
      coll4arrangePlot._footerLabels = new List<IRectangle>();
      coll4arrangePlot._labels = new List<RotatedShape>();
      coll4arrangePlot._headerLabels = new List<IRectangle>();
      coll4arrangePlot._legendsLabels = new List<IRectangle>();
      coll4arrangePlot._axisLabels = new List<RotatedShape>();
    }

    /// <summary>
    /// Same isolation as LayoutLabels: children render with their own empty label lists instead of
    /// the caller's state.
    /// </summary>
    protected override void RenderLabels(IRenderSurface surface, IRectangle bounds, IRenderState state)
    {
      IRenderState coll4arrangePlot = new ChartElementState();
      coll4arrangePlot._labels = new List<RotatedShape>();
      coll4arrangePlot._legendsLabels = new List<IRectangle>();
      coll4arrangePlot._footerLabels = new List<IRectangle>();
      coll4arrangePlot._headerLabels = new List<IRectangle>();
      coll4arrangePlot._axisLabels = new List<RotatedShape>();
      foreach(IPlotView plotView in _getLayoutViews())
        plotView._render(surface, coll4arrangePlot);
      coll4arrangePlot._footerLabels = new List<IRectangle>();
      coll4arrangePlot._labels = new List<RotatedShape>();
      coll4arrangePlot._axisLabels = new List<RotatedShape>();
      coll4arrangePlot._headerLabels = new List<IRectangle>();
      coll4arrangePlot._legendsLabels = new List<IRectangle>();
    }

    /// <summary>
    /// A z-level mismatch returns null without consulting the base. Inside the rectangle the
    /// children are tried in reverse list order, so later views are tried first. The base hit test
    /// runs only when no child reports a hit or the point lies outside.
    /// </summary>
    public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> hitTestHandler)
    {
      if (this._zLevel != zLevel)
        return null;

      PlotElementInfo ret = null;

      IRectangle rectangle = this._getRectangle();

      if (rectangle != null && rectangle.contains(point))
      {
        foreach (IPlotView layoutView in ArrayExtensions.reverse(ArrayExtensions.slice(_getLayoutViews())))
        {
          ret = layoutView?._hitTest(point, zLevel, hitTestHandler);

          if (ret != null)
            return ret;
        }
      }

      return base._hitTest(point, zLevel, hitTestHandler);
    }

    public override IPlotView2 _getPlotAreaView()
    {
      return this.Owner._getPlotView()._getLayoutView()._getPlotAreaView();
    }

    /// <summary>
    /// Shares the owning point's id, so both resolve as the same element.
    /// </summary>
    public override string GetId()
    {
      return this.Owner.GetId();
    }
  }
}
