/*
 * Creates label views for bar data points on plots with swapped axes. CreateLabelView gives no
 * view for points with no data label, for points that are not RotatedLayoutContext and for plots
 * without swapped axes. Otherwise it builds a ChartLabelElement carrying rotation and offset. It
 * fills that element with plain text or a bubble, each holding its own junction layouter. Finally
 * it binds the element to a SwappedBarAttachmentAgent that anchors it on the bar.
 */
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.DataVisualization.Options;
using G = GrapeCity.ActiveReports.Core.M;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SwappedBarDataLabelView : PointDataLabelViewBase<IPlotViewBase, IDataLabelDefinition, ILabelView>
    {
        public SwappedBarDataLabelView(IPlotViewBase a, IDataLabelDefinition b) : base(a, b)
        {
        }

        protected override ILabelView CreateLabelView(IChartPointView a)
        {
            IBarDataLabel o;

            //the data label should aways exist
            var dataLabel = a._dataLabel();
            // A null return means this point gets no label view.
            if (dataLabel == null)
            {
                return null;
            }

            if (!(a is RotatedLayoutContext))
            {
                return null;
            }

            // The same swap test as SwappedBarAttachmentAgent._filter, but without the radial and
            // polygonal exclusion.
            if (!((RotatedLayoutContext)a)._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()
                ._isSwapedAxes())
            {
                return null;
            }

            //*** cartesian content ***/
            //content of data label
            ChartItemBase dataLabelContentDefinition;
            //DataLabelOption:
            o = (((RotatedLayoutContext)a).Text as IBarDataLabel);
            //The leader line for data label
            var labelContainer = _buildAffix((RotatedLayoutContext)a, o);
            // _buildAffix as shown always returns a new element, so this branch runs whenever the
            // checks above pass.
            if (labelContainer != null)
            {
                // There is only one agent, built from the label's own hAlign and vAlign.
                AttachmentAgent[] definition =
                {
                    new SwappedBarAttachmentAgent((RotatedLayoutContext)a, o.hAlign, o.vAlign)
                };
                IAttachmentAgentFactory agentFactory = new AttachmentAgentManager(definition);
                dataLabelContentDefinition = _buildLabelContent(dataLabel, o);
                // Without content the whole label is dropped, not shown as an empty container.
                if (dataLabelContentDefinition == null || agentFactory == null)
                {
                    return null;
                }

                // Content is set before binding, so the agent acts on a filled container.
                labelContainer._setContent(dataLabelContentDefinition);
                labelContainer.Bind(agentFactory);
            }

            return labelContainer;
        }

        /// <summary>
        /// Builds the container from the connecting line style and rotation angle. The offset is
        /// applied only when the offset option parses to a point; otherwise the container's default
        /// offsets stay.
        /// </summary>
        private ChartLabelElement _buildAffix(IChartPointView a, IBarDataLabel dataLabelOption)
        {
            ChartLabelElement cartesianLabelContainerDefinition = new ChartLabelElement(a, dataLabelOption.connectingLineStyle);
            cartesianLabelContainerDefinition.rotate = dataLabelOption.angle;

            IPoint2D dataLabelOffsetOption;
            dataLabelOffsetOption = ChartGeometryHelpers._parseCoordinateValue(dataLabelOption.offset);
            if (dataLabelOffsetOption != null)
            {
                cartesianLabelContainerDefinition.xOffset = dataLabelOffsetOption.X;
                cartesianLabelContainerDefinition.yOffset = dataLabelOffsetOption.Y;
            }

            return cartesianLabelContainerDefinition;
        }

        private ChartItemBase _buildLabelContent(ITextHolder dataLabel, IBarDataLabel dataLabelOption)
        {
            // Any shape other than Bubble gets plain text with the label's background and text
            // style.
            if (dataLabelOption.shape != DataLabelShapeType.Bubble)
            {
                var textContentDefinition = new ChartTextItem(dataLabel.Text)
                {
                    backgroundStyle = dataLabelOption.style,
                    textStyle = dataLabelOption.textStyle
                };
                textContentDefinition.junctionLayouter = new TextLabelJunctionLayouter(dataLabelOption, textContentDefinition);
                return textContentDefinition;
            }
            else
            {
                var dataLabelContentDefinition = new BubblePointerShape(dataLabel.Text);
                // The layouter receives the very bubble it will later query for its box and
                // pointer type.
                dataLabelContentDefinition.junctionLayouter = new BubbleLabelJunctionLayouter(dataLabelOption, dataLabelContentDefinition);
                dataLabelContentDefinition.textStyle = dataLabelOption.textStyle;
                dataLabelContentDefinition.backgroundStyle = dataLabelOption.style;

                return dataLabelContentDefinition;
            }
        }
    }
}
