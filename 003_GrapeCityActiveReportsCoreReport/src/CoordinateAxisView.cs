/*
 * Keeps a list of axis views for a coordinate system view and draws them as this scrollable
 * element's overlay. Hit tests go to those views first, and the base class is used only when none
 * reports a hit. When a label pass renders the group, it asks the surface for a scrollable layer
 * sized by _getLogicSize. It keeps that layer so ApplyScrollOffset can later move it and flush it
 * without a full re-render.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System;
	using System.Collections.Generic;
	using GrapeCity.DataVisualization.Chart;

	internal class CoordinateAxisView : ScrollableChartElement<ICoordinateSystemView>
	{
		private readonly Orientation axisOrientation;

		/// <summary>
		/// Created empty in the constructor and owned by this element; AddAxisView and _clear
		/// change it, while rendering and hit testing only read it.
		/// </summary>
		private readonly List<IAxisView> axisViews;

		/// <summary>
		/// Set on every label-pass RenderScrollGroup call; it stays null when the surface cannot
		/// create a group, and then scroll offsets are not pushed to any layer.
		/// </summary>
		private IRenderLayer scrollLayer;

		public Orientation _axisOrientation()
		{
			return axisOrientation;
		}

		public ICoordinateSystemView _coordinateSystemView()
		{
			return Owner;
		}

		public List<IAxisView> _axisViews()
		{
			return axisViews;
		}

		public CoordinateAxisView(ICoordinateSystemView a, Orientation b)
			: base(a)
		{
			axisOrientation = b;
			axisViews = new List<IAxisView>();
		}

		/// <summary>
		/// Branches first on the base result, then on whether the definition type matches a fixed
		/// text. The view sizes are compared for exact equality, not within a tolerance.
		/// </summary>
		public override bool _canScroll()
		{
			if (!base._canScroll())
			{
				return ChartDataLoader.GetIntValue(0) != 0;
			}
			ICoordinateSystemView view = _coordinateSystemView();
			double horizontalSize = view._horizontalViewSize;
			double verticalSize = view._verticalViewSize;
			int num;
			if (view._getDefinition()._getType() == TextResources.DecodeText("", 60811))
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			if (num == 0)
			{
				if (horizontalSize == ChartDataLoader.GetDoubleValue(1))
				{
					return (verticalSize == ChartDataLoader.GetDoubleValue(1) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
				}
				return ChartDataLoader.GetIntValue(1) != 0;
			}
			// For other definition types, only the view size along this axis's own orientation
			// decides the result.
			if (_axisOrientation() == Orientation.Horizontal)
			{
				return (horizontalSize == ChartDataLoader.GetDoubleValue(1) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
			}
			return (verticalSize == ChartDataLoader.GetDoubleValue(1) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
		}

		/// <summary>
		/// The view is placed into one slot of a new array, and that array is handed to Push.
		/// </summary>
		public void AddAxisView(IAxisView a)
		{
			List<IAxisView> list = axisViews;
			IAxisView[] items = new IAxisView[ChartDataLoader.GetIntValue(1)];
			items[ChartDataLoader.GetIntValue(0)] = a;
			list.Push(items);
		}

		public void _clear()
		{
			axisViews.splice(ChartDataLoader.GetIntValue(0), null, Array.Empty<IAxisView>());
		}

		protected override void DrawOverlay(IRenderSurface a, IRectangle b, IRenderState c)
		{
			List<IAxisView> list = _axisViews();
			for (int i = ChartDataLoader.GetIntValue(0); i < list.Count; i += ChartDataLoader.GetIntValue(1))
			{
				list.Get(i)._render(a, c);
			}
		}

		/// <summary>
		/// Logical size is the drawn rectangle scaled by the inverse of the view size; for example,
		/// a width of 400 with a horizontal view size of 0.5 gives a logical width of 800.
		/// </summary>
		public override ISize _getLogicSize()
		{
			IRectangle rectangle = _getRectangle();
			ICoordinateSystemView view = _coordinateSystemView();
			double horizontalSize = view._horizontalViewSize;
			double verticalSize = view._verticalViewSize;
			int num;
			if (view._getDefinition()._getType() == TextResources.DecodeText("", 63164))
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			// For the matched type only the dimension along this axis's orientation is scaled, and
			// the other keeps the rectangle's extent.
			if (num == 0)
			{
				if (_axisOrientation() == Orientation.Horizontal)
				{
					return new RegionSize(rectangle.width / horizontalSize, rectangle.height);
				}
				return new RegionSize(rectangle.width, rectangle.height / verticalSize);
			}
			return new RegionSize(rectangle.width / horizontalSize, rectangle.height / verticalSize);
		}

		protected override void ApplyScrollOffset()
		{
			base.ApplyScrollOffset();
			// The layer is moved in place and flushed, so scrolling does not redraw the group
			// content.
			if (scrollLayer != null)
			{
				scrollLayer.offsetX = _getScrollX();
				scrollLayer.offsetY = _getScrollY();
				scrollLayer.flush();
			}
		}

		protected override void RenderGroup(IRenderSurface a, IRenderState b)
		{
			if (b._renderLabel)
			{
				ISize size = _getLogicSize();
				IRectangle bounds = GetBounds();
				RenderScrollGroup(a, b, bounds, size);
				return;
			}
			base.RenderGroup(a, b);
		}

		private void RenderScrollGroup(IRenderSurface a, IRenderState b, IRectangle c, ISize d)
		{
			AxisGroupCallbacks callbacks = new AxisGroupCallbacks();
			callbacks.context = b;
			callbacks.owner = this;
			// The group gets the element's bounds, the logical size as its content extent and the
			// current scroll offsets, and it draws its content through the callback.
			scrollLayer = a.createGroup(TextResources.DecodeText("", 59434), null, _transform, c, d.width, d.height, _getScrollX(), _getScrollY(), new RenderCallback(callbacks.OnRenderGroup));
			if (scrollLayer == null)
			{
				// When the surface returns no layer, the content is drawn as a plain group
				// instead.
				a.drawGroup(TextResources.DecodeText("", 59434), null, _transform, new RenderCallback(callbacks.OnDrawGroup));
			}
		}

		protected override PlotElementInfo HitTestOffset(IPoint a, int b, IPredicate<PlotElementInfo> c)
		{
			List<IAxisView> list = _axisViews();
			if (list.Count > ChartDataLoader.GetIntValue(0))
			{
				// Checks each view in the order produced by concat and reverse, and returns the
				// first non-null hit.
				using (List<IAxisView>.Enumerator enumerator = list.concat<IAxisView>().reverse<IAxisView>().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						PlotElementInfo info = enumerator.Current._hitTest(a, b, c);
						if (info != null)
						{
							return info;
						}
					}
				}
			}
			return base.HitTestOffset(a, b, c);
		}

		/// <summary>
		/// Captures the owner and the render state so the surface callbacks, which receive only a
		/// surface, can forward to RenderContent2.
		/// </summary>
		private sealed class AxisGroupCallbacks
		{
			public CoordinateAxisView owner;

			public IRenderState context;

			internal void OnRenderGroup(IRenderSurface surface)
			{
				owner.RenderContent2(surface, context);
			}

			internal void OnDrawGroup(IRenderSurface surface)
			{
				owner.RenderContent2(surface, context);
			}
		}
	}
}
