using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Smooth (cardinal) curve through the given points: one cubic Bezier piece per pair of
    /// neighbouring points, its tangents taken from the points on either side. The points before
    /// the first and after the last (the caps) are the given start and end points, or the end
    /// points themselves when none is given. Each piece is flattened into short line segments.
    /// </summary>
    internal class AreaShapeWithCap : IPointSeries, ISegmentsProvider
    {
        private const int SamplesPerPiece = 16;
        private readonly List<List<double>> segmentXs = new List<List<double>>();
        private readonly List<List<double>> segmentYs = new List<List<double>>();

        public AreaShapeWithCap(List<double> xs, List<double> ys, IPoint startPoint, IPoint endPoint)
        {
            int count = System.Math.Min(xs.Count, ys.Count);
            for (int i = 0; i < count - 1; i++)
            {
                double x0 = i > 0 ? xs[i - 1] : startPoint != null ? startPoint.X : xs[i];
                double y0 = i > 0 ? ys[i - 1] : startPoint != null ? startPoint.Y : ys[i];
                double x3 = i + 2 < count ? xs[i + 2] : endPoint != null ? endPoint.X : xs[i + 1];
                double y3 = i + 2 < count ? ys[i + 2] : endPoint != null ? endPoint.Y : ys[i + 1];
                double c1x = xs[i] + (xs[i + 1] - x0) / 6, c1y = ys[i] + (ys[i + 1] - y0) / 6;
                double c2x = xs[i + 1] - (x3 - xs[i]) / 6, c2y = ys[i + 1] - (y3 - ys[i]) / 6;
                List<double> pieceXs = new List<double>();
                List<double> pieceYs = new List<double>();
                for (int step = 0; step <= SamplesPerPiece; step++)
                {
                    double t = (double)step / SamplesPerPiece, u = 1 - t;
                    pieceXs.Add(u * u * u * xs[i] + 3 * u * u * t * c1x + 3 * u * t * t * c2x + t * t * t * xs[i + 1]);
                    pieceYs.Add(u * u * u * ys[i] + 3 * u * u * t * c1y + 3 * u * t * t * c2y + t * t * t * ys[i + 1]);
                }
                // Neighbouring pieces share their end point; the flat lists hold it once.
                Xs.AddRange(i == 0 ? pieceXs : pieceXs.GetRange(1, SamplesPerPiece));
                Ys.AddRange(i == 0 ? pieceYs : pieceYs.GetRange(1, SamplesPerPiece));
                segmentXs.Add(pieceXs);
                segmentYs.Add(pieceYs);
            }
            if (count == 1)
            {
                Xs.Add(xs[0]);
                Ys.Add(ys[0]);
            }
        }

        public List<double> Xs { get; } = new List<double>();

        public List<double> Ys { get; } = new List<double>();

        public List<List<double>> _getSegmentXs()
        {
            return segmentXs;
        }

        public List<List<double>> _getSegmentYs()
        {
            return segmentYs;
        }

        public double _getSegmentCount()
        {
            return segmentXs.Count;
        }

        public bool _isEmpty()
        {
            return segmentXs.Count == 0;
        }
    }
}
