/*
 * Marks every cartesian point with a negative value as filtered, then runs the ordinary
 * stacked-series layout. The walk goes from each group view to each series view in it, and then to
 * each point view. Points with no value and points equal to zero are left untouched. The flags are
 * set before the base layout is called, so they are already in place when it runs.
 */
using GrapeCity.DataVisualization.TypeBinding;
using GrapeCity.DataVisualization.Chart.Cartesian.Axis.Views.CategoryAxis;
using GrapeCity.DataVisualization.Chart.Cartesian.Layouts;
using GrapeCity.DataVisualization.Chart.Cartesian.Models.ContinuousModel;
using GrapeCity.DataVisualization.Chart.Cartesian.Layout.Primitives;
using GrapeCity.DataVisualization.Chart.Plugin;
using GrapeCity.DataVisualization.Chart.CoreVisualization;
using GrapeCity.DataVisualization.Chart.CoreVisualization.Rendering.Views;
using GrapeCity.DataVisualization.Chart.Cartesian.Series.Views.Scatter;
using GrapeCity.DataVisualization.Chart.Geometries;
using GrapeCity.DataVisualization.Chart.Cartesian.Views;
using GrapeCity.DataVisualization.Chart.Plotting.Layout.Primitives;
using GrapeCity.DataVisualization.Chart.Cartesian.Series.Models;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class CartesianFilterLayout : StackedSeriesPlot
    {
        public override void _layout(ICartesianPlotView cartesianPlotView)
        {
            filterNegativeValues(cartesianPlotView);
            base._layout(cartesianPlotView);
        }

        private void filterNegativeValues(ICartesianPlotView cartesianPlotView)
        {
            // Both traversals pass null as their argument, and their callbacks ignore it. This
            // method only ever sets the filter flag and never clears one.
            cartesianPlotView._traverseCartesianGroupView<IEventState>((gv, arg) =>
            {
                gv._traverseCartesianSeriesView<IEventState>((sv, arg1) =>
                {
                    foreach (var pt in sv._getCartesianPointViews())
                    {
                        var value = pt._value();
                        if (!value.HasValue)
                            continue;
                        // For example, -3 is filtered, while 0 and 2 are not.
                        if (value.Value < 0)
                            pt._setFilter(true);
                    }
                }, null);
            }, null);
        }
    }
}
