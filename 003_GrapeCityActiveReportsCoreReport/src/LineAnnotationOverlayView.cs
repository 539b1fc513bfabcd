namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Annotation overlay view which draws a line between a start and an end coordinate.
    /// </summary>
    internal class LineAnnotationOverlayView :
        AnnotationOverlayGroupView<ICartesianPlotView>
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="plotDefinition">Plot definition.</param>
        /// <param name="lineDefinition">Line overlay definition.</param>
        public LineAnnotationOverlayView(ICartesianPlotView plotDefinition, ILineOverlayDefinition lineDefinition) : base(plotDefinition, lineDefinition)
        {
        }

        /// <summary>
        /// Line Annotation Overlay Definition.
        /// </summary>
        public ILineOverlayDefinition _lineAnnotationOverlayDefinition()
        {
            return definition as ILineOverlayDefinition;
        }

        /// <summary>
        /// Create line overlay item view by options info.
        /// </summary>
        /// <returns><para>Line overlay item view.</para>
        /// <para>线叠加项视图。</para></returns>
        protected IScatterPointCoordinates CreateLineItemView(GroupView plotView)
        {
            LineOverlayItemView overlayView = _createLineOverlayView(this, plotView);

            if (overlayView != null)
            {
                overlayView._setStart(overlayView._parseExcelExpression(_lineAnnotationOverlayDefinition()._getLineOverlayOption().start));
                overlayView._setEnd(overlayView._parseExcelExpression(_lineAnnotationOverlayDefinition()._getLineOverlayOption().end));
            }
            return overlayView;
        }
        /// <summary>
        /// Create line overlay item view by annotation type.
        /// </summary>
        /// <returns><para>Line overlay item view, or null if the type is not supported.</para>
        /// <para>线叠加项视图，如果类型不受支持则为 null。</para></returns>
        private LineOverlayItemView _createLineOverlayView(LineAnnotationOverlayView lineOverlayView, GroupView plotView)
        {
            string type = lineOverlayView.AnnotationType();

            if (type == TextResources.DecodeText("", 58754))
            {
                return new BasicLineOverlayItemView(lineOverlayView, plotView);
            }

            if (type == TextResources.DecodeText("", 57548))
            {
                return new ExtendedLineOverlayItemView(lineOverlayView, plotView);
            }

            return null;
        }
        /// <summary>
        /// Create the line overlay item view for the first group view.
        /// </summary>
        public override void _buildOverlayItemViews()
        {
            IScatterPointCoordinates overlayView = default;
            base._buildOverlayItemViews();
            foreach(var plotView in _getGroupViews())
            {
                LineOverlayOption lineOption = _lineAnnotationOverlayDefinition()._getLineOverlayOption();
                if (lineOption.start == null)
                {
                    break;
                }

                if (lineOption.end == null)
                {
                    break;
                }

                overlayView = CreateLineItemView(plotView);
                _getAnnotationOverlayItemViews().Push(overlayView);
                return;
            }
        }
    }
}
