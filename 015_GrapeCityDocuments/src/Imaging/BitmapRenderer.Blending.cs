/*
 * Composites a source of colors onto a canvas over a band of rows and a range of columns, limited
 * to a clip region, optionally weighted by a grayscale matte and recorded in a one-bit mask.
 * RenderBlended creates one scanner for the region and walks the rows. For each covered pixel it
 * combines the backdrop pixel from the bitmap with the source color, using source-over or the
 * blend operation for the mode, and writes the result into the canvas. Without antialiasing a
 * pixel is in or out by the span at its center height; with antialiasing, MarkSpans3 or MarkSpans5
 * mark 3x3 or 5x5 sub-samples per pixel into reused byte buffers, and the count of marked
 * sub-samples becomes a coverage weight. MarkPathSpans3 and MarkPathSpans5 fill the same kind of
 * buffers from polygon crossings, and since marking only ever sets flags, the buffers must be
 * cleared before each row is marked.
 */
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Factories;
using System.Drawing;

namespace GrapeCity.Documents.Imaging
{
    /// <summary>
    /// Provides methods for drawing graphics.
    /// </summary>
    public partial class BitmapRenderer
    {
        /// <summary>
        /// Gets or sets the blend mode.
        /// </summary>        
        public BlendMode BlendMode { get; set; }

        /// <summary>
        /// Writes canvas pixels for rows rowStart up to but not including rowEnd, asking the
        /// scanner only for spans between left and right. The backdrop bitmap and the matte are
        /// both addressed with the canvas width as their row stride, so they are expected to share
        /// that width. mono and highQuality choose center sampling, 3x3 or 5x5 supersampling; matte
        /// decides whether source alpha is scaled per pixel; clipTest, when given, gets a bit set
        /// for each pixel painted with a visible color. Pixels outside the region keep their canvas
        /// value.
        /// </summary>
        static unsafe void RenderBlended(int rowStart, int rowEnd, int left, int right, PixelSource src, GcBitmap canvas, GcBitmap bitmap, GrayscaleBitmap matte, BilevelBitmap clipTest, bool clip, bool clipVal, Region clipRegion, BlendMode blendMode, bool mono, bool highQuality)
        {
            // The column limits are kept as floats because every GetSpans call takes float bounds;
            // x holds the left limit and y the right limit, not the coordinates of a point.
            float x = left;
            float y = right;
            // One scanner serves every row of the band; each GetSpans call returns the region's
            // edges at a given height as consecutive start and end values, read in pairs by the
            // loops below.
            Region.RegionScanner clipScanner = clipRegion.CreateScanner();

            // blender stays null for Normal, whose branches call the SourceOver helpers directly;
            // every BlendPixel and BlendPixelWeight call sits in a non-Normal branch, so the
            // mode's operation is looked up once here instead of for each pixel.
            PixelBlender.BlendOperation blender = null;
            if (blendMode != BlendMode.Normal)
            {
                blender = PixelBlender.GetBlendOperation(blendMode);
            }

            // All row pointers advance by this width. With a width of 800 and rowStart 20, each
            // pointer below starts 16000 pixels into its buffer, the first pixel of row 20.
            int iBitmapWidth = canvas.PixelWidth;
            unsafe
            {
                // row11 is the destination row in the canvas and rowB the same row of the backdrop
                // bitmap; reads come from rowB and writes go to row11, and both move down one row
                // at the end of each row iteration.
                uint* row11 = canvas.pixels + rowStart * iBitmapWidth;
                uint* rowB = bitmap.pixels + rowStart * iBitmapWidth;
                // Read once for the whole band; it picks the Opaque variants of source-over and is
                // passed as og to the blend and carry helpers.
                bool og = bitmap.Opaque;
                // Without a matte the source color is used as ColorAt returns it; the matte branch
                // further down repeats the same four sampling paths with the color scaled by the
                // matte byte.
                if (matte == null)
                {
                    // Mono samples each row once at its vertical center, so every pixel is either
                    // fully in or fully out and no coverage weight is computed.
                    if (mono)
                    {
                        for (int iRow = rowStart; iRow < rowEnd; iRow++)
                        {

                            float[] xxs;

                            // iRow + 0.5 is the vertical center of the pixel row; cnt is the
                            // number of edge values returned, two for each span, so it is even and
                            // a zero count skips the row.
                            int cnt = clipScanner.GetSpans(out xxs, iRow + 0.5f, x, y);

                            // Without a clip mask every pixel inside a span is blended whatever
                            // its alpha, since there is no bit to keep in step with the painting.
                            if (clipTest == null)
                            {
                                for (int k1 = 0; k1 < cnt; k1 += 2)
                                {
                                    // Rounding each edge to the nearest integer keeps the pixels
                                    // whose centers lie in the span: for a span from 10.4 to 12.6,
                                    // iStart is 10 and iEnd is 13, so pixels 10, 11 and 12 are
                                    // written.
                                    int iStart = (int)(xxs[k1] + 0.5f);
                                    int iEnd = (int)(xxs[k1 + 1] + 0.5f);
                                    // The mode test sits outside the column loop, so the Normal
                                    // case runs a loop that uses the source-over helpers and never
                                    // touches the blend operation.
                                    if (blendMode == BlendMode.Normal)
                                    {
                                        for (int iCol = iStart; iCol < iEnd; iCol++)
                                        {
                                            uint alpha = src.ColorAt(iCol, iRow);
                                            // The result goes to the canvas while the backdrop is
                                            // read from the bitmap, so the two may be separate
                                            // images with the same layout.
                                            row11[iCol] = og ? PixelBlender.SourceOverOpaque(rowB[iCol], alpha) : PixelBlender.SourceOver(rowB[iCol], alpha);
                                        }
                                    }
                                    else
                                    {
                                        for (int iCol = iStart; iCol < iEnd; iCol++)
                                        {
                                            uint alpha = src.ColorAt(iCol, iRow);
                                            // For non-Normal modes the blend operation looked up
                                            // before the loop is applied to backdrop and source,
                                            // with og passed along.
                                            row11[iCol] = BlendPixel(rowB[iCol], alpha, og, blender);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // row6 addresses the mask bits of row iRow; SetBit and WriteBit
                                // below pick the bit for a column inside it.
                                byte* row6 = clipTest.GetRow(iRow);
                                for (int k2 = 0; k2 < cnt; k2 += 2)
                                {
                                    int iStart = (int)(xxs[k2] + 0.5f);
                                    int iEnd = (int)(xxs[k2 + 1] + 0.5f);
                                    if (blendMode == BlendMode.Normal)
                                    {
                                        for (int iCol = iStart; iCol < iEnd; iCol++)
                                        {
                                            uint alpha = src.ColorAt(iCol, iRow);
                                            // Only visible source pixels are painted and have
                                            // their bit set, so the mask records where something
                                            // was actually drawn, not every pixel the region
                                            // covers.
                                            if (PixelBlender.IsVisible(alpha))
                                            {
                                                row11[iCol] = og ? PixelBlender.SourceOverOpaque(rowB[iCol], alpha) : PixelBlender.SourceOver(rowB[iCol], alpha);
                                                clipTest.SetBit(row6, iCol);
                                            }
                                            else if (clip)
                                            {
                                                // With clip set, a pixel inside a span whose source
                                                // is not visible gets the backdrop copied through
                                                // CarryBackdrop and its bit written as clipVal; with
                                                // clip false such a pixel keeps both its canvas
                                                // value and its mask bit.
                                                row11[iCol] = PixelBlender.CarryBackdrop(rowB[iCol], og);
                                                clipTest.WriteBit(row6, iCol, clipVal);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        for (int iCol = iStart; iCol < iEnd; iCol++)
                                        {
                                            uint alpha = src.ColorAt(iCol, iRow);
                                            if (PixelBlender.IsVisible(alpha))
                                            {
                                                row11[iCol] = BlendPixel(rowB[iCol], alpha, og, blender);
                                                clipTest.SetBit(row6, iCol);
                                            }
                                            else if (clip)
                                            {
                                                row11[iCol] = PixelBlender.CarryBackdrop(rowB[iCol], og);
                                                clipTest.WriteBit(row6, iCol, clipVal);
                                            }
                                        }
                                    }
                                }
                            }

                            // Both pointers step one full row; pixels outside the spans were not
                            // written, so the canvas keeps whatever it held there.
                            rowB += iBitmapWidth;
                            row11 += iBitmapWidth;
                        }
                    }
                    else /*!mono*/
                    {
                        // Antialiased paths split each pixel into a grid of sub-samples, 3x3 here
                        // and 5x5 when highQuality is set, and the share of sub-samples inside the
                        // region weights the blend.
                        if (!highQuality)
                        {
                            // We allocate buffers for all rows in the block
                            int iClipLeft = left * 3;
                            // Buffers are indexed in thirds of a pixel starting from left * 3;
                            // with left 10 and right 14 each holds 12 entries, and entries 0 to 2
                            // belong to pixel 10.
                            int iClipWidth = (right - left) * 3;
                            // One byte per sub-column and one buffer per sub-row; a new array
                            // starts zeroed, which is why the first row of the band skips the
                            // clearing step.
                            byte[] clip1Array = new byte[iClipWidth];
                            byte[] clip2Array = new byte[iClipWidth];
                            byte[] clip3Array = new byte[iClipWidth];
                            // The arrays stay pinned for the whole band so the raw pointers handed
                            // to MarkSpans3 and SetFlags remain valid across every row.
                            fixed (byte* clip1 = clip1Array, clip2 = clip2Array, clip3 = clip3Array)
                            {
                                byte* clip1u = clip1;
                                byte* clip2u = clip2;
                                byte* clip3u = clip3;
                                for (int iRow = rowStart; iRow < rowEnd; iRow++)
                                {
                                    // Marking only sets flags, so the previous row's marks must be
                                    // cleared before the next MarkSpans3 call, or old coverage
                                    // would be counted again in this row.
                                    if (iRow != rowStart)
                                    {
                                        // clean buffers from the previous time
                                        PixelBlender.SetFlags(clip1u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip2u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip3u, iClipWidth, false);
                                    }

                                    // supersample
                                    BitmapRenderer.MarkSpans3(clipScanner, clip1u, clip2u, clip3u, iClipLeft, iRow, x, y);

                                    // rowu, row1u and iCol advance together by one pixel for every
                                    // three sub-columns, starting at column left.
                                    uint* rowu = rowB + left;
                                    uint* row1u = row11 + left;
                                    int iCol = left;
                                    if (clipTest == null)
                                    {
                                        // iClipC steps over one pixel's three sub-columns, so the
                                        // loop runs right - left times.
                                        for (int iClipC = 0; iClipC < iClipWidth; iClipC += 3)
                                        {
                                            // sum counts the covered sub-samples of this pixel
                                            // across three sub-columns and three sub-rows, from 0
                                            // to 9; the checks against 9 rely on each set flag
                                            // counting as one.
                                            int sum = clip1u[iClipC] + clip1u[iClipC + 1] + clip1u[iClipC + 2]
                                                + clip2u[iClipC] + clip2u[iClipC + 1] + clip2u[iClipC + 2]
                                                + clip3u[iClipC] + clip3u[iClipC + 1] + clip3u[iClipC + 2];

                                            uint alpha = src.ColorAt(iCol, iRow);
                                            if (blendMode == BlendMode.Normal)
                                            {
                                                // Full coverage, 9 of 9, blends without a weight; a
                                                // partial count passes sum / 9, for example 6 / 9 ≈
                                                // 0.67, to the Covered variants; a count of zero
                                                // skips the pixel and leaves the canvas value.
                                                if (sum == 9)
                                                {
                                                    *row1u = og ? PixelBlender.SourceOverOpaque(*rowu, alpha) : PixelBlender.SourceOver(*rowu, alpha);
                                                }
                                                else if (sum != 0)
                                                {
                                                    *row1u = og ? PixelBlender.SourceOverOpaqueCovered(*rowu, alpha, ((float)sum) / 9) : PixelBlender.SourceOverCovered(*rowu, alpha, ((float)sum) / 9);
                                                }
                                            }
                                            else
                                            {
                                                // The same three-way choice for other modes:
                                                // BlendPixel for full coverage, BlendPixelWeight
                                                // with the coverage fraction for partial coverage,
                                                // and no write for none.
                                                if (sum == 9)
                                                {
                                                    *row1u = BlendPixel(*rowu, alpha, og, blender);
                                                }
                                                else if (sum != 0)
                                                {
                                                    *row1u = BlendPixelWeight(*rowu, alpha, og, blender, ((float)sum) / 9);
                                                }
                                            }

                                            rowu++;
                                            row1u++;
                                            iCol++;
                                        }
                                    }
                                    else
                                    {
                                        // With a clip mask the visibility test comes first and the
                                        // coverage test second, so a bit is set only when the
                                        // source is visible and at least one sub-sample is
                                        // covered.
                                        byte* row6 = clipTest.GetRow(iRow);
                                        for (int iClipC = 0; iClipC < iClipWidth; iClipC += 3)
                                        {
                                            int sum = clip1u[iClipC] + clip1u[iClipC + 1] + clip1u[iClipC + 2]
                                                + clip2u[iClipC] + clip2u[iClipC + 1] + clip2u[iClipC + 2]
                                                + clip3u[iClipC] + clip3u[iClipC + 1] + clip3u[iClipC + 2];

                                            uint alpha = src.ColorAt(iCol, iRow);
                                            if (PixelBlender.IsVisible(alpha))
                                            {
                                                if (blendMode == BlendMode.Normal)
                                                {
                                                    if (sum == 9)
                                                    {
                                                        *row1u = og ? PixelBlender.SourceOverOpaque(*rowu, alpha) : PixelBlender.SourceOver(*rowu, alpha);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                    else if (sum != 0)
                                                    {
                                                        *row1u = og ? PixelBlender.SourceOverOpaqueCovered(*rowu, alpha, ((float)sum) / 9) : PixelBlender.SourceOverCovered(*rowu, alpha, ((float)sum) / 9);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                }
                                                else
                                                {
                                                    if (sum == 9)
                                                    {
                                                        *row1u = BlendPixel(*rowu, alpha, og, blender);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                    else if (sum != 0)
                                                    {
                                                        *row1u = BlendPixelWeight(*rowu, alpha, og, blender, ((float)sum) / 9);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                }
                                            }
                                            else if (clip)
                                            {
                                                // A hidden source pixel still carries the backdrop
                                                // and gets clipVal written when any sub-sample lies
                                                // in the region, just as any pixel inside a span
                                                // does in the mono path.
                                                if (sum != 0)
                                                {
                                                    *row1u = PixelBlender.CarryBackdrop(*rowu, og);
                                                    clipTest.WriteBit(row6, iCol, clipVal);
                                                }
                                            }

                                            rowu++;
                                            row1u++;
                                            iCol++;
                                        }
                                    }

                                    // The sub-sample buffers are reused for the next row; only the
                                    // image row pointers move.
                                    rowB += iBitmapWidth;
                                    row11 += iBitmapWidth;
                                }
                            }
                        }
                        else /*highQuality*/
                        {
                            // Five sub-columns per pixel; with left 10, iClipLeft is 50 and pixel
                            // 10 owns entries 0 to 4 of each buffer.
                            int iClipLeft = left * 5;
                            int iClipWidth = (right - left) * 5;
                            byte[] clip1Array = new byte[iClipWidth];
                            byte[] clip2Array = new byte[iClipWidth];
                            byte[] clip3Array = new byte[iClipWidth];
                            byte[] clip4Array = new byte[iClipWidth];
                            byte[] clip5Array = new byte[iClipWidth];
                            // Pinned for the same reason as in the 3x3 path: MarkSpans5 and
                            // SetFlags write through raw pointers on every row of the band.
                            fixed (byte* clip1 = clip1Array, clip2 = clip2Array, clip3 = clip3Array, clip4 = clip4Array, clip5 = clip5Array)
                            {
                                byte* clip1u = clip1;
                                byte* clip2u = clip2;
                                byte* clip3u = clip3;
                                byte* clip4u = clip4;
                                byte* clip5u = clip5;
                                for (int iRow = rowStart; iRow < rowEnd; iRow++)
                                {
                                    // Cleared from the second row on, because the new arrays are
                                    // already zero for the first row.
                                    if (iRow != rowStart)
                                    {
                                        // clean buffers from the previous time
                                        PixelBlender.SetFlags(clip1u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip2u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip3u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip4u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip5u, iClipWidth, false);
                                    }

                                    // supersample
                                    BitmapRenderer.MarkSpans5(clipScanner, clip1u, clip2u, clip3u, clip4u, clip5u, iClipLeft, iRow, x, y);

                                    uint* rowu = rowB + left;
                                    uint* row1u = row11 + left;
                                    int iCol = left;
                                    if (clipTest == null)
                                    {
                                        for (int iClipC = 0; iClipC < iClipWidth; iClipC += 5)
                                        {
                                            // sum ranges from 0 to 25; for instance 15 covered
                                            // sub-samples give a weight of 15 / 25 = 0.6 in the
                                            // partial branches.
                                            int sum = clip1u[iClipC] + clip1u[iClipC + 1] + clip1u[iClipC + 2] + clip1u[iClipC + 3] + clip1u[iClipC + 4]
                                                + clip2u[iClipC] + clip2u[iClipC + 1] + clip2u[iClipC + 2] + clip2u[iClipC + 3] + clip2u[iClipC + 4]
                                                + clip3u[iClipC] + clip3u[iClipC + 1] + clip3u[iClipC + 2] + clip3u[iClipC + 3] + clip3u[iClipC + 4]
                                                + clip4u[iClipC] + clip4u[iClipC + 1] + clip4u[iClipC + 2] + clip4u[iClipC + 3] + clip4u[iClipC + 4]
                                                + clip5u[iClipC] + clip5u[iClipC + 1] + clip5u[iClipC + 2] + clip5u[iClipC + 3] + clip5u[iClipC + 4];

                                            uint alpha = src.ColorAt(iCol, iRow);
                                            if (blendMode == BlendMode.Normal)
                                            {
                                                // Only a full count of 25 blends without a weight;
                                                // any other nonzero count goes through the Covered
                                                // variants.
                                                if (sum == 25)
                                                {
                                                    *row1u = og ? PixelBlender.SourceOverOpaque(*rowu, alpha) : PixelBlender.SourceOver(*rowu, alpha);
                                                }
                                                else if (sum != 0)
                                                {
                                                    *row1u = og ? PixelBlender.SourceOverOpaqueCovered(*rowu, alpha, ((float)sum) / 25) : PixelBlender.SourceOverCovered(*rowu, alpha, ((float)sum) / 25);
                                                }
                                            }
                                            else
                                            {
                                                if (sum == 25)
                                                {
                                                    *row1u = BlendPixel(*rowu, alpha, og, blender);
                                                }
                                                else if (sum != 0)
                                                {
                                                    *row1u = BlendPixelWeight(*rowu, alpha, og, blender, ((float)sum) / 25);
                                                }
                                            }

                                            rowu++;
                                            row1u++;
                                            iCol++;
                                        }
                                    }
                                    else
                                    {
                                        // Same order as the 3x3 clip-mask path: visibility first,
                                        // then coverage, with mask bits set only for painted
                                        // pixels.
                                        byte* row6 = clipTest.GetRow(iRow);
                                        for (int iClipC = 0; iClipC < iClipWidth; iClipC += 5)
                                        {
                                            int sum = clip1u[iClipC] + clip1u[iClipC + 1] + clip1u[iClipC + 2] + clip1u[iClipC + 3] + clip1u[iClipC + 4]
                                                + clip2u[iClipC] + clip2u[iClipC + 1] + clip2u[iClipC + 2] + clip2u[iClipC + 3] + clip2u[iClipC + 4]
                                                + clip3u[iClipC] + clip3u[iClipC + 1] + clip3u[iClipC + 2] + clip3u[iClipC + 3] + clip3u[iClipC + 4]
                                                + clip4u[iClipC] + clip4u[iClipC + 1] + clip4u[iClipC + 2] + clip4u[iClipC + 3] + clip4u[iClipC + 4]
                                                + clip5u[iClipC] + clip5u[iClipC + 1] + clip5u[iClipC + 2] + clip5u[iClipC + 3] + clip5u[iClipC + 4];

                                            uint alpha = src.ColorAt(iCol, iRow);
                                            if (PixelBlender.IsVisible(alpha))
                                            {
                                                if (blendMode == BlendMode.Normal)
                                                {
                                                    if (sum == 25)
                                                    {
                                                        *row1u = og ? PixelBlender.SourceOverOpaque(*rowu, alpha) : PixelBlender.SourceOver(*rowu, alpha);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                    else if (sum != 0)
                                                    {
                                                        *row1u = og ? PixelBlender.SourceOverOpaqueCovered(*rowu, alpha, ((float)sum) / 25) : PixelBlender.SourceOverCovered(*rowu, alpha, ((float)sum) / 25);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                }
                                                else
                                                {
                                                    if (sum == 25)
                                                    {
                                                        *row1u = BlendPixel(*rowu, alpha, og, blender);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                    else if (sum != 0)
                                                    {
                                                        *row1u = BlendPixelWeight(*rowu, alpha, og, blender, ((float)sum) / 25);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                }
                                            }
                                            else if (clip)
                                            {
                                                // The backdrop is carried only where the region
                                                // covers at least one of the 25 sub-samples.
                                                if (sum != 0)
                                                {
                                                    *row1u = PixelBlender.CarryBackdrop(*rowu, og);
                                                    clipTest.WriteBit(row6, iCol, clipVal);
                                                }
                                            }

                                            rowu++;
                                            row1u++;
                                            iCol++;
                                        }
                                    }

                                    rowB += iBitmapWidth;
                                    row11 += iBitmapWidth;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // rowh walks the matte in step with the image rows, one byte per pixel at the
                    // canvas width.
                    byte* rowh = matte.pixels + rowStart * iBitmapWidth;

                    if (mono)
                    {
                        // The bitmap has a matte: use alpha values from the matte

                        for (int iRow = rowStart; iRow < rowEnd; iRow++)
                        {
                            float[] xxs;

                            // Spans come from the pixel row's center, exactly as in the mono path
                            // without a matte.
                            int cnt = clipScanner.GetSpans(out xxs, iRow + 0.5f, x, y);

                            if (clipTest == null)
                            {
                                for (int k1 = 0; k1 < cnt; k1 += 2)
                                {
                                    int iStart = (int)(xxs[k1] + 0.5f);
                                    int iEnd = (int)(xxs[k1 + 1] + 0.5f);
                                    if (blendMode == BlendMode.Normal)
                                    {
                                        for (int iCol = iStart; iCol < iEnd; iCol++)
                                        {
                                            // ScaleAlpha applies the matte byte at this column to
                                            // the source color before any blending, so the matte
                                            // shapes every write in the paths below.
                                            uint alpha = PixelBlender.ScaleAlpha(src.ColorAt(iCol, iRow), *(rowh + iCol));
                                            row11[iCol] = og ? PixelBlender.SourceOverOpaque(rowB[iCol], alpha) : PixelBlender.SourceOver(rowB[iCol], alpha);
                                        }
                                    }
                                    else
                                    {
                                        for (int iCol = iStart; iCol < iEnd; iCol++)
                                        {
                                            uint alpha = PixelBlender.ScaleAlpha(src.ColorAt(iCol, iRow), *(rowh + iCol));
                                            row11[iCol] = BlendPixel(rowB[iCol], alpha, og, blender);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                byte* row6 = clipTest.GetRow(iRow);
                                for (int k2 = 0; k2 < cnt; k2 += 2)
                                {
                                    int iStart = (int)(xxs[k2] + 0.5f);
                                    int iEnd = (int)(xxs[k2 + 1] + 0.5f);
                                    if (blendMode == BlendMode.Normal)
                                    {
                                        for (int iCol = iStart; iCol < iEnd; iCol++)
                                        {
                                            // Visibility is tested after matte scaling, so the
                                            // mask follows the matted color rather than the raw
                                            // source.
                                            uint alpha = PixelBlender.ScaleAlpha(src.ColorAt(iCol, iRow), *(rowh + iCol));
                                            if (PixelBlender.IsVisible(alpha))
                                            {
                                                row11[iCol] = og ? PixelBlender.SourceOverOpaque(rowB[iCol], alpha) : PixelBlender.SourceOver(rowB[iCol], alpha);
                                                clipTest.SetBit(row6, iCol);
                                            }
                                            else if (clip)
                                            {
                                                row11[iCol] = PixelBlender.CarryBackdrop(rowB[iCol], og);
                                                clipTest.WriteBit(row6, iCol, clipVal);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        for (int iCol = iStart; iCol < iEnd; iCol++)
                                        {
                                            uint alpha = PixelBlender.ScaleAlpha(src.ColorAt(iCol, iRow), *(rowh + iCol));
                                            if (PixelBlender.IsVisible(alpha))
                                            {
                                                row11[iCol] = BlendPixel(rowB[iCol], alpha, og, blender);
                                                clipTest.SetBit(row6, iCol);
                                            }
                                            else if (clip)
                                            {
                                                row11[iCol] = PixelBlender.CarryBackdrop(rowB[iCol], og);
                                                clipTest.WriteBit(row6, iCol, clipVal);
                                            }
                                        }
                                    }
                                }
                            }

                            // The matte pointer advances with the image pointers so that rowh
                            // addresses the matte row matching the next iRow.
                            rowh += iBitmapWidth;
                            rowB += iBitmapWidth;
                            row11 += iBitmapWidth;
                        }
                    }
                    else /* !mono*/
                    {
                        // The antialiased matte paths repeat the ones without a matte; the one
                        // addition is the matte byte read through rhm for each pixel.
                        if (!highQuality)
                        {
                            // supersample image+matte
                            int iClipLeft = left * 3;
                            int iClipWidth = (right - left) * 3;
                            byte[] clip1Array = new byte[iClipWidth];
                            byte[] clip2Array = new byte[iClipWidth];
                            byte[] clip3Array = new byte[iClipWidth];
                            fixed (byte* clip1 = clip1Array, clip2 = clip2Array, clip3 = clip3Array)
                            {
                                byte* clip1u = clip1;
                                byte* clip2u = clip2;
                                byte* clip3u = clip3;
                                for (int iRow = rowStart; iRow < rowEnd; iRow++)
                                {
                                    if (iRow != rowStart)
                                    {
                                        // clean buffers from the previous time
                                        PixelBlender.SetFlags(clip1u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip2u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip3u, iClipWidth, false);
                                    }

                                    // supersample
                                    BitmapRenderer.MarkSpans3(clipScanner, clip1u, clip2u, clip3u, iClipLeft, iRow, x, y);

                                    // rhm is the matte byte for column iCol and advances together
                                    // with rowu, row1u and iCol.
                                    byte* rhm = rowh + left;
                                    uint* rowu = rowB + left;
                                    uint* row1u = row11 + left;
                                    int iCol = left;
                                    if (clipTest == null)
                                    {
                                        for (int iClipC = 0; iClipC < iClipWidth; iClipC += 3)
                                        {
                                            // The matte-scaled color is computed for every pixel,
                                            // including those whose coverage later turns out to be
                                            // zero and are skipped.
                                            uint alpha = PixelBlender.ScaleAlpha(src.ColorAt(iCol, iRow), *rhm);
                                            int sum = clip1u[iClipC] + clip1u[iClipC + 1] + clip1u[iClipC + 2]
                                                + clip2u[iClipC] + clip2u[iClipC + 1] + clip2u[iClipC + 2]
                                                + clip3u[iClipC] + clip3u[iClipC + 1] + clip3u[iClipC + 2];

                                            if (blendMode == BlendMode.Normal)
                                            {
                                                if (sum == 9)
                                                {
                                                    *row1u = og ? PixelBlender.SourceOverOpaque(*rowu, alpha) : PixelBlender.SourceOver(*rowu, alpha);
                                                }
                                                else if (sum != 0)
                                                {
                                                    *row1u = og ? PixelBlender.SourceOverOpaqueCovered(*rowu, alpha, ((float)sum) / 9) : PixelBlender.SourceOverCovered(*rowu, alpha, ((float)sum) / 9);
                                                }
                                            }
                                            else
                                            {
                                                if (sum == 9)
                                                {
                                                    *row1u = BlendPixel(*rowu, alpha, og, blender);
                                                }
                                                else if (sum != 0)
                                                {
                                                    *row1u = BlendPixelWeight(*rowu, alpha, og, blender, ((float)sum) / 9);
                                                }
                                            }

                                            rhm++;
                                            rowu++;
                                            row1u++;
                                            iCol++;
                                        }
                                    }
                                    else
                                    {
                                        byte* row6 = clipTest.GetRow(iRow);
                                        for (int iClipC = 0; iClipC < iClipWidth; iClipC += 3)
                                        {
                                            uint alpha = PixelBlender.ScaleAlpha(src.ColorAt(iCol, iRow), *rhm);
                                            int sum = clip1u[iClipC] + clip1u[iClipC + 1] + clip1u[iClipC + 2]
                                                + clip2u[iClipC] + clip2u[iClipC + 1] + clip2u[iClipC + 2]
                                                + clip3u[iClipC] + clip3u[iClipC + 1] + clip3u[iClipC + 2];

                                            // As in the path without a matte, only visible pixels
                                            // get their mask bit set, here judged on the
                                            // matte-scaled color.
                                            if (PixelBlender.IsVisible(alpha))
                                            {
                                                if (blendMode == BlendMode.Normal)
                                                {
                                                    if (sum == 9)
                                                    {
                                                        *row1u = og ? PixelBlender.SourceOverOpaque(*rowu, alpha) : PixelBlender.SourceOver(*rowu, alpha);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                    else if (sum != 0)
                                                    {
                                                        *row1u = og ? PixelBlender.SourceOverOpaqueCovered(*rowu, alpha, ((float)sum) / 9) : PixelBlender.SourceOverCovered(*rowu, alpha, ((float)sum) / 9);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                }
                                                else
                                                {
                                                    if (sum == 9)
                                                    {
                                                        *row1u = BlendPixel(*rowu, alpha, og, blender);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                    else if (sum != 0)
                                                    {
                                                        *row1u = BlendPixelWeight(*rowu, alpha, og, blender, ((float)sum) / 9);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                }
                                            }
                                            else if (clip)
                                            {
                                                if (sum != 0)
                                                {
                                                    *row1u = PixelBlender.CarryBackdrop(*rowu, og);
                                                    clipTest.WriteBit(row6, iCol, clipVal);
                                                }
                                            }

                                            rhm++;
                                            rowu++;
                                            row1u++;
                                            iCol++;
                                        }
                                    }

                                    // All three row pointers, matte included, step down one row
                                    // together.
                                    rowh += iBitmapWidth;
                                    rowB += iBitmapWidth;
                                    row11 += iBitmapWidth;
                                }
                            }
                        }
                        else /*highQuality*/
                        {
                            // supersample image+matte
                            int iClipLeft = left * 5;
                            // Same 5x5 layout as the high-quality path without a matte: five
                            // entries per pixel, starting from left * 5.
                            int iClipWidth = (right - left) * 5;
                            byte[] clip1Array = new byte[iClipWidth];
                            byte[] clip2Array = new byte[iClipWidth];
                            byte[] clip3Array = new byte[iClipWidth];
                            byte[] clip4Array = new byte[iClipWidth];
                            byte[] clip5Array = new byte[iClipWidth];
                            fixed (byte* clip1 = clip1Array, clip2 = clip2Array, clip3 = clip3Array, clip4 = clip4Array, clip5 = clip5Array)
                            {
                                byte* clip1u = clip1;
                                byte* clip2u = clip2;
                                byte* clip3u = clip3;
                                byte* clip4u = clip4;
                                byte* clip5u = clip5;
                                for (int iRow = rowStart; iRow < rowEnd; iRow++)
                                {
                                    if (iRow != rowStart)
                                    {
                                        // clean buffers from the previous time
                                        PixelBlender.SetFlags(clip1u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip2u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip3u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip4u, iClipWidth, false);
                                        PixelBlender.SetFlags(clip5u, iClipWidth, false);
                                    }

                                    // supersample
                                    BitmapRenderer.MarkSpans5(clipScanner, clip1u, clip2u, clip3u, clip4u, clip5u, iClipLeft, iRow, x, y);

                                    // rhm, rowu and row1u each start at column left and move one
                                    // pixel for every five sub-columns.
                                    byte* rhm = rowh + left;
                                    uint* rowu = rowB + left;
                                    uint* row1u = row11 + left;
                                    int iCol = left;

                                    if (clipTest == null)
                                    {
                                        for (int iClipC = 0; iClipC < iClipWidth; iClipC += 5)
                                        {
                                            uint alpha = PixelBlender.ScaleAlpha(src.ColorAt(iCol, iRow), *rhm);
                                            // The coverage fraction sum / 25 and the matte-scaled
                                            // color together decide the partial writes below.
                                            int sum = clip1u[iClipC] + clip1u[iClipC + 1] + clip1u[iClipC + 2] + clip1u[iClipC + 3] + clip1u[iClipC + 4]
                                                + clip2u[iClipC] + clip2u[iClipC + 1] + clip2u[iClipC + 2] + clip2u[iClipC + 3] + clip2u[iClipC + 4]
                                                + clip3u[iClipC] + clip3u[iClipC + 1] + clip3u[iClipC + 2] + clip3u[iClipC + 3] + clip3u[iClipC + 4]
                                                + clip4u[iClipC] + clip4u[iClipC + 1] + clip4u[iClipC + 2] + clip4u[iClipC + 3] + clip4u[iClipC + 4]
                                                + clip5u[iClipC] + clip5u[iClipC + 1] + clip5u[iClipC + 2] + clip5u[iClipC + 3] + clip5u[iClipC + 4];

                                            if (blendMode == BlendMode.Normal)
                                            {
                                                if (sum == 25)
                                                {
                                                    *row1u = og ? PixelBlender.SourceOverOpaque(*rowu, alpha) : PixelBlender.SourceOver(*rowu, alpha);
                                                }
                                                else if (sum != 0)
                                                {
                                                    *row1u = og ? PixelBlender.SourceOverOpaqueCovered(*rowu, alpha, ((float)sum) / 25) : PixelBlender.SourceOverCovered(*rowu, alpha, ((float)sum) / 25);
                                                }
                                            }
                                            else
                                            {
                                                if (sum == 25)
                                                {
                                                    *row1u = BlendPixel(*rowu, alpha, og, blender);
                                                }
                                                else if (sum != 0)
                                                {
                                                    *row1u = BlendPixelWeight(*rowu, alpha, og, blender, ((float)sum) / 25);
                                                }
                                            }

                                            rhm++;
                                            rowu++;
                                            row1u++;
                                            iCol++;
                                        }
                                    }
                                    else
                                    {
                                        byte* row6 = clipTest.GetRow(iRow);
                                        for (int iClipC = 0; iClipC < iClipWidth; iClipC += 5)
                                        {
                                            uint alpha = PixelBlender.ScaleAlpha(src.ColorAt(iCol, iRow), *rhm);
                                            int sum = clip1u[iClipC] + clip1u[iClipC + 1] + clip1u[iClipC + 2] + clip1u[iClipC + 3] + clip1u[iClipC + 4]
                                                + clip2u[iClipC] + clip2u[iClipC + 1] + clip2u[iClipC + 2] + clip2u[iClipC + 3] + clip2u[iClipC + 4]
                                                + clip3u[iClipC] + clip3u[iClipC + 1] + clip3u[iClipC + 2] + clip3u[iClipC + 3] + clip3u[iClipC + 4]
                                                + clip4u[iClipC] + clip4u[iClipC + 1] + clip4u[iClipC + 2] + clip4u[iClipC + 3] + clip4u[iClipC + 4]
                                                + clip5u[iClipC] + clip5u[iClipC + 1] + clip5u[iClipC + 2] + clip5u[iClipC + 3] + clip5u[iClipC + 4];

                                            // A pixel whose matte-scaled color is not visible can
                                            // only receive the carried backdrop, and only when
                                            // clip is set.
                                            if (PixelBlender.IsVisible(alpha))
                                            {
                                                if (blendMode == BlendMode.Normal)
                                                {
                                                    if (sum == 25)
                                                    {
                                                        *row1u = og ? PixelBlender.SourceOverOpaque(*rowu, alpha) : PixelBlender.SourceOver(*rowu, alpha);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                    else if (sum != 0)
                                                    {
                                                        *row1u = og ? PixelBlender.SourceOverOpaqueCovered(*rowu, alpha, ((float)sum) / 25) : PixelBlender.SourceOverCovered(*rowu, alpha, ((float)sum) / 25);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                }
                                                else
                                                {
                                                    if (sum == 25)
                                                    {
                                                        *row1u = BlendPixel(*rowu, alpha, og, blender);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                    else if (sum != 0)
                                                    {
                                                        *row1u = BlendPixelWeight(*rowu, alpha, og, blender, ((float)sum) / 25);
                                                        clipTest.SetBit(row6, iCol);
                                                    }
                                                }
                                            }
                                            else if (clip)
                                            {
                                                if (sum != 0)
                                                {
                                                    *row1u = PixelBlender.CarryBackdrop(*rowu, og);
                                                    clipTest.WriteBit(row6, iCol, clipVal);
                                                }
                                            }

                                            rhm++;
                                            rowu++;
                                            row1u++;
                                            iCol++;
                                        }
                                    }

                                    // Matte, backdrop and canvas rows step down together before
                                    // the next row is marked.
                                    rowh += iBitmapWidth;
                                    rowB += iBitmapWidth;
                                    row11 += iBitmapWidth;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Sets coverage flags for one pixel row in three sub-rows, at 1/6, 3/6 and 5/6 of the row
        /// height, the centers of three equal bands. Each edge is scaled by 3, rounded and shifted
        /// by offset, which is left * 3 in RenderBlended so that index 0 is the first sub-column of
        /// pixel left. Flags are only set, never cleared, so the caller clears the buffers first.
        /// </summary>
        static unsafe void MarkSpans3(Region.RegionScanner scanner, byte* sub1, byte* sub2, byte* sub3, int offset, float row, float left, float right)
        {
            int iCnt;
            float[] dXs;
            // Three subrows for current row
            iCnt = scanner.GetSpans(out dXs, row + 1.0f / 6, left, right);
            // Each pair of values is one span; the fill runs from the rounded start up to but not
            // including the rounded end.
            for (int k = 0; k < iCnt; k += 2)
            {
                // With offset 30, a span from 10.4 to 12.0 gives iStart 31 and an end of 36, so
                // entries 1 to 5 are set: pixel 10 gets two of its three sub-columns and pixel 11
                // all three.
                int iStart = (int)(dXs[k] * 3 + 0.5f);
                PixelBlender.SetFlags(sub1 + (iStart - offset), (int)(dXs[k + 1] * 3 + 0.5f) - iStart, true);
            }

            // The middle sub-row at 3/6 is the center of the pixel row, the same height the mono
            // path samples.
            iCnt = scanner.GetSpans(out dXs, row + 3.0f / 6, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(dXs[k] * 3 + 0.5f);
                PixelBlender.SetFlags(sub2 + (iStart - offset), (int)(dXs[k + 1] * 3 + 0.5f) - iStart, true);
            }

            // The last sub-row at 5/6 lies two thirds of a pixel below the first.
            iCnt = scanner.GetSpans(out dXs, row + 5.0f / 6, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(dXs[k] * 3 + 0.5f);
                PixelBlender.SetFlags(sub3 + (iStart - offset), (int)(dXs[k + 1] * 3 + 0.5f) - iStart, true);
            }
        }
        /// <summary>
        /// Same sampling as MarkSpans3, but the spans come from polygon crossings instead of a
        /// region scanner. xs is a caller-owned scratch array that must be large enough for every
        /// crossing. PixelBlender.ClipSpans clips the crossings to the range from left to right and returns
        /// the new count, which keeps the fills inside the buffers.
        /// </summary>
        static unsafe void MarkPathSpans3(float[] xs, byte* sub1, byte* sub2, byte* sub3, int offset, PointF[][] polygons, bool[] flags, bool useFlags, float row, float left, float right)
        {
            // Three subrows for current row
            int iCnt = useFlags ? PixelBlender.WindingSpans(polygons, xs, flags, row + 1.0f / 6) : PixelBlender.EvenOddSpans(polygons, xs, row + 1.0f / 6);
            // Crossings for each sub-row are written into the same xs array, so the count from one
            // pass means nothing for the next and is recomputed each time.
            iCnt = PixelBlender.ClipSpans(xs, iCnt, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(xs[k] * 3 + 0.5f);
                // Same scaling and offset as MarkSpans3: offset must equal left * 3 for the fills
                // to line up with pixel left.
                PixelBlender.SetFlags(sub1 + (iStart - offset), (int)(xs[k + 1] * 3 + 0.5f) - iStart, true);
            }

            // useFlags picks the winding computation, which also takes flags, over the even-odd
            // one, and the choice holds for all three sub-rows.
            iCnt = useFlags ? PixelBlender.WindingSpans(polygons, xs, flags, row + 3.0f / 6) : PixelBlender.EvenOddSpans(polygons, xs, row + 3.0f / 6);
            iCnt = PixelBlender.ClipSpans(xs, iCnt, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(xs[k] * 3 + 0.5f);
                PixelBlender.SetFlags(sub2 + (iStart - offset), (int)(xs[k + 1] * 3 + 0.5f) - iStart, true);
            }

            iCnt = useFlags ? PixelBlender.WindingSpans(polygons, xs, flags, row + 5.0f / 6) : PixelBlender.EvenOddSpans(polygons, xs, row + 5.0f / 6);
            iCnt = PixelBlender.ClipSpans(xs, iCnt, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(xs[k] * 3 + 0.5f);
                PixelBlender.SetFlags(sub3 + (iStart - offset), (int)(xs[k + 1] * 3 + 0.5f) - iStart, true);
            }
        }
        /// <summary>
        /// Five-sub-row form of MarkSpans3, sampling at 1/10, 3/10, 5/10, 7/10 and 9/10 of the row
        /// and scaling edges by 5. offset must be left * 5 so index 0 is the first sub-column of
        /// pixel left; with offset 50, a span from 10.3 to 11.0 sets entries 2 to 4, three of pixel
        /// 10's five.
        /// </summary>
        static unsafe void MarkSpans5(Region.RegionScanner scanner, byte* sub1, byte* sub2, byte* sub3, byte* sub4, byte* sub5, int offset, float row, float left, float right)
        {
            // Five subrows for current row
            int iCnt = scanner.GetSpans(out float[] dxs, row + 1.0f / 10, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                // Edges are scaled by 5 and rounded to the nearest sub-column before the offset is
                // subtracted.
                int iStart = (int)(dxs[k] * 5 + 0.5f);
                PixelBlender.SetFlags(sub1 + (iStart - offset), (int)(dxs[k + 1] * 5 + 0.5f) - iStart, true);
            }

            // The second sub-row sits at 3/10, one fifth of a pixel below the first.
            iCnt = scanner.GetSpans(out dxs, row + 3.0f / 10, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(dxs[k] * 5 + 0.5f);
                PixelBlender.SetFlags(sub2 + (iStart - offset), (int)(dxs[k + 1] * 5 + 0.5f) - iStart, true);
            }

            // The third sub-row at 5/10 is the center of the pixel row.
            iCnt = scanner.GetSpans(out dxs, row + 5.0f / 10, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(dxs[k] * 5 + 0.5f);
                PixelBlender.SetFlags(sub3 + (iStart - offset), (int)(dxs[k + 1] * 5 + 0.5f) - iStart, true);
            }

            iCnt = scanner.GetSpans(out dxs, row + 7.0f / 10, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(dxs[k] * 5 + 0.5f);
                PixelBlender.SetFlags(sub4 + (iStart - offset), (int)(dxs[k + 1] * 5 + 0.5f) - iStart, true);
            }

            // The last sub-row at 9/10 completes five evenly spaced samples.
            iCnt = scanner.GetSpans(out dxs, row + 9.0f / 10, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(dxs[k] * 5 + 0.5f);
                PixelBlender.SetFlags(sub5 + (iStart - offset), (int)(dxs[k + 1] * 5 + 0.5f) - iStart, true);
            }
        }
        /// <summary>
        /// The five-row version of MarkPathSpans3, with the same clipping through PixelBlender.ClipSpans,
        /// and with xs reused for every sub-row.
        /// </summary>
        static unsafe void MarkPathSpans5(float[] xs, byte* sub1, byte* sub2, byte* sub3, byte* sub4, byte* sub5, int offset, PointF[][] polygons, bool[] flags, bool useFlags, float row, float left, float right)
        {
            // Five subrows for current row
            int iCnt = useFlags ? PixelBlender.WindingSpans(polygons, xs, flags, row + 1.0f / 10) : PixelBlender.EvenOddSpans(polygons, xs, row + 1.0f / 10);
            // Clipping after every crossing pass keeps each fill inside the buffers, which only
            // cover left to right.
            iCnt = PixelBlender.ClipSpans(xs, iCnt, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(xs[k] * 5 + 0.5f);
                PixelBlender.SetFlags(sub1 + (iStart - offset), (int)(xs[k + 1] * 5 + 0.5f) - iStart, true);
            }

            // The same polygons and fill rule are used for all five sub-rows; only the height
            // changes.
            iCnt = useFlags ? PixelBlender.WindingSpans(polygons, xs, flags, row + 3.0f / 10) : PixelBlender.EvenOddSpans(polygons, xs, row + 3.0f / 10);
            iCnt = PixelBlender.ClipSpans(xs, iCnt, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(xs[k] * 5 + 0.5f);
                PixelBlender.SetFlags(sub2 + (iStart - offset), (int)(xs[k + 1] * 5 + 0.5f) - iStart, true);
            }

            iCnt = useFlags ? PixelBlender.WindingSpans(polygons, xs, flags, row + 5.0f / 10) : PixelBlender.EvenOddSpans(polygons, xs, row + 5.0f / 10);
            iCnt = PixelBlender.ClipSpans(xs, iCnt, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(xs[k] * 5 + 0.5f);
                PixelBlender.SetFlags(sub3 + (iStart - offset), (int)(xs[k + 1] * 5 + 0.5f) - iStart, true);
            }

            iCnt = useFlags ? PixelBlender.WindingSpans(polygons, xs, flags, row + 7.0f / 10) : PixelBlender.EvenOddSpans(polygons, xs, row + 7.0f / 10);
            iCnt = PixelBlender.ClipSpans(xs, iCnt, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                int iStart = (int)(xs[k] * 5 + 0.5f);
                PixelBlender.SetFlags(sub4 + (iStart - offset), (int)(xs[k + 1] * 5 + 0.5f) - iStart, true);
            }

            // The final sub-row at 9/10 reuses xs once more, overwriting the previous crossings.
            iCnt = useFlags ? PixelBlender.WindingSpans(polygons, xs, flags, row + 9.0f / 10) : PixelBlender.EvenOddSpans(polygons, xs, row + 9.0f / 10);
            iCnt = PixelBlender.ClipSpans(xs, iCnt, left, right);
            for (int k = 0; k < iCnt; k += 2)
            {
                // Same scaling and offset as MarkSpans5: offset must equal left * 5.
                int iStart = (int)(xs[k] * 5 + 0.5f);
                PixelBlender.SetFlags(sub5 + (iStart - offset), (int)(xs[k + 1] * 5 + 0.5f) - iStart, true);
            }
        }
    }
}
