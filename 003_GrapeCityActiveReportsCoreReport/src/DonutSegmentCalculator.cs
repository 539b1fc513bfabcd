/*
 * Computes the geometry for donut and pie segments drawn with a gap between neighbours, and insets
 * rectangles by the same gap. The only state is the `_space` value read once in the constructor;
 * when it is zero, the builders return null and the shape calculators return the sector unchanged.
 * For a segment, a shift radius is derived from the space and the sweep. The straight edges are
 * offset by that amount, and both arcs are trimmed by angles from
 * `_changeIrregularRadiusPointAngle`. Ring building runs each radius pair through a fallback chain
 * (spaced builder, then `ChartShapeBuilder`, then the default builder) and joins the two results
 * as one path expression.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Every gap calculation below scales from `_space`, with a sweep or tolerance supplied by the
    /// caller, so one instance gives consistent results for all segments of a chart.
    /// </summary>
    internal class DonutSegmentCalculator : IDonutShapeBuilder
    {
        /// <summary>
        /// Gap width from the options. A value of 0 turns off every spaced builder and calculator
        /// in this class.
        /// </summary>
        private readonly double _space;

        public DonutSegmentCalculator(DonutOptions donutOptions)
        {
            // Null options behave as no gap, so `_buildDonutSegmentWithSpace` will return null and
            // callers fall back to unspaced shapes.
            this._space = (donutOptions != null) ? donutOptions.space : 0;
        }

        public double _getSpace()
        {
            return this._space;
        }

        /// <summary>
        /// Insets a treemap rectangle on each side that does not lie on the matching edge of the
        /// outer region, judged within the tolerance `margin`. Outer edges therefore stay flush and
        /// only inner edges pull back. A null outer region returns the same
        /// `originalBoundsRectangle` instance unchanged.
        /// </summary>
        public IRectangle _calcTreeMapPointLayoutRectangleWithSpace(IRectangle originalBoundsRectangle, IRectangle outerRegionRectangle)
        {
            if (outerRegionRectangle != null)
            {
                // All edits go to `result`; the left and top tests still read
                // `originalBoundsRectangle`.
                IRectangle result = originalBoundsRectangle.clone();
                // Tolerance for the edge comparisons in `_isFloatEqual`. Edges closer than this to
                // an outer edge count as lying on it.
                double margin = ChartDataLoader.GetDoubleValue(52);

                // Per-edge inset: `_space` divided by `ChartDataLoader.GetDoubleValue(16)`.
                double space = this._space / ChartDataLoader.GetDoubleValue(16);

                double outerRegionTop = outerRegionRectangle.Top;
                double outerRegionLeft = outerRegionRectangle.Left;
                double outerRegionBottom = outerRegionRectangle.bottom;
                double outerRegionRight = outerRegionRectangle.right;

                // Moving `Left` right by `space` while shrinking `width` by `space` pulls in the
                // left side only. With Left 0, width 100, space 5 the result is Left 5, width 95.
                if (!_isFloatEqual(originalBoundsRectangle.Left, outerRegionLeft, margin))
                {
                    result.width -= space;
                    result.Left += space;
                }

                if (!_isFloatEqual(originalBoundsRectangle.Top, outerRegionTop, margin))
                {
                    result.height -= space;
                    result.Top += space;
                }

                // The right and bottom tests read `result`, which by now may already carry the
                // left and top adjustments. They change only `width` or `height`, so the opposite
                // side is not moved again.
                if (!_isFloatEqual(result.right, outerRegionRight, margin))
                {
                    result.width -= space;
                }

                if (!_isFloatEqual(result.bottom, outerRegionBottom, margin))
                {
                    result.height -= space;
                }

                return result;
            }
            else
            {
                return originalBoundsRectangle;
            }
        }

        /// <summary>
        /// Returns null when there is no gap, so the caller can switch to an unspaced builder.
        /// Otherwise it chooses the rounded-corner variant when either the horizontal or the
        /// vertical corner radii are non-empty, and the sharp-cornered variant when neither is.
        /// </summary>
        public IPath _buildDonutSegmentWithSpace(double centerX, double centerY, double outerRadius, double innerRadius, double startAngle, double sweepAngle, ICornerRadius thisPointSeriesDefinition)
        {
            if (this._space == 0)
            {
                return null;
            }

            if (thisPointSeriesDefinition != null && (!BorderRadiusHelper._isValueEmpty(thisPointSeriesDefinition.horizontalRadius) || !BorderRadiusHelper._isValueEmpty(thisPointSeriesDefinition.verticalRadius)))
            {
                return this._buildDonutSegmentWithSpaceAndBorderRadius(centerX, centerY, outerRadius, innerRadius, startAngle, sweepAngle, thisPointSeriesDefinition);
            }

            return this._buildDonutSegmentWithSpaceAndNoBorderRadius(centerX, centerY, outerRadius, innerRadius, startAngle, sweepAngle);
        }

        /// <summary>
        /// Builds two segments with the same angles, one for each radius pair, and concatenates
        /// their path expression strings. One parsed path then holds both outlines. Each half goes
        /// through `_buildSinglePathForDonutSegmentRingWithSpace`, so a half with no gap still gets
        /// an unspaced shape.
        /// </summary>
        public IPath _buildDonutSegmentRingWithSpace(double centerX, double centerY, double outerRadius, double innerRadius, double nextOuterRadius, double nextInnerRadius, double startAngle, double sweepAngle, ICornerRadius thisPointSeriesDefinition)
        {
            var firstPath = this._buildSinglePathForDonutSegmentRingWithSpace(centerX, centerY, outerRadius, innerRadius, startAngle, sweepAngle, thisPointSeriesDefinition);
            var secondPath = this._buildSinglePathForDonutSegmentRingWithSpace(centerX, centerY, nextOuterRadius, nextInnerRadius, startAngle, sweepAngle, thisPointSeriesDefinition);
            string firstPathExpression = PathGeometry._getPathExpression(firstPath, false);
            string secondPathExpression = PathGeometry._getPathExpression(secondPath, false);
            IPath ringPath = ChartPathBuilder._defaultPathBuilder._buildPathFromExpression(firstPathExpression + secondPathExpression);
            return ringPath;
        }

        /// <summary>
        /// Enlarges both radii by the shift radius and moves the centre the same distance in the
        /// opposite direction. Feeding the result into `_calculateDonutShapeInfoAfterSpace`, with
        /// the same space and angles, restores the original centre and radii.
        /// </summary>
        public ISectorShape _calculateDonutShapeInfoBeforeSpace(double centerX, double centerY, double outerRadius, double innerRadius, double startAngle, double sweepAngle)
        {
            // A zero sweep is rejected here because `Math.Sin(0)` is 0 and would make
            // `shift_radius` infinite on the next lines.
            if (this._space == 0 || sweepAngle == 0)
            {
                return new SectorShape(new Point2D(centerX, centerY), outerRadius, innerRadius, startAngle, sweepAngle);
            }

            double space_in_pixels = this._space / ChartDataLoader.GetDoubleValue(16);
            // `shift_radius` grows as the sine term shrinks, so narrow segments shift much further
            // than wide ones. A negative sweep makes the sine negative, and with it
            // `shift_radius`.
            double shift_radius = space_in_pixels / Math.Sin(sweepAngle / ChartDataLoader.GetDoubleValue(16));
            double new_outerRadius = outerRadius + shift_radius;
            // A pie (`innerRadius` 0) keeps its inner radius at 0 instead of gaining a hole of
            // size `shift_radius`.
            double new_innerRadius = (innerRadius == 0) ? 0 : innerRadius + shift_radius;
            double newStartAngle;
            double newSweepAngle;

            newStartAngle = startAngle;
            newSweepAngle = sweepAngle;

            // Same direction the path builders use for the apex, turned by π so the centre moves
            // away from the segment.
            double centerAngle = newStartAngle + newSweepAngle / ChartDataLoader.GetDoubleValue(16) + Math.PI;
            double newCenterX = centerX + shift_radius * Math.Cos(centerAngle);
            double newCenterY = centerY + shift_radius * Math.Sin(centerAngle);

            return new SectorShape(new Point2D(newCenterX, newCenterY), new_outerRadius, new_innerRadius, newStartAngle, newSweepAngle);
        }

        /// <summary>
        /// Inverse of `_calculateDonutShapeInfoBeforeSpace`: it shrinks both radii by the shift
        /// radius and moves the centre toward the segment along the apex direction. The zero-space
        /// and zero-sweep cases return the input unchanged.
        /// </summary>
        public ISectorShape _calculateDonutShapeInfoAfterSpace(double centerX, double centerY, double outerRadius, double innerRadius, double startAngle, double sweepAngle)
        {
            if (this._space == 0 || sweepAngle == 0)
            {
                return new SectorShape(new Point2D(centerX, centerY), outerRadius, innerRadius, startAngle, sweepAngle);
            }

            double space_in_pixels = this._space / ChartDataLoader.GetDoubleValue(16);
            double shift_radius = space_in_pixels / Math.Sin(sweepAngle / ChartDataLoader.GetDoubleValue(16));
            double new_outerRadius = outerRadius - shift_radius;
            // A zero inner radius stays zero rather than going negative after subtracting
            // `shift_radius`.
            double new_innerRadius = (innerRadius == 0) ? 0 : innerRadius - shift_radius;

            double newStartAngle;
            double newSweepAngle;

            newStartAngle = startAngle;
            newSweepAngle = sweepAngle;

            double centerAngle = newStartAngle + newSweepAngle / ChartDataLoader.GetDoubleValue(16);
            double newCenterX = centerX + shift_radius * Math.Cos(centerAngle);
            double newCenterY = centerY + shift_radius * Math.Sin(centerAngle);

            return new SectorShape(new Point2D(newCenterX, newCenterY), new_outerRadius, new_innerRadius, newStartAngle, newSweepAngle);
        }

        /// <summary>
        /// Maps a polar position onto the spaced segment. `x` is used as an angle and `y` as a
        /// radius. The radius is rescaled from [inner, outer] onto [max(inner, shift), outer]. An
        /// angle exactly equal to either edge angle is turned inward so the point lands on the
        /// offset straight edge. Returns null for no gap, for invalid input, or when the outer
        /// radius does not exceed the shift radius.
        /// </summary>
        public IPoint _getPointCoordOnDonutShapeWithSpace(double x, double y, double centerX, double centerY, double outerRadius, double innerRadius, double startAngle, double sweepAngle)
        {
            if (this._space == 0 || !_isValidInputValueForBuild(centerX, centerY, outerRadius, innerRadius, startAngle, sweepAngle))
            {
                return null;
            }

            double space_in_pixels = this._space / ChartDataLoader.GetDoubleValue(16);
            double shift_radius = space_in_pixels / Math.Sin(sweepAngle / ChartDataLoader.GetDoubleValue(16));

            double ratio, r, t;

            r = y;

            if (!(outerRadius > shift_radius))
            {
                return null;
            }

            // Fraction of the way from the inner to the outer radius. With inner 0, outer 100 and
            // y 50 it is 0.5.
            ratio = (y - innerRadius) / (outerRadius - innerRadius);

            if (innerRadius > shift_radius)
            {
                r = innerRadius + (outerRadius - innerRadius) * ratio;
            }
            else
            {
                // When the inner radius is within the shift radius, the segment's inner end is the
                // apex, so the range starts there. With shift 10 and the numbers above, r = 10 +
                // 90 × 0.5 = 55.
                r = shift_radius + (outerRadius - shift_radius) * ratio;
            }

            t = _changeIrregularRadiusPointAngle(shift_radius, r, sweepAngle);

            double angle = x;

            // Exact equality is used, so only angles passed in as the precise edge values are
            // moved. Any other angle keeps `x`.
            if (x == startAngle)
            {
                angle = startAngle + t;
            }
            else if (x == startAngle + sweepAngle)
            {
                angle = startAngle + sweepAngle - t;
            }

            double nx = centerX + r * Math.Cos(angle);
            double ny = centerY + r * Math.Sin(angle);
            return new Point2D(nx, ny);
        }

        /// <summary>
        /// Input accepted by the builders: no NaN values, outer radius above 0, inner radius not
        /// negative, and a non-zero sweep, since the sweep ends up as a sine divisor.
        /// </summary>
        private bool _isValidInputValueForBuild(double centerX, double centerY, double outerRadius, double innerRadius, double startAngle, double sweepAngle)
        {
            if (double.IsNaN(centerX) || double.IsNaN(centerY) || double.IsNaN(outerRadius) || double.IsNaN(innerRadius) || double.IsNaN(startAngle) || double.IsNaN(sweepAngle))
            {
                return false;
            }

            if (outerRadius <= 0 || innerRadius < 0)
            {
                return false;
            }

            if (sweepAngle == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Strict comparison: `_isFloatEqual(10, 10.3, 0.5)` is true, but a difference exactly
        /// equal to the tolerance counts as not equal.
        /// </summary>
        private bool _isFloatEqual(double value, double other, double tolerance)
        {
            return Math.Abs(value - other) < tolerance;
        }

        /// <summary>
        /// Law-of-sines step: the angle `t` at the centre obeys sin(t) / shiftRadius =
        /// sin(oppositeAngle) / radius. Because sin(π − a) = sin(a) and shiftRadius was built from
        /// the same sine, this reduces to asin(space_in_pixels / radius). For example, 5 and 10
        /// give π/6 ≈ 0.524. Callers keep radius above shiftRadius, which keeps the asin argument
        /// below 1.
        /// </summary>
        private double _changeIrregularRadiusPointAngle(double shiftRadius, double radius, double sweepAngle)
        {
            double oppositeAngle = Math.PI - sweepAngle / ChartDataLoader.GetDoubleValue(16);
            return Math.Asin(shiftRadius * Math.Sin(oppositeAngle) / radius);
        }

        /// <summary>
        /// Sharp-cornered spaced outline. The path moves to the trimmed start of the outer arc and
        /// arcs to its trimmed end. It then draws a line to the end of the inner arc (or the apex),
        /// arcs back along the inner radius, and closes along the start-side edge. Invalid input,
        /// or an outer radius not above the shift, leaves the command list empty before
        /// `_buildPath` is called.
        /// </summary>
        private IPath _buildDonutSegmentWithSpaceAndNoBorderRadius(double centerX, double centerY, double outerRadius, double innerRadius, double startAngle, double sweepAngle)
        {
            IPathCommandBuilder pathCommandBuilder = PathCommandBuilder._defaultPathCommandBuilder;
            List<IPathCommand> pathCommands = new System.Collections.Generic.List<IPathCommand>();

            if (this._isValidInputValueForBuild(centerX, centerY, outerRadius, innerRadius, startAngle, sweepAngle))
            {
                double space_in_pixels = this._space / ChartDataLoader.GetDoubleValue(16);
                double shift_radius = space_in_pixels / Math.Sin(sweepAngle / ChartDataLoader.GetDoubleValue(16));

                if (outerRadius > shift_radius)
                {
                    // The inner arc is drawn only when it lies beyond the apex. Otherwise both
                    // straight edges meet at the apex and the shape is a wedge.
                    bool shouldBuildInnerRadiusPath = innerRadius > 0 && innerRadius > shift_radius;
                    double outerShiftAngle = this._changeIrregularRadiusPointAngle(shift_radius, outerRadius, sweepAngle);
                    double innerShiftAngle = shouldBuildInnerRadiusPath ? this._changeIrregularRadiusPointAngle(shift_radius, innerRadius, sweepAngle) : 0;

                    double outerStartAngle = startAngle + outerShiftAngle;
                    // The outer arc loses `outerShiftAngle` times
                    // `ChartDataLoader.GetDoubleValue(16)` of its sweep, so its ends fall on the
                    // offset edges.
                    double outerSweepAngle = sweepAngle - outerShiftAngle * ChartDataLoader.GetDoubleValue(16);
                    double innerStartAngle = startAngle + innerShiftAngle;
                    double innerSweepAngle = sweepAngle - innerShiftAngle * ChartDataLoader.GetDoubleValue(16);

                    double outerStartX = centerX + outerRadius * Math.Cos(outerStartAngle);
                    double outerStartY = centerY + outerRadius * Math.Sin(outerStartAngle);

                    // Apex: the point at distance `shift_radius` where the two offset straight
                    // edges meet. It is used whenever no inner arc is drawn.
                    double apexX = centerX + shift_radius * Math.Cos(startAngle + sweepAngle / ChartDataLoader.GetDoubleValue(16));
                    double apexY = centerY + shift_radius * Math.Sin(startAngle + sweepAngle / ChartDataLoader.GetDoubleValue(16));

                    double innerEndX = shouldBuildInnerRadiusPath ? centerX + innerRadius * Math.Cos(innerStartAngle + innerSweepAngle) : apexX;
                    double innerEndY = shouldBuildInnerRadiusPath ? centerY + innerRadius * Math.Sin(innerStartAngle + innerSweepAngle) : apexY;

                    pathCommands.Add(pathCommandBuilder._buildMoveToPathCommand(outerStartX, outerStartY, false, 0, 0));
                    // The final argument is 1 for a negative sweep and 0 otherwise, so the arc
                    // follows the sweep's own direction.
                    pathCommands.Add(pathCommandBuilder._buildCanvasArcToPathCommand(outerRadius, outerRadius, 0, centerX, centerY, outerStartAngle, outerSweepAngle, outerSweepAngle < 0 ? 1 : 0));
                    pathCommands.Add(pathCommandBuilder._buildLineToPathCommand(innerEndX, innerEndY, false, 0, 0));

                    if (shouldBuildInnerRadiusPath)
                    {
                        // The inner arc runs from its far end with a negated sweep, so the outline
                        // keeps one winding direction and connects back toward the start side.
                        pathCommands.Add(pathCommandBuilder._buildCanvasArcToPathCommand(innerRadius, innerRadius, 0, centerX, centerY, innerStartAngle + innerSweepAngle, -innerSweepAngle, -innerSweepAngle < 0 ? 1 : 0));
                    }

                    // Closing adds the start-side straight edge back to the outer arc's starting
                    // point.
                    pathCommands.Add(pathCommandBuilder._buildClosePathCommand());
                }
            }

            return ChartPathBuilder._defaultPathBuilder._buildPath(pathCommands);
        }

        /// <summary>
        /// Spaced outline with rounded corners. Each corner is a quadratic curve whose control
        /// point is the sharp corner. "Left" corners sit on the outer radius and "right" corners on
        /// the inner radius (or the apex). "Top" corners are on the end-angle edge and "bottom"
        /// corners on the start edge. Horizontal radii are lengths along the radial direction;
        /// vertical radii are lengths along the arc. Returns null when a scaling base is zero,
        /// which sends the caller to its fallbacks.
        /// </summary>
        private IPath _buildDonutSegmentWithSpaceAndBorderRadius(double centerX, double centerY, double outerRadius, double innerRadius, double startAngle, double sweepAngle, ICornerRadius thisPointSeriesDefinition)
        {
            IPathCommandBuilder pathCommandBuilder = PathCommandBuilder._defaultPathCommandBuilder;
            List<IPathCommand> pathCommands = new System.Collections.Generic.List<IPathCommand>();

            if (this._isValidInputValueForBuild(centerX, centerY, outerRadius, innerRadius, startAngle, sweepAngle))
            {
                double space_in_pixels = this._space / ChartDataLoader.GetDoubleValue(16);
                double shiftRadius = space_in_pixels / Math.Sin(sweepAngle / ChartDataLoader.GetDoubleValue(16));

                if (outerRadius > shiftRadius)
                {
                    bool shouldBuildInnerRadiusPath = innerRadius > 0 && innerRadius > shiftRadius;
                    double outerShiftAngle = this._changeIrregularRadiusPointAngle(shiftRadius, outerRadius, sweepAngle);
                    double innerShiftAngle = shouldBuildInnerRadiusPath ? this._changeIrregularRadiusPointAngle(shiftRadius, innerRadius, sweepAngle) : 0;

                    // Radial thickness that horizontal radii are resolved against. For a pie it is
                    // measured from the apex, not the centre.
                    double innerRadiusForCalculatingPercantage = innerRadius == 0 ? outerRadius - shiftRadius : outerRadius - innerRadius;
                    // Length of the trimmed outer arc: outer radius times the same reduced sweep
                    // the sharp-cornered builder draws.
                    double outerRadiusPercentageTransferRatioRadius = outerRadius * (sweepAngle - ChartDataLoader.GetDoubleValue(16) * outerShiftAngle);
                    // Length of the trimmed inner arc, or the outer-arc length when there is no
                    // inner arc.
                    double outerRadiusPercentageTransferRatioCircle = (shouldBuildInnerRadiusPath) ? innerRadius * (sweepAngle - ChartDataLoader.GetDoubleValue(16) * innerShiftAngle) : outerRadiusPercentageTransferRatioRadius;

                    if (innerRadiusForCalculatingPercantage == 0 || outerRadiusPercentageTransferRatioRadius == 0 || outerRadiusPercentageTransferRatioCircle == 0)
                    {
                        return null;
                    }

                    // Outer-side ("left") corners are scaled with the outer-arc length and
                    // inner-side ("right") corners with the inner-arc length, so each pair uses
                    // the dimensions of the edge it rounds.
                    double ratiosOfPercentageToPixelInRadiusDirection = BorderRadiusHelper._ratioOfConvertPercentageToPixel(thisPointSeriesDefinition, innerRadiusForCalculatingPercantage, outerRadiusPercentageTransferRatioRadius);
                    double ratiosOfPercentageToPixelInCircleDirection = BorderRadiusHelper._ratioOfConvertPercentageToPixel(thisPointSeriesDefinition, innerRadiusForCalculatingPercantage, outerRadiusPercentageTransferRatioCircle);

                    // A missing horizontal or vertical radius set gives 0 for its corners, leaving
                    // those corners sharp.
                    double leftTopHorizontalRadius = thisPointSeriesDefinition.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(thisPointSeriesDefinition.horizontalRadius.topLeft, innerRadiusForCalculatingPercantage, ratiosOfPercentageToPixelInRadiusDirection);
                    double leftTopVerticalRadius = thisPointSeriesDefinition.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(thisPointSeriesDefinition.verticalRadius.topLeft, outerRadiusPercentageTransferRatioRadius, ratiosOfPercentageToPixelInRadiusDirection);

                    double rightTopHorizontalRadius = thisPointSeriesDefinition.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(thisPointSeriesDefinition.horizontalRadius.topRight, innerRadiusForCalculatingPercantage, ratiosOfPercentageToPixelInCircleDirection);
                    double rightTopVerticalRadius = thisPointSeriesDefinition.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(thisPointSeriesDefinition.verticalRadius.topRight, outerRadiusPercentageTransferRatioCircle, ratiosOfPercentageToPixelInCircleDirection);

                    double rightBottomHorizontalRadius = thisPointSeriesDefinition.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(thisPointSeriesDefinition.horizontalRadius.bottomRight, innerRadiusForCalculatingPercantage, ratiosOfPercentageToPixelInCircleDirection);
                    double rightBottomVerticalRadius = thisPointSeriesDefinition.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(thisPointSeriesDefinition.verticalRadius.bottomRight, outerRadiusPercentageTransferRatioCircle, ratiosOfPercentageToPixelInCircleDirection);

                    double leftBottomHorizontalRadius = thisPointSeriesDefinition.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(thisPointSeriesDefinition.horizontalRadius.bottomLeft, innerRadiusForCalculatingPercantage, ratiosOfPercentageToPixelInRadiusDirection);
                    double leftBottomVerticalRadius = thisPointSeriesDefinition.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(thisPointSeriesDefinition.verticalRadius.bottomLeft, outerRadiusPercentageTransferRatioRadius, ratiosOfPercentageToPixelInRadiusDirection);

                    // Each vertical radius divided by a radius turns an arc length into an angle
                    // in radians. These four angles are where the trimmed outer and inner arcs
                    // stop short of their corner curves. The inner-side angles divide by
                    // `outerRadius` when no inner arc is drawn.
                    double topLeftDefaultStartAngle = startAngle + sweepAngle - outerShiftAngle - leftTopVerticalRadius / outerRadius;
                    double topLeftStartAngle = shouldBuildInnerRadiusPath ? startAngle + sweepAngle - innerShiftAngle - (rightTopVerticalRadius / innerRadius) : startAngle + sweepAngle - innerShiftAngle - (rightTopVerticalRadius / outerRadius);
                    double topLeftEndAngle = startAngle + outerShiftAngle + leftBottomVerticalRadius / outerRadius;
                    double topRightStartAngle = shouldBuildInnerRadiusPath ? startAngle + innerShiftAngle + rightBottomVerticalRadius / innerRadius : startAngle + innerShiftAngle + rightBottomVerticalRadius / outerRadius;

                    double apexX = centerX + shiftRadius * Math.Cos(startAngle + sweepAngle / ChartDataLoader.GetDoubleValue(16));
                    double apexY = centerY + shiftRadius * Math.Sin(startAngle + sweepAngle / ChartDataLoader.GetDoubleValue(16));

                    // The path starts on the end-side straight edge, `leftTopHorizontalRadius` in
                    // from the outer radius. The angle puts the point exactly on the offset edge
                    // rather than on the original radial line.
                    double pathStartRadius = outerRadius - leftTopHorizontalRadius;
                    double pathStartAngle = startAngle + sweepAngle - this._changeIrregularRadiusPointAngle(shiftRadius, pathStartRadius, sweepAngle);
                    double pathStartX = centerX + pathStartRadius * Math.Cos(pathStartAngle);
                    double pathStartY = centerY + pathStartRadius * Math.Sin(pathStartAngle);

                    // Used only when an inner arc is drawn; otherwise the apex replaces the point
                    // built from it.
                    double rightTopLineRadius = innerRadius + rightTopHorizontalRadius;
                    double rightTopLineAngle = startAngle + sweepAngle - this._changeIrregularRadiusPointAngle(shiftRadius, rightTopLineRadius, sweepAngle);

                    pathCommands.Add(pathCommandBuilder._buildMoveToPathCommand(pathStartX, pathStartY, false, 0, 0));

                    double rightTopLineX = shouldBuildInnerRadiusPath ? centerX + rightTopLineRadius * Math.Cos(rightTopLineAngle) : apexX;
                    double rightTopLineY = shouldBuildInnerRadiusPath ? centerY + rightTopLineRadius * Math.Sin(rightTopLineAngle) : apexY;
                    pathCommands.Add(pathCommandBuilder._buildLineToPathCommand(rightTopLineX, rightTopLineY, false, 0, 0));

                    double rightTopCornerAngle = startAngle + sweepAngle - innerShiftAngle;
                    double rightTopControlX = shouldBuildInnerRadiusPath ? centerX + innerRadius * Math.Cos(rightTopCornerAngle) : apexX;
                    double rightTopControlY = shouldBuildInnerRadiusPath ? centerY + innerRadius * Math.Sin(rightTopCornerAngle) : apexY;
                    double innerArcStartX = shouldBuildInnerRadiusPath ? centerX + innerRadius * Math.Cos(topLeftStartAngle) : apexX;
                    double innerArcStartY = shouldBuildInnerRadiusPath ? centerY + innerRadius * Math.Sin(topLeftStartAngle) : apexY;
                    // Without an inner arc, the control and end points both collapse to the apex,
                    // so this curve adds no visible corner.
                    pathCommands.Add(pathCommandBuilder._buildQuadraticCurveToPathCommand(rightTopControlX, rightTopControlY, innerArcStartX, innerArcStartY, false, 0, 0));

                    if (shouldBuildInnerRadiusPath)
                    {
                        // Runs from the end side back toward the start side, so for a positive
                        // sweep this sweep is negative and the direction flag becomes 1.
                        double innerArcSweepAngle = topRightStartAngle - topLeftStartAngle;
                        pathCommands.Add(pathCommandBuilder._buildCanvasArcToPathCommand(innerRadius, innerRadius, 0, centerX, centerY, topLeftStartAngle, innerArcSweepAngle, innerArcSweepAngle < 0 ? 1 : 0));
                    }

                    double rightBottomCornerAngle = startAngle + innerShiftAngle;
                    double rightBottomControlX = shouldBuildInnerRadiusPath ? centerX + innerRadius * Math.Cos(rightBottomCornerAngle) : apexX;
                    double rightBottomControlY = shouldBuildInnerRadiusPath ? centerY + innerRadius * Math.Sin(rightBottomCornerAngle) : apexY;
                    double rightBottomLineRadius = innerRadius + rightBottomHorizontalRadius;
                    double rightBottomLineAngle = startAngle + this._changeIrregularRadiusPointAngle(shiftRadius, rightBottomLineRadius, sweepAngle);
                    double rightBottomLineX = shouldBuildInnerRadiusPath ? centerX + rightBottomLineRadius * Math.Cos(rightBottomLineAngle) : apexX;
                    double rightBottomLineY = shouldBuildInnerRadiusPath ? centerY + rightBottomLineRadius * Math.Sin(rightBottomLineAngle) : apexY;
                    // Rounds the inner corner on the start edge, finishing on the start-side
                    // offset edge.
                    pathCommands.Add(pathCommandBuilder._buildQuadraticCurveToPathCommand(rightBottomControlX, rightBottomControlY, rightBottomLineX, rightBottomLineY, false, 0, 0));

                    double leftBottomLineRadius = outerRadius - leftBottomHorizontalRadius;
                    double leftBottomLineAngle = startAngle + this._changeIrregularRadiusPointAngle(shiftRadius, leftBottomLineRadius, sweepAngle);
                    double leftBottomLineX = centerX + leftBottomLineRadius * Math.Cos(leftBottomLineAngle);
                    double leftBottomLineY = centerY + leftBottomLineRadius * Math.Sin(leftBottomLineAngle);
                    // Straight start-side edge out to where the outer bottom corner curve begins.
                    pathCommands.Add(pathCommandBuilder._buildLineToPathCommand(leftBottomLineX, leftBottomLineY, false, 0, 0));

                    double leftBottomCornerAngle = startAngle + outerShiftAngle;
                    double leftBottomControlX = centerX + outerRadius * Math.Cos(leftBottomCornerAngle);
                    double leftBottomControlY = centerY + outerRadius * Math.Sin(leftBottomCornerAngle);
                    double outerArcStartX = centerX + outerRadius * Math.Cos(topLeftEndAngle);
                    double outerArcStartY = centerY + outerRadius * Math.Sin(topLeftEndAngle);
                    // Rounds the outer corner on the start edge, finishing where the trimmed outer
                    // arc begins.
                    pathCommands.Add(pathCommandBuilder._buildQuadraticCurveToPathCommand(leftBottomControlX, leftBottomControlY, outerArcStartX, outerArcStartY, false, 0, 0));

                    double outerArcSweepAngle = topLeftDefaultStartAngle - topLeftEndAngle;
                    // Outer arc from the start side to just before the outer top corner.
                    pathCommands.Add(pathCommandBuilder._buildCanvasArcToPathCommand(outerRadius, outerRadius, 0, centerX, centerY, topLeftEndAngle, outerArcSweepAngle, outerArcSweepAngle < 0 ? 1 : 0));

                    double leftTopCornerAngle = startAngle + sweepAngle - outerShiftAngle;
                    double leftTopControlX = centerX + outerRadius * Math.Cos(leftTopCornerAngle);
                    double leftTopControlY = centerY + outerRadius * Math.Sin(leftTopCornerAngle);
                    // The last curve rounds the outer top corner and returns exactly to the
                    // starting point, so closing adds no further segment.
                    pathCommands.Add(pathCommandBuilder._buildQuadraticCurveToPathCommand(leftTopControlX, leftTopControlY, pathStartX, pathStartY, false, 0, 0));

                    pathCommands.Add(pathCommandBuilder._buildClosePathCommand());
                }
            }

            return ChartPathBuilder._defaultPathBuilder._buildPath(pathCommands);
        }

        /// <summary>
        /// Fallback chain: the spaced builder first, then the rounded-corner builder, then the
        /// plain donut segment. A segment always gets some shape when there is no gap or when a
        /// rounded-corner scaling base is zero.
        /// </summary>
        private IPath _buildSinglePathForDonutSegmentRingWithSpace(double centerX, double centerY, double outerRadius, double innerRadius, double startAngle, double sweepAngle, ICornerRadius thisPointSeriesDefinition)
        {
            IPath path = this._buildDonutSegmentWithSpace(centerX, centerY, outerRadius, innerRadius, startAngle, sweepAngle, thisPointSeriesDefinition);

            if (path == null)
            {
                path = ChartShapeBuilder._buildDonutSegmentWithBorderRadius(centerX, centerY, outerRadius, innerRadius, startAngle, sweepAngle, thisPointSeriesDefinition);
            }

            if (path == null)
            {
                path = ChartPathBuilder._defaultPathBuilder._buildDonutSegment(centerX, centerY, outerRadius, innerRadius, startAngle, sweepAngle);
            }

            return path;
        }
    }
}
