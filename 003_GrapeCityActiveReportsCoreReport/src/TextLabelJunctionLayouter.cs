/*
 * Picks the connection point of a plain text data label. It takes the center, top-center or
 * bottom-center of the text box according to the label's vertical alignment and maps that point
 * through the given matrix.
 */
using G = GrapeCity.ActiveReports.Core.M;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextLabelJunctionLayouter : JunctionLayouter
    {
        private readonly IBarDataLabel _dataLabelOption;
        private readonly ChartTextItem _junctionLayouter;

        public TextLabelJunctionLayouter(IBarDataLabel a, ChartTextItem b)
        {
            _dataLabelOption = a;
            _junctionLayouter = b;
        }

        /// <summary>
        /// Unlike the bubble layouter, the choice depends only on vAlign and changes no pointer
        /// state.
        /// </summary>
        public IPoint _getJunction(IMatrix a, PointAttachmentInfo b)
        {
            var valueBox = _junctionLayouter.GetBox();
            switch (_dataLabelOption.vAlign)
            {
                case GrapeCity.DataVisualization.Options.VAlign.Center:
                    return PointTransforms._transformPoint(a, valueBox.center, null);
                case GrapeCity.DataVisualization.Options.VAlign.Top:
                    return PointTransforms._transformPoint(a, new Point2D(valueBox.Left + valueBox.width / 2, valueBox.Top), null);
                // Bottom and any other alignment use the bottom-center point.
                default:
                    return PointTransforms._transformPoint(a, new Point2D(valueBox.Left + valueBox.width / 2, valueBox.bottom), null);
            }
        }
    }
}
