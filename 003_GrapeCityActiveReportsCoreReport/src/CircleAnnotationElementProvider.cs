/*
 * Builds the chart element that draws a data label's text, choosing its kind from the label
 * definition's shape and copying the label's text and background styles onto it. The Bubble shape
 * and the fallback shape also get a junction layouter from AnnotationJunctionLayouterProvider,
 * built around the new element itself; rounded rectangles get none.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// 坐标注释列表的构建提供类。
	/// </summary>
	internal class CircleAnnotationElementProvider
	{
		/// <summary>
		/// 获取注释执行计算布局。
		/// </summary>
		/// <param name="_text">文本。</param>
		/// <param name="_annotation">注释定义。</param>
		/// <returns>注释元素。</returns>
		public static ChartItemBase _build(ITextHolder _text, IPieDataLabel _annotation)
		{
			bool flag = _annotation.shape == DataLabelShapeType.Bubble;
			ChartItemBase result;
			if (flag)
			{
				BubblePointerShape bubbleElement = new BubblePointerShape(_text.Text);
				bubbleElement.textStyle = _annotation.textStyle;
				bubbleElement.backgroundStyle = _annotation.style;
				// The layouter keeps a reference to this element, so the element must exist first;
				// TextAnnotationJunctionLayouter later sets this bubble's pointer type while it
				// finds the junction.
				bubbleElement.junctionLayouter = AnnotationJunctionLayouterProvider._build(_annotation, bubbleElement);
				result = bubbleElement;
			}
			else
			{
				bool flag2 = _annotation.shape == DataLabelShapeType.RoundedRectangle;
				if (flag2)
				{
					result = new TextLabelElement(_text.Text)
					{
						textStyle = _annotation.textStyle,
						backgroundStyle = _annotation.style
					};
				}
				else
				{
					// Any shape other than Bubble or RoundedRectangle falls through to a plain
					// ChartTextItem.
					ChartTextItem circleAnnotationElement = new ChartTextItem(_text.Text);
					circleAnnotationElement.backgroundStyle = _annotation.style;
					circleAnnotationElement.textStyle = _annotation.textStyle;
					circleAnnotationElement.junctionLayouter = AnnotationJunctionLayouterProvider._build(_annotation, circleAnnotationElement);
					result = circleAnnotationElement;
				}
			}
			return result;
		}
	}
}
