/*
 * Picks the junction layouter for an annotation element by its runtime type. A ChartTextItem gets
 * a FarthestPointJunctionLayouter, a BubblePointerShape gets a TextAnnotationJunctionLayouter, and
 * any other element gets null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class AnnotationJunctionLayouterProvider
	{
		public static JunctionLayouter _build(IPieDataLabel _definition, IShapeGeometry _element)
		{
			bool flag = _element is ChartTextItem;
			JunctionLayouter result;
			if (flag)
			{
				result = new FarthestPointJunctionLayouter(_definition, _element as ChartTextItem);
			}
			else
			{
				bool flag2 = _element is BubblePointerShape;
				if (flag2)
				{
					result = new TextAnnotationJunctionLayouter(_definition, _element as BubblePointerShape);
				}
				else
				{
					result = null;
				}
			}
			return result;
		}
	}
}
