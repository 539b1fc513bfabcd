/*
 * Coordinate system view that converts between polar coordinates and plot points, using a center
 * and radius it computes during layout. LayoutCore runs the base layout, asks the layout policy
 * for the plot rectangle, and derives center and radius from that rectangle. _toPoint and _toPolar
 * read center, which starts as null, so they need a layout or a _setCenter call first. Both
 * conversions shift the angle by MathHelper.PI / ChartDataLoader.GetDoubleValue(16), in opposite
 * directions.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PolarCoordinateSystem<TDefinition> : CoordinateSystemView2<IPlotView, TDefinition, IPlotListView>, IPolarCoordinateSystemView, ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding, IPolarSettable where TDefinition : IPolarCoordinateSystemDefinition
    {
        private double radius = ChartDataLoader.GetDoubleValue(0);
        private IPoint center = null;

        public PolarCoordinateSystem(IPlotView plotView, TDefinition polarDefinition) : base(plotView, polarDefinition)
        {
        }

        protected override IPlotListView CreatePlotListView()
        {
            return new ScrollableCoordinateSystemView<ICoordinateSystemView>(this);
        }

        /// <summary>
        /// Falls back to an EmptyLayout when the builder collection returns no policy for this
        /// view's plugins, so LayoutCore always has a policy to call.
        /// </summary>
        private ICoordinateSystemLayoutPolicy GetLayoutPolicy()
        {
            TDefinition currentDefinition = definition;
            List<IPluginConfig> plugins = currentDefinition._getPlotAreaOption().plugins;
            PluginCollection pluginCollection = currentDefinition._pluginCollection;
            ICoordinateSystemLayoutPolicy policy = CoordinateSystemLayoutBuilders._defaultBuildInCoordinateSystemLayoutBuilderCollection()._coordinateSystemLayoutPolicy(
                this, plugins, pluginCollection);

            return policy == null ? new EmptyLayout() : policy;
        }

        public double _getRadius()
        {
            return radius;
        }

        public IPoint _getCenter()
        {
            return center;
        }

        public IPoint _toPoint(IPolarCoordinate coordinate)
        {
            var length = coordinate._radius;
            // This is the same offset that _toPolar adds, so both directions measure angles from
            // the same origin.
            var angle = coordinate._radian - MathHelper.PI / ChartDataLoader.GetDoubleValue(16);
            return new Point2D(length * MathHelper.cos(angle) + center.X, length * MathHelper.sin(angle) + center.Y);
        }

        public IPolarCoordinate _toPolar(IPoint point)
        {
            var length = MathHelper.sqrt((point.X - center.X) * (point.X - center.X) + (point.Y - center.Y) * (point.Y - center.Y));
            var angle = MathHelper.atan2(point.Y - center.Y, point.X - center.X);
            // A negative atan2 result is first shifted up by GetDoubleValue(16) * PI, and the
            // offset is added after that.
            if (angle < ChartDataLoader.GetDoubleValue(0))
            {
                angle += ChartDataLoader.GetDoubleValue(16) * MathHelper.PI;
            }

            angle += MathHelper.PI / ChartDataLoader.GetDoubleValue(16);
            return new PolarCoordinate(length, angle);
        }

        /// <summary>
        /// Applies only the angle offset that _toPoint uses, without converting to a point; the
        /// radius is kept.
        /// </summary>
        public IPolarCoordinate _adjustPolarCoordinateRadian(IPolarCoordinate coordinate)
        {
            return new PolarCoordinate(coordinate._radius, coordinate._radian - MathHelper.PI / ChartDataLoader.GetDoubleValue(16));
        }

        /// <summary>
        /// Adds or subtracts MathHelpers.TwoPi, one step per pass, until the angle is at least
        /// GetDoubleValue(0) and below TwoPi, so an angle several turns out takes that many passes.
        /// NaN fails both tests and comes back unchanged.
        /// </summary>
        public double _normalizeRadian(double radian)
        {
            while (radian < ChartDataLoader.GetDoubleValue(0) || radian >= MathHelpers.TwoPi)
            {
                if (radian < ChartDataLoader.GetDoubleValue(0))
                {
                    radian += MathHelpers.TwoPi;
                }

                if (radian >= MathHelpers.TwoPi)
                {
                    radian -= MathHelpers.TwoPi;
                }
            }

            return radian;
        }

        /// <summary>
        /// A plain assignment; the next LayoutCore call overwrites it.
        /// </summary>
        public void _setRadius(double value)
        {
            if (radius != value)
            {
                radius = value;
            }
        }

        public void _setCenter(IPoint value)
        {
            if (center != value)
            {
                center = value;
            }
        }

        /// <summary>
        /// Bounds are set and the base layout runs before the policy lays out the coordinate
        /// system. Center and radius are overwritten from the resulting plot rectangle on every
        /// layout, replacing any values set through _setCenter or _setRadius.
        /// </summary>
        protected override void LayoutCore(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            SetBounds(bounds);
            base.LayoutCore(surface, bounds, state);
            IRectangle plotRect = GetLayoutPolicy()._layoutCoordinateSystem(surface, bounds, state, this)._plotLogicRect;
            center = plotRect.center;
            // The smaller side of the plot rectangle is divided by GetDoubleValue(16), so a wide
            // or tall plot area is sized by its shorter side.
            radius = MathHelper.min(plotRect.width, plotRect.height) / ChartDataLoader.GetDoubleValue(16);
        }
    }
}
