/*
 * Turns each donut bar point into a label view: a ChartLabelElement drawn as a connecting line,
 * holding either a bubble or a plain text item, and bound to a DonutAnnotationAttachment that
 * positions it. Points without a label, points that are not donut bars, and plots with swapped
 * axes get null instead.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	class DonutDataLabelView : PointDataLabelViewBase<IPlotViewBase, IDataLabelDefinition, ILabelView>
	{
		#region Constructor

		public DonutDataLabelView(IPlotViewBase plotView, IDataLabelDefinition definition) : base(plotView, definition) { }

		#endregion

		protected override ILabelView CreateLabelView(IChartPointView pointView)
		{
			var label = pointView._dataLabel();
			if (label == null)
				return null;
			if (!(pointView is IDonutBarPointView))
				return null;

			var pie = pointView as IDonutBarPointView;
			if (pie._getPlotView()._getDefinition()._plotConfigOption.swapAxes)
				return null;

			var abstractLabelData = pie.Text;
			var vtOption = abstractLabelData as IPieDataLabel;
			var connectingLine = CreateConnectingLine(pie, vtOption);
			if (connectingLine == null)
				return null;

			var standardJunction = CreateLabelContent(label, vtOption);
			// The attachment manager wraps a single agent built from the option's placement and
			// position.
			var args = new AttachmentAgent[] {
								 new DonutAnnotationAttachment(pie, vtOption.placement, vtOption.position) };
			IAttachmentAgentFactory context = new AttachmentAgentManager(args);
			if (standardJunction == null || context == null)
				return null;
			// Content is set and the agent bound only after both exist. A null content leaves the
			// line unbound and returns null.
			connectingLine._setContent(standardJunction);
			connectingLine.Bind(context);
			return connectingLine;
		}

		private ChartLabelElement CreateConnectingLine(IChartPointView pointView, IPieDataLabel option)
		{
			var connLine = new ChartLabelElement(pointView, option.connectingLineStyle);
			connLine.rotate = option.angle;
			connLine.relativeRotate = option.relativeAngle;
			// The offset text is parsed into a coordinate. When parsing gives null, xOffset and
			// yOffset keep their defaults.
			var point = ChartGeometryHelpers._parseCoordinateValue(option.offset);
			if (point != null)
			{
				connLine.xOffset = point.X;
				connLine.yOffset = point.Y;
			}
			return connLine;
		}

		private ChartItemBase CreateLabelContent(ITextHolder label, IPieDataLabel option)
		{
			// Any non-default shape type gets a plain text item with the farthest-point layouter.
			// Only the default shape type gets a bubble pointer, whose layouter also sets its
			// pointer type.
			if (option.shape != default(DataLabelShapeType))
			{
				var result = new ChartTextItem(label.Text);
				result.backgroundStyle = option.style;
				result.textStyle = option.textStyle;
				result.junctionLayouter = new FarthestPointJunctionLayouter(option, result);
				return result;
			}

			var bubbleResult = new BubblePointerShape(label.Text);
			bubbleResult.backgroundStyle = option.style;
			bubbleResult.textStyle = option.textStyle;
			bubbleResult.junctionLayouter = new BubbleJunctionLayouter(option, bubbleResult);
			return bubbleResult;
		}
	}
}
