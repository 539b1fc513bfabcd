namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Annotation overlay view which binds annotation items to chart point views.
    /// </summary>
    internal class PointAnnotationOverlayView :
        AnnotationOverlayGroupView<ICartesianPlotView>,
        IBoundingRectProvider,
        IInterfaceQuery
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="plotDefinition">Plot definition.</param>
        /// <param name="annotationDefinition">Annotation definition.</param>
        public PointAnnotationOverlayView(ICartesianPlotView plotDefinition, IAnnotationDefinition annotationDefinition) : base(plotDefinition, annotationDefinition)
        {

        }

        /// <summary>
        /// Create overlay view by point view info.
        /// </summary>
        /// <param name="pointView"><para>Point view info</para>
        /// <para>点的视图的信息</para></param>
        /// <param name="plotView"><para>Plot view info</para>
        /// <para>绘图视图信息</para></param>
        /// <returns><para>Overlay item view</para>
        /// <para>叠加项视图</para></returns>
        protected virtual IPointBindable CreatePointItemView(ICartesianPointView pointView, GroupView plotView)
        {
            IPointBindable itemView = _createOverlayItemView(this, plotView, pointView);

            if (itemView != null)
            {
                itemView._bindPointView(pointView);
            }

            return itemView;
        }

        /// <summary>
        /// Create overlay item view by annotation type.
        /// </summary>
        /// <param name="parent">Annotation parent.</param>
        /// <param name="plotView">Plot view.</param>
        /// <param name="pointView">Point view.</param>
        /// <returns><para>Overlay item view, or null if the type is not supported.</para>
        /// <para>叠加项视图，如果类型不受支持则为 null。</para></returns>
        private IPointBindable _createOverlayItemView(IAnnotationParent parent, GroupView plotView, ICartesianPointView pointView)
        {
            string type = parent.AnnotationType();

            if (type == TextResources.DecodeText("", 62883))
            {
                return new PointBoundAnnotation(parent, plotView, pointView);
            }

            if (type == TextResources.DecodeText("", 60287))
            {
                return new AnnotationOverlayOwnedView(parent, plotView, pointView);
            }

            if (type == TextResources.DecodeText("", 59182))
            {
                return new ImageAnnotationOwnedView(parent, plotView, pointView);
            }

            if (type == TextResources.DecodeText("", 60020))
            {
                return new PathsAnnotationOwnedView(parent, plotView, pointView);
            }

            return null;
        }

        /// <summary>
        /// Create overlay item views for every point view.
        /// </summary>
        public override void _buildOverlayItemViews()
        {
            ICartesianPointView pointView = default;
            GroupView plotView = default;
            base._buildOverlayItemViews();
            foreach(var item in GetAnnotationPoints())
            {
                if (item is ICartesianPointView)
                {
                    pointView = (item as ICartesianPointView);
                    plotView = _getPlotViewBy(pointView);
                    CreatePointItemView(pointView, plotView);
                }
            }
        }
        /// <summary>
        /// Get plot view from point view.
        /// </summary>
        /// <param name="pointView"><para>Bar point view info</para>
        /// <para>条形点的视图的信息</para></param>
        /// <returns><para>Plot View</para>
        /// <para>绘图视图</para></returns>
        private GroupView _getPlotViewBy(ICartesianPointView pointView)
        {
            GroupView plotView = default;
            foreach(var item in _getGroupViews())
            {
                if (item._getCartesianGroupView() == pointView._getCartesianSeriesView()._getCartesianGroupView())
                {
                    plotView = (item);
                    break;
                }
            }
            return plotView;
        }

        /// <summary>
        /// Get overlay item view.
        /// </summary>
        /// <param name="item">Overlay item view info.</param>
        /// <returns><para>Overlay item view.</para>
        /// <para>叠加项视图。</para></returns>
        protected IPointBindable AsAnnotationItem(IOverlayView2 item)
        {
            return item._getOverlayView() == this ? item as CoordinateAnnotationItemView : null;
        }

        /// <summary>
        /// Get overlay item views info.
        /// </summary>
        /// <returns><para>Overlay item views info.</para>
        /// <para>叠加项视图信息。</para></returns>
        public override System.Collections.Generic.List<IAnnotationView> _getAnnotationOverlayItemViews()
        {
            System.Collections.Generic.List<IAnnotationView> overlayItemViews = new System.Collections.Generic.List<IAnnotationView>();
            foreach (var segment in GetAnnotationPoints())
            {
                if (segment is ICartesianPointView)
                {
                    foreach (var item in(segment as ICartesianPointView)._overlayItemViews())
                    {
                        IPointBindable itemView = AsAnnotationItem(item);
                        if (itemView != null)
                        {
                            ArrayExtensions.Push(overlayItemViews, itemView);
                        }
                    }
                }
            }
            return overlayItemViews;
        }

        /// <summary>
        /// Get overlay segments info.
        /// </summary>
        /// <returns><para>Overlay segments info.</para>
        /// <para>叠加分段信息。</para></returns>
        protected System.Collections.Generic.List<IChartPointView> GetAnnotationPoints()
        {
            System.Collections.Generic.List<IChartPointView> segments = ChartGeometryHelpers._parsePointPath(Owner, definition._getAnnotationOverlayOption().pointPath);

            if (segments == null)
            {
                segments = new System.Collections.Generic.List<IChartPointView>();
            }

            return segments;
        }
    }
}
