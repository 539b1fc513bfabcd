/*
 * Tests a point against a path's fill or its stroke by first turning the path into polylines.
 * Flatten walks the commands with a running current point, samples curves and arcs into short
 * lines, and starts one polyline per subpath. contain then counts ray crossings over all polylines
 * at once, while containStroke measures the point's distance to each segment.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Tests points against a path: inside its fill (even-odd rule, every subpath closed) or
    /// within half a stroke width of its outline. Curves and arcs are flattened into short lines.
    /// </summary>
    internal class HitTester
    {
        private const int CurveSteps = 16;
        /// <summary>
        /// AddArc adds both ends, so each arc yields ArcSteps + 1 points.
        /// </summary>
        private const int ArcSteps = 32;

        public bool contain(IPath path, double x, double y)
        {
            // One flag serves all polylines, so overlapping subpaths cancel: a point in a hole
            // toggles twice and ends outside.
            bool inside = false;
            foreach (List<IPoint> polygon in Flatten(path))
            {
                // j trails i, so every edge is visited, including the one from the last point back
                // to the first.
                for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
                {
                    IPoint a = polygon[i], b = polygon[j];
                    // Counts each edge that straddles y and meets that horizontal line to the
                    // right of x; a horizontal edge never straddles, so a zero divisor never
                    // occurs. Example: square (0,0), (10,0), (10,10), (0,10) and point (5,5): the
                    // right edge meets the line at x = 10 and toggles, the left edge meets it at x
                    // = 0 and does not, so the point is inside.
                    if ((a.Y > y) != (b.Y > y) && x < (b.X - a.X) * (y - a.Y) / (b.Y - a.Y) + a.X)
                    {
                        inside = !inside;
                    }
                }
            }
            return inside;
        }

        public bool containStroke(IPath path, double width, double x, double y)
        {
            foreach (List<IPoint> line in Flatten(path))
            {
                // A one-point polyline, such as a lone move, has no segment and never hits.
                for (int i = 0; i < line.Count - 1; i++)
                {
                    // A segment hits when PolygonHelper.TriangleMinDistance for its two ends and
                    // the point is at most half the width.
                    if (PolygonHelper.TriangleMinDistance(line[i].X, line[i].Y, line[i + 1].X, line[i + 1].Y, x, y) <= width / 2)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The subpaths of the path as point lists; a closed subpath ends on its first point.
        /// </summary>
        private static List<List<IPoint>> Flatten(IPath path)
        {
            List<List<IPoint>> lines = new List<List<IPoint>>();
            List<IPoint> line = null;
            double x = 0, y = 0;
            // A null path or command list yields no polylines, so both tests return false.
            foreach (IPathCommand command in path != null && path.commands != null ? path.commands : new List<IPathCommand>())
            {
                if (command is IMoveCommand move)
                {
                    line = new List<IPoint> { new Point2D(move.X, move.Y) };
                    lines.Add(line);
                    x = move.X;
                    y = move.Y;
                    continue;
                }
                // A drawing command with no open polyline opens one at the current point: the
                // origin, or the start of a just-closed subpath.
                if (line == null)
                {
                    line = new List<IPoint> { new Point2D(x, y) };
                    lines.Add(line);
                }
                if (command is ILineCommand lineTo)
                {
                    line.Add(new Point2D(lineTo.X, lineTo.Y));
                }
                else if (command is ICurveCommand curve)
                {
                    // At t = 0.5 this gives (start + 3·control1 + 3·control2 + end) / 8 for each
                    // coordinate.
                    for (int i = 1; i <= CurveSteps; i++)
                    {
                        double t = (double)i / CurveSteps, u = 1 - t;
                        line.Add(new Point2D(u * u * u * x + 3 * u * u * t * curve.ControlPoint1X + 3 * u * t * t * curve.ControlPoint2X + t * t * t * curve.X,
                            u * u * u * y + 3 * u * u * t * curve.ControlPoint1Y + 3 * u * t * t * curve.ControlPoint2Y + t * t * t * curve.Y));
                    }
                }
                else if (command is IQuadraticCommand quadratic)
                {
                    for (int i = 1; i <= CurveSteps; i++)
                    {
                        double t = (double)i / CurveSteps, u = 1 - t;
                        line.Add(new Point2D(u * u * x + 2 * u * t * quadratic.ControlPointX + t * t * quadratic.X, u * u * y + 2 * u * t * quadratic.ControlPointY + t * t * quadratic.Y));
                    }
                }
                else if (command is IArcCommand arc)
                {
                    // The arc begins at its own start angle, and any gap from the current point
                    // becomes a straight edge.
                    AddArc(line, arc.CenterX, arc.CenterY, arc.RadiusX, arc.RadiusY, arc.rotation, arc.startAngle, arc.sweepAngle);
                }
                else if (command is IArcToCommand arcTo)
                {
                    AddArcTo(line, x, y, arcTo);
                }
                else if (command is ClosePathCommand)
                {
                    line.Add(line[0]);
                    line = null;
                    // The current point returns to the closed polyline's start, which is the last
                    // entry of lines.
                    x = lines[lines.Count - 1][0].X;
                    y = lines[lines.Count - 1][0].Y;
                    continue;
                }
                // An unrecognised command adds no point, so the current point stays where it was.
                IPoint end = line[line.Count - 1];
                x = end.X;
                y = end.Y;
            }
            return lines;
        }

        /// <summary>
        /// An elliptical arc around a center; angles and rotation in radians.
        /// </summary>
        private static void AddArc(List<IPoint> line, double cx, double cy, double rx, double ry, double rotation, double start, double sweep)
        {
            double cos = Math.Cos(rotation), sin = Math.Sin(rotation);
            for (int i = 0; i <= ArcSteps; i++)
            {
                double angle = start + sweep * i / ArcSteps;
                double ex = rx * Math.Cos(angle), ey = ry * Math.Sin(angle);
                line.Add(new Point2D(cx + ex * cos - ey * sin, cy + ex * sin + ey * cos));
            }
        }

        /// <summary>
        /// An arc given by its end point, as SVG draws it (rotation in degrees): the center and
        /// angles are worked out from the end points, radii and flags.
        /// </summary>
        private static void AddArcTo(List<IPoint> line, double x0, double y0, IArcToCommand arc)
        {
            double rx = Math.Abs(arc.RadiusX), ry = Math.Abs(arc.RadiusY);
            if (rx == 0 || ry == 0 || (x0 == arc.X && y0 == arc.Y))
            {
                line.Add(new Point2D(arc.X, arc.Y));
                return;
            }
            double phi = arc.rotation * Math.PI / 180, cos = Math.Cos(phi), sin = Math.Sin(phi);
            double dx = (x0 - arc.X) / 2, dy = (y0 - arc.Y) / 2;
            double px = cos * dx + sin * dy, py = -sin * dx + cos * dy;
            double scale = px * px / (rx * rx) + py * py / (ry * ry);
            // Radii too short to reach both ends are scaled up just enough. Example: from (0,0) to
            // (10,0) with both radii 2, px = -5 and scale = 6.25, so both radii become 5.
            if (scale > 1)
            {
                rx *= Math.Sqrt(scale);
                ry *= Math.Sqrt(scale);
            }
            double numerator = rx * rx * ry * ry - rx * rx * py * py - ry * ry * px * px;
            // Math.Max keeps Sqrt from receiving a rounding-negative value; in the example the
            // numerator is 0, so the center is the midpoint (5,0).
            double factor = Math.Sqrt(Math.Max(0, numerator / (rx * rx * py * py + ry * ry * px * px)));
            // Equal flags take the negative root, which picks the other of the two centers that
            // fit.
            if (arc.largeArcFlag == arc.sweepFlag)
            {
                factor = -factor;
            }
            double cxp = factor * rx * py / ry, cyp = -factor * ry * px / rx;
            double cx = cos * cxp - sin * cyp + (x0 + arc.X) / 2, cy = sin * cxp + cos * cyp + (y0 + arc.Y) / 2;
            double start = Math.Atan2((py - cyp) / ry, (px - cxp) / rx);
            double sweep = Math.Atan2((-py - cyp) / ry, (-px - cxp) / rx) - start;
            // sweepFlag 0 forces a negative sweep and any other value a positive one; the
            // example's sweep of -π becomes π when the flag is set.
            if (arc.sweepFlag == 0 && sweep > 0)
            {
                sweep -= 2 * Math.PI;
            }
            else if (arc.sweepFlag != 0 && sweep < 0)
            {
                sweep += 2 * Math.PI;
            }
            AddArc(line, cx, cy, rx, ry, phi, start, sweep);
        }
    }
}
