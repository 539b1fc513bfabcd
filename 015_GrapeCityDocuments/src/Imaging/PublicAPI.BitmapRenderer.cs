/*
 * Fills a region of a GcBitmap with a solid colour, a hatch brush or another brush, honouring the
 * renderer's clip region, region transform and brush transform. Each public FillRegion overload
 * intersects a clone of the clip region with the caller's region when a clip is set, then hands
 * the result to a solid, hatch or general brush renderer. For solid colours, RenderSolid validates
 * the target and optional mask bitmaps, maps the region to pixels, trims the work to the clip
 * rectangle and runs RenderRowRange on one thread or splits the rows among four tasks.
 * RenderRowRange walks the rows and blends the colour over each source pixel, using exact spans or
 * 3x3 or 5x5 subsample coverage. It can also scale the colour by a grayscale mask and mark touched
 * pixels in a bilevel mask.
 */
using System;
using System.Drawing;
using System.Numerics;

namespace GrapeCity.Documents.Imaging
{
	public partial class BitmapRenderer
	{
		/// <summary>
		/// Fills the region with the given color.
		/// </summary>
		public void FillRegion(Region region, uint color)
		{
			// A null region is rejected here. The brush overloads depend on this check for solid
			// brushes, because those brushes are forwarded to this overload before the brush
			// overloads reach their own null check.
			if (region == null)
				throw new ArgumentNullException(nameof(region));
			// With no clip region, the caller's region goes to RenderSolid unchanged and is mapped
			// to pixels there, using regionTransform.
			if (clipRegion == null)
				RenderSolid(region, color, regionTransform);
			else
			{
				// The intersection is built on the object returned by Clone rather than on
				// clipRegion itself, and regionTransform is passed along with the caller's region
				// when it is combined.
				var region2 = clipRegion.Clone();
				region2.CombineWithRegion(region, RegionCombineMode.Intersect, regionTransform);
				// The identity matrix is passed because regionTransform was already given to
				// CombineWithRegion for this region, and RenderSolid would otherwise map with it a
				// second time.
				RenderSolid(region2, color, Matrix3x2.Identity);
			}
		}

		/// <summary>
		/// Fills the region with the given brush.
		/// </summary>
		public void FillRegion(Region region, Drawing.Brush brush)
		{
			// Solid brushes go straight to the colour overload, which performs the null-region
			// check itself. A null brush fails this pattern test and falls through to the checks
			// below.
			if (brush is Drawing.SolidBrush sb)
			{
				FillRegion(region, sb.Color);
			}
			else
			{
				if (region == null)
					throw new ArgumentNullException(nameof(region));
				// A null or invisible brush draws nothing and returns quietly, but only after a
				// null region has already thrown.
				if (brush == null || !brush.Visible)
					return;
				// Hatch brushes take the vector hatch path. Its clip handling mirrors the solid
				// case: once the intersection has taken regionTransform, the identity matrix is
				// used.
				if (brush is Drawing.HatchBrush hb)
				{
					if (clipRegion == null)
						FillRegionVectorHatchImpl(region, hb, regionTransform);
					else
					{
						var region2 = clipRegion.Clone();
						region2.CombineWithRegion(region, RegionCombineMode.Intersect, regionTransform);
						FillRegionVectorHatchImpl(region2, hb, Matrix3x2.Identity);
					}
				}
				else if (clipRegion == null)
					FillRegion2(region, null, brush, region, regionTransform, brushTransform);
				else
				{
					var region2 = clipRegion.Clone();
					// The original region, mapped as it is without a clip, is passed on separately
					// as the bounds region for FillRegion2, while the non-solid path keeps the brush
					// transform.
					region2.CombineWithRegion(region, RegionCombineMode.Intersect, regionTransform);
					// The caller's region is mapped with both the region and the brush transforms
					// because it goes to FillRegion2 as the bounds region. The intersection passed
					// first is given the identity matrix, while brushTransform is still passed so
					// that brush placement follows it.
					region.MapToBitmapAndBrush(regionTransform, brushTransform);
					FillRegion2(region2, null, brush, region, Matrix3x2.Identity, brushTransform);
				}
			}
		}


        /// <summary>
        /// Fills the region with the given Brush.
        /// </summary>
        public void FillRegion(Region region, Drawing.Brush brush, RectangleF brushBounds)
        {
			// Dispatch is the same as in the two-argument brush overload, with one difference.
			// Brushes that are neither solid nor hatch go to FillRectangleBrush together with the
			// explicit brushBounds, instead of FillRegion2 with a bounds region.
			if (brush is Drawing.SolidBrush sb)
			{
				FillRegion(region, sb.Color);
			}
			else
			{
				// A null region throws here only for non-solid brushes; solid brushes already
				// reached the colour overload, which throws for them.
				if (region == null)
					throw new ArgumentNullException(nameof(region));
				if (brush == null || !brush.Visible)
					return;
				if (brush is Drawing.HatchBrush hb)
				{
					// Hatch handling is the same as in the overload without brushBounds;
					// brushBounds plays no part in the hatch path.
					if (clipRegion == null)
						FillRegionVectorHatchImpl(region, hb, regionTransform);
					else
					{
						var region2 = clipRegion.Clone();
						region2.CombineWithRegion(region, RegionCombineMode.Intersect, regionTransform);
						FillRegionVectorHatchImpl(region2, hb, Matrix3x2.Identity);
					}
				}
				else if (clipRegion == null)
					FillRectangleBrush(region, brush, brushBounds, regionTransform, brushTransform);
				else
				{
					// With a clip, FillRectangleBrush receives the intersection and the identity
					// region transform. The caller's brushBounds and brushTransform are passed
					// unchanged whether or not a clip is set.
					var region2 = clipRegion.Clone();
					region2.CombineWithRegion(region, RegionCombineMode.Intersect, regionTransform);
					FillRectangleBrush(region2, brush, brushBounds, Matrix3x2.Identity, brushTransform);
				}
			}
		}

        /// <summary>
        /// Fills a region with one colour on sourceBitmap. Checks run in this order: a target
        /// bitmap must be set and must not be premultiplied with transparency. If a mask bitmap is
        /// set, it must have an image, match the target size and not be premultiplied with
        /// transparency. Each failure throws. The region is then mapped with the given transform,
        /// cut to the clip rectangle or the whole bitmap, and rasterised by RenderRowRange.
        /// </summary>
        void RenderSolid(Region region, uint color, Matrix3x2 transform)
        {
            // RenderJob bundles the values the row renderer needs, so the same set can be handed
            // to the four parallel actions below.
            var param = new RenderJob
            {
                color = color,
                region = region,
                renderer = this,
                bitmap = sourceBitmap,
            };
            if (param.bitmap == null)
                throw new Exception(Localization.Strings.GcBitmapNotInit);
			// A premultiplied bitmap with transparency is refused. An opaque premultiplied bitmap
			// passes, because at full alpha premultiplied and straight pixel values are identical.
			if (param.bitmap.Premultiplied && !param.bitmap.Opaque)
				throw new Exception(Localization.Strings.CannotRenderPremultipliedAlpha);
			// With a mask bitmap set, pixels are read from it and written to the target. Without
			// one, the target acts as its own source, and a colour that fails the IsVisible test ends the
			// call early, because there is no source to copy through.
			param.sourceBitmap = maskBitmap;
            // useSource records whether reads come from a separate bitmap. RenderRowRange checks
            // it in the grayscale-mask paths to decide whether an invisible masked pixel is copied
            // from the source or left alone.
            param.useSource = true;
            if (param.sourceBitmap == null)
            {
                if (!Factories.PixelBlender.IsVisible(param.color))
                    return;
                // The target doubles as the source here. Each pixel is read and then overwritten
                // in place, and the source and destination scan pointers in RenderRowRange walk
                // the same memory.
                param.sourceBitmap = param.bitmap;
                param.useSource = false;
            }
            else
            {
                if (!param.sourceBitmap.HasImage)
                    throw new Exception(Localization.Strings.EmptySourceBitmap);
                // The sizes must match exactly because RenderRowRange addresses source and target
                // with one shared stride, the target's PixelWidth. A narrower or shorter source
                // would be read past its end.
                if (param.sourceBitmap.PixelWidth != param.bitmap.PixelWidth || param.sourceBitmap.PixelHeight != param.bitmap.PixelHeight)
                    throw new Exception(Localization.Strings.SourceBitmapHasDifferentSize);
                if (param.sourceBitmap.Premultiplied && !param.sourceBitmap.Opaque)
                    throw new Exception(Localization.Strings.CannotRenderPremultipliedAlpha);
            }

            // When the region's MapToBitmap step fails for this transform, there is nothing to rasterize and
            // the call returns without changing the bitmap.
            if (!param.region.MapToBitmap(transform))
                return;

            // clipRegionBounds is the integer pixel rectangle the fill may touch: the whole
            // bitmap, or clipBounds once a clip rectangle has been set.
            Rectangle clipRegionBounds;
            if (!this.hasClipRect)
                clipRegionBounds = new Rectangle(0, 0, param.bitmap.PixelWidth, param.bitmap.PixelHeight);
            else
                clipRegionBounds = this.clipBounds;
            // The float region bounds are widened by just under one pixel before truncation, so a
            // partly covered edge pixel is included; the result is then clamped to the clip.
            // Example: Left 10.2 gives (int)9.205 = 9 and Right 20.3 gives (int)21.295 = 21, so
            // columns 9 to 20 are scanned, since endX is exclusive. With Left exactly 10.0,
            // (int)9.005 = 9, which adds one extra column at the edge.
            param.startX = Math.Max((int)(param.region.Left - 0.995f), clipRegionBounds.X);
            param.endX = Math.Min((int)(param.region.Right + 0.995f), clipRegionBounds.Right);
            // An empty or inverted horizontal range ends the call before any mask or row setup.
            // This happens, for example, when the mapped region lies wholly left or right of the
            // clip.
            if (param.startX >= param.endX)
                return;

            // The masks are read from the renderer's current fields at this point, and either may
            // be null. RenderRowRange chooses its path by which masks are present.
            param.alphaBitmap = bilevelMask;
            param.grayAlphaBitmap = grayscaleMask;
            // Rows use the same widening and clamping as columns. endY is exclusive and may equal
            // startY, in which case every row loop in RenderRowRange runs zero times.
            param.startY = Math.Max((int)(param.region.Top - 0.995f), clipRegionBounds.Y);
            param.endY = Math.Min((int)(param.region.Bottom + 0.995f), clipRegionBounds.Bottom);
            // Three renderer settings are carried under the names RenderRowRange uses. doCarry
            // steers how WriteBit and WriteBits update the bilevel mask for invisible pixels.
            // clippedSrcAlpha selects the exact-span path. The job field fSrcOpaque carries
            // highQuality, which picks 5x5 over 3x3 subsampling; source opacity is computed
            // separately inside RenderRowRange.
            param.doCarry = !this.interpolationDisabled;
            param.clippedSrcAlpha = this.aliased;
            param.fSrcOpaque = this.highQuality;
            // Parallel rendering needs allowParallel and at least 8 rows. The three step rows cut
            // [startY, endY) into four bands. Example: rows 0 to 100 give step1 = 25, step2 = 75/3
            // + 25 = 50 and step3 = 50>>1 + 50 = 75, so each band has 25 rows. Rows 0 to 10 give
            // cuts at 2, 4 and 7, so the bands have 2, 2, 3 and 3 rows.
            if (this.allowParallel && param.endY - param.startY >= 8)
            {
                param.step1 = ((param.endY - param.startY) >> 2) + param.startY;
                param.step2 = (param.endY - param.step1) / 3 + param.step1;
                param.step3 = ((param.endY - param.step2) >> 1) + param.step2;
                var tasks = new[] {
                System.Threading.Tasks.Task.Run(param.RenderAction0),
                System.Threading.Tasks.Task.Run(param.RenderAction1),
                 System.Threading.Tasks.Task.Run(param.RenderAction2),
                 System.Threading.Tasks.Task.Run(param.RenderAction3)
            };
                // WaitAll blocks until every band has finished, so the bitmap is complete when
                // RenderSolid returns. An exception thrown in any task surfaces here wrapped in an
                // AggregateException.
                System.Threading.Tasks.Task.WaitAll(tasks);
            }
            else
            {
                // The single-threaded path renders all rows in one call and passes the renderer's
                // activeBlendMode directly.
                RenderRowRange(param.startY, param.endY, param.startX, param.endX, param.color, param.bitmap, param.sourceBitmap, param.grayAlphaBitmap, param.alphaBitmap, 
					param.useSource, param.doCarry, param.region, activeBlendMode, param.clippedSrcAlpha, param.fSrcOpaque);
            }

        }

        /// <summary>
        /// Rasterises rows startY to endY-1 and columns startX to endX-1 of the mapped region onto
        /// bitmap, reading each pixel from sourceBitmap, which may be bitmap itself. Three switches
        /// choose the path: whether a grayscale mask scales the colour per pixel, whether clipped
        /// selects exact spans or subsample coverage, and whether highQuality picks 5x5 over 3x3
        /// coverage. When a bilevel mask is given, its bit is set for each pixel the colour is
        /// blended into.
        /// </summary>
        unsafe static void RenderRowRange(int startY, int endY, int startX, int endX, uint color, GcBitmap bitmap, GcBitmap sourceBitmap, GrayscaleBitmap grayAlphaBitmap, BilevelBitmap alphaBitmap,
			bool useSource, bool doCarry, Region region,
			Drawing.BlendMode blendMode, bool clipped, bool highQuality)
        {
            float fstartX = startX;
            float fendX = endX;
            // Each call creates its own scanner from the already mapped region; every path below
            // takes its spans or coverage from it.
            var rasterizer = region.CreateScanner();

			// The blend operation stays null in Normal mode. Every Normal branch below calls the
			// SourceOver helpers directly and never uses it.
			Factories.PixelBlender.BlendOperation blendModeRenderer = null;
			if (blendMode != Drawing.BlendMode.Normal)
				blendModeRenderer = Factories.PixelBlender.GetBlendOperation(blendMode);

            // One stride, the target's width in pixels, serves the target, the source and the
            // grayscale mask alike, which is why RenderSolid requires matching sizes. The scan
            // pointers start at row startY and move forward by one stride at the end of each row.
            int stride = bitmap.PixelWidth;
            uint* destScan = bitmap.pixels + startY * stride;
            uint* sourceScan = sourceBitmap.pixels + startY * stride;
            // Source opacity is read once per call and selects the Opaque variants of the blend
            // helpers for every pixel.
            bool fSrcOpaque = sourceBitmap.Opaque;

            if (grayAlphaBitmap == null)
            {
                // In the exact-span path, each row is sampled at its centre, scanLine + 0.5,
                // within the column limits. The scanner returns crossing positions in pairs, and
                // each pair is one covered run. Runs are filled at full strength with no partial
                // coverage.
                if (clipped)
                {
                    for (int scanLine = startY; scanLine < endY; scanLine++)
                    {
                        float[] xpos;
                        int posCount = rasterizer.GetSpans(out xpos, scanLine + 0.5f, fstartX, fendX);

                        if (alphaBitmap == null)
                        {
                            for (int i = 0; i < posCount; i += 2)
                            {
                                // Span ends are rounded to the nearest pixel boundary, so a pixel
                                // is filled when its centre lies inside the span. Example: a span
                                // from 3.4 to 7.6 gives x0 = (int)3.9 = 3 and x1 = (int)8.1 = 8,
                                // so pixels 3 to 7 are filled.
                                int x0 = (int)(xpos[i] + 0.5f);
                                int x1 = (int)(xpos[i + 1] + 0.5f);
                                if (blendMode == Drawing.BlendMode.Normal)
                                {
                                    for (int x = x0; x < x1; x++)
                                        destScan[x] = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(sourceScan[x], color) : Factories.PixelBlender.SourceOver(sourceScan[x], color);
                                }
                                else
                                {
                                    for (int x = x0; x < x1; x++)
                                        destScan[x] = BlendPixel(sourceScan[x], color, fSrcOpaque, blendModeRenderer);
                                }
                            }
                        }
                        else
                        {
                            byte* alphaScan = alphaBitmap.GetRow(scanLine);
                            // When a bilevel mask is present, pixels the colour blends into are
                            // also marked in the mask. When IsVisible rejects the colour, source pixels
                            // are copied through with CarryBackdrop and the mask is updated with carry.
                            if (Factories.PixelBlender.IsVisible(color))
                            {
                                for (int i = 0; i < posCount; i += 2)
                                {
                                    int x0 = (int)(xpos[i] + 0.5f);
                                    int x1 = (int)(xpos[i + 1] + 0.5f);
                                    if (blendMode == Drawing.BlendMode.Normal)
                                    {
                                        for (int x = x0; x < x1; x++)
                                            destScan[x] = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(sourceScan[x], color) : Factories.PixelBlender.SourceOver(sourceScan[x], color);
                                    }
                                    else
                                    {
                                        for (int x = x0; x < x1; x++)
                                            destScan[x] = BlendPixel(sourceScan[x], color, fSrcOpaque, blendModeRenderer);
                                    }
                                    // After a run's pixels are blended, SetBits marks the whole
                                    // run, x0 to x1-1, in this row of the bilevel mask.
                                    alphaBitmap.SetBits(alphaScan, x0, x1);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < posCount; i += 2)
                                {
                                    int x0 = (int)(xpos[i] + 0.5f);
                                    int x1 = (int)(xpos[i + 1] + 0.5f);
                                    for (int x = x0; x < x1; x++)
                                        destScan[x] = Factories.PixelBlender.CarryBackdrop(sourceScan[x], fSrcOpaque);
                                    // In the invisible-colour case, each pixel of the run takes
                                    // its backdrop through CarryBackdrop, and WriteBits updates
                                    // the run's mask bits according to doCarry.
                                    alphaBitmap.WriteBits(alphaScan, x0, x1, doCarry);
                                }
                            }
                        }
                        // The source and destination pointers move to the next row together; the
                        // mask row is looked up afresh from scanLine instead.
                        sourceScan += stride;
                        destScan += stride;
                    }
                }
                else
                {
                    // The anti-aliased paths build a coverage count for each pixel from
                    // subsamples. In the 3x3 variant, each pixel owns three consecutive bytes in
                    // each of three buffers. Buffer index i therefore belongs to pixel startX +
                    // i/3, and startX*3 is passed to MarkSpans3 as the subsample offset.
                    if (!highQuality)
                    {
                        int startXMultiplied = startX * 3;
                        int len = (endX - startX) * 3;
                        // The buffers are allocated once for all rows. New arrays start zeroed, so
                        // the first row needs no reset.
                        byte[] prevScanBuffer = new byte[len];
                        byte[] currScanBuffer = new byte[len];
                        byte[] nextScanBuffer = new byte[len];
                        // Pinning keeps the buffers at fixed addresses for the raw byte pointers
                        // used throughout the row loop.
                        fixed (
                            byte* pprevScanCoverage = prevScanBuffer,
                                pcurrScanCoverage = currScanBuffer,
                                pnextScanCoverage = nextScanBuffer)
                        {
                            byte* prevScanCoverage = pprevScanCoverage,
                                currScanCoverage = pcurrScanCoverage,
                                nextScanCoverage = pnextScanCoverage;

                            for (int scanLine = startY; scanLine < endY; scanLine++)
                            {
                                // From the second row on, all three buffers are reset with
                                // SetFlags before MarkSpans3 refills them, so coverage from the
                                // previous row is not counted again.
                                if (scanLine != startY)
                                {
                                    Factories.PixelBlender.SetFlags(prevScanCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(currScanCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(nextScanCoverage, len, false);
                                }

                                MarkSpans3(rasterizer, prevScanCoverage, currScanCoverage, nextScanCoverage, startXMultiplied, scanLine, fstartX, fendX);
                                // The padded pointers begin at column startX, keeping them in step
                                // with buffer index 0.
                                uint* sourceScanPadded = sourceScan + startX;
                                uint* destScanPadded = destScan + startX;
                                if (alphaBitmap == null)
                                {
                                    for (int i = 0; i < len; i += 3)
                                    {
                                        // The nine subsample bytes of this pixel are summed. A
                                        // total of 9 takes the full blend and 0 leaves the pixel
                                        // untouched. Any other total blends with weight value/9;
                                        // for example, a total of 6 gives about 0.667.
                                        int value = prevScanCoverage[i] + prevScanCoverage[i+1] + prevScanCoverage[i+2]
                                            + currScanCoverage[i] + currScanCoverage[i+1] + currScanCoverage[i+2]
                                            + nextScanCoverage[i] + nextScanCoverage[i+1] + nextScanCoverage[i+2];
										if (blendMode == Drawing.BlendMode.Normal)
										{
											if (value == 9)
												*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(*sourceScanPadded, color) : Factories.PixelBlender.SourceOver(*sourceScanPadded, color);
											else if (value != 0)
												*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaqueCovered(*sourceScanPadded, color, value / 9f) : Factories.PixelBlender.SourceOverCovered(*sourceScanPadded, color, value / 9f);
										}
										else
										{
											if (value == 9)
												*destScanPadded = BlendPixel(*sourceScanPadded, color, fSrcOpaque, blendModeRenderer);
											else if (value != 0)
												*destScanPadded = BlendPixelWeight(*sourceScanPadded, color, fSrcOpaque, blendModeRenderer, value / 9f);
										}
										// The pixel pointers advance by one per pixel, while i
										// advances by three bytes.
										sourceScanPadded++;
                                        destScanPadded++;
                                    }
                                }
                                else
                                {
                                    // xAlpha tracks the absolute column for the bilevel mask. The
                                    // mask row is addressed from column 0, whereas the coverage
                                    // buffers start at startX.
                                    byte* alphaScanPadded = alphaBitmap.GetRow(scanLine);
                                    int xAlpha = startX;
                                    // The colour is the same for every pixel, so its visibility is
                                    // tested once per row and selects one of two loops.
                                    if (Factories.PixelBlender.IsVisible(color))
                                    {
                                        for (int i = 0; i < len; i += 3)
                                        {
                                            int value = prevScanCoverage[i] + prevScanCoverage[i+1] + prevScanCoverage[i+2]
                                                + currScanCoverage[i] + currScanCoverage[i+1] + currScanCoverage[i+2]
                                                + nextScanCoverage[i] + nextScanCoverage[i+1] + nextScanCoverage[i+2];
											if (blendMode == Drawing.BlendMode.Normal)
											{
												if (value == 9)
												{
													*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(*sourceScanPadded, color) : Factories.PixelBlender.SourceOver(*sourceScanPadded, color);
													// Any nonzero coverage, partial or full, sets this
													// pixel's mask bit.
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
												else if (value != 0)
												{
													*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaqueCovered(*sourceScanPadded, color, (value / 9f)) : Factories.PixelBlender.SourceOverCovered(*sourceScanPadded, color, (value / 9f));
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
											}
											else
											{
												if (value == 9)
												{
                                                    *destScanPadded = BlendPixel(*sourceScanPadded, color, fSrcOpaque, blendModeRenderer);
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
												else if (value != 0)
												{
                                                    *destScanPadded = BlendPixelWeight(*sourceScanPadded, color, fSrcOpaque, blendModeRenderer, (value / 9f));
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
											}
											sourceScanPadded++;
                                            destScanPadded++;
                                            xAlpha++;
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 0; i < len; i += 3)
                                        {
                                            int value = prevScanCoverage[i] + prevScanCoverage[i+1] + prevScanCoverage[i+2]
                                                + currScanCoverage[i] + currScanCoverage[i+1] + currScanCoverage[i+2]
                                                + nextScanCoverage[i] + nextScanCoverage[i+1] + nextScanCoverage[i+2];
                                            // For an invisible colour, a pixel with any coverage
                                            // takes its backdrop and has its mask bit written
                                            // according to doCarry. Uncovered pixels keep both
                                            // their value and their mask bit.
                                            if (value != 0)
                                            {
                                                *destScanPadded = Factories.PixelBlender.CarryBackdrop(*sourceScanPadded, fSrcOpaque);
                                                alphaBitmap.WriteBit(alphaScanPadded, xAlpha, doCarry);
                                            }
                                            sourceScanPadded++;
                                            destScanPadded++;
                                            xAlpha++;
                                        }
                                    }
                                }
                                // Only the pixel row pointers carry over between rows; the
                                // coverage buffers are reset at the top of the next iteration.
                                sourceScan += stride;
                                destScan += stride;
                            }
                        }
                    }
                    else
                    {
                        // The high-quality variant uses the same scheme with 5x5 subsamples: five
                        // buffers, five bytes per pixel, offset startX*5, with full coverage at
                        // 25. Example: 10 covered subsamples blend with weight 10/25 = 0.4.
                        int startXMultiplied = startX * 5;
                        int len = (endX - startX) * 5;
                        // As in the 3x3 case, the five buffers are allocated once and start
                        // zeroed, so the first row skips the reset.
                        byte[] firstBuffer = new byte[len];
                        byte[] secondBuffer = new byte[len];
                        byte[] middleBuffer = new byte[len];
                        byte[] secondLastBuffer = new byte[len];
                        byte[] lastBuffer = new byte[len];
                        fixed (
                            byte* pfirstCoverage = firstBuffer,
                                psecondCoverage = secondBuffer,
                                pmiddleCoverage = middleBuffer,
                                psecondLastCoverage = secondLastBuffer,
                                plastCoverage = lastBuffer)
                        {
                            byte* firstCoverage = pfirstCoverage,
                                secondCoverage = psecondCoverage,
                                middleCoverage = pmiddleCoverage,
                                secondLastCoverage = psecondLastCoverage,
                                lastCoverage = plastCoverage;

                            for (int scanLine = startY; scanLine < endY; scanLine++)
                            {
                                // From the second row on, all five buffers are reset before
                                // MarkSpans5 fills them for this row.
                                if (scanLine != startY)
                                {
                                    Factories.PixelBlender.SetFlags(firstCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(secondCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(middleCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(secondLastCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(lastCoverage, len, false);
                                }

                                // MarkSpans5 fills the five buffers for this pixel row, using the
                                // subsample offset startX*5 and the same column limits as the
                                // spans.
                                MarkSpans5(rasterizer, firstCoverage, secondCoverage, middleCoverage, secondLastCoverage, lastCoverage, startXMultiplied, scanLine, fstartX, fendX);
                                uint* sourceScanPadded = sourceScan + startX;
                                uint* destScanPadded = destScan + startX;
                                if (alphaBitmap == null)
                                {
                                    for (int i = 0; i < len; i += 5)
                                    {
                                        // The 25 subsample bytes of this pixel are summed. The
                                        // doubled plus before one term is a unary plus and does
                                        // not change the sum.
                                        int value = firstCoverage[i] + firstCoverage[i + 1] + firstCoverage[i + 2] + firstCoverage[i + 3] + firstCoverage[i + 4]
                                            + secondCoverage[i]  + secondCoverage[i + 1] + secondCoverage[i + 2] + secondCoverage[i + 3] + +secondCoverage[i + 4]
                                            + middleCoverage[i] + middleCoverage[i + 1] + middleCoverage[i + 2] + middleCoverage[i + 3] + middleCoverage[i + 4]
                                            + secondLastCoverage[i]  + secondLastCoverage[i + 1] + secondLastCoverage[i + 2] + secondLastCoverage[i + 3] + secondLastCoverage[i + 4]
                                            + lastCoverage[i]  + lastCoverage[i + 1] + lastCoverage[i + 2] + lastCoverage[i + 3] + lastCoverage[i + 4];
										if (blendMode == Drawing.BlendMode.Normal)
										{
											// A total of 25 means full coverage and takes the
											// unweighted blend. A total of 0 writes nothing.
											// Anything between blends with weight value/25.
											if (value == 25)
												*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(*sourceScanPadded, color) : Factories.PixelBlender.SourceOver(*sourceScanPadded, color);
											else if (value != 0)
												*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaqueCovered(*sourceScanPadded, color, value / 25f) : Factories.PixelBlender.SourceOverCovered(*sourceScanPadded, color, value / 25f);
										}
										else
										{
											if (value == 25)
												*destScanPadded = BlendPixel(*sourceScanPadded, color, fSrcOpaque, blendModeRenderer);
											else if (value != 0)
												*destScanPadded = BlendPixelWeight(*sourceScanPadded, color, fSrcOpaque, blendModeRenderer, value / 25f);
										}
                                            sourceScanPadded++;
                                        destScanPadded++;
                                    }
                                }
                                else
                                {
                                    byte* alphaScanPadded = alphaBitmap.GetRow(scanLine);
                                    int xAlpha = startX;
                                    // As in the 3x3 path, the constant colour's visibility is
                                    // tested once per row.
                                    if (Factories.PixelBlender.IsVisible(color))
                                    {
                                        for (int i = 0; i < len; i += 5)
                                        {
                                            int value = firstCoverage[i] + firstCoverage[i + 1] + firstCoverage[i + 2] + firstCoverage[i + 3] + firstCoverage[i + 4]
                                                + secondCoverage[i]  + secondCoverage[i + 1] + secondCoverage[i + 2] + secondCoverage[i + 3] + +secondCoverage[i + 4]
                                                + middleCoverage[i] + middleCoverage[i + 1] + middleCoverage[i + 2] + middleCoverage[i + 3] + middleCoverage[i + 4]
                                                + secondLastCoverage[i]  + secondLastCoverage[i + 1] + secondLastCoverage[i + 2] + secondLastCoverage[i + 3] + secondLastCoverage[i + 4]
                                                + lastCoverage[i]  + lastCoverage[i + 1] + lastCoverage[i + 2] + lastCoverage[i + 3] + lastCoverage[i + 4];
											if (blendMode == Drawing.BlendMode.Normal)
											{
												if (value == 25)
												{
													*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(*sourceScanPadded, color) : Factories.PixelBlender.SourceOver(*sourceScanPadded, color);
													// Any nonzero coverage, partial or full, sets this
													// pixel's mask bit.
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
												else if (value != 0)
												{
													*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaqueCovered(*sourceScanPadded, color, value / 25f) : Factories.PixelBlender.SourceOverCovered(*sourceScanPadded, color, value / 25f);
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
											}
											else
											{
												if (value == 25)
												{
                                                    *destScanPadded = BlendPixel(*sourceScanPadded, color, fSrcOpaque, blendModeRenderer);
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
												else if (value != 0)
												{
                                                    *destScanPadded = BlendPixelWeight(*sourceScanPadded, color, fSrcOpaque, blendModeRenderer, (value / 25f));
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
											}
											sourceScanPadded++;
                                            destScanPadded++;
                                            xAlpha++;
                                        }
                                    }
                                    else
                                    {
                                        // For an invisible colour, a covered pixel takes its
                                        // backdrop and has its mask bit written according to
                                        // doCarry. Uncovered pixels are skipped.
                                        for (int i = 0; i < len; i += 5)
                                        {
                                            int value = firstCoverage[i] + firstCoverage[i + 1] + firstCoverage[i + 2] + firstCoverage[i + 3] + firstCoverage[i + 4]
                                                + secondCoverage[i]  + secondCoverage[i + 1] + secondCoverage[i + 2] + secondCoverage[i + 3] + +secondCoverage[i + 4]
                                                + middleCoverage[i] + middleCoverage[i + 1] + middleCoverage[i + 2] + middleCoverage[i + 3] + middleCoverage[i + 4]
                                                + secondLastCoverage[i]  + secondLastCoverage[i + 1] + secondLastCoverage[i + 2] + secondLastCoverage[i + 3] + secondLastCoverage[i + 4]
                                                + lastCoverage[i]  + lastCoverage[i + 1] + lastCoverage[i + 2] + lastCoverage[i + 3] + lastCoverage[i + 4];
                                            if (value != 0)
                                            {
                                                *destScanPadded = Factories.PixelBlender.CarryBackdrop(*sourceScanPadded, fSrcOpaque);
                                                alphaBitmap.WriteBit(alphaScanPadded, xAlpha, doCarry);
                                            }
                                            sourceScanPadded++;
                                            destScanPadded++;
                                            xAlpha++;
                                        }
                                    }
                                }
                                sourceScan += stride;
                                destScan += stride;
                            }
                        }
                    }
                }
            }
            else
            {
                // The grayscale mask holds one byte per pixel and is addressed with the same pixel
                // stride. Before blending, each pixel's colour has its alpha scaled by the mask
                // byte through ScaleAlpha.
                byte* srcAlpha = grayAlphaBitmap.pixels + startY * stride;
                // The exact-span rules match the path without a grayscale mask; only the per-pixel
                // colour differs.
                if (clipped)
                {
                    for (int scanLine = startY; scanLine < endY; scanLine++)
                    {
                        float[] xpos;
                        int posCount = rasterizer.GetSpans(out xpos, scanLine + 0.5f, fstartX, fendX);

                        if (alphaBitmap == null)
                        {
                            for (int i = 0; i < posCount; i += 2)
                            {
                                int x0 = (int)(xpos[i] + 0.5f);
                                int x1 = (int)(xpos[i + 1] + 0.5f);
                                if (blendMode == Drawing.BlendMode.Normal)
                                {
                                    for (int x = x0; x < x1; x++)
                                    {
                                        // Without a bilevel mask, the scaled colour is blended
                                        // even when it turns out invisible; no visibility test is
                                        // made here.
                                        uint color2 = Factories.PixelBlender.ScaleAlpha(color, srcAlpha[x]);
                                        destScan[x] = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(sourceScan[x], color2) : Factories.PixelBlender.SourceOver(sourceScan[x], color2);
                                    }
                                }
                                else
                                {
                                    // Non-Normal modes receive the mask-scaled colour through
                                    // BlendPixel, again with no visibility test.
                                    for (int x = x0; x < x1; x++)
                                        destScan[x] = BlendPixel(sourceScan[x], Factories.PixelBlender.ScaleAlpha(color, srcAlpha[x]), fSrcOpaque, blendModeRenderer);
                                }
                            }
                        }
                        else
                        {
                            // Here visibility is decided per pixel, because the scaled colour
                            // changes with each mask byte.
                            byte* alphaScan = alphaBitmap.GetRow(scanLine);
                            for (int i = 0; i < posCount; i += 2)
                            {
                                int x0 = (int)(xpos[i] + 0.5f);
                                int x1 = (int)(xpos[i + 1] + 0.5f);
                                if (blendMode == Drawing.BlendMode.Normal)
                                {
                                    for (int x = x0; x < x1; x++)
                                    {
                                        uint color2 = Factories.PixelBlender.ScaleAlpha(color, srcAlpha[x]);
                                        // A pixel whose masked colour fails IsVisible is copied from the
                                        // source only when a separate source bitmap exists.
                                        // Otherwise the pixel is left unchanged.
                                        if (Factories.PixelBlender.IsVisible(color2))
                                        {
                                            destScan[x] = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(sourceScan[x], color2) : Factories.PixelBlender.SourceOver(sourceScan[x], color2);
                                            alphaBitmap.SetBit(alphaScan, x);
                                        }
                                        else if (useSource)
                                        {
                                            destScan[x] = Factories.PixelBlender.CarryBackdrop(sourceScan[x], fSrcOpaque);
                                            alphaBitmap.WriteBit(alphaScan, x, doCarry);
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-Normal modes follow the same per-pixel visibility rule,
                                    // with BlendPixel in place of SourceOver.
                                    for (int x = x0; x < x1; x++)
                                    {
                                        uint color2 = Factories.PixelBlender.ScaleAlpha(color, srcAlpha[x]);
                                        if (Factories.PixelBlender.IsVisible(color2))
                                        {
                                            destScan[x] = BlendPixel(sourceScan[x], color2, fSrcOpaque, blendModeRenderer);
                                            alphaBitmap.SetBit(alphaScan, x);
                                        }
                                        else if (useSource)
                                        {
                                            destScan[x] = Factories.PixelBlender.CarryBackdrop(sourceScan[x], fSrcOpaque);
                                            alphaBitmap.WriteBit(alphaScan, x, doCarry);
                                        }
                                    }
                                }
                            }
                        }
                        // The grayscale row pointer advances together with the pixel rows, because
                        // it shares their stride.
                        srcAlpha += stride;
                        sourceScan += stride;
                        destScan += stride;
                    }
                }
                else
                {
                    // This is the 3x3 coverage path combined with the grayscale mask. The buffers,
                    // the per-row reset and the coverage thresholds are the same as in the path
                    // without a mask.
                    if (!highQuality)
                    {
                        int startXMultiplied = startX * 3;
                        int len = (endX - startX) * 3;
                        byte[] prevScanBuffer = new byte[len];
                        byte[] currScanBuffer = new byte[len];
                        byte[] nextScanBuffer = new byte[len];
                        fixed (
                            byte* pprevScanCoverage = prevScanBuffer,
                                pcurrScanCoverage = currScanBuffer,
                                pnextScanCoverage = nextScanBuffer)
                        {
                            byte* prevScanCoverage = pprevScanCoverage,
                                currScanCoverage = pcurrScanCoverage,
                                nextScanCoverage = pnextScanCoverage;

                            for (int scanLine = startY; scanLine < endY; scanLine++)
                            {
                                if (scanLine != startY)
                                {
                                    Factories.PixelBlender.SetFlags(prevScanCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(currScanCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(nextScanCoverage, len, false);
                                }

                                MarkSpans3(rasterizer, prevScanCoverage, currScanCoverage, nextScanCoverage, startXMultiplied, scanLine, fstartX, fendX);
                                // srcAlphaPadded starts at startX like the pixel pointers, so all
                                // three advance together once per pixel.
                                byte* srcAlphaPadded = srcAlpha + startX;
                                uint* sourceScanPadded = sourceScan + startX;
                                uint* destScanPadded = destScan + startX;
                                if (alphaBitmap == null)
                                {
                                    for (int i = 0; i < len; i += 3)
                                    {
                                        // The mask and the coverage act independently. ScaleAlpha
                                        // lowers the colour's alpha first, and the Covered or
                                        // Weight helpers then receive value/9 as coverage.
                                        uint color2 = Factories.PixelBlender.ScaleAlpha(color, *srcAlphaPadded);
                                        int value = prevScanCoverage[i] + prevScanCoverage[i+1] + prevScanCoverage[i+2]
                                            + currScanCoverage[i] + currScanCoverage[i+1] + currScanCoverage[i+2]
                                            + nextScanCoverage[i] + nextScanCoverage[i+1] + nextScanCoverage[i+2];
										if (blendMode == Drawing.BlendMode.Normal)
										{
											if (value == 9)
												*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(*sourceScanPadded, color2) : Factories.PixelBlender.SourceOver(*sourceScanPadded, color2);
											else if (value != 0)
												*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaqueCovered(*sourceScanPadded, color2, (value / 9f)) : Factories.PixelBlender.SourceOverCovered(*sourceScanPadded, color2, (value / 9f));
										}
										else
										{
											if (value == 9)
												*destScanPadded = BlendPixel(*sourceScanPadded, color2, fSrcOpaque, blendModeRenderer);
											else if (value != 0)
												*destScanPadded = BlendPixelWeight(*sourceScanPadded, color2, fSrcOpaque, blendModeRenderer, (value / 9f));
										}
                                        srcAlphaPadded++;
                                        sourceScanPadded++;
                                        destScanPadded++;
                                    }
                                }
                                else
                                {
                                    // With a bilevel mask, visibility is tested per pixel on the
                                    // scaled colour, not once per row.
                                    byte* alphaScanPadded = alphaBitmap.GetRow(scanLine);
                                    int xAlpha = startX;
                                    for (int i = 0; i < len; i += 3)
                                    {
                                        uint color2 = Factories.PixelBlender.ScaleAlpha(color, *srcAlphaPadded);
                                        int value = prevScanCoverage[i] + prevScanCoverage[i+1] + prevScanCoverage[i+2]
                                            + currScanCoverage[i] + currScanCoverage[i+1] + currScanCoverage[i+2]
                                            + nextScanCoverage[i] + nextScanCoverage[i+1] + nextScanCoverage[i+2];
                                        // An invisible scaled colour is handled one of two ways.
                                        // If a separate source bitmap exists, each covered pixel
                                        // copies its backdrop. Otherwise the pixel and its mask
                                        // bit are left unchanged.
                                        if (!Factories.PixelBlender.IsVisible(color2))
                                        {
                                            if (useSource)
                                            {
                                                if (value != 0)
                                                {
                                                    *destScanPadded = Factories.PixelBlender.CarryBackdrop(*sourceScanPadded, fSrcOpaque);
                                                    alphaBitmap.WriteBit(alphaScanPadded, xAlpha, doCarry);
                                                }
                                            }
                                        }
                                        else
                                        {
											if (blendMode == Drawing.BlendMode.Normal)
											{
												// A visible scaled colour is blended at full weight
												// when all 9 subsamples are covered, at value/9 when
												// only some are, and not at all when none are. The
												// mask bit is set in both blended cases.
												if (value == 9)
												{
													*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(*sourceScanPadded, color2) : Factories.PixelBlender.SourceOver(*sourceScanPadded, color2);
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
												else if (value != 0)
												{
													*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaqueCovered(*sourceScanPadded, color2, (value / 9f)) : Factories.PixelBlender.SourceOverCovered(*sourceScanPadded, color2, (value / 9f));
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
											}
											else
											{
												if (value == 9)
												{
                                                    *destScanPadded = BlendPixel(*sourceScanPadded, color2, fSrcOpaque, blendModeRenderer);
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
												else if (value != 0)
												{
                                                    *destScanPadded = BlendPixelWeight(*sourceScanPadded, color2, fSrcOpaque, blendModeRenderer, (value / 9f));
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
											}
										}
										srcAlphaPadded++;
                                        sourceScanPadded++;
                                        destScanPadded++;
                                        xAlpha++;
                                    }
                                }
                                srcAlpha += stride;
                                sourceScan += stride;
                                destScan += stride;
                            }
                        }
                    }
                    else
                    {
                        // This is the 5x5 coverage path combined with the grayscale mask. It has
                        // full coverage at 25 and otherwise matches the 3x3 grayscale path.
                        int startXMultiplied = startX * 5;
                        int len = (endX - startX) * 5;
                        byte[] firstBuffer = new byte[len];
                        byte[] secondBuffer = new byte[len];
                        byte[] middleBuffer = new byte[len];
                        byte[] secondLastBuffer = new byte[len];
                        byte[] lastBuffer = new byte[len];
                        fixed (
                            byte* pfirstCoverage = firstBuffer,
                                psecondCoverage = secondBuffer,
                                pmiddleCoverage = middleBuffer,
                                psecondLastCoverage = secondLastBuffer,
                                plastCoverage = lastBuffer)
                        {
                            byte* firstCoverage = pfirstCoverage,
                                secondCoverage = psecondCoverage,
                                middleCoverage = pmiddleCoverage,
                                secondLastCoverage = psecondLastCoverage,
                                lastCoverage = plastCoverage;

                            for (int scanLine = startY; scanLine < endY; scanLine++)
                            {
                                if (scanLine != startY)
                                {
                                    Factories.PixelBlender.SetFlags(firstCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(secondCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(middleCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(secondLastCoverage, len, false);
                                    Factories.PixelBlender.SetFlags(lastCoverage, len, false);
                                }

                                // MarkSpans5 fills the five buffers for this row, as in the path
                                // without a grayscale mask.
                                MarkSpans5(rasterizer, firstCoverage, secondCoverage, middleCoverage, secondLastCoverage, lastCoverage, startXMultiplied, scanLine, fstartX, fendX);
                                byte* srcAlphaPadded = srcAlpha + startX;
                                uint* sourceScanPadded = sourceScan + startX;
                                uint* destScanPadded = destScan + startX;
                                if (alphaBitmap == null)
                                {
                                    for (int i = 0; i < len; i += 5)
                                    {
                                        // The colour's alpha is first scaled by this pixel's mask
                                        // byte; the 25-sample coverage is applied afterwards as a
                                        // separate weight.
                                        uint color2 = Factories.PixelBlender.ScaleAlpha(color, *srcAlphaPadded);
                                        int value = firstCoverage[i] + firstCoverage[i + 1] + firstCoverage[i + 2] + firstCoverage[i + 3] + firstCoverage[i + 4]
                                            + secondCoverage[i]  + secondCoverage[i + 1] + secondCoverage[i + 2] + secondCoverage[i + 3] + +secondCoverage[i + 4]
                                            + middleCoverage[i] + middleCoverage[i + 1] + middleCoverage[i + 2] + middleCoverage[i + 3] + middleCoverage[i + 4]
                                            + secondLastCoverage[i]  + secondLastCoverage[i + 1] + secondLastCoverage[i + 2] + secondLastCoverage[i + 3] + secondLastCoverage[i + 4]
                                            + lastCoverage[i]  + lastCoverage[i + 1] + lastCoverage[i + 2] + lastCoverage[i + 3] + lastCoverage[i + 4];
										if (blendMode == Drawing.BlendMode.Normal)
										{
											if (value == 25)
												*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(*sourceScanPadded, color2) : Factories.PixelBlender.SourceOver(*sourceScanPadded, color2);
											else if (value != 0)
												*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaqueCovered(*sourceScanPadded, color2, value / 25f) : Factories.PixelBlender.SourceOverCovered(*sourceScanPadded, color2, value / 25f);
										}
										else
										{
											if (value == 25)
												*destScanPadded = BlendPixel(*sourceScanPadded, color2, fSrcOpaque, blendModeRenderer);
											else if (value != 0)
												*destScanPadded = BlendPixelWeight(*sourceScanPadded, color2, fSrcOpaque, blendModeRenderer, value / 25f);
										}
                                        srcAlphaPadded++;
                                        sourceScanPadded++;
                                        destScanPadded++;
                                    }
                                }
                                else
                                {
                                    byte* alphaScanPadded = alphaBitmap.GetRow(scanLine);
                                    int xAlpha = startX;
                                    for (int i = 0; i < len; i += 5)
                                    {
                                        // With a bilevel mask, the scaled colour's visibility is
                                        // tested per pixel before any blending.
                                        uint color2 = Factories.PixelBlender.ScaleAlpha(color, *srcAlphaPadded);
                                        int value = firstCoverage[i] + firstCoverage[i + 1] + firstCoverage[i + 2] + firstCoverage[i + 3] + firstCoverage[i + 4]
                                            + secondCoverage[i]  + secondCoverage[i + 1] + secondCoverage[i + 2] + secondCoverage[i + 3] + +secondCoverage[i + 4]
                                            + middleCoverage[i] + middleCoverage[i + 1] + middleCoverage[i + 2] + middleCoverage[i + 3] + middleCoverage[i + 4]
                                            + secondLastCoverage[i]  + secondLastCoverage[i + 1] + secondLastCoverage[i + 2] + secondLastCoverage[i + 3] + secondLastCoverage[i + 4]
                                            + lastCoverage[i]  + lastCoverage[i + 1] + lastCoverage[i + 2] + lastCoverage[i + 3] + lastCoverage[i + 4];
                                        // An invisible scaled colour copies the backdrop for
                                        // covered pixels only when a separate source bitmap
                                        // exists; otherwise the pixel and its mask bit stay as
                                        // they were.
                                        if (!Factories.PixelBlender.IsVisible(color2))
                                        {
                                            if (useSource)
                                            {
                                                if (value != 0)
                                                {
                                                    *destScanPadded = Factories.PixelBlender.CarryBackdrop(*sourceScanPadded, fSrcOpaque);
                                                    alphaBitmap.WriteBit(alphaScanPadded, xAlpha, doCarry);
                                                }
                                            }
                                        }
                                        else
                                        {
											if (blendMode == Drawing.BlendMode.Normal)
											{
												// Full coverage at 25 blends without weight, and
												// partial coverage blends with value/25. Either case
												// sets the mask bit.
												if (value == 25)
												{
													*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaque(*sourceScanPadded, color2) : Factories.PixelBlender.SourceOver(*sourceScanPadded, color2);
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
												else if (value != 0)
												{
													*destScanPadded = fSrcOpaque ? Factories.PixelBlender.SourceOverOpaqueCovered(*sourceScanPadded, color2, (value / 25f)) : Factories.PixelBlender.SourceOverCovered(*sourceScanPadded, color2, (value / 25f));
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
											}
											else
											{
												if (value == 25)
												{
                                                    *destScanPadded = BlendPixel(*sourceScanPadded, color2, fSrcOpaque, blendModeRenderer);
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
												else if (value != 0)
												{
                                                    *destScanPadded = BlendPixelWeight(*sourceScanPadded, color2, fSrcOpaque, blendModeRenderer, (value / 25f));
													alphaBitmap.SetBit(alphaScanPadded, xAlpha);
												}
											}
										}
										srcAlphaPadded++;
                                        sourceScanPadded++;
                                        destScanPadded++;
                                        xAlpha++;
                                    }
                                }
                                // All three row pointers, for mask, source and target, advance by
                                // the same stride before the next row.
                                srcAlpha += stride;
                                sourceScan += stride;
                                destScan += stride;
                            }
                        }
                    }
                }
            }
        }
    }
}
