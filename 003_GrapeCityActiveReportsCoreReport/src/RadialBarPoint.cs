/*
 * Models one bar of a radial bar chart as an annular sector (a donut segment) built on the
 * cartesian bar point base. ResetLayoutData maps the point's x and y domain extents through the
 * axis scale models into a center, outer and inner radius, start angle and sweep. It stores them
 * through setters that raise the isDirty flag when a value changes and reset adorner locations.
 * Drawing, visibility, hit testing and the x/y outline points all read those fields, mostly
 * through BuildPath, which caches a donut-segment path and defers to the plot's space policy when
 * one exists. Layout has to run before drawing or hit testing, otherwise those read the
 * placeholder values set in the constructor.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System.Collections.Generic;

	internal class RadialBarPoint : BarSeriesBase<ICartesianPointDataModel>, IDonutBarPointView, IStackPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IArcView, IRadialPoint, IDataPointValue, IChartItem
	{
		IPoint centerPoint;
		double radiusValue;
		double innerRadiusValue;
		double startAngleValue;
		double sweepValue;
		/// <summary>
		/// Raised by each geometry setter when its value changes and cleared only in UpdatePoints;
		/// while it is raised, BuildPath rebuilds cachedPath on every call and _getXs/_getYs
		/// recompute the outline.
		/// </summary>
		bool isDirty;
		/// <summary>
		/// Obtained by an as-cast of the constructor's interfaceQuery, so it is null when that
		/// object is not an IPointLayouter; ResetLayoutData dereferences it only in its
		/// degenerate-domain branch.
		/// </summary>
		readonly IPointLayouter layouter;
		IPath cachedPath;
		/// <summary>
		/// Bound once to BuildPath in the constructor; Draw and _contains hand this same delegate
		/// to the render and hit-test helpers.
		/// </summary>
		readonly PathFactoryDelegate pathFactory;
		/// <summary>
		/// When it has a value, ResetLayoutData uses it instead of the group view's x offset to
		/// push the center outward.
		/// </summary>
		double? radialOffsetValue;

		public double? radialOffset
		{
			get => radialOffsetValue;
			set => radialOffsetValue = value;
		}

		/// <summary>
		/// Only fills the geometry fields with loader constants; real geometry arrives later
		/// through ResetLayoutData and the setters.
		/// </summary>
		public RadialBarPoint(ICartesianSeriesView seriesView, ICartesianPointDataModel dataModel, int index, IInterfaceQuery interfaceQuery, IPointStyleBuilder styleBuilder) : base(seriesView, dataModel, index, styleBuilder)
		{
			centerPoint = new Point2D(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			radiusValue = ChartDataLoader.GetDoubleValue(0);
			innerRadiusValue = ChartDataLoader.GetDoubleValue(0);
			startAngleValue = ChartDataLoader.GetDoubleValue(0);
			sweepValue = ChartDataLoader.GetDoubleValue(0);
			isDirty = ChartDataLoader.GetIntValue(0) != 0;
			layouter = interfaceQuery as IPointLayouter;
			cachedPath = null;
			pathFactory = CreatePathFactory();
		}

		/// <summary>
		/// Samples the outline for adorners: points along the outer arc at fractions step/steps of
		/// the sweep, then either one extra point or a matching run along the inner arc. It uses
		/// the unscaled stored radii, not GetScaledRadius.
		/// </summary>
		protected override List<IPoint> CreateAdornerLocations()
		{
			IDonutShapeBuilder spacePolicy = (_getPlotView() as IBarSeriesView)._getPointSpacePolicy();
			IPoint center = _getCenter();
			double radius = _getRadius();
			double innerRadius = _getInnerRadius();
			double startAngle = _getStartAngle();
			double sweep = _getSweep();
			// A sweep equal to the loader constant is replaced by another constant before
			// sampling, so the loop below never works from that value.
			if (sweep == ChartDataLoader.GetDoubleValue(0))
			{
				sweep = ChartDataLoader.GetDoubleValue(1);
			}
			// The step count is picked by threshold: a sweep above the first limit gets one count,
			// otherwise a sweep above the second limit gets another, otherwise the default stays.
			double steps = ChartDataLoader.GetDoubleValue(1);
			if (sweep > ChartDataLoader.GetDoubleValue(40))
			{
				steps = ChartDataLoader.GetDoubleValue(28);
			}
			else if (sweep > ChartDataLoader.GetDoubleValue(16))
			{
				steps = ChartDataLoader.GetDoubleValue(16);
			}
			List<IPoint> locations = new List<IPoint>();
			for (double step = ChartDataLoader.GetDoubleValue(0); step <= steps; step += ChartDataLoader.GetDoubleValue(1))
			{
				double angle = startAngle + step / steps * sweep;
				ArrayExtensions.Push(locations, GetPointCoord(angle, radius, spacePolicy, center, radius, innerRadius, startAngle, sweep));
			}
			// When the inner radius equals the loader constant, no inner arc is sampled; a single
			// point is added at an angle offset from startAngle by sweep divided by a constant, at
			// a constant distance.
			if (innerRadius == ChartDataLoader.GetDoubleValue(0))
			{
				ArrayExtensions.Push(locations, GetPointCoord(startAngle + sweep / ChartDataLoader.GetDoubleValue(16), ChartDataLoader.GetDoubleValue(0), spacePolicy, center, radius, innerRadius, startAngle, sweep));
			}
			else
			{
				for (double step = ChartDataLoader.GetDoubleValue(0); step <= steps; step += ChartDataLoader.GetDoubleValue(1))
				{
					double angle = startAngle + step / steps * sweep;
					ArrayExtensions.Push(locations, GetPointCoord(angle, innerRadius, spacePolicy, center, radius, innerRadius, startAngle, sweep));
				}
			}
			return locations;
		}

		/// <summary>
		/// With a space policy it delegates and passes the whole shape so spacing can be applied;
		/// otherwise it converts polar to screen as x = cx + cos(a)·d, y = cy + sin(a)·d, so angle
		/// 0 at distance 10 around (100,100) gives (110,100).
		/// </summary>
		IPoint GetPointCoord(double angle, double distance, IDonutShapeBuilder spacePolicy, IPoint center, double radius, double innerRadius, double startAngle, double sweep)
		{
			if (spacePolicy != null)
			{
				return spacePolicy._getPointCoordOnDonutShapeWithSpace(angle, distance, center.X, center.Y, radius, innerRadius, startAngle, sweep);
			}
			return new Point2D(center.X + MathHelper.cos(angle) * distance, center.Y + MathHelper.sin(angle) * distance);
		}

		/// <summary>
		/// Hides the bar when a space policy produced a path with no commands, or when the scaled
		/// radius is below the loader threshold; otherwise it defers to the base view. Calling
		/// GetPath here may rebuild the cached path.
		/// </summary>
		public override bool _isVisible()
		{
			// The plot view must be an IBarSeriesView: the as-cast yields null otherwise and the
			// member call throws.
			IDonutShapeBuilder spacePolicy = (_getPlotView() as IBarSeriesView)._getPointSpacePolicy();
			IPath path = GetPath();
			if (spacePolicy != null && path != null && path.commands.Count == 0)
			{
				return ChartDataLoader.GetIntValue(0) != 0;
			}
			if (GetScaledRadius() < ChartDataLoader.GetDoubleValue(0))
			{
				return ChartDataLoader.GetIntValue(0) != 0;
			}
			return base._isVisible();
		}

		/// <summary>
		/// Same conversion as GetPointCoord but from the stored, unscaled fields, and it also falls
		/// back to plain polar math when the policy returns null.
		/// </summary>
		public IPoint _getPointCoordOnDonutShape(double angle, double distance)
		{
			IPoint point = null;
			IDonutShapeBuilder spacePolicy = (_getPlotView() as IBarSeriesView)._getPointSpacePolicy();
			if (spacePolicy != null)
			{
				point = spacePolicy._getPointCoordOnDonutShapeWithSpace(angle, distance, centerPoint.X, centerPoint.Y, radiusValue, innerRadiusValue, startAngleValue, sweepValue);
			}
			if (point == null)
			{
				point = new Point2D(centerPoint.X + MathHelper.cos(angle) * distance, centerPoint.Y + MathHelper.sin(angle) * distance);
			}
			return point;
		}

		/// <summary>
		/// Draws the bar in one of two ways: a radial-gradient redraw when a gradient direction is
		/// configured and the current fill is a RadialGradient, or a plain path/donut draw in every
		/// other case.
		/// </summary>
		public void _renderRadialBar(IRenderSurface surface, IRenderState state, IPoint center, double radius, double innerRadius, double startAngle, double sweep, PathFactoryDelegate pathBuilder)
		{
			IPoint gradientCenter = default;
			IRadialGradient radialFill = default;
			double? fillOpacity = default;
			// The path is built up front even in the branches that end up drawing a donut instead.
			IPath path = pathBuilder();
			GrapeCity.DataVisualization.Options.GradientFillDirection? direction = GetCartesianPlotView()._getDefinition()._plotConfigOption.gradientFillDirection;
			// Takes the gradient branch only when the direction has a value different from the
			// loader's enum value; a non-gradient fill falls through to the plain draw below.
			if (direction.HasValue && direction.GetValueOrDefault() != (GrapeCity.DataVisualization.Options.GradientFillDirection)ChartDataLoader.GetIntValue(0))
			{
				if (surface.fill is RadialGradient gradient)
				{
					surface.beginTransform();
					// Color stops are recalculated over the band: for one direction value they
					// start at innerRadius, otherwise at a loader constant, and they end at
					// radius.
					List<IColorStop> colorStops = GradientMath._calcColorStopWithRadius(gradient.colorStops, (int)direction.GetValueOrDefault() == ChartDataLoader.GetIntValue(3) ? innerRadius : ChartDataLoader.GetDoubleValue(0), radius);
					gradientCenter = new Point2D(ChartDataLoader.GetDoubleValue(29), ChartDataLoader.GetDoubleValue(29));
					// The replacement gradient uses a single loader constant for both centers and
					// both radii.
					radialFill = new RadialGradient(gradientCenter, ChartDataLoader.GetDoubleValue(29), gradientCenter, ChartDataLoader.GetDoubleValue(29), colorStops);
					surface.fill = radialFill;
					// A full ring (radius equals innerRadius and sweep at least 2π) is drawn
					// directly as a donut; fillOpacity is read before and written back after, so
					// the surface's opacity matches what it was before the call.
					if (radius == innerRadius && sweep >= MathHelpers.TwoPi)
					{
						fillOpacity = surface.fillOpacity;
						surface.drawDonut(center.X, center.Y, radius, innerRadius, startAngle, sweep, null, null);
						surface.fillOpacity = fillOpacity;
					}
					else
					{
						// Otherwise it clips a gradient-filled, unstroked ellipse to the bar's
						// region, taken from the path or from a plain donut segment. Then it
						// clears the fill and draws the outline on top so the stroke is applied
						// without filling again.
						IRegion clipRegion = null;
						if (path != null)
						{
							clipRegion = RegionBuilder.defaultRegionBuilder.buildPathRegion(path);
						}
						else
						{
							IPath segment = ChartPathBuilder._defaultPathBuilder._buildDonutSegment(center.X, center.Y, radius, innerRadius, startAngle, sweep);
							clipRegion = RegionBuilder.defaultRegionBuilder.buildPathRegion(segment);
						}
						surface.beginTransform();
						surface.stroke = ChartColor.None();
						surface.drawEllipse(center.X, center.Y, radius, radius, clipRegion, null);
						surface.restoreTransform();
						surface.fill = ChartColor.None();
						if (path != null)
						{
							surface.drawPath(path, (GrapeCity.DataVisualization.Options.PathFillType)ChartDataLoader.GetIntValue(0), (GrapeCity.DataVisualization.Options.LineCap)ChartDataLoader.GetIntValue(0), (GrapeCity.DataVisualization.Options.LineJoin)ChartDataLoader.GetIntValue(0), null, null);
						}
						else
						{
							surface.drawDonut(center.X, center.Y, radius, innerRadius, startAngle, sweep, null, null);
						}
					}
					// Closes the beginTransform opened when the gradient branch began; the inner
					// begin/restore pair is nested inside it. The return keeps the plain draw
					// below from running a second time.
					surface.restoreTransform();
					return;
				}
			}
			if (path != null)
			{
				surface.drawPath(path, (GrapeCity.DataVisualization.Options.PathFillType)ChartDataLoader.GetIntValue(0), (GrapeCity.DataVisualization.Options.LineCap)ChartDataLoader.GetIntValue(0), (GrapeCity.DataVisualization.Options.LineJoin)ChartDataLoader.GetIntValue(0), null, null);
				return;
			}
			surface.drawDonut(center.X, center.Y, radius, innerRadius, startAngle, sweep, null, null);
		}

		/// <summary>
		/// Tests the point against the sector after the space policy adjusts it, first by radius
		/// and then by angle. Distances are compared squared, so a point offset by (3,4) has 25 and
		/// is inside a band with inner radius 4 (16) and radius 6 (36).
		/// </summary>
		public bool _checkRadialBarContains(IPoint point, IPoint center, double radius, double innerRadius, double startAngle, double sweep, PathFactoryDelegate pathBuilder)
		{
			ISectorShape shapeInfo = _calculateDonutShapeInfo(center.X, center.Y, radius, innerRadius, startAngle, sweep);
			if (IsValidShapeInfo(shapeInfo))
			{
				double dx = point.X - shapeInfo.center.X;
				double dy = point.Y - shapeInfo.center.Y;
				double distanceSquared = dx * dx + dy * dy;
				double outerSquared = shapeInfo.radius * shapeInfo.radius;
				if (distanceSquared <= outerSquared)
				{
					double innerSquared = shapeInfo.innerRadius * shapeInfo.innerRadius;
					if (distanceSquared >= innerSquared)
					{
						// angleLimit scales the sweep by a different loader factor than the one
						// applied to the start and point angles below.
						double angleLimit = shapeInfo.sweepAngle * ChartDataLoader.GetDoubleValue(18) / MathHelper.PI;
						double referenceAngle = NormalizeAngle(shapeInfo.startAngle * ChartDataLoader.GetDoubleValue(20) / MathHelper.PI + angleLimit);
						double pointAngle = MathHelper.atan2(dy, dx) * ChartDataLoader.GetDoubleValue(20) / MathHelper.PI;
						// referenceAngle is the normalized start plus angleLimit, and the point
						// passes when its normalized angular distance from that reference is
						// within angleLimit.
						if (MathHelper.abs(NormalizeAngle(referenceAngle - pointAngle)) <= angleLimit)
						{
							return ChartDataLoader.GetIntValue(1) != 0;
						}
					}
				}
			}
			return ChartDataLoader.GetIntValue(0) != 0;
		}

		/// <summary>
		/// Returns the sector as the space policy reshapes it, or the unchanged sector when the
		/// plot has no policy.
		/// </summary>
		public ISectorShape _calculateDonutShapeInfo(double x, double y, double radius, double innerRadius, double startAngle, double sweep)
		{
			IDonutShapeBuilder spacePolicy = (_getPlotView() as IBarSeriesView)._getPointSpacePolicy();
			if (spacePolicy != null)
			{
				return spacePolicy._calculateDonutShapeInfoAfterSpace(x, y, radius, innerRadius, startAngle, sweep);
			}
			return new SectorShape(new Point2D(x, y), radius, innerRadius, startAngle, sweep);
		}

		/// <summary>
		/// Rejects a shape with a null center, any NaN field, or either radius below the loader
		/// constant; _checkRadialBarContains then reports no hit.
		/// </summary>
		bool IsValidShapeInfo(ISectorShape shapeInfo)
		{
			IPoint center = shapeInfo.center;
			double radius = shapeInfo.radius;
			double innerRadius = shapeInfo.innerRadius;
			double startAngle = shapeInfo.startAngle;
			double sweepAngle = shapeInfo.sweepAngle;
			if (center == null || DoubleHelper.isNaN(center.X) || DoubleHelper.isNaN(center.Y) || DoubleHelper.isNaN(radius) || DoubleHelper.isNaN(innerRadius) || DoubleHelper.isNaN(startAngle) || DoubleHelper.isNaN(sweepAngle))
			{
				return ChartDataLoader.GetIntValue(0) != 0;
			}
			if (radius < ChartDataLoader.GetDoubleValue(0) || innerRadius < ChartDataLoader.GetDoubleValue(0))
			{
				return ChartDataLoader.GetIntValue(0) != 0;
			}
			return ChartDataLoader.GetIntValue(1) != 0;
		}

		/// <summary>
		/// The shape combines the scaled radii with the stored angles, matching what Draw renders.
		/// </summary>
		public override IShape _shape()
		{
			IPoint center = centerPoint;
			double radius = GetScaledRadius();
			double innerRadius = GetScaledInnerRadius();
			double startAngle = startAngleValue;
			double sweep = sweepValue;
			return _calculateDonutShapeInfo(center.X, center.Y, radius, innerRadius, startAngle, sweep);
		}

		public IPoint _getCenter()
		{
			return centerPoint;
		}

		/// <summary>
		/// Ignores null. The flag is raised only when an existing center differs, and the field
		/// holds value.clone() rather than the caller's reference. Adorner locations reset on every
		/// non-null call, even when nothing changed.
		/// </summary>
		public void _setCenter(IPoint value)
		{
			if (value != null)
			{
				if (centerPoint != null && !centerPoint.equalsWith(value))
				{
					isDirty = ChartDataLoader.GetIntValue(1) != 0;
				}
				centerPoint = value.clone();
				ResetAdornerLocations();
			}
		}

		public double _getRadius()
		{
			return radiusValue;
		}

		/// <summary>
		/// A null value is ignored; any non-null value resets the adorner locations, and raises the
		/// flag only if it differs from the stored radius.
		/// </summary>
		public void _setRadius(double? value)
		{
			if (value.HasValue)
			{
				if (radiusValue != value.Value)
				{
					isDirty = ChartDataLoader.GetIntValue(1) != 0;
				}
				radiusValue = value.Value;
				ResetAdornerLocations();
			}
		}

		public double _getInnerRadius()
		{
			return innerRadiusValue;
		}

		public void _setInnerRadius(double? value)
		{
			if (value.HasValue)
			{
				// Values below the loader constant are raised to it before the change check, so
				// the stored inner radius never sits below it.
				if (value.Value < ChartDataLoader.GetDoubleValue(0))
				{
					value = ChartDataLoader.GetDoubleValue(0);
				}
				if (innerRadiusValue != value.Value)
				{
					isDirty = ChartDataLoader.GetIntValue(1) != 0;
				}
				innerRadiusValue = value.Value;
				ResetAdornerLocations();
			}
		}

		public double _getStartAngle()
		{
			return startAngleValue;
		}

		public void _setStartAngle(double? value)
		{
			if (value.HasValue)
			{
				if (startAngleValue != value.Value)
				{
					isDirty = ChartDataLoader.GetIntValue(1) != 0;
				}
				startAngleValue = value.Value;
				ResetAdornerLocations();
			}
		}

		public double _getSweep()
		{
			return sweepValue;
		}

		public void _setSweep(double? value)
		{
			if (value.HasValue)
			{
				if (sweepValue != value.Value)
				{
					isDirty = ChartDataLoader.GetIntValue(1) != 0;
				}
				sweepValue = value.Value;
				ResetAdornerLocations();
			}
		}

		/// <summary>
		/// Hit test on the scaled radii and stored angles, the same geometry that Draw uses.
		/// </summary>
		public override bool _contains(IPoint point)
		{
			IPoint center = centerPoint;
			double radius = GetScaledRadius();
			double innerRadius = GetScaledInnerRadius();
			double startAngle = startAngleValue;
			double sweep = sweepValue;
			return _checkRadialBarContains(point, center, radius, innerRadius, startAngle, sweep, pathFactory);
		}

		/// <summary>
		/// Wraps the angle into one period. C#'s % keeps the sign of the dividend, so a negative
		/// remainder can survive; the check below adds one period in that case.
		/// </summary>
		double NormalizeAngle(double angle)
		{
			double normalized = (angle + ChartDataLoader.GetDoubleValue(20)) % ChartDataLoader.GetDoubleValue(19) - ChartDataLoader.GetDoubleValue(20);
			if (normalized < ChartDataLoader.GetDoubleValue(61))
			{
				normalized += ChartDataLoader.GetDoubleValue(19);
			}
			return normalized;
		}

		/// <summary>
		/// The base draw runs first, then the radial bar is rendered on the same surface.
		/// </summary>
		public override void Draw(IRenderSurface surface, IRenderState state)
		{
			base.Draw(surface, state);
			IPoint center = centerPoint;
			double radius = GetScaledRadius();
			double innerRadius = GetScaledInnerRadius();
			double startAngle = startAngleValue;
			double sweep = sweepValue;
			_renderRadialBar(surface, state, center, radius, innerRadius, startAngle, sweep, pathFactory);
		}

		/// <summary>
		/// Recomputes the outline whenever it is missing or the geometry is dirty; _getYs follows
		/// the same rule.
		/// </summary>
		public override List<double> _getXs()
		{
			if (xValues == null || isDirty) UpdatePoints();
			return xValues;
		}

		public override List<double> _getYs()
		{
			if (yValues == null || isDirty) UpdatePoints();
			return yValues;
		}

		/// <summary>
		/// CreatePoints runs before the flag is cleared, so GetPath rebuilds from the current
		/// geometry. Clearing the flag also lets BuildPath reuse the cache afterwards.
		/// </summary>
		void UpdatePoints()
		{
			IPointSeries points = CreatePoints();
			_setXs(points.Xs);
			_setYs(points.Ys);
			isDirty = ChartDataLoader.GetIntValue(0) != 0;
		}

		PathFactoryDelegate CreatePathFactory()
		{
			return new PathFactoryDelegate(BuildPath);
		}

		/// <summary>
		/// The outer radius is multiplied by (k + t) and the inner radius by (k − t), with t =
		/// (_scale − k)/m using the same loader constants k and m, so the two adjust by equal and
		/// opposite amounts.
		/// </summary>
		double GetScaledRadius()
		{
			return radiusValue * ((_scale - ChartDataLoader.GetDoubleValue(1)) / ChartDataLoader.GetDoubleValue(16) + ChartDataLoader.GetDoubleValue(1));
		}

		double GetScaledInnerRadius()
		{
			return innerRadiusValue * (ChartDataLoader.GetDoubleValue(1) - (_scale - ChartDataLoader.GetDoubleValue(1)) / ChartDataLoader.GetDoubleValue(16));
		}

		IPath GetPath()
		{
			return pathFactory();
		}

		/// <summary>
		/// Tries the space policy first and falls back to a border-radius donut segment when there
		/// is no policy or it returns null.
		/// </summary>
		IPath BuildDonutSegment(double x, double y, double radius, double innerRadius, double startAngle, double sweep, ICornerRadius borderRadius, IDonutShapeBuilder spacePolicy)
		{
			IPath path = null;
			if (spacePolicy != null)
			{
				path = spacePolicy._buildDonutSegmentWithSpace(x, y, radius, innerRadius, startAngle, sweep, borderRadius);
			}
			if (path == null)
			{
				path = ChartShapeBuilder._buildDonutSegmentWithBorderRadius(x, y, radius, innerRadius, startAngle, sweep, borderRadius);
			}
			return path;
		}

		/// <summary>
		/// Samples the cached path with per-command weights. Only when no path exists does it
		/// sample an ellipse from the unscaled stored values.
		/// </summary>
		IPointSeries CreatePoints()
		{
			IPath path = GetPath();
			if (path != null)
			{
				IValueStore<GrapeCity.DataVisualization.Chart.PathCommandType, double> weights = CreateCommandWeights();
				return ChartShapeBuilder._createPtsFromPath(path, ChartDataLoader.GetIntValue(39), weights);
			}
			return PolygonHelper.SampleEllipse(startAngleValue, sweepValue + startAngleValue, radiusValue, innerRadiusValue, centerPoint, ChartDataLoader.GetIntValue(39));
		}

		/// <summary>
		/// Assigns a weight to each path command type for _createPtsFromPath; the types and weights
		/// come from loader constants.
		/// </summary>
		IValueStore<GrapeCity.DataVisualization.Chart.PathCommandType, double> CreateCommandWeights()
		{
			IValueStore<GrapeCity.DataVisualization.Chart.PathCommandType, double> weights = new IValueStore<GrapeCity.DataVisualization.Chart.PathCommandType, double>();
			weights._set((GrapeCity.DataVisualization.Chart.PathCommandType)ChartDataLoader.GetIntValue(0), ChartDataLoader.GetDoubleValue(0));
			weights._set((GrapeCity.DataVisualization.Chart.PathCommandType)ChartDataLoader.GetIntValue(1), ChartDataLoader.GetDoubleValue(1));
			weights._set((GrapeCity.DataVisualization.Chart.PathCommandType)ChartDataLoader.GetIntValue(3), ChartDataLoader.GetDoubleValue(1));
			weights._set((GrapeCity.DataVisualization.Chart.PathCommandType)ChartDataLoader.GetIntValue(14), ChartDataLoader.GetDoubleValue(31));
			weights._set((GrapeCity.DataVisualization.Chart.PathCommandType)ChartDataLoader.GetIntValue(21), ChartDataLoader.GetDoubleValue(1));
			weights._set((GrapeCity.DataVisualization.Chart.PathCommandType)ChartDataLoader.GetIntValue(27), ChartDataLoader.GetDoubleValue(0));
			return weights;
		}

		/// <summary>
		/// Converts the point's domain extents into sector geometry: x maps to radii and y to
		/// angles, swapped when the axes are swapped.
		/// </summary>
		protected override void ResetLayoutData(IRenderSurface surface, IRenderState state)
		{
			base.ResetLayoutData(surface, state);
			IScaleRange xDomain = _getXDomainValues(null);
			IScaleRange yDomain = _getYDomainValues();
			ICartesianGroupView groupView = GetCartesianGroupView();
			IBarSeriesView plotView = _getPlotView() as IBarSeriesView;
			IAxisView xAxis = groupView._xAxisView();
			IAxisView yAxis = groupView._yAxisView();
			double? xStart = xAxis._scaleModel._value(xDomain.MinValue);
			double? xEnd = xAxis._scaleModel._value(xDomain.MaxValue);
			double? yStart = yAxis._scaleModel._value(yDomain.MinValue);
			double? yEnd = yAxis._scaleModel._value(yDomain.MaxValue);
			// If any scaled endpoint is missing or NaN, the point is hidden and the rest of layout
			// is skipped, so the earlier geometry stays.
			if (!xStart.HasValue || !xEnd.HasValue || !yStart.HasValue || !yEnd.HasValue || DoubleHelper.isNaN(xStart) || DoubleHelper.isNaN(xEnd) || DoubleHelper.isNaN(yStart) || DoubleHelper.isNaN(yEnd))
			{
				_visible = ChartDataLoader.GetIntValue(0) != 0;
				return;
			}
			if (xDomain.MinValue.HasValue && xDomain.MaxValue.HasValue)
			{
				double minX = EnumHelpers._toNonNullNumber(xDomain.MinValue, ChartDataLoader.GetDoubleValue(0));
				double maxX = EnumHelpers._toNonNullNumber(xDomain.MaxValue, ChartDataLoader.GetDoubleValue(0));
				// The x position is min + (max − min) divided by a loader constant.
				_setXPos(minX + (maxX - minX) / ChartDataLoader.GetDoubleValue(16));
			}
			// Taking min and max keeps innerRadius ≤ outerRadius and startAngle ≤ endAngle even
			// when an axis is reversed.
			double innerRadius = MathHelper.min(xStart, xEnd);
			double outerRadius = MathHelper.max(xStart, xEnd);
			double startAngle = MathHelper.min(yStart, yEnd);
			double endAngle = MathHelper.max(yStart, yEnd);
			if (IsSwappedAxes())
			{
				double swappedStart = startAngle;
				double swappedEnd = endAngle;
				startAngle = innerRadius;
				endAngle = outerRadius;
				innerRadius = swappedStart;
				outerRadius = swappedEnd;
			}
			double thickness = outerRadius - innerRadius;
			double sweep = endAngle - startAngle;
			// The minimum thickness applies only to unswapped axes.
			if (!IsSwappedAxes() && thickness < ChartDataLoader.GetDoubleValue(1))
			{
				thickness = ChartDataLoader.GetDoubleValue(1);
			}
			// An explicit radialOffset wins over the group's x offset; a missing or NaN offset
			// becomes the loader constant.
			double? offset = radialOffset.HasValue ? radialOffset : groupView._getXOffset();
			if (!offset.HasValue || DoubleHelper.isNaN(offset))
			{
				offset = ChartDataLoader.GetDoubleValue(0);
			}
			// Pushes the center away from the group center along the angle startAngle +
			// sweep/constant, by offset × thickness.
			double centerX = groupView.CenterX() + offset.Value * MathHelper.cos(startAngle + sweep / ChartDataLoader.GetDoubleValue(16)) * thickness;
			double centerY = groupView.CenterY() + offset.Value * MathHelper.sin(startAngle + sweep / ChartDataLoader.GetDoubleValue(16)) * thickness;
			bool isPie = plotView._isPie();
			double? xOffset = groupView._getXOffset();
			// For pies with a positive x offset the thickness shrinks by (k − xOffset) only after
			// the center is placed, so the center shift uses the unshrunk thickness.
			if (xOffset.HasValue && !DoubleHelper.isNaN(xOffset) && xOffset.Value > ChartDataLoader.GetDoubleValue(0) && isPie)
			{
				thickness *= ChartDataLoader.GetDoubleValue(1) - xOffset.Value;
			}
			ISectorShape shapeInfo = new SectorShape(new Point2D(centerX, centerY), innerRadius + thickness, innerRadius, startAngle, sweep);
			if (!IsSwappedAxes())
			{
				// When the y domain collapses to one value and the sweep equals the constant, the
				// layouter supplies the sector and the center is recomputed with its sweep; this
				// needs layouter to be non-null.
				if (yDomain.MaxValue == yDomain.MinValue && yDomain.MinValue.HasValue && sweep == ChartDataLoader.GetDoubleValue(0))
				{
					shapeInfo = layouter.layout(shapeInfo, IsSwappedAxes());
					centerX = groupView.CenterX() + offset.Value * MathHelper.cos(startAngle + shapeInfo.sweepAngle / ChartDataLoader.GetDoubleValue(16)) * thickness;
					centerY = groupView.CenterY() + offset.Value * MathHelper.sin(startAngle + shapeInfo.sweepAngle / ChartDataLoader.GetDoubleValue(16)) * thickness;
				}
			}
			// The setters raise isDirty for any changed value, so the next path or outline request
			// rebuilds.
			_setCenter(new Point2D(centerX, centerY));
			_setRadius(innerRadius + thickness);
			_setInnerRadius(innerRadius < ChartDataLoader.GetDoubleValue(0) ? ChartDataLoader.GetDoubleValue(0) : innerRadius);
			_setStartAngle(startAngle);
			_setSweep(shapeInfo.sweepAngle);
			// Each successful layout pushes this point into the plot's visual views again.
			ArrayExtensions.Push<IView>(groupView._getCartesianPlotView()._visualViews, this);
			_visible = ChartDataLoader.GetIntValue(1) != 0;
		}

		/// <summary>
		/// Computes the x extent this bar occupies inside its cluster around its scale value.
		/// </summary>
		public override IScaleRange _getXDomainValues(double? value = null)
		{
			IBarSeriesView plotView = _getPlotView() as IBarSeriesView;
			BarSeriesView seriesView = _getCartesianSeriesView() as BarSeriesView;
			string cluster = seriesView._getCluster();
			double? scaleValue = GetCartesianGroupView()._getXScaleValue(this);
			// This placeholder range is what comes back when either width cannot be computed.
			IScaleRange range = new AxisMinMax(ChartDataLoader.GetDoubleValue(2), ChartDataLoader.GetDoubleValue(2));
			ClusterGroupTracker clusterTracker = ClusterGroupTracker._barExtension(plotView._cartesianCoordinateSystemView());
			double? clusterWidth = plotView.__getClusterWidth(_getCartesianSeriesView()._getCartesianSeriesDataModel());
			// A NaN or missing cluster width falls back to the bar width.
			if (DoubleHelper.isNaN(clusterWidth) || !clusterWidth.HasValue)
			{
				clusterWidth = GetBarWidth();
			}
			double? barWidth = plotView._getWidth(clusterTracker._clusterCount(cluster), clusterWidth.Value);
			double? fullWidth = plotView._getWidth(clusterTracker._clusterCount(cluster), ChartDataLoader.GetDoubleValue(1));
			if (!barWidth.HasValue || !fullWidth.HasValue)
			{
				return range;
			}
			double barIndex = seriesView._getBarIndexInCluster();
			double barOffset = ChartDataLoader.GetDoubleValue(0);
			double clusterCount = clusterTracker._clusterCount(cluster);
			// With more than one bar in the cluster, the gap shares out the space the bars leave
			// unused, and barOffset shifts this bar by its index times (barWidth + gap).
			if (clusterCount > ChartDataLoader.GetDoubleValue(1))
			{
				double? minDistance = plotView._minDistanceInDimensionValues();
				if (!minDistance.HasValue)
				{
					minDistance = ChartDataLoader.GetIntValue(1);
				}
				double gap = (minDistance.Value * clusterWidth.Value - barWidth.Value * clusterCount) / (clusterCount - ChartDataLoader.GetDoubleValue(1));
				barOffset = (barWidth.Value - minDistance.Value * clusterWidth.Value) * ChartDataLoader.GetDoubleValue(29) + (barWidth.Value + gap) * barIndex;
			}
			// A missing scale value yields a range with null ends, even though the offsets were
			// already computed.
			if (!scaleValue.HasValue)
			{
				range.MinValue = null;
				range.MaxValue = null;
				return range;
			}
			// Unswapped axes build the range from fullWidth; swapped axes use the two virtual
			// helpers so subclasses can change them.
			if (!IsSwappedAxes())
			{
				range.MinValue = scaleValue + barOffset - fullWidth * ChartDataLoader.GetDoubleValue(29);
				range.MaxValue = scaleValue + barOffset + (barWidth - (fullWidth - barWidth)) * ChartDataLoader.GetDoubleValue(29);
				return range;
			}
			range.MinValue = ComputeMinDomain(scaleValue.Value, barOffset, barWidth.Value, clusterWidth.Value);
			range.MaxValue = ComputeMaxDomain(scaleValue.Value, barOffset, barWidth.Value, clusterWidth.Value);
			return range;
		}

		/// <summary>
		/// Min and max differ only in the sign of the barWidth term, so the range is centered on
		/// the cluster-adjusted position shifted by barOffset.
		/// </summary>
		protected virtual double ComputeMinDomain(double scaleValue, double barOffset, double barWidth, double clusterWidth)
		{
			return scaleValue - (ChartDataLoader.GetDoubleValue(1) - clusterWidth) * ChartDataLoader.GetDoubleValue(29) + barOffset - barWidth * ChartDataLoader.GetDoubleValue(29);
		}

		protected virtual double ComputeMaxDomain(double scaleValue, double barOffset, double barWidth, double clusterWidth)
		{
			return scaleValue - (ChartDataLoader.GetDoubleValue(1) - clusterWidth) * ChartDataLoader.GetDoubleValue(29) + barOffset + barWidth * ChartDataLoader.GetDoubleValue(29);
		}

		/// <summary>
		/// Builds hit trackers for every configured tracker and flattens them into one list; null
		/// or empty results add nothing.
		/// </summary>
		public override List<IHitTracker> _tracker()
		{
			List<IHitTracker> trackers = new List<IHitTracker>();
			foreach (ITracker tracker in GetPlotDefinition()._plotConfigOption.trackers)
			{
				List<IHitTracker> built = BuildTrackers(tracker);
				if (built != null && built.Count > ChartDataLoader.GetIntValue(0))
				{
					ArrayExtensions.forEach(built, (IHitTracker item) =>
					{
						ArrayExtensions.Push(trackers, item);
					});
				}
			}
			return trackers;
		}

		/// <summary>
		/// Chooses tracker geometry by tracker type and by whether the model holds a single value
		/// or a range. Unhandled types return null, which _tracker skips.
		/// </summary>
		protected override List<IHitTracker> BuildTrackers(ITracker tracker)
		{
			SectorShape pieShapeInfo = _shape() as SectorShape;
			// The x axis view must implement IRadialAxisLayout; the segment trackers span from its
			// inner radius to its outer radius.
			IRadialAxisLayout axis = GetCartesianGroupView()._xAxisView() as IRadialAxisLayout;
			double innerRadius = axis._innerRadius * axis._radius;
			double radius = axis._radius;
			if ((int)tracker.type != ChartDataLoader.GetIntValue(3))
			{
				if ((int)tracker.type == ChartDataLoader.GetIntValue(1))
				{
					if (IsSwappedAxes())
					{
						// For swapped axes the line runs radially across the axis band at an angle
						// derived from the sector's start plus part of its sweep.
						double startAngle = startAngleValue + sweepValue / ChartDataLoader.GetDoubleValue(16) - MathHelper.PI * ChartDataLoader.GetDoubleValue(28) / ChartDataLoader.GetDoubleValue(16);
						IPoint startPos = GetPolarPoint(innerRadius, startAngle);
						IPoint endPos = GetPolarPoint(radius, startAngle);
						return new List<IHitTracker>() { new SegmentShape(tracker, startPos, endPos, pieShapeInfo) };
					}
					// Otherwise the tracker is an arc at a radius between the stored inner and
					// outer radii, spanning the whole axis sweep.
					double halfRadius = innerRadiusValue + (radiusValue - innerRadiusValue) / ChartDataLoader.GetDoubleValue(16);
					return new List<IHitTracker>() { new ArcShape4(tracker, centerPoint.X, centerPoint.Y, halfRadius, axis._startAngle(), axis._sweep, pieShapeInfo) };
				}
				if ((int)tracker.type == 0)
				{
					ICartesianPointDataModel pointModel = model;
					if (pointModel is IValueDataPointModel)
					{
						// A non-alternate value tracks the bar's far end: the outer arc when
						// swapped, or a radial segment at the end angle. The alternate case uses
						// the inner arc or the start angle.
						if (!_isAlternate())
						{
							if (IsSwappedAxes())
							{
								double eqRadius = radiusValue;
								return new List<IHitTracker>() { new ArcShape4(tracker, centerPoint.X, centerPoint.Y, eqRadius, axis._startAngle(), axis._sweep, pieShapeInfo) };
							}
							double lastAngle = startAngleValue + sweepValue - MathHelper.PI * ChartDataLoader.GetDoubleValue(28) / ChartDataLoader.GetDoubleValue(16);
							IPoint lastStart = GetPolarPoint(innerRadius, lastAngle);
							IPoint lastEnd = GetPolarPoint(radius, lastAngle);
							return new List<IHitTracker>() { new SegmentShape(tracker, lastStart, lastEnd, pieShapeInfo) };
						}
						if (IsSwappedAxes())
						{
							double eqRadius = innerRadiusValue;
							return new List<IHitTracker>() { new ArcShape4(tracker, centerPoint.X, centerPoint.Y, eqRadius, axis._startAngle(), axis._sweep, pieShapeInfo) };
						}
						IPoint firstStart = GetPolarPoint(innerRadius, startAngleValue);
						IPoint firstEnd = GetPolarPoint(radius, startAngleValue);
						return new List<IHitTracker>() { new SegmentShape(tracker, firstStart, firstEnd, pieShapeInfo) };
					}
					// A range gets two trackers, one per end, each paired with a sector covering
					// part of the bar so each end has its own hit area.
					if (pointModel is IRangeDataPointModel)
					{
						SectorShape outSidePieShapeInfo = null;
						SectorShape inSidePieShapeInfo = null;
						if (IsSwappedAxes())
						{
							outSidePieShapeInfo = new SectorShape(centerPoint, radiusValue, innerRadiusValue + (radiusValue - innerRadiusValue) / ChartDataLoader.GetDoubleValue(16), startAngleValue, sweepValue);
							inSidePieShapeInfo = new SectorShape(centerPoint, radiusValue - (radiusValue - innerRadiusValue) / ChartDataLoader.GetDoubleValue(16), innerRadiusValue, startAngleValue, sweepValue);
							return new List<IHitTracker>() { new ArcShape4(tracker, centerPoint.X, centerPoint.Y, radiusValue, axis._startAngle(), axis._sweep, outSidePieShapeInfo), new ArcShape4(tracker, centerPoint.X, centerPoint.Y, innerRadiusValue, axis._startAngle(), axis._sweep, inSidePieShapeInfo) };
						}
						double endAngle = startAngleValue + sweepValue - MathHelper.PI * ChartDataLoader.GetDoubleValue(28) / ChartDataLoader.GetDoubleValue(16);
						IPoint endStart = GetPolarPoint(innerRadius, endAngle);
						IPoint endEnd = GetPolarPoint(radius, endAngle);
						inSidePieShapeInfo = new SectorShape(centerPoint, radiusValue, innerRadiusValue, startAngleValue, sweepValue / ChartDataLoader.GetDoubleValue(16));
						outSidePieShapeInfo = new SectorShape(centerPoint, radiusValue, innerRadiusValue, startAngleValue + sweepValue / ChartDataLoader.GetDoubleValue(16), sweepValue / ChartDataLoader.GetDoubleValue(16));
						IPoint beginStart = GetPolarPoint(innerRadius, startAngleValue - MathHelper.PI * ChartDataLoader.GetDoubleValue(28) / ChartDataLoader.GetDoubleValue(16));
						IPoint beginEnd = GetPolarPoint(radius, startAngleValue - MathHelper.PI * ChartDataLoader.GetDoubleValue(28) / ChartDataLoader.GetDoubleValue(16));
						return new List<IHitTracker>() { new SegmentShape(tracker, endStart, endEnd, outSidePieShapeInfo), new SegmentShape(tracker, beginStart, beginEnd, inSidePieShapeInfo) };
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Uses a different convention from GetPointCoord: x = cx + sin(a)·r, y = cy − cos(a)·r, so
		/// angle 0 gives (cx, cy − r) and π/2 gives (cx + r, cy).
		/// </summary>
		IPoint GetPolarPoint(double radius, double angle)
		{
			double x = centerPoint.X + MathHelper.sin(angle) * radius;
			double y = centerPoint.Y - MathHelper.cos(angle) * radius;
			return new Point2D(x, y);
		}

		public override AttachmentAgentManager _getAttachmentAgentManager()
		{
			return new AttachmentAgentManager(new AttachmentAgentImpl(this));
		}

		/// <summary>
		/// A connected label is created only when the point has a data label; otherwise there is no
		/// label view.
		/// </summary>
		public override ILabelView _createDataLabelView(DataLabelOptions2 options)
		{
			ITextHolder dataLabel = _dataLabel();
			if (dataLabel != null)
			{
				return new PieConnectedLabel(this, dataLabel, options);
			}
			return null;
		}

		/// <summary>
		/// Built on first request and cached; nothing here clears the cache when the geometry
		/// changes.
		/// </summary>
		public override IShape _backgroundShape()
		{
			if (backgroundShapeValue == null)
			{
				backgroundShapeValue = BuildPolarShape();
			}
			return backgroundShapeValue;
		}

		/// <summary>
		/// Returns this for any of three specific interface names and lets the base class answer
		/// every other name.
		/// </summary>
		public override IInterfaceQuery queryInterface(string name)
		{
			if ((name == TextResources.DecodeText("", 59501)) || (name == TextResources.DecodeText("", 63630)) || (name == TextResources.DecodeText("", 60821)))
			{
				return this;
			}
			return base.queryInterface(name);
		}

		/// <summary>
		/// The space policy and border radius are looked up on every call, but the segment is
		/// rebuilt only when the geometry is dirty or nothing is cached yet. It uses the scaled
		/// radii.
		/// </summary>
		IPath BuildPath()
		{
			IDonutShapeBuilder spacePolicy = (_getPlotView() as IBarSeriesView)._getPointSpacePolicy();
			ICornerRadius borderRadius = GetPlotDefinition()._getDvConfigOption().bar.borderRadius;
			if (isDirty || cachedPath == null)
			{
				IPoint center = centerPoint;
				double radius = GetScaledRadius();
				double innerRadius = GetScaledInnerRadius();
				double startAngle = startAngleValue;
				double sweep = sweepValue;
				cachedPath = BuildDonutSegment(center.X, center.Y, radius, innerRadius, startAngle, sweep, borderRadius, spacePolicy);
			}
			return cachedPath;
		}
	}

}
