/*
 * Positions and clips the title of a category axis line. The default vertical alignment comes from
 * the parallel-axis option on the owner's coordinate system definition. Clipping narrows to the
 * title's own rectangle when the measured text overflows it by more than 70 in either direction.
 * Layout puts the title at the axis's left edge for the first or last category axis of the
 * container, and centres it in the given rectangle for any other axis, before handing the result
 * to the base layout.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Axis title text layout.
	/// </summary>
	internal class AxisTitleLayout : AxisTitleLayoutBase
	{
		public AxisTitleLayout(ICategoryAxisLineView owner) : base(owner)
		{
		}

		/// <summary>
		/// Returns the default vertical alignment of the title.
		/// </summary>
		protected override VAlign DefaultVerticalAlign()
		{
			// The cast assumes the definition implements IParallelAxisOptionSource; if it does
			// not, it throws InvalidCastException.
			IParallelAxisOptionSource source = (IParallelAxisOptionSource)this.GetOwner()._getCoordinateSystemView()._getDefinition();
			// Any titlePosition other than its default value moves the title to the top.
			if (source._getParallelAxisOption() != null && source._getParallelAxisOption().titlePosition != default)
			{
				return VAlign.Top;
			}
			return VAlign.Bottom;
		}

		protected override IRegion GetClipRegion()
		{
			IRectangle rect = this._rectangle();
			ISize baseSi = this._textView()._getMeasureInfo().Size;
			// Example: measured text 300 wide in a rectangle 200 wide overflows by 100, which is
			// more than 70, so the title's own rectangle is used.
			if (baseSi.width - rect.width > 70.0 || baseSi.height - rect.height > 70.0)
			{
				return RegionBuilder.defaultRegionBuilder.buildRectangleRegion(rect.Left, rect.Top, rect.width, rect.height);
			}

			return base.GetClipRegion();
		}

		/// <summary>
		/// Updates the custom rectangle.
		/// </summary>
		protected override void LayoutCore(IRenderSurface ctx, IRectangle rect, IRenderState layer)
		{
			List<ICategoryAxisView> categoryViews = new List<ICategoryAxisView>();
			IAxisView owner = this.GetOwner();
			ICoordinateSystemView definition = owner._getCoordinateSystemView();
			double width = this.measureResult.Size.width;
			if (definition is IAxisContainerView container)
			{
				// Collects the container's category axis views in traversal order, so the first
				// and last entries are the outermost axes.
				container._traverseAxisView<IEventState>((categoryView, _) =>
				{
					ArrayExtensions.Push(categoryViews, new ICategoryAxisView[] { categoryView });
				}, null);
			}

			double leftTitle;
			if ((object)owner == (object)ArrayExtensions.Get(categoryViews, 0) || (object)owner == (object)ArrayExtensions.Get(categoryViews, categoryViews.Count - 1))
			{
				// Example: axis Left 100 and title width 40 give 80. With rect.right 110 the title
				// ends at 120 and shifts left by 10 to 70. The left clamp runs last, so it wins
				// when the title is wider than rect.
				leftTitle = owner._rectangle().Left - width / 2.0;
				if (leftTitle + width > rect.right)
				{
					leftTitle -= leftTitle + width - rect.right;
				}
				if (leftTitle < rect.Left)
				{
					leftTitle = rect.Left;
				}
			}
			else
			{
				// Inner axes get the title centred horizontally within rect.
				leftTitle = rect.Left + (rect.width - width) / 2.0;
			}
			base.LayoutCore(ctx, new Rectangle(leftTitle, rect.Top, width, rect.height), layer);
		}
	}
}
