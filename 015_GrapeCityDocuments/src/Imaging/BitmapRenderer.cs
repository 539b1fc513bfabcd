/*
 * Fills shapes onto 32-bit bitmaps, either with pixel-exact spans or with anti-aliased coverage
 * built from 3×3 or 5×5 sub-samples. RenderScanlines walks rows y1..y2 with one region scanner.
 * For each pixel it samples the brush at the transformed pixel centre, optionally scales that
 * colour by a grayscale shape mask, and composites it over the backdrop pixel read from src,
 * writing the result into dst. When a bilevel mask is given, it also records the pixels it wrote.
 * FillPath either intersects the path with a copy of the stored clip region and hands it to
 * FillRegionVectorHatchImpl, or checks the bitmaps, flattens the path figures, clamps their
 * bounding box, and splits the rows into up to four FillHatchedPolygonRows calls.
 */
using System;
using System.Drawing;
using System.Numerics;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Factories;
using System.Threading.Tasks;

namespace GrapeCity.Documents.Imaging
{
  public partial class BitmapRenderer
  {
    /// <summary>
    /// Renders rows y1 (inclusive) to y2 (exclusive), limited horizontally to x1..x2, taking spans
    /// from region. The code branches three ways: with or without shapeMask; isTotal (whole-pixel
    /// spans with no partial coverage) or sub-sampled coverage; and, for coverage, fineCoverage
    /// (5×5 samples) or not (3×3). In every branch, a maskBitmap, when present, is marked with
    /// SetBit for pixels it blends, and with WriteBit for invisible pixels when applyClipAlways
    /// holds. src, dst and shapeMask are all addressed with dst.PixelWidth as the row stride. The
    /// caller must therefore pass bitmaps whose rows line up and cover y1..y2 and x1..x2.
    /// </summary>
    private static unsafe void RenderScanlines(int y1, int y2, int x1, int x2, BrushFiller brushDesc,
      Matrix3x2 transform, GcBitmap dst, GcBitmap src, GrayscaleBitmap shapeMask,
      BilevelBitmap maskBitmap, bool applyClipAlways, bool applyClipToMask, Region region,
      Drawing.BlendMode blendMode, bool isTotal, bool fineCoverage)
    {
      // Float copies of the horizontal limits, handed to every GetSpans/MarkSpans call as the clip
      // interval for that row.
      float ix1 = x1, ix2 = x2;
      // A single scanner serves every row of this call, so it is queried once per row in
      // increasing y order.
      var ri = region.CreateScanner();

      // Stays null for Normal mode. The BlendPixel and BlendPixelWeight calls that take it sit only in the non-Normal
      // branches, so they never receive null.
      PixelBlender.BlendOperation rs = null;
      if(blendMode != Drawing.BlendMode.Normal)
        rs = PixelBlender.GetBlendOperation(blendMode);
        
      // The one stride used to step src, dst and shape-mask rows. A row's pixel x sits at
      // rowPtr[x].
      int width = dst.PixelWidth;
      // Points at the first pixel of row y1. Both row pointers advance by width at the end of each
      // row iteration, whether or not that row had any spans.
      uint* dstRowPtr = dst.pixels + y1 * width;
      uint* srcRowPtr = src.pixels + y1 * width;
      // Picks between the Opaque and plain source-over variants, and is forwarded to BlendPixel,
      // BlendPixelWeight and CarryBackdrop.
      bool opaque = src.Opaque;

      // Without a shape mask, the brush colour is composited as sampled.
      if(shapeMask == null)
      {
        // Whole-pixel mode: each pixel inside a span is treated as fully covered, and pixels
        // outside are never touched.
        if(isTotal)
        {
          for(int y = y1; y < y2; y++)
          {
            // Spans are taken at the vertical centre of the row, so row 4 is sampled at y = 4.5.
            float yF = 0.5f + y;

            // Returns the number of crossing values written to crosses. They are read in pairs
            // (start, end), so n is consumed two at a time.
            int n = ri.GetSpans(out float[] crosses, yF, ix1, ix2);
            if(maskBitmap == null)
            {
              for(int i = 0; i < n; i += 2)
              {
                // Crossings are rounded to the nearest pixel boundary. Crossings at 3.4 and 7.6
                // give start 3 and end 8, so pixels 3 through 7 are filled.
                int start = (int)(crosses[i] + 0.5f);
                int end = (int)(crosses[i + 1] + 0.5f);
                // The blend-mode test is made once per span, and the inner loop then runs without
                // it.
                if(blendMode == Drawing.BlendMode.Normal)
                {
                  for(int x = start; x < end; x++)
                  {
                    // The brush is evaluated at the pixel centre (x+0.5, y+0.5) after mapping
                    // through transform.
                    uint srcColor = brushDesc.ColorAt(PixelBlender.TransformPoint(0.5f + x, yF, transform));
                    // The backdrop comes from src and the result is stored into dst at the same
                    // offset.
                    dstRowPtr[x] = opaque ? PixelBlender.SourceOverOpaque(srcRowPtr[x], srcColor) : PixelBlender.SourceOver(srcRowPtr[x], srcColor);
                  }
                }
                else
                {
                  for(int x = start; x < end; x++)
                  {
                    uint srcColor = brushDesc.ColorAt(PixelBlender.TransformPoint(0.5f + x, yF, transform));
                    // Non-Normal modes go through the blend operation fetched above, with the
                    // backdrop's opacity flag.
                    dstRowPtr[x] = BlendPixel(srcRowPtr[x], srcColor, opaque, rs);
                  }
                }
              }
            }
            else
            {
              // The bilevel mask row is fetched once per row and indexed by pixel x.
              byte* maskRowPtr = maskBitmap.GetRow(y);
              for(int i = 0; i < n; i += 2)
              {
                int start = (int)(crosses[i] + 0.5f);
                int end = (int)(crosses[i + 1] + 0.5f);
                if(blendMode == Drawing.BlendMode.Normal)
                {
                  for(int x = start; x < end; x++)
                  {
                    uint srcColor = brushDesc.ColorAt(PixelBlender.TransformPoint(0.5f + x, yF, transform));
                    // Only pixels that pass the IsVisible test are blended and marked with SetBit in the mask.
                    // With applyClipAlways the others still get the CarryBackdrop value and the WriteBit mark;
                    // without it they are left untouched.
                    if(PixelBlender.IsVisible(srcColor))
                    {
                      dstRowPtr[x] = opaque ? PixelBlender.SourceOverOpaque(srcRowPtr[x], srcColor) : PixelBlender.SourceOver(srcRowPtr[x], srcColor);
                      maskBitmap.SetBit(maskRowPtr, x);
                    }
                    else if(applyClipAlways)
                    {
                      dstRowPtr[x] = PixelBlender.CarryBackdrop(srcRowPtr[x], opaque);
                      maskBitmap.WriteBit(maskRowPtr, x, applyClipToMask);
                    }
                  }
                }
                else
                {
                  for(int x = start; x < end; x++)
                  {
                    uint srcColor = brushDesc.ColorAt(PixelBlender.TransformPoint(0.5f + x, yF, transform));
                    if(PixelBlender.IsVisible(srcColor))
                    {
                      dstRowPtr[x] = BlendPixel(srcRowPtr[x], srcColor, opaque, rs);
                      maskBitmap.SetBit(maskRowPtr, x);
                    }
                    else if(applyClipAlways)
                    {
                      dstRowPtr[x] = PixelBlender.CarryBackdrop(srcRowPtr[x], opaque);
                      maskBitmap.WriteBit(maskRowPtr, x, applyClipToMask);
                    }
                  }
                }
              }
            }
            // Row pointers step after every row, including rows where GetSpans found no spans.
            srcRowPtr += width;
            dstRowPtr += width;
          }
        }
        else
        {
          // Anti-aliased path with 3×3 sub-samples per pixel.
          if(fineCoverage == false)
          {
            // Sub-sample column offset of x1, passed to MarkSpans3 so buffer index 0 lines up with
            // pixel x1. For example, x1 = 10 gives 30.
            int len3 = x1 * 3;
            // Three sub-columns per output pixel: x1 = 10 and x2 = 14 give 12 bytes per buffer.
            int olen3 = (x2 - x1) * 3;
            // One byte buffer per sub-row, three in all. Coverage is the sum of nine bytes, and
            // the code treats a sum of 9 as full coverage.
            byte[] colors0 = new byte[olen3];
            byte[] colors1 = new byte[olen3];
            byte[] colors2 = new byte[olen3];

            // The buffers are pinned for the whole row loop, so the byte pointers stay valid
            // across rows.
            fixed(byte* pColors0 = colors0, pColors1 = colors1, pColors2 = colors2)
            {
              byte* p0 = pColors0, p1 = pColors1, p2 = pColors2;
              for(int ny = y1; ny < y2; ny++)
              {
                // Freshly allocated arrays are already zero, so clearing is skipped for the first
                // row. Later rows must be cleared before MarkSpans3, or marks from the previous
                // row would add into this row's coverage.
                if(ny != y1)
                {
                  PixelBlender.SetFlags(p0, olen3, false);
                  PixelBlender.SetFlags(p1, olen3, false);
                  PixelBlender.SetFlags(p2, olen3, false);
                }
                // Fills the three sub-row buffers for row ny from the region scanner.
                MarkSpans3(ri, p0, p1, p2, len3, ny, ix1, ix2);

                // src2 and dst2 walk the row from x1 one pixel at a time, while k advances three
                // bytes per pixel.
                uint* src2 = srcRowPtr + x1;
                uint* dst2 = dstRowPtr + x1;
                int x = x1;

                if(maskBitmap == null)
                {
                  int k = 0;
                  while(k < olen3)
                  {
                    // Sums the 3×3 block for this pixel, giving a value from 0 to 9. A value of 6
                    // becomes a weight of 6/9 ≈ 0.667 below.
                    int coverage = p0[k] + p0[k + 1] + p0[k + 2]
                        + p1[k] + p1[k + 1] + p1[k + 2]
                        + p2[k] + p2[k + 1] + p2[k + 2];

                    // The brush is sampled before the coverage test, so it is evaluated even for
                    // pixels that end up untouched.
                    uint srcColor = brushDesc.ColorAt(PixelBlender.TransformPoint(0.5f + x, 0.5f + ny, transform));

                    if(blendMode == Drawing.BlendMode.Normal)
                    {
                      // Full coverage (9) uses the plain composite, and zero leaves dst as it was.
                      // Partial coverage passes the fraction: coverage 3 composites with weight
                      // 0.333.
                      if(coverage == 9)
                        *dst2 = opaque ? PixelBlender.SourceOverOpaque(*src2, srcColor) : PixelBlender.SourceOver(*src2, srcColor);
                      else if(coverage != 0)
                        *dst2 = opaque ? PixelBlender.SourceOverOpaqueCovered(*src2, srcColor, coverage / 9.0f) : PixelBlender.SourceOverCovered(*src2, srcColor, coverage / 9.0f);
                    }
                    else
                    {
                      // Same three-way choice for non-Normal modes, using BlendPixelWeight for
                      // partial coverage.
                      if(coverage == 9)
                        *dst2 = BlendPixel(*src2, srcColor, opaque, rs);
                      else if(coverage != 0)
                        *dst2 = BlendPixelWeight(*src2, srcColor, opaque, rs, coverage / 9.0f);
                    }

                    src2++;
                    dst2++;
                    // One pixel consumes three bytes in each sub-row buffer.
                    k += 3;
                    x++;
                  }
                }
                else
                {
                  // The bilevel mask row is fetched once per row and indexed by pixel x.
                  byte* maskRowPtr = maskBitmap.GetRow(ny);
                  int k = 0;
                  while(k < olen3)
                  {
                    int coverage = p0[k] + p0[k + 1] + p0[k + 2]
                        + p1[k] + p1[k + 1] + p1[k + 2]
                        + p2[k] + p2[k + 1] + p2[k + 2];

                    uint srcColor = brushDesc.ColorAt(
                        PixelBlender.TransformPoint(0.5f + x, 0.5f + ny, transform));
                    // The visibility test comes before the coverage test, so an invisible colour
                    // never reaches the blending code.
                    if(PixelBlender.IsVisible(srcColor))
                    {
                      if(blendMode == Drawing.BlendMode.Normal)
                      {
                        if(coverage == 9)
                          *dst2 = opaque ? PixelBlender.SourceOverOpaque(*src2, srcColor) : PixelBlender.SourceOver(*src2, srcColor);
                        else if(coverage != 0)
                          *dst2 = opaque ? PixelBlender.SourceOverOpaqueCovered(*src2, srcColor, coverage / 9.0f) : PixelBlender.SourceOverCovered(*src2, srcColor, coverage / 9.0f);
                      }
                      else
                      {
                        if(coverage == 9)
                          *dst2 = BlendPixel(*src2, srcColor, opaque, rs);
                        else if(coverage != 0)
                          *dst2 = BlendPixelWeight(*src2, srcColor, opaque, rs, coverage / 9.0f);
                      }
                      // The mask is only marked where the shape actually covers part of the pixel.
                      // A pixel that passes IsVisible but has zero coverage leaves both dst and the mask
                      // alone.
                      if(coverage != 0)
                        maskBitmap.SetBit(maskRowPtr, x);
                    }
                    else if(applyClipAlways && coverage != 0)
                    {
                      *dst2 = PixelBlender.CarryBackdrop(*src2, opaque);
                      // Unlike the whole-pixel path, CarryBackdrop and WriteBit here apply only
                      // where the shape covers part of the pixel.
                      maskBitmap.WriteBit(maskRowPtr, x, applyClipToMask);
                    }

                    src2++;
                    dst2++;
                    k += 3;
                    x++;
                  }
                }
                // Both row pointers advance together after the row is finished.
                srcRowPtr += width;
                dstRowPtr += width;
              }
            }
          }
          else
          {
            // Same scheme with 5×5 sub-samples: x1 = 10 and x2 = 14 give len5 = 50 and olen5 = 20
            // bytes per buffer.
            int len5 = x1 * 5;
            int olen5 = (x2 - x1) * 5;
            // Five sub-row buffers, whose 25 bytes per pixel sum to the coverage.
            byte[] colors0 = new byte[olen5];
            byte[] colors1 = new byte[olen5];
            byte[] colors2 = new byte[olen5];
            byte[] colors3 = new byte[olen5];
            byte[] colors4 = new byte[olen5];

            fixed(byte* pColors0 = colors0, pColors1 = colors1, pColors2 = colors2, pColors3 = colors3, pColors4 = colors4)
            {
              byte* p0 = pColors0, p1 = pColors1, p2 = pColors2, p3 = pColors3, p4 = pColors4;
              for(int ny = y1; ny < y2; ny++)
              {
                // Clears all five buffers before every row except the first, for the same reason
                // as in the 3×3 path.
                if(ny != y1)
                {
                  PixelBlender.SetFlags(p0, olen5, false);
                  PixelBlender.SetFlags(p1, olen5, false);
                  PixelBlender.SetFlags(p2, olen5, false);
                  PixelBlender.SetFlags(p3, olen5, false);
                  PixelBlender.SetFlags(p4, olen5, false);
                }
                // Fills the five sub-row buffers for row ny.
                MarkSpans5(ri, p0, p1, p2, p3, p4, len5, ny, ix1, ix2);

                uint* src2 = srcRowPtr + x1;
                uint* dst2 = dstRowPtr + x1;
                int x = x1;

                if(maskBitmap == null)
                {
                  int k = 0;
                  while(k < olen5)
                  {
                    // Coverage ranges from 0 to 25. A value of 10 gives a weight of 10/25 = 0.4.
                    int coverage =
                      p0[k] + p0[k + 1] + p0[k + 2] + p0[k + 3] + p0[k + 4]
                      + p1[k] + p1[k + 1] + p1[k + 2] + p1[k + 3] + p1[k + 4]
                      + p2[k] + p2[k + 1] + p2[k + 2] + p2[k + 3] + p2[k + 4]
                      + p3[k] + p3[k + 1] + p3[k + 2] + p3[k + 3] + p3[k + 4]
                      + p4[k] + p4[k + 1] + p4[k + 2] + p4[k + 3] + p4[k + 4];

                    uint srcColor = brushDesc.ColorAt(PixelBlender.TransformPoint(0.5f + x, 0.5f + ny, transform));

                    if(blendMode == Drawing.BlendMode.Normal)
                    {
                      // A sum of 25 counts as full coverage, and zero leaves dst unchanged.
                      if(coverage == 25)
                        *dst2 = opaque ? PixelBlender.SourceOverOpaque(*src2, srcColor) : PixelBlender.SourceOver(*src2, srcColor);
                      else if(coverage != 0)
                        *dst2 = opaque ? PixelBlender.SourceOverOpaqueCovered(*src2, srcColor, coverage / 25.0f) : PixelBlender.SourceOverCovered(*src2, srcColor, coverage / 25.0f);
                    }
                    else
                    {
                      if(coverage == 25)
                        *dst2 = BlendPixel(*src2, srcColor, opaque, rs);
                      else if(coverage != 0)
                        *dst2 = BlendPixelWeight(*src2, srcColor, opaque, rs, coverage / 25.0f);
                    }

                    src2++;
                    dst2++;
                    // One pixel consumes five bytes in each sub-row buffer.
                    k += 5;
                    x++;
                  }
                }
                else
                {
                  // The bilevel mask row is fetched once per row and indexed by pixel x.
                  byte* maskRowPtr = maskBitmap.GetRow(ny);
                  int k = 0;
                  while(k < olen5)
                  {
                    int coverage =
                        p0[k] + p0[k + 1] + p0[k + 2] + p0[k + 3] + p0[k + 4]
                        + p1[k] + p1[k + 1] + p1[k + 2] + p1[k + 3] + p1[k + 4]
                        + p2[k] + p2[k + 1] + p2[k + 2] + p2[k + 3] + p2[k + 4]
                        + p3[k] + p3[k + 1] + p3[k + 2] + p3[k + 3] + p3[k + 4]
                        + p4[k] + p4[k + 1] + p4[k + 2] + p4[k + 3] + p4[k + 4];

                    uint srcColor = brushDesc.ColorAt(PixelBlender.TransformPoint(0.5f + x, 0.5f + ny, transform));
                    // As in the 3×3 path, visibility is tested first and the mask is only marked
                    // where coverage is non-zero.
                    if(PixelBlender.IsVisible(srcColor))
                    {
                      if(blendMode == Drawing.BlendMode.Normal)
                      {
                        if(coverage == 25)
                          *dst2 = opaque ? PixelBlender.SourceOverOpaque(*src2, srcColor) : PixelBlender.SourceOver(*src2, srcColor);
                        else if(coverage != 0)
                          *dst2 = opaque ? PixelBlender.SourceOverOpaqueCovered(*src2, srcColor, coverage / 25.0f) : PixelBlender.SourceOverCovered(*src2, srcColor, coverage / 25.0f);
                      }
                      else
                      {
                        if(coverage == 25)
                          *dst2 = BlendPixel(*src2, srcColor, opaque, rs);
                        else if(coverage != 0)
                          *dst2 = BlendPixelWeight(*src2, srcColor, opaque, rs, coverage / 25.0f);
                      }
                      if(coverage != 0)
                        maskBitmap.SetBit(maskRowPtr, x);
                    }
                    else if(applyClipAlways && coverage != 0)
                    {
                      *dst2 = PixelBlender.CarryBackdrop(*src2, opaque);
                      // CarryBackdrop and WriteBit apply only to covered pixels whose colour
                      // failed the visibility test.
                      maskBitmap.WriteBit(maskRowPtr, x, applyClipToMask);
                    }
                    src2++;
                    dst2++;
                    k += 5;
                    x++;
                  }
                }
                srcRowPtr += width;
                dstRowPtr += width;
              }
            }
          }
        }
      }
      else
      {
        // The shape mask holds one byte per pixel and uses the same stride as the bitmaps, so it
        // starts at row y1 here.
        byte* shapeMaskRowPtr = shapeMask.pixels + y1 * width;
        // Whole-pixel mode with the shape mask applied.
        if(isTotal)
        {
          for(int y = y1; y < y2; y++)
          {
            float yF = 0.5f + y;

            int n = ri.GetSpans(out float[] crosses, yF, ix1, ix2);
            if(maskBitmap == null)
            {
              for(int i = 0; i < n; i += 2)
              {
                int start = (int)(crosses[i] + 0.5f);
                int end = (int)(crosses[i + 1] + 0.5f);
                if(blendMode == Drawing.BlendMode.Normal)
                {
                  for(int x = start; x < end; x++)
                  {
                    // In this branch the brush colour is first combined with the shape mask byte
                    // for the pixel, through ScaleAlpha, before any blending or IsVisible test.
                    uint srcColor = PixelBlender.ScaleAlpha(brushDesc.ColorAt(PixelBlender.TransformPoint(0.5f + x, yF, transform)), shapeMaskRowPtr[x]);
                    // Composites the shape-scaled colour exactly as the unmasked path does.
                    dstRowPtr[x] = opaque ? PixelBlender.SourceOverOpaque(srcRowPtr[x], srcColor) : PixelBlender.SourceOver(srcRowPtr[x], srcColor);
                  }
                }
                else
                {
                  for(int x = start; x < end; x++)
                  {
                    uint srcColor = PixelBlender.ScaleAlpha(brushDesc.ColorAt(
                        PixelBlender.TransformPoint(0.5f + x, yF, transform)), shapeMaskRowPtr[x]);
                    dstRowPtr[x] = BlendPixel(srcRowPtr[x], srcColor, opaque, rs);
                  }
                }
              }
            }
            else
            {
              // The bilevel mask row is fetched once per row and indexed by pixel x.
              byte* maskRowPtr = maskBitmap.GetRow(y);
              for(int i = 0; i < n; i += 2)
              {
                int start = (int)(crosses[i] + 0.5f);
                int end = (int)(crosses[i + 1] + 0.5f);
                if(blendMode == Drawing.BlendMode.Normal)
                {
                  for(int x = start; x < end; x++)
                  {
                    uint srcColor = PixelBlender.ScaleAlpha(brushDesc.ColorAt(PixelBlender.TransformPoint(
                        0.5f + x, yF, transform)), shapeMaskRowPtr[x]);
                    // The visibility test sees the colour after shape-mask scaling, not the raw
                    // brush colour.
                    if(PixelBlender.IsVisible(srcColor))
                    {
                      dstRowPtr[x] = opaque ? PixelBlender.SourceOverOpaque(srcRowPtr[x], srcColor) : PixelBlender.SourceOver(srcRowPtr[x], srcColor);
                      maskBitmap.SetBit(maskRowPtr, x);
                    }
                    else if(applyClipAlways)
                    {
                      dstRowPtr[x] = PixelBlender.CarryBackdrop(srcRowPtr[x], opaque);
                      maskBitmap.WriteBit(maskRowPtr, x, applyClipToMask);
                    }
                  }
                }
                else
                {
                  for(int x = start; x < end; x++)
                  {
                    uint srcColor = PixelBlender.ScaleAlpha(brushDesc.ColorAt(
                        PixelBlender.TransformPoint(0.5f + x, yF, transform)), shapeMaskRowPtr[x]);
                    if(PixelBlender.IsVisible(srcColor))
                    {
                      dstRowPtr[x] = BlendPixel(srcRowPtr[x], srcColor, opaque, rs);
                      maskBitmap.SetBit(maskRowPtr, x);
                    }
                    else if(applyClipAlways)
                    {
                      dstRowPtr[x] = PixelBlender.CarryBackdrop(srcRowPtr[x], opaque);
                      maskBitmap.WriteBit(maskRowPtr, x, applyClipToMask);
                    }
                  }
                }
              }
            }
            srcRowPtr += width;
            dstRowPtr += width;
            // The shape-mask row pointer must advance with src and dst, or mask bytes would be
            // read from the wrong row.
            shapeMaskRowPtr += width;
          }
        }
        else
        {
          // 3×3 coverage path with the shape mask applied.
          if(fineCoverage == false)
          {
            int len3 = x1 * 3;
            int olen3 = (x2 - x1) * 3;
            byte[] colors0 = new byte[olen3];
            byte[] colors1 = new byte[olen3];
            byte[] colors2 = new byte[olen3];

            fixed(byte* pColors0 = colors0, pColors1 = colors1, pColors2 = colors2)
            {
              byte* p0 = pColors0, p1 = pColors1, p2 = pColors2;
              for(int ny = y1; ny < y2; ny++)
              {
                if(ny != y1)
                {
                  PixelBlender.SetFlags(p0, olen3, false);
                  PixelBlender.SetFlags(p1, olen3, false);
                  PixelBlender.SetFlags(p2, olen3, false);
                }
                // Buffers were cleared above for every row after the first, then filled for row
                // ny.
                MarkSpans3(ri, p0, p1, p2, len3, ny, ix1, ix2);

                // Walks the shape mask alongside src2 and dst2, one byte per pixel.
                byte* shapeMask2 = shapeMaskRowPtr + x1;
                uint* src2 = srcRowPtr + x1;
                uint* dst2 = dstRowPtr + x1;
                int x = x1;

                if(maskBitmap == null)
                {
                  int k = 0;
                  while(k < olen3)
                  {
                    // The shape mask scales the colour here, and the coverage fraction is then
                    // applied by the blend call as a second factor.
                    uint srcColor = PixelBlender.ScaleAlpha(brushDesc.ColorAt(
                        PixelBlender.TransformPoint(0.5f + x, 0.5f + ny, transform)), *shapeMask2);
                    int coverage = p0[k] + p0[k + 1] + p0[k + 2]
                        + p1[k] + p1[k + 1] + p1[k + 2]
                        + p2[k] + p2[k + 1] + p2[k + 2];

                    if(blendMode == Drawing.BlendMode.Normal)
                    {
                      if(coverage == 9)
                        *dst2 = opaque ? PixelBlender.SourceOverOpaque(*src2, srcColor) : PixelBlender.SourceOver(*src2, srcColor);
                      else if(coverage != 0)
                        *dst2 = opaque ? PixelBlender.SourceOverOpaqueCovered(*src2, srcColor, coverage / 9.0f) : PixelBlender.SourceOverCovered(*src2, srcColor, coverage / 9.0f);
                    }
                    else
                    {
                      if(coverage == 9)
                        *dst2 = BlendPixel(*src2, srcColor, opaque, rs);
                      else if(coverage != 0)
                        *dst2 = BlendPixelWeight(*src2, srcColor, opaque, rs, coverage / 9.0f);
                    }

                    // All three pixel pointers, plus k and x, step in lock-step for each pixel.
                    shapeMask2++;
                    src2++;
                    dst2++;
                    k += 3;
                    x++;
                  }
                }
                else
                {
                  // The bilevel mask row is fetched once per row and indexed by pixel x.
                  byte* maskRowPtr = maskBitmap.GetRow(ny);
                  int k = 0;
                  while(k < olen3)
                  {
                    uint srcColor = PixelBlender.ScaleAlpha(brushDesc.ColorAt(
                      PixelBlender.TransformPoint(0.5f + x, 0.5f + ny, transform)), *shapeMask2);
                    int coverage = p0[k] + p0[k + 1] + p0[k + 2]
                      + p1[k] + p1[k + 1] + p1[k + 2]
                      + p2[k] + p2[k + 1] + p2[k + 2];

                    // Visibility is judged on the shape-scaled colour before coverage is
                    // considered.
                    if(PixelBlender.IsVisible(srcColor))
                    {
                      if(blendMode == Drawing.BlendMode.Normal)
                      {
                        if(coverage == 9)
                          *dst2 = opaque ? PixelBlender.SourceOverOpaque(*src2, srcColor) : PixelBlender.SourceOver(*src2, srcColor);
                        else if(coverage != 0)
                          *dst2 = opaque ? PixelBlender.SourceOverOpaqueCovered(*src2, srcColor, coverage / 9.0f) : PixelBlender.SourceOverCovered(*src2, srcColor, coverage / 9.0f);
                      }
                      else
                      {
                        if(coverage == 9)
                          *dst2 = BlendPixel(*src2, srcColor, opaque, rs);
                        else if(coverage != 0)
                          *dst2 = BlendPixelWeight(*src2, srcColor, opaque, rs, coverage / 9.0f);
                      }
                      if(coverage != 0)
                        maskBitmap.SetBit(maskRowPtr, x);
                    }
                    else if(applyClipAlways && coverage != 0)
                    {
                      *dst2 = PixelBlender.CarryBackdrop(*src2, opaque);
                      maskBitmap.WriteBit(maskRowPtr, x, applyClipToMask);
                    }

                    shapeMask2++;
                    src2++;
                    dst2++;
                    k += 3;
                    x++;
                  }
                }
                // The shape-mask row pointer advances with the bitmap rows.
                shapeMaskRowPtr += width;
                srcRowPtr += width;
                dstRowPtr += width;
              }
            }
          }
          else
          {
            // 5×5 coverage path with the shape mask applied, sized as in the unmasked 5×5 branch.
            int len5 = x1 * 5;
            int olen5 = (x2 - x1) * 5;
            byte[] colors0 = new byte[olen5];
            byte[] colors1 = new byte[olen5];
            byte[] colors2 = new byte[olen5];
            byte[] colors3 = new byte[olen5];
            byte[] colors4 = new byte[olen5];

            fixed(byte* pColors0 = colors0, pColors1 = colors1, pColors2 = colors2, pColors3 = colors3, pColors4 = colors4)
            {
              byte* p0 = pColors0, p1 = pColors1, p2 = pColors2, p3 = pColors3, p4 = pColors4;
              for(int ny = y1; ny < y2; ny++)
              {
                if(ny != y1)
                {
                  PixelBlender.SetFlags(p0, olen5, false);
                  PixelBlender.SetFlags(p1, olen5, false);
                  PixelBlender.SetFlags(p2, olen5, false);
                  PixelBlender.SetFlags(p3, olen5, false);
                  PixelBlender.SetFlags(p4, olen5, false);
                }
                // Fills the five sub-row buffers for row ny after the clearing step.
                MarkSpans5(ri, p0, p1, p2, p3, p4, len5, ny, ix1, ix2);

                byte* shapeMask2 = shapeMaskRowPtr + x1;
                uint* src2 = srcRowPtr + x1;
                uint* dst2 = dstRowPtr + x1;
                int x = x1;

                if(maskBitmap == null)
                {
                  int k = 0;
                  while(k < olen5)
                  {
                    // The colour is scaled by this pixel's shape-mask byte before coverage
                    // weighting.
                    uint srcColor = PixelBlender.ScaleAlpha(brushDesc.ColorAt(PixelBlender.TransformPoint(0.5f + x, 0.5f + ny, transform)), *shapeMask2);
                    int coverage =
                      p0[k] + p0[k + 1] + p0[k + 2] + p0[k + 3] + p0[k + 4]
                      + p1[k] + p1[k + 1] + p1[k + 2] + p1[k + 3] + p1[k + 4]
                      + p2[k] + p2[k + 1] + p2[k + 2] + p2[k + 3] + p2[k + 4]
                      + p3[k] + p3[k + 1] + p3[k + 2] + p3[k + 3] + p3[k + 4]
                      + p4[k] + p4[k + 1] + p4[k + 2] + p4[k + 3] + p4[k + 4];

                    if(blendMode == Drawing.BlendMode.Normal)
                    {
                      if(coverage == 25)
                        *dst2 = opaque ? PixelBlender.SourceOverOpaque(*src2, srcColor) : PixelBlender.SourceOver(*src2, srcColor);
                      else if(coverage != 0)
                        *dst2 = opaque ? PixelBlender.SourceOverOpaqueCovered(*src2, srcColor, coverage / 25.0f) : PixelBlender.SourceOverCovered(*src2, srcColor, coverage / 25.0f);
                    }
                    else
                    {
                      if(coverage == 25)
                        *dst2 = BlendPixel(*src2, srcColor, opaque, rs);
                      else if(coverage != 0)
                        *dst2 = BlendPixelWeight(*src2, srcColor, opaque, rs, coverage / 25.0f);
                    }

                    shapeMask2++;
                    src2++;
                    dst2++;
                    k += 5;
                    x++;
                  }
                }
                else
                {
                  // The bilevel mask row is fetched once per row and indexed by pixel x.
                  byte* maskRowPtr = maskBitmap.GetRow(ny);
                  int k = 0;
                  while(k < olen5)
                  {

                    uint srcColor = PixelBlender.ScaleAlpha(brushDesc.ColorAt(
                        PixelBlender.TransformPoint(0.5f + x, 0.5f + ny, transform)), *shapeMask2);
                    int coverage =
                      p0[k] + p0[k + 1] + p0[k + 2] + p0[k + 3] + p0[k + 4]
                      + p1[k] + p1[k + 1] + p1[k + 2] + p1[k + 3] + p1[k + 4]
                      + p2[k] + p2[k + 1] + p2[k + 2] + p2[k + 3] + p2[k + 4]
                      + p3[k] + p3[k + 1] + p3[k + 2] + p3[k + 3] + p3[k + 4]
                      + p4[k] + p4[k + 1] + p4[k + 2] + p4[k + 3] + p4[k + 4];

                    // Visibility is judged on the shape-scaled colour, and the mask is only
                    // touched where coverage is non-zero.
                    if(PixelBlender.IsVisible(srcColor))
                    {
                      if(blendMode == Drawing.BlendMode.Normal)
                      {
                        if(coverage == 25)
                          *dst2 = opaque ? PixelBlender.SourceOverOpaque(*src2, srcColor) : PixelBlender.SourceOver(*src2, srcColor);
                        else if(coverage != 0)
                          *dst2 = opaque ? PixelBlender.SourceOverOpaqueCovered(*src2, srcColor, coverage / 25.0f) : PixelBlender.SourceOverCovered(*src2, srcColor, coverage / 25.0f);
                      }
                      else
                      {
                        if(coverage == 25)
                          *dst2 = BlendPixel(*src2, srcColor, opaque, rs);
                        else if(coverage != 0)
                          *dst2 = BlendPixelWeight(*src2, srcColor, opaque, rs, coverage / 25.0f);
                      }
                      if(coverage != 0)
                        maskBitmap.SetBit(maskRowPtr, x);
                    }
                    else if(applyClipAlways && coverage != 0)
                    {
                      *dst2 = PixelBlender.CarryBackdrop(*src2, opaque);
                      maskBitmap.WriteBit(maskRowPtr, x, applyClipToMask);
                    }

                    shapeMask2++;
                    src2++;
                    dst2++;
                    k += 5;
                    x++;
                  }
                }
                // The shape-mask row pointer advances with the bitmap rows.
                shapeMaskRowPtr += width;
                srcRowPtr += width;
                dstRowPtr += width;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// ビットマップに異なる複数のハッチブラシを複数の多角形とクリッピングありで描画します。
    /// </summary>
    /// <param name="graphicsPath">多角形情報を含む graphicsPath</param>
    /// <param name="brush">ティリングに利用するハッチブラシ</param>
    private void FillPath(GraphicsPath graphicsPath, HatchBrush brush)
    {
      // With a clip region, the path is intersected into a copy of that region. The copy keeps the
      // stored clip region unchanged. regionTransform is already applied during the combine, so
      // FillRegionVectorHatchImpl receives the identity matrix.
      if(clipRegion != null)
      {
        Region region = clipRegion.Clone();

        region.CombineWithPath(graphicsPath, RegionCombineMode.Intersect, this.regionTransform);

        this.FillRegionVectorHatchImpl(region, brush, new Matrix3x2(1, 0, 0, 1, 0, 0));
      }
      else
      {
        // Path without a clip region: the bitmaps are checked, then the path is rasterised
        // directly.
        GcBitmap srcBitmap = sourceBitmap;

        // A source bitmap is required before anything is drawn.
        if(srcBitmap == null)
          throw new System.Exception(Localization.Strings.GcBitmapNotInit);

        // Premultiplied source pixels are accepted only when the bitmap is opaque.
        if(srcBitmap.Premultiplied && !srcBitmap.Opaque)
          throw new System.Exception(Localization.Strings.CannotRenderPremultipliedAlpha);

        // When the maskBitmap field is set, it becomes the destination, and keepBackdrop stays
        // true. Otherwise drawing goes into the source bitmap itself, and keepBackdrop is false.
        GcBitmap dstBitmap = maskBitmap;
        bool keepBackdrop = true;
        if(dstBitmap == null)
        {
          dstBitmap = srcBitmap;
          keepBackdrop = false;
        }
        else
        {
          // A separate destination must hold an image, match the source size exactly, and not be
          // premultiplied unless opaque.
          if(!dstBitmap.HasImage)
            throw new System.Exception(Localization.Strings.EmptySourceBitmap);
          if(dstBitmap.PixelWidth != srcBitmap.PixelWidth ||
              dstBitmap.PixelHeight != srcBitmap.PixelHeight)
            throw new System.Exception(Localization.Strings.SourceBitmapHasDifferentSize);
          if(dstBitmap.Premultiplied && !dstBitmap.Opaque)
            throw new System.Exception(Localization.Strings.CannotRenderPremultipliedAlpha);
        }

        // Widens the bounding box by just under one pixel before truncating. For example, minX =
        // 12.3 gives (int)11.305 = 11, and maxX = 20.2 gives (int)21.195 = 21.
        const float ADJ = 0.995f;
        float minX = 0, maxX = 0, minY = 0, maxY = 0;
        var figures = graphicsPath.Figures;
        var matrix = regionTransform;
        int count = 0;
        // First pass: flattens each figure through regionTransform and merges the transformed
        // extents of those whose Flatten returns true into one box.
        for(int i = 0; i < figures.Length; i++)
        {
          var f = figures[i];
          if(f.Flatten(matrix))
          {
            // The first flattened figure seeds the box, and later ones only widen it.
            if(count == 0)
            {
              minX = f.TransformedMinX;
              maxX = f.TransformedMaxX;
              minY = f.TransformedMinY;
              maxY = f.TransformedMaxY;
            }
            else
            {
              if(minX > f.TransformedMinX)
                minX = f.TransformedMinX;
              if(maxX < f.TransformedMaxX)
                maxX = f.TransformedMaxX;
              if(minY > f.TransformedMinY)
                minY = f.TransformedMinY;
              if(maxY < f.TransformedMaxY)
                maxY = f.TransformedMaxY;
            }
            count++;
          }
        }
        // No figure flattened, so there is nothing to fill.
        if(count == 0)
          return;
        // Second pass: gathers the transformed point arrays of figures with a positive
        // MaxIntersections, and adds their counts into the total handed to FillHatchedPolygonRows.
        PointF[][] pointsCollection = new PointF[count][];
        int index = 0;
        int maxIntersections = 0;
        for(int i = 0; i < figures.Length; i++)
        {
          var f = figures[i];
          int n = f.MaxIntersections;
          if(n > 0)
          {
            pointsCollection[index] = f.TransformedPoints;
            maxIntersections += n;
            index++;
          }
        }

        Rectangle bounds;
        // Rows and columns are limited to the whole bitmap, or to clipBounds when a clip rectangle
        // is set.
        if(!hasClipRect)
          bounds = new Rectangle(0, 0, srcBitmap.PixelWidth, srcBitmap.PixelHeight);
        else
          bounds = clipBounds;

        // The widened box is clamped to the bounds, and an empty column range ends the call.
        int startX = Math.Max((int)(minX - ADJ), bounds.X);
        int endX = Math.Min((int)(maxX + ADJ), bounds.Right);
        if(startX >= endX)
          return;
        // Copies the mask fields into locals, so each task closure captures the same references.
        var shapeMask = grayscaleMask;
        var mask = bilevelMask;
        // There is no early return for an empty vertical range. When startY >= endY, the parallel
        // test fails and FillHatchedPolygonRows is called with an empty row range.
        int startY = Math.Max((int)(minY - ADJ), bounds.Y);
        int endY = Math.Min((int)(maxY + ADJ), bounds.Bottom);

        // One PixelSource is built from the brush and shared by every row band.
        var descriptor = new PixelSource(brush);

        // Settings are captured as locals for the task lambdas.
        bool interpolate = !interpolationDisabled;
        bool winding = graphicsPath.FillMode == FillMode.Winding;
        bool aliased = this.aliased;
        bool quality = highQuality;

        // Rows are split across tasks only when parallelism is allowed and there are at least
        // eight rows.
        if(allowParallel && endY - startY >= 8)
        {
          // Splits into four disjoint bands. With startY = 0 and endY = 10: step = 2, y2 = 2, y3 =
          // 2 + 8/3 = 4, y4 = 4 + 6/2 = 7, giving bands 0–2, 2–4, 4–7 and 7–10, so no two tasks
          // write the same row.
          int step = (endY - startY) >> 2;
          int y1 = startY;
          int y2 = y1 + step;
          int y3 = y2 + ((endY - y2) / 3);
          int y4 = y3 + ((endY - y3) / 2);

          System.Threading.Tasks.Task[] tasks =
            new System.Threading.Tasks.Task[]{
              System.Threading.Tasks.Task.Run(()=>FillHatchedPolygonRows(y1, y2, startX, endX, pointsCollection, descriptor, winding, srcBitmap, dstBitmap,
                  shapeMask, mask, keepBackdrop, interpolate, maxIntersections, activeBlendMode, aliased, quality)),
              System.Threading.Tasks.Task.Run(()=>FillHatchedPolygonRows(y2, y3, startX, endX, pointsCollection, descriptor, winding, srcBitmap, dstBitmap,
                  shapeMask, mask, keepBackdrop, interpolate, maxIntersections, activeBlendMode, aliased, quality)),
              System.Threading.Tasks.Task.Run(()=>FillHatchedPolygonRows(y3, y4, startX, endX, pointsCollection, descriptor, winding, srcBitmap, dstBitmap,
                  shapeMask, mask, keepBackdrop, interpolate, maxIntersections, activeBlendMode, aliased, quality)),
              System.Threading.Tasks.Task.Run(()=>FillHatchedPolygonRows(y4, endY, startX, endX, pointsCollection, descriptor, winding, srcBitmap, dstBitmap,
                  shapeMask, mask, keepBackdrop, interpolate, maxIntersections, activeBlendMode, aliased, quality))
            };
          // Blocks until all four bands are drawn, so the method returns only after the whole fill
          // is finished. Task failures surface here as an AggregateException.
          System.Threading.Tasks.Task.WaitAll(tasks);
        }
        else
        {
          // The single-threaded call covers the full row range in one pass.
          FillHatchedPolygonRows(
            startY, endY,
            startX, endX,
            pointsCollection,
            descriptor,
            winding,
            srcBitmap, dstBitmap,
            shapeMask, mask,
            keepBackdrop,
            interpolate,
            maxIntersections,
            activeBlendMode,
            aliased, quality);
        }
      }

    }
  }
}
