/*
 * Fills the part of the target bitmap covered by a mapped region with a gradient or image brush.
 * Each method checks the target bitmap and the optional mask, maps the region through the bitmap
 * and brush transforms, and picks a filler object for the brush. It then clips the pixel columns
 * and rows to the image or the clip rectangle and renders the scanlines, either in one call or in
 * four row bands run as parallel tasks. State travels in a per-call context object, and the filler
 * is released once rendering has run. The two methods differ in how they get the filler:
 * FillRegion2 may receive one ready-made, while FillRectangleBrush always builds its own.
 */
using System;
using System.Buffers;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Drawing.Internal;
using GrapeCity.Documents.Imaging.Internal;
using GrapeCity.Documents.Imaging.Localization;
using GrapeCity.Documents.Imaging.Util;
using GrapeCity.Documents.Factories;
using Brush = GrapeCity.Documents.Drawing.Brush;
using LinearGradientBrush = GrapeCity.Documents.Drawing.LinearGradientBrush;

namespace GrapeCity.Documents.Imaging
{
	public partial class BitmapRenderer
	{

		/// <summary>
		/// Uses fillBrush as given when it is non-null; only when it is null is a filler built from
		/// brush, with the brush rectangle taken from the edges stored in brushBounds.
		/// </summary>
		private void FillRegion2(Region wbBounds, BrushFiller fillBrush, Brush brush, Region brushBounds, Matrix3x2 wbToBitmapTransform, Matrix3x2 wbToBrushTransform)
		{
			// The band tasks started below are methods of this object, so every value must be set
			// on it before the Task.Run calls.
			BitmapRenderer.FillPassContext item = new BitmapRenderer.FillPassContext();

			item.fillBrush = fillBrush;
			item.wbToBrushTransform = wbToBrushTransform;
            item.wbBounds = wbBounds;
            item.thisRenderer = this;

			item.target = sourceBitmap;
			if (item.target == null)
			{
				throw new Exception(Strings.GcBitmapNotInit);
			}
			// An opaque premultiplied target is accepted; only a premultiplied target that also
			// has transparency is rejected.
			bool isOpaque = item.target.Opaque;
			if (!isOpaque && item.target.Premultiplied)
			{
				throw new Exception(Strings.CannotRenderPremultipliedAlpha);
			}

			item.source = maskBitmap;
			// InPlace stays true only when a separate mask bitmap supplies the source pixels;
			// without one, source and target are the same bitmap.
			item.InPlace = true;
			if (item.source == null)
			{
				//no mask, rendering directly onto image
				item.source = item.target;
				item.InPlace = false;
			}
			else
			{
				if (!item.source.HasImage)
				{
					throw new Exception(Strings.EmptySourceBitmap);
				}
				// The mask is read at the same pixel coordinates as the target, so its size must
				// match exactly.
				if (item.source.PixelWidth != item.target.PixelWidth || item.source.PixelHeight != item.target.PixelHeight)
				{
					throw new Exception(Strings.SourceBitmapHasDifferentSize);
				}
				if (item.source.Premultiplied && !item.source.Opaque)
				{
					throw new Exception(Strings.CannotRenderPremultipliedAlpha);
				}
			}

			// When mapping fails, nothing is drawn and no filler has been created yet, so there is
			// nothing to release.
			if (!item.wbBounds.MapToBitmapAndBrush(wbToBitmapTransform, item.wbToBrushTransform))
			{
				return;
			}

			Rectangle imageBounds;
			if (item.fillBrush == null)
			{
				RectangleF brushBoundsR = RectangleF.Empty;
				// With empty brush edges the filler receives RectangleF.Empty.
				if (!brushBounds.BrushBoundsEmpty)
				{
					float brushBoundsX = brushBounds.BrushLeft;
					float brushBoundsY = brushBounds.BrushTop;
					// The width and height are taken from the edge differences, so BrushRight and
					// BrushBottom act as the right and bottom edges.
					brushBoundsR = new RectangleF(brushBoundsX, brushBoundsY, (brushBounds.BrushRight - brushBoundsX), (brushBounds.BrushBottom - brushBoundsY));
				}

				LinearGradientBrush linearBrush = brush as LinearGradientBrush;
				if (linearBrush != null)
				{
					item.fillBrush = new LinearGradientFiller(linearBrush, brushBoundsR);
				}
				else
				{
					RadialGradientBrush radialBrush = brush as RadialGradientBrush;
					if (radialBrush != null)
					{
						// When dw_ is set the extended radial filler is used; otherwise the plain
						// radial filler is used.
						if (radialBrush.dw_)
						{
							item.fillBrush = new ExtendedRadialGradientFiller(radialBrush, brushBoundsR);
						}
						else
						{
							item.fillBrush = new RadialGradientFiller(radialBrush, brushBoundsR);
						}
					}
                    else
                    {
                        ImageBrush img_brush = brush as ImageBrush;
                        if(img_brush != null)
						{
                            item.fillBrush = new ImageBrushFiller(img_brush);
                        }
                    }
                }
				// A brush of any other type draws nothing and returns without error.
				if (item.fillBrush == null)
				{
					return;
				}
			}

			// Without a clip rectangle the whole bitmap is the drawable area.
			if (!hasClipRect)
			{
				imageBounds = new Rectangle(0, 0, item.target.PixelWidth, item.target.PixelHeight);
			}
			else
			{
				imageBounds = clipBounds;
			}
			

			// The cast truncates toward zero, so the span grows by almost one pixel on each side.
			// For Left = 10.3 the value is 9.305, giving column 9; for Right = 20.2 it is 21.195,
			// giving 21. Both are then clamped to the image bounds.
			item.xL = Math.Max(
						(int)(item.wbBounds.Left - 0.995f),
						imageBounds.X
					);
			item.xR = Math.Min(
						(int)(item.wbBounds.Right + 0.995f),
						imageBounds.Right
					);
			// This also releases a filler that the caller passed in.
			if (item.xL >= item.xR)
			{
				// no pixels left to draw
				item.fillBrush.Release();
				return;
			}

			item.mImage = bilevelMask;
			item.mBitmap = grayscaleMask;

			#region calc yLimit

			item.yT = Math.Max(
						(int)(item.wbBounds.Top - 0.995f),
						imageBounds.Y
					);
			item.yB = Math.Min(
						(int)(item.wbBounds.Bottom + 0.995f),
						imageBounds.Bottom
					);
			#endregion

			item.interpolate = !interpolationDisabled;

			item.aliased = aliased;
			item.highQuality = highQuality;

			// Fewer than 8 rows are rendered on the calling thread, because splitting so few rows
			// across four tasks gains little.
			if (!allowParallel || item.yB - item.yT < 8)
			{
                RenderScanlines(item.yT, item.yB, item.xL, item.xR, item.fillBrush, item.wbToBrushTransform, item.target, item.source, item.mBitmap, item.mImage, item.InPlace, item.interpolate, item.wbBounds, activeBlendMode, item.aliased, item.highQuality);
            }
            else
			{
				// The band is split into four slices by shifting and dividing; subtraction binds
				// tighter than the shift, so this is (yB - yT) >> 2. For yT = 0 and yB = 100 the
				// bounds are band1End = 25, band2End = 50 and band3End = 75, giving four 25-row slices.
				item.band1End = (item.yB - item.yT >> 2) + item.yT;
				// For yT = 0 and yB = 10 this gives band1End = 2, band2End = 4 and band3End = 7,
				// so the slices are 2, 2, 3 and 3 rows high.
				item.band2End = (item.yB - item.band1End) / 3 + item.band1End;
				item.band3End = (item.yB - item.band2End >> 1) + item.band2End;
				Task[] loops = new Task[]
				{
                    Task.Run(new Action(item.first_task)),
					Task.Run(new Action(item.second_task)),
					Task.Run(new Action(item.third_task)),
					Task.Run(new Action(item.fourth_task))
				};
				// Release below runs only after every band task has finished, so no task is still
				// using the filler.
				Task.WaitAll(loops);
			}
			item.fillBrush.Release();
            return;
		}


		/// <summary>
		/// Builds its own filler from brush, with the brush rectangle passed directly as
		/// brushBounds.
		/// </summary>
		private void FillRectangleBrush(Region wbBounds, Brush brush, RectangleF brushBounds, Matrix3x2 wbToBitmapTransform, Matrix3x2 wbToBrushTransform)
		{
			BitmapRenderer.BrushPassContext _this = new BitmapRenderer.BrushPassContext();
			
			_this.wbToBrushTransform = wbToBrushTransform;
            _this.wbBounds = wbBounds;
            _this.thisRenderer = this;

			
			_this.target = sourceBitmap;
			if (_this.target == null)
			{
				throw new Exception(Strings.GcBitmapNotInit);
			}

			bool isOpaque = _this.target.Opaque;
			if (!isOpaque && _this.target.Premultiplied)
			{
				throw new Exception(Strings.CannotRenderPremultipliedAlpha);
			}
			

			_this.source = maskBitmap;
			_this.InPlace = true;
			if (_this.source == null)
			{
				//no mask, rendering directly onto image
				_this.source = _this.target;
				_this.InPlace = false;
			}
			else
			{
				if (!_this.source.HasImage)
				{
					throw new Exception(Strings.EmptySourceBitmap);
				}
				if (_this.source.PixelWidth != _this.target.PixelWidth || _this.source.PixelHeight != _this.target.PixelHeight)
				{
					throw new Exception(Strings.SourceBitmapHasDifferentSize);
				}
				if (_this.source.Premultiplied && !_this.source.Opaque)
				{
					throw new Exception(Strings.CannotRenderPremultipliedAlpha);
				}
			}

			if (!_this.wbBounds.MapToBitmapAndBrush(wbToBitmapTransform, _this.wbToBrushTransform))
			{
				return;
			}

			// The filler is reset so that an unsupported brush type is detected by the null check
			// below.
			_this.fillBrush = null;
			LinearGradientBrush linearBrush = brush as LinearGradientBrush;
			Rectangle imageBounds;
			if (linearBrush != null)
			{
				_this.fillBrush = new LinearGradientFiller(linearBrush, brushBounds);
			}
			else
			{
				RadialGradientBrush radialBrush = brush as RadialGradientBrush;
				if (radialBrush != null)
				{
					if (radialBrush.dw_)
					{
						_this.fillBrush = new ExtendedRadialGradientFiller(radialBrush, brushBounds);
					}
					else
					{
						_this.fillBrush = new RadialGradientFiller(radialBrush, brushBounds);
					}
				}
                else
                {
                    ImageBrush img_brush = brush as ImageBrush;
                    if(img_brush != null)
					{
                        _this.fillBrush = new ImageBrushFiller(img_brush);
                    }
                }
            }
			// Only linear, radial and image brushes are supported; any other brush returns here
			// having drawn nothing.
			if (_this.fillBrush == null)
			{
				return;
			}
			
			
			if (!hasClipRect)
			{
				imageBounds = new Rectangle(0, 0, _this.target.PixelWidth, _this.target.PixelHeight);
			}
			else
			{
				imageBounds = clipBounds;
			}
			
			
			_this.xL = Math.Max(
						(int)(_this.wbBounds.Left - 0.995f),
						imageBounds.X
					);
			_this.xR = Math.Min(
						(int)(_this.wbBounds.Right + 0.995f),
						imageBounds.Right
					);
			// The filler was created here, so it is released before the early return.
			if (_this.xL >= _this.xR)
			{
				// no pixels left to draw
				_this.fillBrush.Release();
				return;
			}

			_this.mImage = bilevelMask;
			_this.mBitmap = grayscaleMask;

			#region calc yLimit

			_this.yT = Math.Max(
						(int)(_this.wbBounds.Top - 0.995f),
						imageBounds.Y
					);
			_this.yB = Math.Min(
						(int)(_this.wbBounds.Bottom + 0.995f),
						imageBounds.Bottom
					);
			#endregion

			_this.interpolate = !interpolationDisabled;

			_this.aliased = aliased;
			_this.highQuality = highQuality;

			// Same rule as in FillRegion2: bands shorter than 8 rows are rendered on one thread.
			if (!allowParallel || _this.yB - _this.yT < 8)
			{
				RenderScanlines(_this.yT, _this.yB, _this.xL, _this.xR, _this.fillBrush, _this.wbToBrushTransform, _this.target, _this.source, _this.mBitmap, _this.mImage, _this.InPlace, _this.interpolate, _this.wbBounds, activeBlendMode, _this.aliased, _this.highQuality);
			}
			else
			{
				// The rows are split the same way as in FillRegion2, into four slices of nearly
				// equal height.
				_this.band1End = (_this.yB - _this.yT >> 2) + _this.yT;
				_this.band2End = (_this.yB - _this.band1End) / 3 + _this.band1End;
				_this.band3End = (_this.yB - _this.band2End >> 1) + _this.band2End;
				Task[] loops = new Task[]
				{
                    Task.Run(new Action(_this.first_task)),
					Task.Run(new Action(_this.second_task)),
					Task.Run(new Action(_this.third_task)),
					Task.Run(new Action(_this.fourth_task))
				};
				Task.WaitAll(loops);
			}

			// The filler is released only after the scanlines are rendered, including when they
			// were rendered by the four tasks.
			_this.fillBrush.Release();

		}
	}
}
