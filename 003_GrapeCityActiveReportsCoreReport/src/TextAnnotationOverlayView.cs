namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Point annotation overlay view which describes text annotation elements.
    /// </summary>
    internal class TextAnnotationOverlayView :
        PointAnnotationOverlayView
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="plotDefinition">Plot definition.</param>
        /// <param name="textGroupDefinition">Text group definition.</param>
        public TextAnnotationOverlayView(ICartesianPlotView plotDefinition, ITextGroupDefinition textGroupDefinition) : base(plotDefinition, textGroupDefinition)
        {

        }

        /// <summary>
        /// Text Annotation Overlay Definition.
        /// </summary>
        public ITextGroupDefinition _textAnnotationOverlayDefinition()
        {
            return definition as ITextGroupDefinition;
        }

        /// <summary>
        /// Create overlay view by point view info.
        /// </summary>
        /// <param name="pointView"><para>Point view info</para>
        /// <para>点的视图的信息</para></param>
        /// <param name="plotView"><para>Plot view info</para>
        /// <para>绘图视图信息</para></param>
        /// <returns><para>Text annotation item view</para>
        /// <para>文本标注项视图</para></returns>
        protected override IPointBindable CreatePointItemView(ICartesianPointView pointView, GroupView plotView)
        {
            IPointBindable itemView = _createPointTextItemView(this, plotView, pointView);

            if (itemView != null)
            {
                itemView._bindPointView(pointView);
            }

            return itemView;
        }

        /// <summary>
        /// Get stack bar point view info.
        /// </summary>
        /// <param name="pointView"><para>Bar point view info</para>
        /// <para>条形点的视图的信息</para></param>
        /// <param name="groupName">Stack name</param>
        /// <returns><para>Stack bar point view info.</para>
        /// <para>堆栈条形点的视图的信息。</para></returns>
        private IAnnotationGroupHost _getStackBarGroupPointView(ICartesianPointView pointView, string groupName)
        {
            foreach (var item in pointView._overlayItemViews())
            {
                if (item is TextAnnotationItemView && (item as TextAnnotationItemView)._groupName() == groupName)
                {
                    return (item as TextAnnotationItemView);
                }
            }

            return null;
        }

        /// <summary>
        /// Create point text annotation overlay view by point view.
        /// </summary>
        /// <param name="overlayView"><para>Text annotation overlay view</para>
        /// <para>文本标注叠加视图</para></param>
        /// <param name="plotView"><para>Plot view</para>
        /// <para>绘图视图</para></param>
        /// <param name="pointView"><para>Bar point view info</para>
        /// <para>条形点的视图的信息</para></param>
        /// <returns><para>Point text annotation overlay view, if stack is true</para>
        /// <para>点文本标注叠加视图，如果堆叠为真</para></returns>
        private IPointBindable _createPointTextItemView(TextAnnotationOverlayView overlayView, GroupView plotView, ICartesianPointView pointView)
        {
            if (pointView != null && overlayView != null)
            {
                string groupName = overlayView._textAnnotationOverlayDefinition()._getTextGroupOverlayOption().groupName;
                if (groupName != null)
                {
                    IAnnotationGroupHost stackBarGroupPointView = _getStackBarGroupPointView(pointView, groupName);

                    if (stackBarGroupPointView != null)
                    {
                        return new PointTextAnnotation(overlayView, plotView, pointView, stackBarGroupPointView);
                    }
                }

                return new PointTextAnnotationView(overlayView, plotView, pointView, groupName);
            }

            return null;
        }

        /// <summary>
        /// Lay out the text annotation item views.
        /// </summary>
        /// <param name="chartDraw">The current drawing surface.</param>
        /// <param name="availableSize">The current render state.</param>
        protected override void LayoutContent(IRenderSurface chartDraw, IRenderState availableSize)
        {
            chartDraw.beginTransform();
            foreach (var item in _getAnnotationOverlayItemViews())
            {
                if (item is TextAnnotationItemView)
                {
                    (item as TextAnnotationItemView)._layout(chartDraw, availableSize);
                }
            }
            chartDraw.restoreTransform();
        }
    }
}
