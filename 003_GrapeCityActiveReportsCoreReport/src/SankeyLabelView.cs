/*
 * Lays out the data label of a sankey node against that node's rectangle. It measures the text
 * within the label option's maximum width, picks x and y from the text position and placement,
 * lays the text block out at that spot, and then sets the rotation pivot and angle. The node is
 * the label's owner, and its rectangle must already be set before this layout runs.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyLabelView: LabelElementBase<ISankeyXyNodeView>
    {
        public SankeyLabelView(ISankeyXyNodeView item, string category, DataLabelOptions2 dataLabelViewOption):base(item,category,dataLabelViewOption)
        {
        }

        protected override ISankeyXyNodeView GetSankeyItem()
        {
            return this.Owner;
        }

        /// <summary>
        /// A Center text position wins over any placement. Outside pushes the label beyond the
        /// chosen edge by the offset, and any other text position pulls it inside that edge by the
        /// offset. For example, with Right placement, rectangle.right = 100, offset = 5 and a label
        /// width of 40, Outside gives x = 105 and inside gives x = 55. A placement that matches
        /// none of the four branches leaves the label at the rectangle's top-left.
        /// </summary>
        public override void _layout(IRenderSurface context, IRenderState state)
        {
            var rectangle = this.GetSankeyItem()._getRectangle();

            var textPosition = this.GetTextPosition(this.labelOption);
            var placement = this.labelOption.placement;
            var position = this.GetPosition(placement);
            var maxWidth = this.GetMaxWidth(this.labelOption);
            var offset = this.labelOption.offset;

            var size = this.Measure(context, new RegionSize(maxWidth, ChartDataLoader.GetDoubleValue(39))).Size;
            double x = rectangle.Left;
            double y = rectangle.Top;

            if (textPosition == TextPosition.Center)
            {
                var center = rectangle.center.clone();
                x = center.X - size.width / 2;
                y = center.Y - size.height / 2;
            }
            else if (position == Position.Top)
            {
                var anchor = new Point2D(rectangle.Left + rectangle.width / 2, rectangle.Top);
                x = anchor.X - size.width / 2;
                if (textPosition == TextPosition.Outside)
                    y = anchor.Y - size.height - offset;
                else
                    y = anchor.Y + offset;
            }
            else if (position == Position.Left)
            {
                var anchor = new Point2D(rectangle.Left, rectangle.Top + rectangle.height / 2);
                y = anchor.Y - size.height / 2;
                if (textPosition == TextPosition.Outside)
                    x = anchor.X - size.width - offset;
                else
                    x = anchor.X + offset;
            }
            else if (position == Position.Right)
            {
                var anchor = new Point2D(rectangle.right, rectangle.Top + rectangle.height / 2);
                y = anchor.Y - size.height / 2;
                if (textPosition == TextPosition.Outside)
                    x = anchor.X + offset;
                else
                    x = anchor.X - size.width - offset;
            }
            else if (position == Position.Bottom)
            {
                var anchor = new Point2D(rectangle.Left + rectangle.width / 2, rectangle.bottom);
                x = anchor.X - size.width / 2;
                if (textPosition == TextPosition.Outside)
                    y = anchor.Y + offset;
                else
                    y = anchor.Y - size.height - offset;
            }

            this.GetTextBlock()._layout(context, new Rectangle(x, y, size.width, size.height), state);
            // The pivot is read back from the text block after its layout, so the rotation turns
            // around the final text rectangle and not the measured guess.
            this.SetRotationPivot(this.GetTextBlock()._getRectangle().center);
            this.SetRotationAngle(this.GetRadianAngle(this.labelOption));
        }
    }
}
