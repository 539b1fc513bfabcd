/*
 * Maps each logical layout page number to the physical output page number and the transform matrix
 * recorded for it. A target rectangle on a logical page can then be turned into a destination on
 * the physical page. AddPage must run for a page before any lookup, and a repeated page number
 * overwrites the earlier entry. Lookups for pages never added return -1 or null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    internal sealed class PhysicalPageMap
    {
        /// <summary>
        /// Both dictionaries are keyed by page.PageNumber and are written together in AddPage, so
        /// every key here also has a matrix in _matrixStore.
        /// </summary>
        private readonly IDictionary<int, int> _pageNumberMap = new Dictionary<int, int>();
        private readonly IDictionary<int, Matrix3x2> _matrixStore = new Dictionary<int, Matrix3x2>();

        public void AddPage(ILayoutPage page, Matrix3x2 matrix, int physicalPageNumber)
        {
            _pageNumberMap[page.PageNumber] = physicalPageNumber;
            _matrixStore[page.PageNumber] = matrix;
        }

        public int GetPhysicalPageNumber(int pageNumber) => _pageNumberMap.TryGetValue(pageNumber, out var number) ? number : -1;

        public PhysicalDestination GetPhysicalDestination(int pageNumber, RectangleF area) =>
            _pageNumberMap.TryGetValue(pageNumber, out var number) ? new PhysicalDestination(number, Transform(_matrixStore[pageNumber], area)) : null;

        /// <summary>
        /// Transforms two opposite corners and reorders them so the result has left below right and
        /// top below bottom, since a rotating or flipping matrix can swap them.
        /// </summary>
        private static RectangleF Transform(Matrix3x2 matrix, RectangleF area)
        {
            var points = new[]
            {
                new PointF(area.Left, area.Top),
                new PointF(area.Right, area.Bottom)
            };
            MatrixEx.TransformPoints(matrix, points);
            if (points[0].X < points[1].X)
            {
                if (points[0].Y < points[1].Y)
                    return RectangleF.FromLTRB(points[0].X, points[0].Y, points[1].X, points[1].Y);

                return RectangleF.FromLTRB(points[0].X, points[1].Y, points[1].X, points[0].Y);
            }

            // Example: corners mapped to (100,50) and (20,80) fail the X test and pass this one,
            // giving FromLTRB(20,50,100,80).
            if (points[0].Y < points[1].Y)
                return RectangleF.FromLTRB(points[1].X, points[0].Y, points[0].X, points[1].Y);

            return RectangleF.FromLTRB(points[1].X, points[1].Y, points[0].X, points[0].Y);
        }

        public sealed class PhysicalDestination
        {
            public PhysicalDestination(int pageNumber, RectangleF area)
            {
                PageNumber = pageNumber;
                Area = new RectangleF(area.X, area.Y, area.Width, area.Height);
            }

            public int PageNumber { get; private set; }

            public RectangleF Area { get; private set; }
        }
    }
}
