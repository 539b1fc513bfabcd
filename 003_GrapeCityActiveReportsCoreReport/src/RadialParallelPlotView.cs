/*
 * Lays out the axes of a radial parallel plot around a shared center before base visual building
 * runs. BuildVisualViews finds the center of the bounds and derives a radius, then gives each axis
 * view that center, the radius and an angle advanced by an equal step. Each axis scale is
 * initialised before that axis is laid out. CreateDimensionAxis supplies DefaultAxisRenderer
 * instances for the base class to use.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class RadialParallelPlotView<T0, T1, T2, T3>
        : ParallelPlotViewBase<T0, T1, T2, T3>, IAxisLayout, IParallelPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
        where T0 : IPlotAreaView where T1 : IParallelSeriesView where T2 : IPlotDataModel where T3 : IParallelPlotDataModel
    {
        public RadialParallelPlotView(T0 plotArea, T2 plotData, T3 parallelData) : base(plotArea, plotData, parallelData)
        {
        }

        protected override void BuildVisualViews(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            List<IPolarPosition> axisViews = ArrayExtensions.asArray<IPolarPosition>(_getAxisViews());

            IPoint center = new Point2D(
                (bounds.Left + bounds.right) / ChartDataLoader.GetDoubleValue(16),
                (bounds.Top + bounds.bottom) / ChartDataLoader.GetDoubleValue(16));
            // The radius is the result of MathHelper.smaller over the scaled width and height. The
            // square bounds built from it are passed to every axis.
            double radius = MathHelper.smaller(bounds.width / ChartDataLoader.GetDoubleValue(16), bounds.height / ChartDataLoader.GetDoubleValue(16));
            IRectangle axisBounds = new Rectangle(center.X - radius, center.Y - radius, radius * ChartDataLoader.GetDoubleValue(16), radius * ChartDataLoader.GetDoubleValue(16));

            if (axisViews.Count > ChartDataLoader.GetIntValue(0))
            {
                double degree = ChartDataLoader.GetDoubleValue(0);
                // The step divides GetDoubleValue(19) by the axis count, so the axes are spaced
                // evenly. The guard above means this runs only when the count exceeds
                // GetIntValue(0).
                double step = ChartDataLoader.GetDoubleValue(19) / axisViews.Count;
                foreach (IPolarPosition axisView in axisViews)
                {
                    axisView._center = center;
                    axisView._radius = radius;
                    axisView._degree = degree;
                    // Center, radius and degree are set before _initScale and _layout, so each
                    // axis is laid out from its own position.
                    axisView._initScale();
                    axisView._layout(surface, axisBounds, state);
                    degree += step;
                }
            }

            base.BuildVisualViews(surface, bounds, state);
        }

        protected override IAxisView2 CreateDimensionAxis(ICategoryValue categoryValue, IAxis2 axis, IDimension dimension)
        {
            return new DefaultAxisRenderer(this, axis, categoryValue, dimension);
        }
    }
}
