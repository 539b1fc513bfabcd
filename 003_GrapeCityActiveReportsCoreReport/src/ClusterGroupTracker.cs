/*
 * Counts bar clusters for one Cartesian coordinate system. A tracker is made on demand and cached
 * on the coordinate system. It holds a store that maps each cluster key to an inner store, and the
 * inner store's size is the count for that key. _resetClusterGroups clears the store and lets
 * every bar series view among the plot views refill it, so counts reflect the views only after a
 * reset.
 */
using GrapeCity.ActiveReports.Core.Data.Expressions;
using GrapeCity.ActiveReports.Core.Data.Expressions.Parser;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ClusterGroupTracker
  {
    private readonly ICartesianCoordinateSystem coordinateSystem;

    private IValueStore<string, IValueStore<string, double>> clusterGroups;

    /// <summary>
    /// A null coordinate system gives null; otherwise repeated calls return the same cached
    /// tracker.
    /// </summary>
    public static ClusterGroupTracker _barExtension(ICartesianCoordinateSystem coordinateSystem)
    {

#pragma warning disable 252, 618
      if (coordinateSystem != null)
#pragma warning restore 252, 618
      {
        var tracker = coordinateSystem._barExtension;

        if (tracker == null)
        {
          coordinateSystem._barExtension = tracker = new ClusterGroupTracker(coordinateSystem);
        }

        return tracker;
      }

      return null;
    }

    public double _clusterCount(string key)
    {

#pragma warning disable 252, 618
      // An unknown key counts as 0 instead of failing.
      if (clusterGroups._has(key))
#pragma warning restore 252, 618
      {
        return clusterGroups._get(key)._size;
      }

      return 0.0;
    }

    /// <summary>
    /// Sums the sizes of all inner stores; for example, keys holding 2 and 3 entries give 5.
    /// </summary>
    public double _cluster()
    {
      var total = 0.0;

      if (clusterGroups._size > 0)
      {
        foreach (var key in clusterGroups._keys)
        {
          total += clusterGroups._get(key)._size;
        }
      }

      return total;
    }

    public ClusterGroupTracker(ICartesianCoordinateSystem coordinateSystem)
      : base()
    {
      this.coordinateSystem = coordinateSystem;
      clusterGroups = new IValueStore<string, IValueStore<string, double>>();
    }

    public void _resetClusterGroups()
    {
      this.clusterGroups._clear();
      var plotViews = this.coordinateSystem._getPlotListView()._getPlotViews();

      for (var index = 0; index < plotViews.Length; index += 1)
      {
        var plotView = plotViews[index];

#pragma warning disable 252, 618
        if (plotView is IBarSeriesView)
#pragma warning restore 252, 618
        {
          ((object)plotView as IBarSeriesView)._resetClusterGroups(this.clusterGroups);
        }
      }
    }

    public bool showSymbol()
    {
      return false;
    }
  }
}
