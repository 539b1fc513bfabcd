/*
 * Base for layout policies that handle only one kind of coordinate-system view.
 * _layoutCoordinateSystem asks the subclass to narrow the view through FilterView, and a null
 * result makes the policy decline by returning null instead of plot rectangles. Subclasses build
 * the plot rectangles in CreateCoordinateSystem and can trim rectangles in place with ClampRect.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

internal abstract class CoordinateSystemLayoutBase<TView> : ICoordinateSystemLayoutPolicy where TView : ICoordinateSystemView
{
	public IPlotRects _layoutCoordinateSystem(IRenderSurface model, IRectangle originalRect, IRenderState info, ICoordinateSystemView view)
	{
		TView val = FilterView(view);
		if (val != null)
		{
			return CreateCoordinateSystem(val, model, info, originalRect);
		}
		return null;
	}

	protected abstract TView FilterView(ICoordinateSystemView view);

	protected abstract IPlotRects CreateCoordinateSystem(TView view, IRenderSurface model, IRenderState info, IRectangle originalRect);

	/// <summary>
	/// Shrinks rect in place so it fits inside bounds, using MathHelper.larger against zero so a
	/// size never goes negative. For example, with Left 5, width 20 and bounds.Left 10, the
	/// overflow is 5, the width becomes 15 and Left becomes 10. A right or bottom overflow only
	/// reduces the size and leaves Left and Top where they are.
	/// </summary>
	protected virtual void ClampRect(IRectangle rect, IRectangle bounds)
	{
		if (rect.Left < bounds.Left)
		{
			double overflow = bounds.Left - rect.Left;
			rect.width = MathHelper.larger(0.0, rect.width - overflow);
			rect.Left = bounds.Left;
		}
		if (rect.right > bounds.right)
		{
			double overflow = rect.right - bounds.right;
			rect.width = MathHelper.larger(0.0, rect.width - overflow);
		}
		if (rect.Top < bounds.Top)
		{
			double overflow = bounds.Top - rect.Top;
			rect.height = MathHelper.larger(0.0, rect.height - overflow);
			rect.Top = bounds.Top;
		}
		if (rect.bottom > bounds.bottom)
		{
			double overflow = rect.bottom - bounds.bottom;
			rect.height = MathHelper.larger(0.0, rect.height - overflow);
		}
	}
}
