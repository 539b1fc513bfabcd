/*
 * Axis title element that reports the bounds of its last layout as its rectangle and lets
 * subclasses reposition the text by overriding LayoutCore.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class AxisTitleLayoutBase : ChartTitleElement
	{
		private IRectangle layoutRectangle;
		public AxisTitleLayoutBase(ICategoryAxisLineView axisView)
			: base(axisView)
		{
			// Until the first _layout call the rectangle is the shared read-only one.
			layoutRectangle = Rectangle.ReadOnlyRect;
		}
		public override IRectangle _rectangle()
		{
			return layoutRectangle;
		}
		protected override GrapeCity.DataVisualization.Options.TextOverflow DefaultOverflow()
		{
			return (GrapeCity.DataVisualization.Options.TextOverflow)ChartDataLoader.GetIntValue(1);
		}
		public override void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			// Recorded before LayoutCore runs, so _rectangle returns the full bounds even when a
			// subclass lays the text out in a narrower strip.
			layoutRectangle = bounds.clone();
			LayoutCore(surface, bounds, state);
		}
		protected virtual void LayoutCore(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			base._layout(surface, bounds, state);
		}
	}
}
