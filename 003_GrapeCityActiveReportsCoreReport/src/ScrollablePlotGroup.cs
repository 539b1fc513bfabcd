/*
 * Wraps a plot's axis container view in a scrollable element whose logical content size is the
 * visible rectangle divided by the owner's horizontal and vertical view sizes. When the render
 * state asks for labels, the content is drawn into a scroll group that the surface creates at the
 * current scroll offsets. ApplyScrollOffset later moves that same group and flushes it instead of
 * rendering again. Category axis views are drawn on top as an overlay and are hit-tested before
 * the base content.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ScrollablePlotGroup : ScrollableChartElement<IAxisContainerView>
	{
		private readonly List<ICategoryAxisView> axisViews;
		private IRenderLayer scrollGroup;
		public ScrollablePlotGroup(IAxisContainerView view, List<ICategoryAxisView> axisViews) : base(view)
		{
			this.axisViews = axisViews;
			this.scrollGroup = null;
		}
		public override ISize _getLogicSize()
		{
			IRectangle rectangle = this._getRectangle();
			double horizontalViewSize = this.Owner._horizontalViewSize;
			double verticalViewSize = this.Owner._verticalViewSize;
			// For example, a 400-wide rectangle with a horizontal view size of 0.5 gives a logical
			// width of 400 / 0.5 = 800.
			return new RegionSize(rectangle.width / horizontalViewSize, rectangle.height / verticalViewSize);
		}
		public override bool _canScroll()
		{
			if (!base._canScroll())
			{
				return false;
			}
			double horizontalViewSize = this.Owner._horizontalViewSize;
			double verticalViewSize = this.Owner._verticalViewSize;
			// Scrolling is possible only when at least one view size differs from 1; when both are
			// 1 this returns false.
			if (horizontalViewSize == 1)
			{
				return verticalViewSize != 1;
			}
			return true;
		}
		protected override void DrawOverlay(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			foreach (ICategoryAxisView axisView in this.axisViews)
			{
				axisView._render(surface, state);
			}
		}
		protected override void ApplyScrollOffset()
		{
			base.ApplyScrollOffset();
			// The group stays null until RenderScrollGroup has got a group from the surface, so
			// before that only the base offset handling runs.
			if (this.scrollGroup != null)
			{
				this.scrollGroup.offsetY = this._getScrollY();
				this.scrollGroup.offsetX = this._getScrollX();
				this.scrollGroup.flush();
			}
		}
		protected override void RenderGroup(IRenderSurface surface, IRenderState state)
		{
			if (state._renderLabel)
			{
				ISize logicSize = this._getLogicSize();
				IRectangle bounds = this.GetBounds();
				this.RenderScrollGroup(surface, state, bounds, logicSize);
				return;
			}
			base.RenderGroup(surface, state);
		}
		private void RenderScrollGroup(IRenderSurface surface, IRenderState state, IRectangle bounds, ISize logicSize)
		{
			this.scrollGroup = surface.createGroup("", null, this._transform, bounds, logicSize.width, logicSize.height, this._getScrollX(), this._getScrollY(), new RenderCallback(canvas => this.RenderContent2(canvas, state)));
			// If the surface gives back no scroll group, the content is drawn once as a plain
			// group, without the logical size or scroll offsets.
			if (this.scrollGroup == null)
			{
				surface.drawGroup("", null, this._transform, new RenderCallback(canvas => this.RenderContent2(canvas, state)));
			}
		}
		protected override PlotElementInfo HitTestOffset(IPoint point, int tolerance, IPredicate<PlotElementInfo> filter)
		{
			if (this.axisViews.Count > 0)
			{
				// Axes are tried in reverse, so the axis rendered last in DrawOverlay, which lies
				// on top, wins the hit.
				foreach (ICategoryAxisView axisView in ArrayExtensions.reverse<ICategoryAxisView>(ArrayExtensions.concat<ICategoryAxisView>(this.axisViews)))
				{
					PlotElementInfo info = axisView._hitTest(point, tolerance, filter);
					if (info != null)
					{
						return info;
					}
				}
			}
			return base.HitTestOffset(point, tolerance, filter);
		}
	}
}
