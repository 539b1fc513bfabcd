/*
 * Builds new rectangles from existing ones without changing the inputs. Union and intersection
 * fold edge coordinates across a params array that must not be empty. Inflate and scale clone the
 * input first and then adjust the copy, so the caller's rectangle is left untouched.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System;
  using GrapeCity.DataVisualization.Chart;

  internal class RectangleUtil
    {
        #region Methods (4)

        #region Public Methods (4) 

        /// <summary>
        /// Calculates the union of a collection of rectangles.
        /// </summary>
        public static IRectangle _unionOfRectangles(params IRectangle[] rectangles)
        {
            // An empty array throws a ChartFormatException, because the fold is seeded from the
            // first element.
            if (rectangles.Length == 0)
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(41), new object[0]);
            }

            var left = rectangles[0].Left;
            double top, right, bottom;
            top = rectangles[0].Top;
            right = rectangles[0].right;
            bottom = rectangles[0].bottom;

            // Example: (0, 0, 2, 2) and (5, 1, 1, 4) give left 0, top 0, right 6, bottom 5, so the
            // result is (0, 0, 6, 5).
            for (int i = 1; i < rectangles.Length; i++)
            {
                var rect = rectangles[i];

                top = Math.Min(top, rect.Top);
                left = Math.Min(left, rect.Left);
                right = Math.Max(right, rect.right);
                bottom = Math.Max(bottom, rect.bottom);
            }

            return new Rectangle(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Calculates the intersection of a collection of rectangles.
        /// </summary>
        public static IRectangle _intersectionOfRectangle(params IRectangle[] rectangles)
        {
            if (rectangles.Length == 0)
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(41), new object[0]);
            }

            var left = rectangles[0].Left;
            double top, right, bottom;
            top = rectangles[0].Top;
            right = rectangles[0].right;
            bottom = rectangles[0].bottom;

            for (int i = 1; i < rectangles.Length; i++)
            {
                var rect = rectangles[i];
                // Keeps the innermost edges. For example, (0, 0, 4, 4) and (2, 1, 4, 4) give (2,
                // 1, 2, 3).
                right = Math.Min(right, rect.right);
                left = Math.Max(left, rect.Left);
                top = Math.Max(top, rect.Top);
                bottom = Math.Min(bottom, rect.bottom);
            }

            // The >= test lets rectangles that only touch produce a zero-width or zero-height
            // result on the shared edge. Disjoint inputs return an empty rectangle at the origin.
            if (right >= left && bottom >= top)
            {
                return new Rectangle(left, top, right - left, bottom - top);
            }

            return new Rectangle(0, 0, 0, 0);
        }

      /// <summary>
      /// Returns an inflated rectangle with respect to center.
      /// </summary>
      public static IRectangle _inflateRectangle(IRectangle rect, double width, double height)
      {
        // If rect is the shared read-only rectangle, its clone is read-only too, so inflate
        // throws.
        rect = rect.clone();
        rect.inflate(width, height);
        return rect;
      }

      /// <summary>
      /// Returns a scaled rectangle with respect to center.
      /// </summary>
      public static IRectangle _scaleRectangle(IRectangle rect, double ratio)
      {
        rect = rect.clone();
        // A ratio of zero or less returns the copy unchanged.
        if (ratio > 0)
        {
          var newWidth = rect.width * ratio;
          // The offset is computed from the old width before it is replaced. For example, (10, 10,
          // 4, 2) scaled by 2 becomes (8, 9, 8, 4), and its center stays at (12, 11).
          rect.Left -= (newWidth - rect.width) / 2;
          rect.width = newWidth;

          var newHeight = rect.height * ratio;
          rect.Top -= (newHeight - rect.height) / 2;
          rect.height = newHeight;

        }
        return rect;
      }

        #endregion Public Methods 

        #endregion Methods 
    }
}
