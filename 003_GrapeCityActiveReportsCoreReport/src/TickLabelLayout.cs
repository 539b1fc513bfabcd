/*
 * Measures and positions the tick labels of a chart axis. _measure applies the label style, takes
 * the largest label width and height from _calculateMaxLabelSize and returns the bounding box of
 * that size rotated by the axis angle. _layout measures every label, then places each one at its
 * tick's scale coordinate, with the anchor edge taken from the axis position and the label
 * alignment, and may clip labels wider than the area. GetWrappedLabelSize supplies a size limit
 * for labels whose overflow mode is nonzero. _calculateLabelSize, _measure and _layout each wrap
 * their work in beginTransform/restoreTransform, while _calculateMaxLabelSize relies on its caller
 * having set up g.
 */
using System.Collections.Generic;
using System;
using GrapeCity.DataVisualization.Ticks;
using GrapeCity.DataVisualization.Options;
using AxisOrientation = GrapeCity.DataVisualization.Chart.Orientation;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TickLabelLayout : ITickLabelLayoutPolicy
	{
		/// <summary>
		/// Returns the largest width and the largest height seen across all labels, which need not
		/// come from the same label; an empty list gives 0×0.
		/// </summary>
		public virtual ISize _calculateMaxLabelSize( IAxisView axis, List<TickLabelView> labelViews, ILabelLayoutPolicy rg, IRenderSurface g, ISize maxSize )
		{
			var maxLabelSize = default( ISize );
			var padding = GetLabelPadding( axis );
			// For an axis whose orientation is Horizontal, the vertical padding is used, otherwise
			// the horizontal padding; it is later taken off the fallback limit's height.
			var offset = IsVerticalOrientation( axis ) ? padding.Top + padding.bottom : padding.Left + padding.right;
			var rotate = axis._getCorrectAngle();
			var angle = rotate == null ? 0 : rotate.Value;
			var size = new RegionSize( 0, 0 );
			foreach ( var labelView in labelViews )
			{

				labelView._setAutoOverflow( axis._autoOverflow );
				// Reset on each pass so one label's limit does not carry over to the next.
				maxLabelSize = null;
				// Labels with overflow mode 0 are measured with a null limit.
				if( (int)labelView._textOverflow() != 0)
				{
					maxLabelSize = GetWrappedLabelSize( axis, rg, g, maxSize, labelView, labelViews.Count, angle );
					// A null result means the label cannot wrap within the computed limit, so the
					// whole maxSize less the padding is used instead.
					if( maxLabelSize == null )
					{
						maxLabelSize = maxSize.clone();
						maxLabelSize.height -= offset;
					}
				}
				var s = labelView._measure( g, maxLabelSize ).Size;
				if( size.width < s.width )
				{
					size.width = s.width;
				}

				if( size.height < s.height )
				{
					size.height = s.height;
				}
			}
			return size;
		}
		/// <summary>
		/// Measures one label against the count of major tick labels. A label that is not among the
		/// axis's major tick label views returns 0×0 before any transform is begun.
		/// </summary>
		public ISize _calculateLabelSize( IAxisView axis, TickLabelView current, ILabelLayoutPolicy rg, IRenderSurface g, ISize maxSize )
		{
			var maxLabelSize = default( ISize );
			var rotate = default( double? );
			var majorTickLabelViews = axis._majorTickLabelViews();
			if( majorTickLabelViews.indexOf( current )  == -1 )
				return new RegionSize( 0, 0 );
			g.beginTransform();
			// labelStyle is applied first and textStyle second; _layout applies them in the
			// opposite order.
			ChartOptionConverter._applyTextStyleOption( g, axis._getDefinition()._option.labelStyle );
			ChartOptionConverter._applyTextStyleOption( g, axis._getDefinition()._option.textStyle );
			rotate = axis._getCorrectAngle();
			var angle = rotate == null ? 0 : rotate.Value;
			current._setAutoOverflow( axis._autoOverflow );
			if( (int)current._textOverflow() != 0)
			{
				maxLabelSize = GetWrappedLabelSize( axis, rg, g, maxSize, current, majorTickLabelViews.Count, angle );
			}
			var o = current._measure( g, maxLabelSize ).Size;
			g.restoreTransform();
			return o;
		}
		/// <summary>
		/// The orientation swap below must happen before _calculateMaxLabelSize, because that
		/// method and GetWrappedLabelSize read maxSize in this swapped frame.
		/// </summary>
		public virtual ISize _measure( IAxisView axis, List<TickLabelView> labelViews, ILabelLayoutPolicy rg, IRenderSurface g, ISize maxSize )
		{
			g.beginTransform();
			ChartOptionConverter._applyTextStyleOption( g, axis._getDefinition()._option.labelStyle );
			if( IsVerticalOrientation( axis ) == false )
			{
				// For axes not oriented Horizontal, the width and height of the limit are
				// exchanged.
				maxSize = new RegionSize( maxSize.height, maxSize.width );
			}
			var maxLabelSize = _calculateMaxLabelSize( axis, labelViews, rg, g, maxSize );
			var rotate = axis._getCorrectAngle();
			var angle = rotate.Value;
			var radian = angle * Math.PI / 180;
			var width = 0.0;
			var height = 0.0;
			if( angle == 0 )
			{
				width = maxLabelSize.width;
				height = maxLabelSize.height;
			}
			else
			{
				// This is the bounding box of the rotated label. For 100×20 at 90° it is 20×100;
				// at 30° (cos≈0.866, sin 0.5) it is about 96.6×67.3.
				width = maxLabelSize.width * Math.Abs( Math.Cos( radian ) ) + maxLabelSize.height * Math.Abs( Math.Sin( radian ) );
				height = maxLabelSize.width * Math.Abs( Math.Sin( radian ) ) + maxLabelSize.height * Math.Abs( Math.Cos( radian ) );
			}
			var out_size = new RegionSize( width, height );
			g.restoreTransform();
			return out_size;
		}
		/// <summary>
		/// Runs in two passes. The first measures every label and keeps the largest size, and the
		/// second positions each label or hides it.
		/// </summary>
		public virtual void _layout( IAxisView axis, List<TickLabelView> labelViews, ILabelLayoutPolicy rg, IRenderSurface g, IRectangle areaRectangle, IRenderState theme )
		{
			g.beginTransform();
			ChartOptionConverter._applyTextStyleOption( g, axis._getDefinition()._option.textStyle );
			ChartOptionConverter._applyTextStyleOption( g, axis._getDefinition()._option.labelStyle );
			var rotate = axis._getCorrectAngle();
			var angle = rotate == null ? 0 : rotate.Value;
			var isHorizontal = IsVerticalOrientation( axis );
			var offset = GetLabelPadding( axis );
			// Labels are placed from the start side when either the labels or the axis itself are
			// at Start.
			var isReversed = HasCustomLabelPosition( axis );
			var width = 0.0;
			var height = 0.0;
			var maxLabelSize = default( ISize );
			foreach ( var labelView in labelViews )
			{
				labelView._setAutoOverflow( axis._autoOverflow );
				// Every label is wrapped against the full area size and the total label count,
				// even when its overflow mode is 0, in which case the limit is null.
				maxLabelSize = GetWrappedLabelSize( axis, rg, g, areaRectangle.Size, labelView, labelViews.Count, angle );
				labelView._measure( g, maxLabelSize );
				var size = labelView._textView()._getMeasureInfo().Size;
				width = size.width > width ? size.width : width;
				height = size.height > height ? size.height : height;
			}

			var radian = MathHelpers._degreeToRadian( angle );
			// When isHorizontal, tickSize is the area width less the padding on the anchoring
			// side; for example, a width of 120 with a left padding of 5 gives 115.
			var tickSize = isHorizontal ? ( isReversed ? areaRectangle.width - offset.right : areaRectangle.width - offset.Left ) : areaRectangle.width - width * Math.Cos( Math.Abs( radian ) ) - height * Math.Sin( Math.Abs( radian ) );
			foreach ( var labelView in labelViews )
			{
				//hiding the labelView in case labels is set to None
				if ( axis._labels() == GrapeCity.DataVisualization.Options.AxisPosition.None ) {
					labelView._visible = false;
					continue;
				}
				
				var viewSize = axis._labels() == GrapeCity.DataVisualization.Options.AxisPosition.None ? new RegionSize(0, 0) : labelView._textView()._getMeasureInfo().Size;
				var location = labelView.Tick;
				// Here the tick maps to an x coordinate, and the label hangs from the top edge
				// (start side) or stands on the bottom edge, inset by the padding.
				if( !isHorizontal )
				{
					var x = axis._scaleModel._value( location );
					// A tick with no scale value or a NaN value is hidden and skipped, so no
					// geometry is set for it.
					if( x is null || Double.IsNaN( x ?? 0.0 ) )
					{
						labelView._visible = false;
						continue;
					}
					var p = new Point2D( x ?? 0.0, 0 );
					if( isReversed )
					{
						p.Y = areaRectangle.Top + offset.Top;
						// From the top connecting point the text extends downward, so the layout
						// rectangle comes from GetBelowLabelRect with the same angle.
						labelView._setRotatedRectangle( RotatedShape._fromTopConnectingPoint( p, viewSize, radian ) );
						labelView._setTextLocation( p );
						labelView._setTextAngle( angle );
						labelView._layout( g, GetBelowLabelRect( p, viewSize, angle ), theme );
					}
					else
					{
						p.Y = areaRectangle.bottom - offset.bottom;
						// From the bottom connecting point the text extends upward, so
						// GetAboveLabelRect is used.
						labelView._setRotatedRectangle( RotatedShape._fromBottomConnectingPoint( p, viewSize, radian ) );
						labelView._setTextLocation( p );
						labelView._setTextAngle( angle );
						labelView._layout( g, GetAboveLabelRect( p, viewSize, angle ), theme );
					}
				}
				else
				{
					// Here the tick maps to a y coordinate, and x is taken from the textSize band.
					var y = axis._scaleModel._value( location );
					if( y == null || Double.IsNaN( y ?? 0.0 ) )
					{
						labelView._visible = false;
						continue;
					}

					// textSize is a band tickSize wide spanning the area's height. It sits against
					// the right edge less the right padding on the start side, otherwise against
					// the left edge plus the left padding.
					var textSize = isReversed ? new Rectangle( areaRectangle.right - offset.right - tickSize, areaRectangle.Top, tickSize, areaRectangle.height ) : new Rectangle( areaRectangle.Left + offset.Left, areaRectangle.Top, tickSize, areaRectangle.height );
					var alignment = axis._getDefinition()._option.labelAlignment;
					var p = new Point2D( 0.0, y ?? 0.0 );
					// An explicit Left, Center or Right alignment overrides the side chosen by
					// isReversed; null or Auto falls back to that side.
					if( alignment != null && alignment != HAlign.Auto )
					{
						if( alignment == HAlign.Left )
						{
							p.X = textSize.Left;
							// Anchored at the band's left edge, the text extends rightward.
							labelView._setRotatedRectangle( RotatedShape._fromLeftConnectingPoint( p.clone(), viewSize, radian ) );
							labelView._setTextLocation( p.clone() );
							labelView._setTextAngle( angle );
							labelView._layout( g, GetRightLabelRect( p.clone(), viewSize, angle ), theme );
						}
						else if( alignment == HAlign.Center )
						{
							p.X = textSize.center.X;
							// Both the rotated shape and the layout rectangle are centred on p.
							labelView._setRotatedRectangle( new RotatedShape( p.X, p.Y, viewSize.width, viewSize.height, radian ) );
							labelView._setTextLocation( p.clone() );
							labelView._setTextAngle( angle );
							labelView._layout( g, new Rectangle( p.X - viewSize.width / 2, p.Y - viewSize.height / 2, viewSize.width, viewSize.height ), theme );
						}
						else if( alignment == HAlign.Right )
						{
							p.X = textSize.right;
							// Anchored at the band's right edge, the text extends leftward.
							labelView._setRotatedRectangle( RotatedShape._fromRightConnectingPoint( p.clone(), viewSize, radian ) );
							labelView._setTextLocation( p.clone() );
							labelView._setTextAngle( angle );
							labelView._layout( g, GetLeftLabelRect( p.clone(), viewSize, angle ), theme );
						}
					}
					else
					{
						if ( isReversed ) 
						{
							p.X = textSize.right;
							labelView._setRotatedRectangle( RotatedShape._fromRightConnectingPoint( p.clone(), viewSize, radian ) );
							labelView._setTextLocation( p.clone() );
							labelView._setTextAngle( angle );
							labelView._layout( g, GetLeftLabelRect( p.clone(), viewSize, angle ), theme );
						} 
						else 
						{
							p.X = textSize.Left;
							labelView._setRotatedRectangle( RotatedShape._fromLeftConnectingPoint( p.clone(), viewSize, radian ) );
							labelView._setTextLocation( p.clone() );
							labelView._setTextAngle( angle );
							labelView._layout( g, GetRightLabelRect( p.clone(), viewSize, angle ), theme );
						}
					}
					//Clip text only if it is not overflowing
					if (labelView is IAxisLabelClippingView labelViewObj)
					{
						// Clipping is cleared first so a region from an earlier layout is not
						// kept.
						labelViewObj._setClipping(null);
						if ((int)labelView._textOverflow() != 0)
							continue;
						var textView = labelView._getRotatedRectangle().getBoundRectangle();
						// A label whose rotated bounds are wider than the area is clipped to the
						// area's horizontal extent, over the label's own vertical span.
						if (textView.width > areaRectangle.width)
						{
							var clipping = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(
						 		areaRectangle.Left, textView.Top, areaRectangle.width, textView.height
						 	);
							labelViewObj._setClipping(clipping);
						}
					}
				}
			}
			g.restoreTransform();
		}
		protected bool HasCustomLabelPosition( IAxisView axis )
		{
			return axis._labels() == AxisPosition.Start || axis._position() == AxisPosition.Start;
		}
		protected bool IsVerticalOrientation( IAxisView axis )
		{
			return axis._getDefinition()._orientation == AxisOrientation.Horizontal;
		}
		/// <summary>
		/// When labelStyle has no padding, the axis default is used on all four sides; otherwise
		/// any side left unset counts as 0.
		/// </summary>
		protected IEdgeBox GetLabelPadding( IAxisView axis )
		{
			var labelStyle = axis._getDefinition()._option.labelStyle;
			var padding = labelStyle.padding;
			if( padding == null )
			{
				var value = axis._getDefinition()._getDefaultLabelPadding();
				return new Thickness( value, value, value, value );
			}
			var left = 0.0;
			var top = 0.0;
			var right = 0.0;
			var bottom = 0.0;
			if( padding.left != null )
			{
				left = padding.left.value;
			}
			if( padding.top != null )
			{
				top = padding.top.value;
			}
			if( padding.right != null )
			{
				right = padding.right.value;
			}
			if( padding.bottom != null )
			{
				bottom = padding.bottom.value;
			}
			return new Thickness( left, top, right, bottom );
		}
		/// <summary>
		/// Splits the extent along the axis by the label count, passed as width. For an axis
		/// oriented Horizontal with maxSize 300×50 and 5 labels, angle 0 gives 60×50 and any other
		/// angle gives 50×60. For other axes the share is maxSize.width / count, and angle 0 gives
		/// (height, share).
		/// </summary>
		private ISize GetEffectiveMaxSize( IAxisView axis, ISize maxSize, ISize viewSize, double width, double rotate )
		{
			var out_maxSize = maxSize.clone();
			var effectiveSpace = default( double );
			var calculatedRotate = default( double );
			if( IsVerticalOrientation( axis ) )
			{
				effectiveSpace = maxSize.width / width;
				calculatedRotate = maxSize.height;
			}
			else
			{
				effectiveSpace = maxSize.height;
				calculatedRotate = maxSize.width / width;
			}
			if( rotate == 0 )
			{
				out_maxSize = new RegionSize( effectiveSpace, calculatedRotate );
			}
			else
			{
				out_maxSize = new RegionSize( calculatedRotate, effectiveSpace );
			}
			return out_maxSize;
		}
		/// <summary>
		/// The four rectangle helpers turn an anchor point into an axis-aligned rectangle by angle
		/// band. A magnitude under 0.52 counts as unrotated. Angles above 0 and under 18, and those
		/// above -91 and under 0, have their own placement. Larger angles delegate to another
		/// helper at angle 0. Here p (10,50) with 40×20 unrotated gives (10,40,40,20), vertically
		/// centred with the text to the right of p.
		/// </summary>
		protected IRectangle GetRightLabelRect( IPoint p, ISize size, double rotate )
		{
			if( Math.Abs( rotate ) < 0.52 )
			{
				return new Rectangle( p.X, p.Y - size.height / 2, size.width, size.height );
			}
			else if( rotate > 0.0 )
			{
				if( rotate < 18.0 )
				{
					return new Rectangle( p.X, p.Y - size.height, size.width, size.height );
				}
				else
				{
					return GetAboveLabelRect( p, size, 0.0 );
				}
			}
			else if( rotate > -91.0 )
			{
				return new Rectangle( p.X, p.Y, size.width, size.height );
			}
			else
			{
				return GetBelowLabelRect( p, size, 0.0 );
			}
		}
		/// <summary>
		/// This mirrors GetRightLabelRect: the rectangle ends at p.X, and the delegations go to the
		/// below and above helpers.
		/// </summary>
		protected IRectangle GetLeftLabelRect( IPoint p, ISize size, double rotate )
		{
			if( Math.Abs( rotate ) < 0.52 )
			{
				return new Rectangle( p.X - size.width, p.Y - size.height / 2, size.width, size.height );
			}
			else if( rotate > 0.0 )
			{
				if( rotate < 18.0 )
				{
					return new Rectangle( p.X - size.width, p.Y, size.width, size.height );
				}
				else
				{
					return GetBelowLabelRect( p, size, 0.0 );
				}
			}
			else if( rotate > -91.0 )
			{
				return new Rectangle( p.X - size.width, p.Y - size.height, size.width, size.height);
			}
			else
			{
				return GetAboveLabelRect( p, size, 0.0 );
			}
		}
		/// <summary>
		/// Unrotated, the rectangle is horizontally centred on p, with its top at p.Y.
		/// </summary>
		protected IRectangle GetBelowLabelRect( IPoint p, ISize size, double rotate )
		{
			if( Math.Abs( rotate ) < 0.52 )
			{
				return new Rectangle( p.X - size.width / 2, p.Y, size.width, size.height );
			}
			else if( rotate > 0.0 )
			{
				if( rotate < 18.0 )
				{
					return new Rectangle( p.X, p.Y, size.width, size.height );
				}
				else
				{
					return GetRightLabelRect( p, size, 0.0 );
				}
			}
			else if( rotate > -91.0 )
			{
				return new Rectangle( p.X - size.width, p.Y, size.width, size.height );
			}
			else
			{
				return GetLeftLabelRect( p, size, 0.0 );
			}
		}
		/// <summary>
		/// Unrotated, the rectangle is horizontally centred on p, with its bottom at p.Y.
		/// </summary>
		protected IRectangle GetAboveLabelRect( IPoint p, ISize size, double rotate )
		{
			if( Math.Abs( rotate ) < 0.52 )
			{
				return new Rectangle( p.X - size.width / 2, p.Y - size.height, size.width, size.height );
			}
			else if( rotate > 0.0 )
			{
				if( rotate < 18 )
				{
					return new Rectangle( p.X - size.width, p.Y - size.height, size.width, size.height );
				}
				else
				{
					return GetLeftLabelRect( p, size, 0.0 );
				}
			}
			else if( rotate > -91 )
			{
				return new Rectangle( p.X, p.Y - size.height, size.width, size.height );
			}
			else
			{
				return GetRightLabelRect( p, size, 0.0 );
			}
		}
		/// <summary>
		/// Returns null for overflow mode 0. Otherwise it measures the label unconstrained, orients
		/// maxSize in the same frame as _measure, takes the padding off the height and divides the
		/// space by labelsSize, which is a label count. In mode 3, null is returned when the label
		/// cannot wrap within that limit.
		/// </summary>
		protected ISize GetWrappedLabelSize( IAxisView axis, ILabelLayoutPolicy rg, IRenderSurface g, ISize maxSize, IAxisLabelView labelView, double labelsSize, double rotate )
		{
			var padding = GetLabelPadding( axis );
			var isHorizontal = IsVerticalOrientation( axis );
			var offset = isHorizontal ? padding.Top + padding.bottom : padding.Left + padding.right;
			var targetLabelSize = default( ISize);
			if( (int)labelView._textOverflow() != 0)
			{
				var viewSize = labelView._measure( g, null ).Size;
				var out_maxSize = default( ISize );
				if( isHorizontal == false )
				{
					out_maxSize = new RegionSize( maxSize.height, maxSize.width );
				}
				else
				{
					out_maxSize = maxSize.clone();
				}
				// The padding is subtracted after the swap, so it always reduces the limit's
				// height.
				out_maxSize.height -= offset;
				targetLabelSize = GetEffectiveMaxSize( axis, out_maxSize, viewSize, labelsSize, rotate );
				if( (int)labelView._textOverflow() == 3)
				{
					if( labelView._canLabelWrap( rg, g, targetLabelSize ) == false )
					{
						targetLabelSize = null;
					}
				}
			}
			return targetLabelSize;
		}
	}
}
