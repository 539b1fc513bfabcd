/*
 * Supplies the chart-legend element bases and the helpers they use to measure, lay out and draw.
 * ChartElement4 measures padding plus subclass content, stores its layout bounds and derives a
 * padded inner rectangle that it hands to children and overlays. StyledChartElement adds stroke
 * width around the padding, caches the laid-out bounds and draws a styled rectangle from them.
 * DefaultAdornerBuilder turns an element's stored rectangle into corner points, and MeasureResult
 * carries a measured size back to callers. Callers must run _layout before rendering, because
 * rendering reads the bounds that _layout stores.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Subclasses fill in GetPadding, MeasureContent, LayoutChildren and DrawOverlay. The base
	/// class adds padding around them and keeps track of the rectangles.
	/// </summary>
	internal abstract class ChartElement4<TView> : ChartElement3<TView>, IRectangleView, IView, IInterfaceQuery, IMeasurable, ILayoutable where TView : IView
	{
		/// <summary>
		/// Holds the outer bounds from the last _setRectangle call. It starts as the shared
		/// Rectangle.ReadOnlyRect placeholder, which DefaultAdornerBuilder compares by reference to
		/// spot an element that has not been laid out.
		/// </summary>
		private IRectangle rectangle;

		/// <summary>
		/// Inner rectangle after padding. RenderAfter passes it to DrawOverlay, so before layout
		/// the overlay receives the placeholder.
		/// </summary>
		protected IRectangle LayoutRectangle;

		public ChartElement4(TView view) : base(view)
		{
			rectangle = Rectangle.ReadOnlyRect;
			LayoutRectangle = Rectangle.ReadOnlyRect;
		}

		protected virtual PaddingOption3 GetPadding()
		{
			return null;
		}

		public virtual IMeasureInfo _measure(IRenderSurface surface, ISize available)
		{
			// A null available size is replaced by a square built from a loaded default value.
			if ((available == null ? 0 : 1) == 0)
			{
				available = new RegionSize(ChartDataLoader.GetDoubleValue(39), ChartDataLoader.GetDoubleValue(39));
			}

			// The subtractions below work on this clone rather than on the caller's instance.
			available = available.clone();
			ISize size = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			PaddingOption3 padding = GetPadding();
			if (padding != null)
			{
				// Example: left 4 and right 6 add 10 to the width and offer the content 10 less.
				// The result is padding plus content size, and the available size is not clamped.
				size.width += padding.left.value + padding.right.value;
				available.width -= padding.left.value + padding.right.value;
				size.height += padding.top.value + padding.bottom.value;
				available.height -= padding.top.value + padding.bottom.value;
			}

			IMeasureInfo content = MeasureContent(surface, available);
			size.width += content.Size.width;
			size.height += content.Size.height;
			return new MeasureResult(size);
		}

		protected virtual IMeasureInfo MeasureContent(IRenderSurface surface, ISize available)
		{
			return new MeasureResult(new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0)));
		}

		public virtual void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			// Stores the bounds before children are laid out, so _getRectangle and _isVisible
			// already see the new bounds during LayoutContent.
			_setRectangle(bounds);
			LayoutContent(surface, bounds, state);
		}

		protected virtual void LayoutContent(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			LayoutRectangle = GetInnerRectangle(surface, bounds);
			LayoutChildren(surface, LayoutRectangle, state);
		}

		protected virtual void LayoutChildren(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
		}

		protected override void RenderAfter(IRenderSurface surface, IRenderState state)
		{
			DrawOverlay(surface, LayoutRectangle, state);
		}

		protected virtual void DrawOverlay(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
		}

		protected virtual IRectangle GetInnerRectangle(IRenderSurface surface, IRectangle bounds)
		{
			PaddingOption3 padding = GetPadding();
			if ((padding == null ? 0 : 1) == 0)
			{
				return bounds;
			}

			// Example: bounds (0,0,100,50) with padding 5 on every side give (5,5,90,40). Nothing
			// is clamped, so padding wider than the bounds yields a negative width.
			return new Rectangle(bounds.Left + padding.left.value, bounds.Top + padding.top.value, bounds.width - padding.left.value - padding.right.value, bounds.height - padding.top.value - padding.bottom.value);
		}

		public IRectangle _getRectangle()
		{
			return rectangle;
		}

		public void _setRectangle(IRectangle value)
		{
			rectangle = value.clone();
		}

		public override bool _isVisible()
		{
			IRectangle bounds = _getRectangle();
			// When the laid-out width or height is not above the loaded threshold, the result
			// comes from a loaded flag instead of the base visibility check.
			if (bounds.width <= ChartDataLoader.GetDoubleValue(0) || bounds.height <= ChartDataLoader.GetDoubleValue(0))
			{
				return ChartDataLoader.GetIntValue(0) != 0;
			}

			return base._isVisible();
		}
	}

	internal abstract class StyledChartElement<TView> : ChartElement4<TView> where TView : IView
	{
		/// <summary>
		/// Built lazily by _getStyle on first use.
		/// </summary>
		protected IStyle2 Style;

		/// <summary>
		/// These four fields cache the bounds given to the last _layout call. RenderContent reads
		/// them through the getters.
		/// </summary>
		private double left;

		private double top;

		private double width;

		private double height;

		public StyledChartElement(TView view) : base(view)
		{
		}

		public override IMeasureInfo _measure(IRenderSurface surface, ISize available)
		{
			if ((available == null ? 0 : 1) == 0)
			{
				available = new RegionSize(ChartDataLoader.GetDoubleValue(39), ChartDataLoader.GetDoubleValue(39));
			}

			available = available.clone();
			ISize size = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			System.Nullable<double> strokeWidth = _getStyle().strokeWidth;
			// Repeats the base measuring steps instead of calling base._measure, so the stroke
			// allowance comes first and then padding and content are added to it.
			if (strokeWidth.HasValue && strokeWidth.Value > ChartDataLoader.GetDoubleValue(0))
			{
				size.width += (double)strokeWidth.Value * ChartDataLoader.GetDoubleValue(16);
				available.width -= (double)strokeWidth.Value * ChartDataLoader.GetDoubleValue(16);
				size.height += (double)strokeWidth.Value * ChartDataLoader.GetDoubleValue(16);
				available.height -= (double)strokeWidth.Value * ChartDataLoader.GetDoubleValue(16);
			}

			PaddingOption3 padding = GetPadding();
			if (padding != null)
			{
				size.width += padding.left.value + padding.right.value;
				available.width -= padding.left.value + padding.right.value;
				size.height += padding.top.value + padding.bottom.value;
				available.height -= padding.top.value + padding.bottom.value;
			}

			IMeasureInfo content = MeasureContent(surface, available);
			size.width += content.Size.width;
			size.height += content.Size.height;
			return new MeasureResult(size);
		}

		public override void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			// The base call runs first so the inner rectangle and children are laid out before the
			// outer bounds are cached.
			base._layout(surface, bounds, state);
			left = bounds.Left;
			top = bounds.Top;
			width = bounds.width;
			height = bounds.height;
		}

		protected override IRectangle GetInnerRectangle(IRenderSurface surface, IRectangle bounds)
		{
			System.Nullable<double> strokeWidth = _getStyle().strokeWidth;
			IRectangle inner = bounds.clone();
			if (strokeWidth.HasValue && strokeWidth.Value > ChartDataLoader.GetDoubleValue(0))
			{
				// Shrinks the rectangle by the stroke width on every side before the base applies
				// padding, so children sit inside both the border and the padding.
				inner.inflate(-(double)strokeWidth.Value, -(double)strokeWidth.Value);
			}

			return base.GetInnerRectangle(surface, inner);
		}

		protected override void RenderContent(IRenderSurface surface, IRenderState state)
		{
			surface.beginTransform();
			StyleBuilder._applyStyle(surface, _getStyle());
			bool draw = true;
			// With a transparent fill, the rectangle is drawn only when the applied style has a
			// positive stroke width. Otherwise the draw would show nothing.
			if (ColorUtilities._isTransparent(surface.fill))
			{
				System.Nullable<double> stroke = surface.strokeWidth;
				draw = stroke.HasValue && stroke.Value > ChartDataLoader.GetDoubleValue(0);
			}

			if (draw)
			{
				System.Nullable<double> strokeWidth = surface.strokeWidth;
				double lineWidth = (double)strokeWidth.GetValueOrDefault();
				// Offsets the origin by the line width scaled by a loaded factor and shrinks the
				// size by the full line width, keeping the stroke within the cached bounds.
				surface.drawRect(_getLeft() + lineWidth / ChartDataLoader.GetDoubleValue(16), _getTop() + lineWidth / ChartDataLoader.GetDoubleValue(16), _getWidth() - lineWidth, _getHeight() - lineWidth, null, null);
			}

			// Pairs with beginTransform so that the style applied above does not leak into later
			// drawing on the surface.
			surface.restoreTransform();
		}

		public virtual IStyle2 _getStyle()
		{
			if ((Style == null ? 0 : 1) == 0)
			{
				// Built once with no fill and the default border style. Later calls return the
				// same instance, including any changes made to it.
				Style = StyleBuilder._buildStyle(default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<bool>));
				StyleBuilder._applyFill(Style, ChartColor.None());
				StyleBuilder._applyStrokeStyle(Style, BorderStyles._defaultBorderStyle());
			}

			return Style;
		}

		public double _getLeft()
		{
			return left;
		}

		public double _getTop()
		{
			return top;
		}

		public double _getWidth()
		{
			return width;
		}

		public double _getHeight()
		{
			return height;
		}
	}

	internal class DefaultAdornerBuilder : AdornerLocator, IAdornerBuilder<IRectangleView>
	{
		private static AdornerLocator defaultBuilder;

		/// <summary>
		/// Synchronized on a static method locks on the type, so concurrent first calls create a
		/// single shared builder.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static AdornerLocator _getDefaultBuilderCallback()
		{
			if ((defaultBuilder == null ? 0 : 1) == 0)
			{
				defaultBuilder = new DefaultAdornerBuilder();
			}

			return defaultBuilder;
		}

		public List<IPoint> _buildAdornerLocations(IRectangleView view)
		{
			List<IPoint> locations = new List<IPoint>();
			IRectangle rectangle = view._getRectangle();
			// The reference comparison skips elements still holding the initial placeholder, which
			// yields an empty list.
			if (rectangle != null && (object)rectangle != (object)Rectangle.ReadOnlyRect)
			{
				IRectangle bounds = rectangle.clone();
				// A width or height that is not positive is replaced by a loaded value on the
				// clone, so the four corners are built from a non-empty box.
				if (bounds.width <= ChartDataLoader.GetDoubleValue(0))
				{
					bounds.width = ChartDataLoader.GetDoubleValue(16);
				}

				if (bounds.height <= ChartDataLoader.GetDoubleValue(0))
				{
					bounds.height = ChartDataLoader.GetDoubleValue(16);
				}

				// Each corner is wrapped in a one-element array for Push. The order is top-left,
				// bottom-right, top-right, then bottom-left.
				IPoint[] topLeft = new IPoint[ChartDataLoader.GetIntValue(1)];
				topLeft[ChartDataLoader.GetIntValue(0)] = new Point2D(bounds.Left, bounds.Top);
				ArrayExtensions.Push<IPoint>(locations, topLeft);
				IPoint[] bottomRight = new IPoint[ChartDataLoader.GetIntValue(1)];
				bottomRight[ChartDataLoader.GetIntValue(0)] = new Point2D(bounds.right, bounds.bottom);
				ArrayExtensions.Push<IPoint>(locations, bottomRight);
				IPoint[] topRight = new IPoint[ChartDataLoader.GetIntValue(1)];
				topRight[ChartDataLoader.GetIntValue(0)] = new Point2D(bounds.right, bounds.Top);
				ArrayExtensions.Push<IPoint>(locations, topRight);
				IPoint[] bottomLeft = new IPoint[ChartDataLoader.GetIntValue(1)];
				bottomLeft[ChartDataLoader.GetIntValue(0)] = new Point2D(bounds.Left, bounds.bottom);
				ArrayExtensions.Push<IPoint>(locations, bottomLeft);
			}

			return locations;
		}
	}

	internal class MeasureResult : IMeasureInfo
	{
		private ISize size;

		public MeasureResult(ISize value)
		{
			// Stores value.clone() rather than the caller's instance, so the caller's later edits
			// to its own size object go to that object and not to this result.
			Size = value.clone();
		}

		public ISize Size
		{
			get
			{
				return size;
			}

			private set
			{
				size = value;
			}
		}
	}
}
