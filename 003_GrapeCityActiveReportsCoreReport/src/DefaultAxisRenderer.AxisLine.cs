namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class DefaultAxisRenderer
	{
		/// <summary>
		/// The axis line: from the center along the axis direction, as long as the radius, in the axis option's
		/// line style; not drawn when the option turns the axis line off.
		/// </summary>
		protected void _drawAxisLine(IRenderSurface renderStream, ISize basis)
		{
			var axisOption = _option();
			if (axisOption.axisLine == false) { return; }

			renderStream.beginTransform();
			StyleBuilder._applyStyle(renderStream, GridLineStyle());
			ChartOptionConverter._applyLineStyleFromStyleOption(renderStream, axisOption.lineStyle);
			renderStream.drawLine(_center.X, _center.Y, _center.X + _radius * basis.width, _center.Y + _radius * basis.height, null, null);
			renderStream.restoreTransform();
		}
	}
}
