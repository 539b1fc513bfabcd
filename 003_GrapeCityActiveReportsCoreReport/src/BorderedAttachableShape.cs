/*
 * Widens the attachable shape's box by the annotation's stroke width and draws the shape's
 * rectangle, inset by half that width, with MatrixSource.
 */
using GrapeCity.ActiveReports.Core.Rendering;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class BorderedAttachableShape : AttachableShape
	{
		public BorderedAttachableShape(double? width = default(double?), double? height = default(double?), double? rotate = default(double?)) : base(width, height, rotate)
		{
		}
		/// <summary>
		/// A missing strokeWidth in the style falls back to a loader value.
		/// </summary>
		protected virtual double GetStrokeWidth()
		{
			double? strokeWidth = _annotationStyle().strokeWidth;
			if (strokeWidth == null)
			{
				return ChartDataLoader.GetDoubleValue(0);
			}
			return strokeWidth.Value;
		}
		/// <summary>
		/// Adding the stroke width lets the border sit fully inside the box.
		/// </summary>
		protected override void ApplySize(IRenderSurface surface)
		{
			IShapeBox box = _getMatrixTransformInfo() as IShapeBox;
			double strokeWidth = GetStrokeWidth();
			box._setWidth(width + strokeWidth);
			box._setHeight(height + strokeWidth);
		}
		/// <summary>
		/// Draws nothing before placement has set a connection point, or when the box has zero
		/// width or height.
		/// </summary>
		protected override void OnRenderOverlay(IRenderSurface surface, IRenderState state)
		{
			IShapeBox box = _getMatrixTransformInfo() as IShapeBox;
			if (box._getConnectionPoint() == null)
			{
				return;
			}
			if (box._getWidth() == ChartDataLoader.GetDoubleValue(0) || box._getHeight() == ChartDataLoader.GetDoubleValue(0))
			{
				return;
			}
			double strokeWidth = GetStrokeWidth();
			// Insets the box by strokeWidth / d on each side and shrinks it by strokeWidth, where
			// d is the loader divisor.
			surface.drawRect(box._getLeft() + strokeWidth / ChartDataLoader.GetDoubleValue(16), box._getTop() + strokeWidth / ChartDataLoader.GetDoubleValue(16), box._getWidth() - strokeWidth, box._getHeight() - strokeWidth, null, MatrixSource);
		}
	}
}
