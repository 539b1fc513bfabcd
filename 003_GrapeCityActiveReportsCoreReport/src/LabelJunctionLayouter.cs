/*
 * Computes a label's junction point as the left edge and vertical middle of the text item's box,
 * transformed through the given matrix.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

internal class LabelJunctionLayouter : JunctionLayouter
{
	private readonly ChartTextItem textItem;

	public LabelJunctionLayouter(IBoxLabel option, ChartTextItem item)
	{
		textItem = item;
	}

	public IPoint _getJunction(IMatrix matrix, PointAttachmentInfo info)
	{
		var box = textItem.GetBox();
		return PointTransforms._transformPoint(matrix, new Point2D(box.Left, box.Top + box.height / 2D), null);
	}
}
}
