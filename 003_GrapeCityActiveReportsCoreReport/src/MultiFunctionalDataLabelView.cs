/*
 * Point-level view for multi-functional data labels. CreateLabelView turns a chart point view into
 * a ChartLabelElement, gives it content and binds it to an attachment, or returns null when any
 * piece is missing.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class MultiFunctionalDataLabelView: PointDataLabelViewBase<IPlotViewBase, IDataLabelDefinition, ILabelView>
    {
        public MultiFunctionalDataLabelView(IPlotViewBase plotView, IDataLabelDefinition definition)
        : base(plotView, definition)
        { }

        protected override ILabelView CreateLabelView(IChartPointView pointView)
        {
            ITextHolder dataLabel = pointView._dataLabel();
            if (dataLabel == null)
            {
                return null;
            }
            // The option is null when the point's Text is not an IMultiFunctionalDataLabelOption;
            // it is passed to all three builders regardless.
            IMultiFunctionalDataLabelOption labelOption = pointView.Text as IMultiFunctionalDataLabelOption;
            ChartLabelElement labelElement = LabelElementBuilderFactory._getBuilder(pointView, labelOption)._build();
            if (labelElement != null)
            {
                ChartItemBase content = LabelContentBuilder._build(dataLabel, labelOption);
                IAttachmentAgentFactory attachment = LabelAttachmentBuilder._build(pointView, labelOption);
                // A null element is returned as is. If content or attachment cannot be built, the
                // element is dropped and null is returned, so a partly built label never reaches
                // the caller.
                if (content == null || attachment == null)
                {
                    return null;
                }
                labelElement._setContent(content);
                labelElement.Bind(attachment);
            }
            return labelElement;
        }
    }
}
