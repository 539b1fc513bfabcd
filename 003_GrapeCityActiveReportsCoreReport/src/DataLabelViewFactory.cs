/*
 * Builds, arranges and renders the label views for a plot's points. CreateLabelView makes a
 * LeaderLineDataLabelView only for donut-bar points that have a data label. LayoutLabels runs a
 * RadialBarLabelLayout over the label list when the owner is a Cartesian bar series. RenderContent
 * then passes only the labels that report no overlap to the owner's data-label renderer.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataLabelViewFactory: PointDataLabelViewBase<IPlotViewBase, IDataLabelDefinition, ILabelView>
    {
        public DataLabelViewFactory(IPlotViewBase point, IDataLabelDefinition dataLabelCollectionView)
            : base(point, dataLabelCollectionView)
        {
        }

        /// <summary>
        /// Returns null for other point kinds, or when the point has no data label.
        /// </summary>
        protected override ILabelView CreateLabelView(IChartPointView point)
        {
            ITextHolder dataLabel = point._dataLabel();
            if (point is IDonutBarPointView && dataLabel != null)
            {
                var pointView4 = point as IDonutBarPointView;
                // option4 is null when Text is not an ICalloutLabel; the as-cast does not throw.
                var option4 = pointView4.Text as ICalloutLabel;
                return new LeaderLineDataLabelView(pointView4, dataLabel, option4);
            }
            return null;
        }

        /// <summary>
        /// Null when the owner is not both a Cartesian plot and a bar series; LayoutLabels then
        /// leaves the labels as they are.
        /// </summary>
        private IDataLabelLayouter _buildArrowOverlappingLayout()
        {
            IPlotViewBase pointView = this.Owner;
            if (pointView is ICartesianPlotView && pointView is IBarSeriesView)
            {
                var pView = pointView as IBarSeriesView;
                var base_option = pointView._dataPointDataLabelOption() as ICalloutLabel;
                return new RadialBarLabelLayout(pView, base_option);
            }
            return null;
        }

        protected override void LayoutLabels(IRenderSurface _renderer, IRenderState _renderContext)
        {
            IDataLabelLayouter layout = this._buildArrowOverlappingLayout();
            if (layout != null)
                layout._layoutDataLabelViewList(_renderer, this.labelViews, _renderContext);
        }

        /// <summary>
        /// Skipped entirely when the render state's _renderLabel is false.
        /// </summary>
        protected override void RenderContent(IRenderSurface renderer, IRenderState info)
        {
            if (info._renderLabel)
            {
                var dataLabelsRender = this.Owner._getDataLabelsRender();
                // Only labels whose _getOverlap() is false reach the renderer.
                var dataLabelViews = ArrayExtensions.filter<ILabelView>(this.labelViews, p => p._getOverlap() == false);
                dataLabelsRender._render(renderer, dataLabelViews, info);
            }
        }
    }
}
