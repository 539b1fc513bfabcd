/*
 * Draws one flow of a radial Sankey chart and hit-tests points against it. The flow is a band
 * whose two ends are arcs of circles around the plot centre, joined by two cubic Bézier curves.
 * The start and end polar coordinates and the band's angular width come from a curve calculator.
 * They are cached, and ResetLayoutData refreshes them before the adorner corners are rebuilt.
 * RenderContent and _getLayoutShape both build the outline through BuildFlowPath, but only
 * RenderContent stores it in FlowPath. ContainsPoint reads FlowPath, so hit testing needs a prior
 * render.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Radial Sankey flow view. It keeps references to its source and target node views and caches
    /// geometry derived from them.
    /// </summary>
    internal class RadialFlowView : FlowViewBase, ISankeyRadialFlowView, ISankeyFlowView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding
    {
        /// <summary>
        /// Cached start and end coordinates and angular width. Null means not yet computed, and the
        /// matching property then fills it on first read.
        /// </summary>
        private IPolarCoordinate startCoordinate;
        private IPolarCoordinate endCoordinate;
        private double? curveWidthInRadian;
        /// <summary>
        /// Created once from the two node views. It supplies start, end and width every time they
        /// are recomputed.
        /// </summary>
        private readonly ISankeyRadialCurveCalculator curveCalculator;
        private ISankeyRadialNodeView source;
        private ISankeyRadialNodeView target;

        public RadialFlowView(ISankeyRadialPlotView plotView, ISankeyFlowDataModel model, ISankeyRadialNodeView sourceNode, ISankeyRadialNodeView targetNode, IPointStyleBuilder styleBuilder) : base(plotView, model, styleBuilder)
        {
            // Assigned through the private setters of _source and _target.
            _source = sourceNode;
            _target = targetNode;
            curveCalculator = new SankeyLinkCoordinates(sourceNode, targetNode);
        }

        /// <summary>
        /// Returns the band's four corners in screen points, ordered start lower, start upper, end
        /// upper, end lower so they trace the outline. Each corner is the end's angle plus or minus
        /// half the width: an angle of 1.0 with width 0.2 gives 0.9 and 1.1.
        /// </summary>
        protected override List<IPoint> CreateAdornerLocations()
        {
            IPolarCoordinate startLower = new PolarCoordinate(_start._radius, _start._radian - _curveWidthInRadian / 2),
                startUpper = new PolarCoordinate(_start._radius, _start._radian + _curveWidthInRadian / 2),
                endLower = new PolarCoordinate(End._radius, End._radian - _curveWidthInRadian / 2),
                endUpper = new PolarCoordinate(End._radius, End._radian + _curveWidthInRadian / 2);

            ISankeyRadialCoordinateView coordinateView = _sankeyPlotView()._getSankeyRadialCoordinateSystemView();
            IPoint startLowerPoint = coordinateView._toPoint(startLower), startUpperPoint = coordinateView._toPoint(startUpper),
                endLowerPoint = coordinateView._toPoint(endLower), endUpperPoint = coordinateView._toPoint(endUpper);

            List<IPoint> locations = new List<IPoint>();
            ArrayExtensions.Push(locations, new[] { startLowerPoint, startUpperPoint });
            ArrayExtensions.Push(locations, new[] { endUpperPoint, endLowerPoint });

            return locations;
        }

        protected override void ResetLayoutData(IRenderSurface surface, IRenderState state)
        {
            base.ResetLayoutData(surface, state);

            // Overwrites the cached values on every layout reset. Without this, the lazy getters
            // would keep returning values from the first layout.
            startCoordinate = curveCalculator._getStartCoordinateValue(this);
            endCoordinate = curveCalculator._getEndCoordinateValue(this);
            curveWidthInRadian = curveCalculator._getCurveWidthInRadian(this);

            // Runs after the recompute because the adorner corners read _start, End and
            // _curveWidthInRadian.
            ResetAdornerLocations();
        }

        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            // Skips drawing when the plot centre or either node location is missing. FlowPath then
            // keeps whatever it held before.
            if (_sankeyPlotView()._getSankeyRadialCoordinateSystemView()._getCenter() == null ||
                _source._getLocation() == null || _target._getLocation() == null) return;

            surface.beginTransform();

            ISankeyRadialPlotView plotView = _sankeyPlotView();
            IPolarCoordinate startLower = new PolarCoordinate(_start._radius, _start._radian - _curveWidthInRadian / 2),
                startUpper = new PolarCoordinate(_start._radius, _start._radian + _curveWidthInRadian / 2),
                endLower = new PolarCoordinate(End._radius, End._radian - _curveWidthInRadian / 2),
                endUpper = new PolarCoordinate(End._radius, End._radian + _curveWidthInRadian / 2);

            // True only when both lower and upper corners of the start end match those of the end
            // end. That choice switches the fill rule below from even-odd to non-zero.
            bool isDegenerate = IsDegenerate(startLower, startUpper, endLower, endUpper);
            IStyle2 style = _calculateStyle(state);

            // Stored so ContainsPoint can read the arc and curve commands for hit testing.
            FlowPath = BuildFlowPath(plotView, startLower, startUpper, endLower, endUpper);

            StyleBuilder._applyStyle(surface, style);
            surface.drawPath(FlowPath, isDegenerate ? PathFillType.NonZero : PathFillType.EvenOdd, LineCap.Butt, LineJoin.Miter, null, null);

            surface.restoreTransform();
        }

        public override PlotElementInfo _hitTest(IPoint point, int zIndex, IPredicate<PlotElementInfo> filter)
        {
            // Returns null when the z level differs or the point lies outside the band. A non-null
            // filter can also reject the hit.
            if (_zLevel != zIndex || !ContainsPoint(point.X, point.Y)) return null;

            PlotElementInfo info = new PlotElementInfo(point, this, this, ElementType.Flow, null);

            if (filter != null && !filter.predicate(info)) return null;

            return info;
        }

        /// <summary>
        /// Ray-casting test: counts where a horizontal ray going right from (x, y) crosses the
        /// outline, and an odd count means inside. The arcs are counted as crossings with the full
        /// circle, kept only where the crossing's angle lies inside the band's angular range.
        /// </summary>
        private bool ContainsPoint(double x, double y)
        {
            ISankeyRadialCoordinateView coordinateView = _sankeyPlotView()._getSankeyRadialCoordinateSystemView();

            var center = coordinateView._getCenter();
            var startCrossings = GetCircleIntersections(center, _start._radius, y);

            int crossings = 0;

            if (startCrossings.Count != 0)
            {
                foreach (double crossingX in startCrossings)
                {
                    if (crossingX > x &&
                        IsWithinAngleRange(coordinateView, new Point2D(crossingX, y), _start._radian))
                        crossings++;
                }
            }
            else return false;

            if (GetCircleIntersections(center, End._radius, y).Count != 0)
            {
                foreach (double crossingX in GetCircleIntersections(center, End._radius, y))
                {
                    if (crossingX > x &&
                        IsWithinAngleRange(coordinateView, new Point2D(crossingX, y), End._radian))
                        crossings++;
                }
            }
            else return false;

            // Commands 1 to 4 are the start arc, first curve, end arc and second curve in
            // BuildFlowPath's order. Each arc's end point is where the following curve starts, so
            // the code depends on that order.
            List<IPathCommand> commands = FlowPath.commands;
            IArcToCommand startArc = ArrayExtensions.Get(commands, 1) as IArcToCommand,
                endArc = ArrayExtensions.Get(commands, 3) as IArcToCommand;
            ICurveCommand startCurve = ArrayExtensions.Get(commands, 2) as ICurveCommand,
                endCurve = ArrayExtensions.Get(commands, 4) as ICurveCommand;

            crossings += CountCurveCrossings(startArc.X, startArc.Y, startCurve.ControlPoint1X, startCurve.ControlPoint1Y, startCurve.ControlPoint2X, startCurve.ControlPoint2Y, startCurve.X, startCurve.Y, x, y);
            crossings += CountCurveCrossings(endArc.X, endArc.Y, endCurve.ControlPoint1X, endCurve.ControlPoint1Y, endCurve.ControlPoint2X, endCurve.ControlPoint2Y, endCurve.X, endCurve.Y, x, y);

            // When start equals end, both arc counts come from the same circle and range, so the
            // total is halved before the parity test.
            if (_start.equalsWith(End))
                crossings /= 2;

            return crossings % 2 == 1;
        }

        /// <summary>
        /// Maps any angle into [0, 2π). For example, -π/2 stays -π/2 after the remainder, then
        /// becomes 3π/2.
        /// </summary>
        private double NormalizeAngle(double angle)
        {
            if ((angle %= MathHelpers.TwoPi) < 0) angle += MathHelpers.TwoPi;

            return angle;
        }

        /// <summary>
        /// Returns the x values where the line at height y meets the circle. With centre (0,0),
        /// radius 5 and y = 3, d = 25 − 9 = 16, giving 4 and −4. With y = 6, d &lt; 0 and the list
        /// is empty. A tangent line gives the same x twice.
        /// </summary>
        private List<double> GetCircleIntersections(IPoint center, double radius, double y)
        {
            double d = radius * radius - (y - center.Y) * (y - center.Y);

            if (d < 0) return new List<double>();

            double offset = MathHelper.sqrt(d);
            return new List<double>
            {
                center.X + offset,
                center.X - offset
            };
        }

        /// <summary>
        /// Checks, with strict bounds, whether the point's angle lies within half the width on
        /// either side of the given angle. When the range wraps past zero, start ends up above end.
        /// For example, angle 0.05 and width 0.2 give start 2π − 0.05 and end 0.15, so angles above
        /// the first or below the second pass.
        /// </summary>
        private bool IsWithinAngleRange(IPolarCoordinateSystemView coordinateView, IPoint point, double angle)
        {
            double pointAngle = NormalizeAngle(coordinateView._toPolar(point)._radian),
                start = NormalizeAngle(angle - _curveWidthInRadian / 2),
                end = NormalizeAngle(angle + _curveWidthInRadian / 2);

            return start < end && start < pointAngle && pointAngle < end ||
                   start > end && (start < pointAngle || pointAngle < end);
        }

        /// <summary>
        /// Solves the curve's y polynomial for pointY, then evaluates the x polynomial at each root
        /// t. It counts roots whose x lies right of pointX. The context fields named for angles and
        /// radii carry the four x control values here.
        /// </summary>
        private int CountCurveCrossings(double x0, double y0, double cp1x, double cp1y, double cp2x, double cp2y, double x3, double y3, double pointX, double pointY)
        {
            CubicRootContext context = new CubicRootContext();
            context.Curve = new CurveGeometry();
            context.StartAngle = x0;
            context.StartRadius = cp1x;
            context.EndRadius = cp2x;
            context.EndAngle = x3;
            context.Threshold = pointX;

            var roots = new List<double>();
            context.Curve.cubicRootAt(y0, cp1y, cp2y, y3, pointY, roots);

            return ArrayExtensions.filter(ArrayExtensions.Map<double, double>(roots, context.EvaluateCubicAt), context.IsAboveThreshold).Count;
        }

        /// <summary>
        /// Moves the radius inward by the given fraction: radius 100 with ratio 0.25 becomes 75,
        /// and ratio 1 gives 0.
        /// </summary>
        private IPolarCoordinate ScaleRadius(IPolarCoordinate coordinate, double ratio)
        {
            var scaled = coordinate.clone();
            scaled._radius -= scaled._radius * ratio;

            return scaled;
        }

        /// <summary>
        /// Wraps the angle into [0, 2π), then reflects values above π, so the result lies in [0,
        /// π]. For example, 5 rad becomes 2π − 5 ≈ 1.283, and 3π/2 becomes π/2.
        /// </summary>
        private double FoldAngle(double angle)
        {
            if (angle >= MathHelpers.TwoPi) return FoldAngle(angle - MathHelpers.TwoPi);
            if (angle < 0) return FoldAngle(angle + MathHelpers.TwoPi);
            if (angle > MathHelper.PI) return MathHelpers.TwoPi - angle;

            return angle;
        }

        private bool IsDegenerate(IPolarCoordinate startLower, IPolarCoordinate startUpper, IPolarCoordinate endLower, IPolarCoordinate endUpper)
        {
            if (startLower.equalsWith(endLower) && startUpper.equalsWith(endUpper)) return true;

            return false;
        }

        public ISankeyRadialNodeView _source
        {
            get { return source; }

            private set { source = value; }
        }

        public ISankeyRadialNodeView _target
        {
            get { return target; }

            private set { target = value; }
        }

        /// <summary>
        /// Lazily fetched from the calculator if ResetLayoutData has not run yet. End and
        /// _curveWidthInRadian follow the same pattern.
        /// </summary>
        public IPolarCoordinate _start
        {
            get
            {
                if (startCoordinate == null)
                    startCoordinate = curveCalculator._getStartCoordinateValue(this);
                return startCoordinate;
            }
        }

        public IPolarCoordinate End
        {
            get
            {
                if (endCoordinate == null)
                    endCoordinate = curveCalculator._getEndCoordinateValue(this);
                return endCoordinate;
            }
        }

        public double _curveWidthInRadian
        {
            get
            {
                if (curveWidthInRadian == null)
                    curveWidthInRadian = curveCalculator._getCurveWidthInRadian(this);
                return (double) curveWidthInRadian;
            }
        }

        /// <summary>
        /// Null when the owner is not a radial Sankey plot view.
        /// </summary>
        public ISankeyRadialPlotView _sankeyPlotView()
        {
            return Owner as ISankeyRadialPlotView;
        }

        /// <summary>
        /// Builds a fresh outline without touching FlowPath. It returns the outline's axis-aligned
        /// bounds as an unrotated shape centred on those bounds.
        /// </summary>
        public RotatedShape _getLayoutShape()
        {
            ISankeyRadialPlotView plotView = _sankeyPlotView();

            IPolarCoordinate startLower = new PolarCoordinate(_start._radius, _start._radian - _curveWidthInRadian / 2),
                startUpper = new PolarCoordinate(_start._radius, _start._radian + _curveWidthInRadian / 2),
                endLower = new PolarCoordinate(End._radius, End._radian - _curveWidthInRadian / 2),
                endUpper = new PolarCoordinate(End._radius, End._radian + _curveWidthInRadian / 2);

            IPath path = BuildFlowPath(plotView, startLower, startUpper, endLower, endUpper);
            IRectangle bounds = PathBoundRectangleBuilder._defaultPathBoundRectangleBuilder._buildPathBoundRectangle(path);

            return new RotatedShape(bounds.center.X, bounds.center.Y, bounds.width, bounds.height, 0);
        }

        public override ISankeyPlotView _getSankeyPlotView()
        {
            return _sankeyPlotView();
        }

        public override ISankeyNodeView _getSourceNodeView()
        {
            return _source;
        }

        public override ISankeyNodeView _getTargetNodeView()
        {
            return _target;
        }

        /// <summary>
        /// Position of this view within the plot's flow view list.
        /// </summary>
        public override int _getIndex()
        {
            return ArrayExtensions.indexOf<ISankeyRadialFlowView>(_sankeyPlotView()._flowViews, this);
        }

        public override IShape _shape()
        {
            return null;
        }

        public override IInterfaceQuery queryInterface(string name)
        {
            // Answers with this view for one specific interface name and defers every other name
            // to the base class.
            if (name == TextResources.DecodeText("AwAAAMwRAABAOwAAE8pqPXg=", 60716)) return this;

            return base.queryInterface(name);
        }

        /// <summary>
        /// Builds the closed band outline. The curves' control points are pulled toward the centre
        /// in proportion to the angular gap each curve spans, relative to the plot's sweep.
        /// </summary>
        private IPath BuildFlowPath(ISankeyRadialPlotView plotView, IPolarCoordinate startLower, IPolarCoordinate startUpper, IPolarCoordinate endLower, IPolarCoordinate endUpper)
        {
            // The sweep option is in degrees and is converted so it can be compared with the
            // radian spans below.
            double sweep = MathHelpers._degreeToRadian(plotView._getSankeyRadialPlotDefinition()._plotOption.config.sweep);

            var coordinateView = plotView._getSankeyRadialCoordinateSystemView();
            IPoint startLowerPoint = coordinateView._toPoint(startLower),
                startUpperPoint = coordinateView._toPoint(startUpper),
                endLowerPoint = coordinateView._toPoint(endLower),
                endUpperPoint = coordinateView._toPoint(endUpper);

            // Absolute angular distance along the inner edge (start upper to end lower). The next
            // line does the same for the outer edge (start lower to end upper).
            double innerSpan = endLower._radian >= startUpper._radian ? endLower._radian - startUpper._radian : startUpper._radian - endLower._radian;
            double outerSpan = endUpper._radian >= startLower._radian ? endUpper._radian - startLower._radian : startLower._radian - endUpper._radian;

            // Folding keeps spans at most π. With a 360° sweep (2π) and an inner span of π/2, the
            // ratio is 0.25, so those controls sit at 75% of the radius. A zero sweep gives ratio
            // 0, which keeps the controls at the edge radii.
            double innerRatio = sweep == 0 ? 0 : FoldAngle(innerSpan) / sweep;
            double outerRatio = sweep == 0 ? 0 : FoldAngle(outerSpan) / sweep;

            IPolarCoordinate startLowerControl = ScaleRadius(startLower, outerRatio),
                startUpperControl = ScaleRadius(startUpper, innerRatio),
                endLowerControl = ScaleRadius(endLower, innerRatio),
                endUpperControl = ScaleRadius(endUpper, outerRatio);

            IPoint startLowerControlPoint = coordinateView._toPoint(startLowerControl),
                startUpperControlPoint = coordinateView._toPoint(startUpperControl),
                endLowerControlPoint = coordinateView._toPoint(endLowerControl),
                endUpperControlPoint = coordinateView._toPoint(endUpperControl);

            IPathCommandBuilder builder = PathCommandBuilder._defaultPathCommandBuilder;
            var commands = new List<IPathCommand>();

            // Move to start lower, arc to start upper, curve to end lower, arc to end upper, curve
            // back to start lower, then close. ContainsPoint reads these by index.
            ArrayExtensions.Push(commands, new IPathCommand[]
            {
                builder._buildMoveToPathCommand(startLowerPoint.X, startLowerPoint.Y, false, 0, 0),
                builder._buildSvgArcToPathCommand(startLower._radius, startUpper._radius, 0, 0, 1, startUpperPoint.X, startUpperPoint.Y, false, 0, 0),
                builder._buildCurveToPathCommand(startUpperControlPoint.X, startUpperControlPoint.Y, endLowerControlPoint.X, endLowerControlPoint.Y, endLowerPoint.X, endLowerPoint.Y, false, 0, 0),
                builder._buildSvgArcToPathCommand(endLower._radius, endUpper._radius, 0, 0, 1, endUpperPoint.X, endUpperPoint.Y, false, 0, 0),
                builder._buildCurveToPathCommand(endUpperControlPoint.X, endUpperControlPoint.Y, startLowerControlPoint.X, startLowerControlPoint.Y, startLowerPoint.X, startLowerPoint.Y, false, 0, 0),
                builder._buildClosePathCommand()
            });

            return ChartPathBuilder._defaultPathBuilder._buildPath(commands);
        }

        /// <summary>
        /// Holds the values needed by the map and filter delegates in CountCurveCrossings: the
        /// curve's x control values and the point's x as the threshold.
        /// </summary>
        private sealed class CubicRootContext
        {
            public CurveGeometry Curve;
            public double StartAngle;
            public double StartRadius;
            public double EndRadius;
            public double EndAngle;
            public double Threshold;

            internal double EvaluateCubicAt(double t)
            {
                return Curve.cubicAt(StartAngle, StartRadius, EndRadius, EndAngle, t);
            }

            internal bool IsAboveThreshold(double value)
            {
                return value > Threshold;
            }
        }
    }
}
