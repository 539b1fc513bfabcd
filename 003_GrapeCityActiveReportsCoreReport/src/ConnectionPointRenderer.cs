/*
 * Draws a small ellipse marking a shape's connection point during overlay rendering. It draws only
 * when the transform info is a shape box that has a connection point.
 */
using System;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{ 
	internal class ConnectionPointRenderer: Annotation
	{
		public ConnectionPointRenderer()
		{
		} 
		protected override void OnRenderOverlay(IRenderSurface surface, IRenderState state)
		{
			System.Double strokeWidth = default(System.Double);
			IShapeBox box;
			// The 'as' cast yields null when the transform info is not an IShapeBox, and the next
			// line dereferences box without checking for that.
			box = this._getMatrixTransformInfo() as IShapeBox;
			if(box._getConnectionPoint() != null)
			{
				// beginTransform and restoreTransform bracket the drawing, so any transform change
				// stays local to the ellipse.
				surface.beginTransform();
				strokeWidth = this.GetStrokeWidth();
				// The position is offset from the box's top-left, and the size is derived from the
				// box size minus the stroke width. All four values are divided by the same
				// ChartDataLoader constant, so the ellipse scales with the box.
				surface.drawEllipse(box._getLeft() + box._getWidth() / ChartDataLoader.GetDoubleValue(16), box._getTop() + box._getHeight() / ChartDataLoader.GetDoubleValue(16), (box._getWidth() - strokeWidth) / ChartDataLoader.GetDoubleValue(16), (box._getHeight() - strokeWidth) / ChartDataLoader.GetDoubleValue(16), null, this.MatrixSource);
				surface.restoreTransform();
			}
		}
	}
}
