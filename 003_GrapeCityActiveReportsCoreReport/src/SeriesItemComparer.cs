/*
 * Orders Cartesian chart views: series come before points, unselected items before selected ones,
 * and otherwise items sort by index. Series compare by their data model index. Points compare by
 * their series view index and then by their own index. Identical references, and pairs that match
 * none of these shapes, compare as equal.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SeriesItemComparer : IOrderComparer<IView>
    {
        public double _compare(
            IView x,
            IView y
        )
        {
            if (object.ReferenceEquals(x, y))
            {
                return 0;
            }
            else if (x is ISeriesPointView && x is ICartesianSeriesView && y is IChartPointView && y is ICartesianPointView)
            {
                // A series sorts before any point, whatever the selection state of either.
                return -1;
            }
            else if (x is IChartPointView && x is ICartesianPointView && y is ISeriesPointView && y is ICartesianSeriesView)
            {
                return 1;
            }
            else if (x is ISeriesPointView && x is ICartesianSeriesView && y is ISeriesPointView && y is ICartesianSeriesView)
            {
                var seriesX = x as ICartesianSeriesView;
                var seriesY = y as ICartesianSeriesView;

                // A selected item sorts after an unselected one regardless of index. For example,
                // a selected series at index 0 against an unselected one at index 3 returns 1.
                if (seriesX._isSelected() && !seriesY._isSelected())
                {
                    return 1;
                }

                if (!seriesX._isSelected() && seriesY._isSelected())
                {
                    return -1;
                }

                // The result is the index difference, so indices 2 and 5 give -3 and index 2 comes
                // first.
                return seriesX._getCartesianSeriesDataModel()._index()
                    - seriesY._getCartesianSeriesDataModel()._index();
            }
            else if (x is IChartPointView && x is ICartesianPointView && y is IChartPointView && y is ICartesianPointView)
            {
                var pointX = x as ICartesianPointView;
                var pointY = y as ICartesianPointView;

                if (pointX._isSelected() && !pointY._isSelected())
                {
                    return 1;
                }

                if (!pointX._isSelected() && pointY._isSelected())
                {
                    return -1;
                }

                // Points in the same series are ordered by their own index; otherwise the series
                // index decides. So point 7 of series 0 precedes point 1 of series 1.
                if (pointX._getCartesianSeriesView()._index() == pointY._getCartesianSeriesView()._index())
                {
                    return pointX._index() - pointY._index();
                }

                return pointX._getCartesianSeriesView()._index()
                    - pointY._getCartesianSeriesView()._index();
            }

            return 0;
        }

        #region Instance

        /// <summary>
        /// This shared instance lets callers reuse one comparer instead of creating a new one each
        /// time.
        /// </summary>
        public static readonly SeriesItemComparer Instance = new SeriesItemComparer();
        #endregion Instance
    }
}
