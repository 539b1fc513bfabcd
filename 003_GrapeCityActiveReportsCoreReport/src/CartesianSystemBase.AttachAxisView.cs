using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class CartesianSystemBase
    {
        /// <summary>
        /// The axis view of a plot's axis: the one already attached for the axis definition (in the direction
        /// asked, where the view tells one), else a new view built from the definition and kept with the
        /// horizontal or vertical axes.
        /// </summary>
        public IAxisView _attachAxisView(IAxis2 axis, IPlotDefinition2 plotDefinition, bool? isForward = null)
        {
            IAxisDefinition axisDefinition = FindPlotViewForAxis(_getDefinition()._axisDefinitions, plotDefinition, axis);
            if (axisDefinition == null)
            {
                throw new ChartTypeException(GrapeCity.DataVisualization.Chart.ErrorCode.ValueNotSupported);
            }

            List<IAxisView> attached = GetAxisViewsForPlot(axisDefinition, isForward);
            if (attached.Count > 0)
            {
                return attached[0];
            }

            IAxisView axisView = BuildAxisView(this, axisDefinition);
            if (axisView != null)
            {
                if (axisDefinition._orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal)
                {
                    horizontalAxisViews.Add(axisView);
                }
                else
                {
                    verticalAxisViews.Add(axisView);
                }
            }
            return axisView;
        }
    }
}
