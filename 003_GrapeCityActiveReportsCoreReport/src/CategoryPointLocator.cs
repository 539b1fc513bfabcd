/*
 * Places a parallel-plot point by searching the plot's axis views for the one bound to the point's
 * category, then letting that axis turn the point's raw value into a location.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CategoryPointLocator<T0, T1> : SymbolPoint<T0, T1> where T0 : IParallelSeriesView where T1 : IParallelPointDataModel
    {
        public CategoryPointLocator(T0 seriesView, ICategoryValue categoryValue, T1 pointModel, IPointStyleBuilder styleBuilder) : base(seriesView, categoryValue, pointModel, styleBuilder)
        {
        }
        /// <summary>
        /// Categories match by reference, not by value equality, and the first matching axis wins.
        /// If no axis matches, the point gets no location (null).
        /// </summary>
        protected override IPoint CreateLocation()
        {
            IPoint location;
            ICategoryValue categoryValue = _getCategoryValue();
            using (List<IAxisView2>.Enumerator axisViews = _getParallelSeriesView()._getParallelPlotView()._getAxisViews().GetEnumerator())
            {
                while (axisViews.MoveNext())
                {
                    IAxisView2 axisView = axisViews.Current;
                    if ((object)axisView._getCategoryValue() != (object)categoryValue)
                    {
                        continue;
                    }
                    location = axisView._toLocation(_getValue().rawValue);
                    return location;
                }
            }
            return null;
        }
    }
}
