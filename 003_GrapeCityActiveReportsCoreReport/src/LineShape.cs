/*
 * Turns a series of points into stepped polyline segments around a fixed center point, for a
 * polar-style chart legend. The constructor stores the center and then runs GenerateSteps once.
 * GenerateSteps converts each pair of neighbouring points to radius and angle around that center,
 * and picks corner points from SeriesKind and Reversed. AddSegment stores each segment in
 * SegmentXLists/SegmentYLists and appends its points to XValues/YValues without repeating shared
 * endpoints. The remaining helpers convert between Cartesian coordinates and radius/angle around
 * the center.
 */
using System;
using System.Collections.Generic;
#nullable enable

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LineShape : SeriesSegments
    {
        /// <summary>
        /// Center used by every radius and angle calculation; it is fixed once the constructor has
        /// run.
        /// </summary>
        private readonly double centerX;
        private readonly double centerY;
        public LineShape(List<double> xArray, List<double> yArray, string seriesKind, bool reversed, double centerX, double centerY)
            : base(xArray, yArray, seriesKind, reversed)
        {
            this.centerX = centerX;
            this.centerY = centerY;
            // GenerateSteps reads centerX and centerY, so it has to run after both fields are
            // assigned.
            GenerateSteps();
        }

        /// <summary>
        /// Does nothing here; all the segment building happens in GenerateSteps, which the
        /// constructor calls.
        /// </summary>
        protected override void Init() { }

        /// <summary>
        /// Builds stepped segments around the center between consecutive points
        /// </summary>
        private void GenerateSteps()
        {
            // The loops below build one segment per neighbouring pair of points, so they run
            // countOfPoint - 1 times.
            double countOfPoint = MathHelper.smaller(SourceXs.Count, SourceYs.Count);
            // With zero or one point there is nothing to step between, so the source lists become
            // the only segment and are assigned directly as the output values.
            if (countOfPoint < 2)
            {
                ArrayExtensions.Push(SegmentXLists, new[] { SourceXs });
                ArrayExtensions.Push(SegmentYLists, new[] { SourceYs });
                XValues = SourceXs;
                YValues = SourceYs;
                return;
            }

            // Three-point segment whose corner sits at the current point's angle and the next
            // point's radius. For example, center (0,0), start (10,0) and end (0,20) give the
            // corner (20,0).
            if ((Reversed && SeriesKind == TextResources.DecodeText("", 62786))
                || (!Reversed && SeriesKind == TextResources.DecodeText("", 59956)))
            {
                for (var index = 0; index < countOfPoint - 1; index += 1)
                {
                    var startX = ArrayExtensions.Get(SourceXs, index);
                    var startY = ArrayExtensions.Get(SourceYs, index);
                    var endX = ArrayExtensions.Get(SourceXs, index + 1);
                    var endY = ArrayExtensions.Get(SourceYs, index + 1);

                    //radius of the next point at the angle of the current point
                    var length = GetPolarLength(endX, endY, centerX, centerY);
                    // GetCartDegree gives the angle in radians, and GetPolarDegree with reference
                    // π puts it into [0, 2π).
                    var angle = GetPolarDegree(GetCartDegree(startX, startY, centerX, centerY), Math.PI);

                    AddSegment(
                        new[] { startX, GetCartesianXCoordinates(length, angle, centerX, centerY), endX },
                        new[] { startY, GetCartesianYCoordinates(length, angle, centerX, centerY), endY },
                        index);
                }
                return;
            }

            // Mirror case of the branch above: the corner takes the current point's radius and the
            // next point's angle. Start (10,0) and end (0,20) give the corner (0,10).
            if ((Reversed && SeriesKind == TextResources.DecodeText("", 59956))
                || (!Reversed && SeriesKind == TextResources.DecodeText("", 62786)))
            {
                for (var index = 0; index < countOfPoint - 1; index += 1)
                {
                    var startX = ArrayExtensions.Get(SourceXs, index);
                    var startY = ArrayExtensions.Get(SourceYs, index);
                    var endX = ArrayExtensions.Get(SourceXs, index + 1);
                    var endY = ArrayExtensions.Get(SourceYs, index + 1);

                    //radius of the current point at the angle of the next point
                    var length = GetPolarLength(startX, startY, centerX, centerY);
                    var angle = GetPolarDegree(GetCartDegree(endX, endY, centerX, centerY), Math.PI);

                    AddSegment(
                        new[] { startX, GetCartesianXCoordinates(length, angle, centerX, centerY), endX },
                        new[] { startY, GetCartesianYCoordinates(length, angle, centerX, centerY), endY },
                        index);
                }
                return;
            }

            // Any SeriesKind that matches none of the three tested values returns here with no
            // segments and empty outputs.
            if (SeriesKind != TextResources.DecodeText("", 58123))
            {
                return;
            }

            // The third kind makes four-point segments with two corners. Reversed puts both
            // corners at the middle angle, and otherwise both corners are at the middle radius.
            if (Reversed)
            {
                for (var index = 0; index < countOfPoint - 1; index += 1)
                {
                    var startX = ArrayExtensions.Get(SourceXs, index);
                    var startY = ArrayExtensions.Get(SourceYs, index);
                    var endX = ArrayExtensions.Get(SourceXs, index + 1);
                    var endY = ArrayExtensions.Get(SourceYs, index + 1);

                    var startLength = GetPolarLength(startX, startY, centerX, centerY);
                    var startAngle = GetPolarDegree(GetCartDegree(startX, startY, centerX, centerY), Math.PI);
                    var endLength = GetPolarLength(endX, endY, centerX, centerY);
                    var endAngle = GetPolarDegree(GetCartDegree(endX, endY, centerX, centerY), Math.PI);

                    //step along the arc to the middle angle, then radially to the next radius
                    var middleAngle = startAngle + GetPolarDegree(endAngle - startAngle, Math.PI) / 2;

                    AddSegment(
                        new[]
                        {
                            startX,
                            GetCartesianXCoordinates(startLength, middleAngle, centerX, centerY),
                            GetCartesianXCoordinates(endLength, middleAngle, centerX, centerY),
                            endX
                        },
                        new[]
                        {
                            startY,
                            GetCartesianYCoordinates(startLength, middleAngle, centerX, centerY),
                            GetCartesianYCoordinates(endLength, middleAngle, centerX, centerY),
                            endY
                        },
                        index);
                }
            }
            else
            {
                for (var index = 0; index < countOfPoint - 1; index += 1)
                {
                    var startX = ArrayExtensions.Get(SourceXs, index);
                    var startY = ArrayExtensions.Get(SourceYs, index);
                    var endX = ArrayExtensions.Get(SourceXs, index + 1);
                    var endY = ArrayExtensions.Get(SourceYs, index + 1);

                    var startLength = GetPolarLength(startX, startY, centerX, centerY);
                    var startAngle = GetPolarDegree(GetCartDegree(startX, startY, centerX, centerY), Math.PI);
                    var endLength = GetPolarLength(endX, endY, centerX, centerY);
                    var endAngle = GetPolarDegree(GetCartDegree(endX, endY, centerX, centerY), Math.PI);

                    //step radially to the middle radius, then along the arc to the next angle
                    var middleLength = startLength + (endLength - startLength) / 2;

                    AddSegment(
                        new[]
                        {
                            startX,
                            GetCartesianXCoordinates(middleLength, startAngle, centerX, centerY),
                            GetCartesianXCoordinates(middleLength, endAngle, centerX, centerY),
                            endX
                        },
                        new[]
                        {
                            startY,
                            GetCartesianYCoordinates(middleLength, startAngle, centerX, centerY),
                            GetCartesianYCoordinates(middleLength, endAngle, centerX, centerY),
                            endY
                        },
                        index);
                }
            }
        }

        /// <summary>
        /// store one segment and append its points to the output values
        /// </summary>
        private void AddSegment(double[] xValues, double[] yValues, int index)
        {
            // Fresh lists hold the segment's points, so each stored segment has its own list.
            var x = new List<double>();
            var y = new List<double>();
            foreach (var value in xValues)
            {
                ArrayExtensions.Push(x, new[] { value });
            }
            foreach (var value in yValues)
            {
                ArrayExtensions.Push(y, new[] { value });
            }

            ArrayExtensions.Push(SegmentXLists, new[] { x });
            ArrayExtensions.Push(SegmentYLists, new[] { y });

            // Every segment starts at the previous segment's end point. Only the first segment
            // adds all of its points; for example, p0,c,p1 and then only c',p2 for the next
            // segment.
            if (index == 0)
            {
                ArrayExtensions.Push(XValues, ArrayExtensions.toArray(x));
                ArrayExtensions.Push(YValues, ArrayExtensions.toArray(y));
            }
            else
            {
                // Drops the shared start point, which is already the last value added by the
                // previous segment.
                ArrayExtensions.Push(XValues, ArrayExtensions.toArray(ArrayExtensions.slice(x, 1))); //skip very first value
                ArrayExtensions.Push(YValues, ArrayExtensions.toArray(ArrayExtensions.slice(y, 1))); //skip very first value
            }
        }

        /// <summary>
        /// calculate the polar radius (distance from the point to the center)
        /// </summary>
        private double GetPolarLength(double xPos, double yPos, double x, double y)
        {
            // Euclidean distance to the center; point (3,4) with center (0,0) gives 5.
            return Math.Sqrt(Math.Pow(xPos - x, (int)(2)) + Math.Pow(yPos - y, (int)(2)));
        }
        /// <summary>
        /// calculate the cartesian angle (angle formed from the given point within the cartesian plane)
        /// </summary>
        private double GetCartDegree(double xPos, double yPos, double x, double y)
        {
            var yCart = yPos - y;
            var xCart = xPos - x;

            double angle;
            // A point that coincides with the center has no defined direction, so it gets angle 0.
            if (yCart != 0 || xCart != 0)
            {
                // A zero xCart with nonzero yCart divides to ±infinity, and Atan turns that into
                // ±π/2.
                angle = Math.Atan(yCart / xCart);
            }
            else
            {
                return 0;
            }
            // Atan only returns angles in (-π/2, π/2), so the quadrant is fixed from the signs.
            // Left half: (-1,1) gives -π/4 + π = 3π/4. Lower right: (1,-1) gives -π/4 + 2π = 7π/4.
            // A point straight below the center stays at -π/2.
            switch (true)
            {
                case true when xCart < 0:
                    angle += (double)(Math.PI);
                    break;
                case true when xCart > 0 && yCart < 0:
                    angle += Convert.ToDouble((Math.PI * 2));
                    break;
            }
            return angle;
        }
        /// <summary>
        /// normalize the angle into the full turn starting half a turn before the reference angle
        /// </summary>
        private double GetPolarDegree(double angle, double referenceAngle)
        {
            double theTwoPI = 2 * (double)(System.Math.PI);
            // Subtracts whole turns so the result lies in [reference - π, reference + π). With
            // reference π this is [0, 2π); for example, -π/2 becomes 3π/2 and 5π/2 becomes π/2.
            return angle - theTwoPI * Math.Floor((angle + (double)(System.Math.PI) - referenceAngle) / theTwoPI);
        }
        /// <summary>
        /// calculate the value of y in the given angle and the coordinate of center and the length
        /// </summary>
        private double GetCartesianYCoordinates(double length, double angle, double v1, double v2)
        {
            // Converts back from radius and angle to Cartesian y, offset by the center's y.
            var yCartesianCoordinates = v2 + length * Math.Sin(angle);
            return yCartesianCoordinates;
        }
        /// <summary>
        /// calculate the value of x in the given angle and the coordinate of center and the length
        /// </summary>
        private double GetCartesianXCoordinates(double length, double angle, double v1, double v2)
        {
            // Converts back from radius and angle to Cartesian x, offset by the center's x.
            var xCartesianCoordinates = v1 + length * Math.Cos(angle);
            return xCartesianCoordinates;
        }
    }
}
