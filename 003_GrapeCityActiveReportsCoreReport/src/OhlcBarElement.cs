/*
 * Lays out, draws and hit-tests one open-high-low-close bar on a cartesian chart. ResetLayoutData
 * runs the model's four values through the axis scale models to get a body rectangle and an upper
 * and a lower line, then adds the element to the plot view's visual views. The endpoint setters
 * store clones and reset the cached adorner locations. _refresh turns the rectangle and line
 * endpoints into four stacked hit segments and one padded hitBounds rectangle. _contains,
 * _hitTest, the tracker builders and _getOutlineRectangle all read that geometry, so they reflect
 * only the most recent layout that reached _refresh.
 */
using System.Collections.Generic;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// A stock data point that is also its own drawable: the only item in its ElementCollection is
	/// the element itself, and RenderContent flushes that collection to the surface.
	/// </summary>
	internal class OhlcBarElement : StockDataPoint2, ICandlestickPointView, IStockPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IStockPointModel, IDataPointValue, IChartItem, IDrawable
	{
		/// <summary>
		/// The segment list starts empty, so _contains returns false and _hitTest defers to the
		/// base class until _refresh has filled it.
		/// </summary>
		public OhlcBarElement(ICartesianSeriesView series, IStockValuePoint point, int index, IPointStyleBuilder styleBuilder) : base(series, point, index, styleBuilder)
		{
			this.segments = new List<IRectangle>();
			IDrawable[] items = new IDrawable[ChartDataLoader.GetIntValue(1)];
			items[ChartDataLoader.GetIntValue(0)] = this;
			this.drawables = new ElementCollection(items);
		}

		/// <summary>
		/// Returns the stored reference, not a copy, so callers that keep the point should clone
		/// it, as CreateAdornerLocations does.
		/// </summary>
		public IPoint _getTopLineStart()
		{
			return this.topLineStart;
		}

		/// <summary>
		/// Stores a clone so later changes to the caller's point cannot move the line, and null
		/// clears the line; either way the cached adorner locations are reset so they are rebuilt
		/// from the new geometry. The three setters below follow the same rule.
		/// </summary>
		public void _setTopLineStart(IPoint point)
		{
			this.topLineStart = point == null ? null : point.clone();
			this.ResetAdornerLocations();
		}

		public IPoint _getTopLineEnd()
		{
			return this.topLineEnd;
		}

		/// <summary>
		/// ResetLayoutData places this end at minY, the smaller of the scaled open and close, so
		/// the upper line ends at that edge of the body.
		/// </summary>
		public void _setTopLineEnd(IPoint point)
		{
			this.topLineEnd = point == null ? null : point.clone();
			this.ResetAdornerLocations();
		}

		public IPoint _getBottomLineStart()
		{
			return this.bottomLineStart;
		}

		/// <summary>
		/// ResetLayoutData starts this line at the scaled low value, or at maxY when low is NaN.
		/// </summary>
		public void _setBottomLineStart(IPoint point)
		{
			this.bottomLineStart = point == null ? null : point.clone();
			this.ResetAdornerLocations();
		}

		public IPoint _getBottomLineEnd()
		{
			return this.bottomLineEnd;
		}

		public void _setBottomLineEnd(IPoint point)
		{
			this.bottomLineEnd = point == null ? null : point.clone();
			this.ResetAdornerLocations();
		}

		/// <summary>
		/// Recomputes the bar's geometry in surface coordinates from the model's high, low, open
		/// and close values. When there is no x scale value, or either scaled bar edge is missing
		/// or NaN, it returns before _refresh runs and before the element is added to the visual
		/// views, so the old rectangle, lines and segments stay as they were.
		/// </summary>
		protected override void ResetLayoutData(IRenderSurface surface, IRenderState state)
		{
			base.ResetLayoutData(surface, state);
			double? high = this.model._getHigh();
			double? low = this.model._getLow();
			double? open = this.model._getOpen();
			double? close = this.model._getClose();
			IBarPointView plotView = this._getPlotView() as IBarPointView;
			IAxisView xAxis = plotView._xAxisView();
			IAxisView yAxis = plotView._yAxisView();
			// When the plot view reports no minimum spacing between x values, a fixed
			// ChartDataLoader value is used as the spacing instead.
			double? minDistance = plotView._minDistanceInDimensionValues();
			double distance;
			if (!minDistance.HasValue)
			{
				distance = ChartDataLoader.GetDoubleValue(1);
			}
			else
			{
				minDistance = plotView._minDistanceInDimensionValues();
				distance = minDistance.Value;
			}
			double? xValue = this.GetCartesianGroupView()._getXScaleValue(this);
			if (!xValue.HasValue)
			{
				return;
			}
			// The bar spans distance * barWidth data units, and its left edge sits a fraction of
			// that width before the x value; for example, distance 1 and barWidth 0.6 give a bar
			// 0.6 units wide in data space, before scaling.
			double left = xValue.Value - ChartDataLoader.GetDoubleValue(29) * distance * plotView._barWidth();
			double right = left + distance * plotView._barWidth();
			double? scaledLeft = xAxis._scaleModel._value(new double?(left));
			double? scaledRight = xAxis._scaleModel._value(new double?(right));
			// Both edges must scale to real numbers; otherwise the method stops here and the
			// previous layout is kept.
			if (!scaledLeft.HasValue || !scaledRight.HasValue || DoubleHelper.isNaN(scaledLeft) || DoubleHelper.isNaN(scaledRight))
			{
				return;
			}
			left = scaledLeft.Value;
			right = scaledRight.Value;
			// center is the x coordinate that both lines are drawn at.
			double center = (left + right) / ChartDataLoader.GetDoubleValue(16);
			double? scaledHigh = yAxis._scaleModel._value(high);
			double? scaledLow = yAxis._scaleModel._value(low);
			double? scaledOpen = yAxis._scaleModel._value(open);
			double? scaledClose = yAxis._scaleModel._value(close);
			// When the scale model returns no value for a price, the coordinate falls back to a
			// ChartDataLoader value, and the NaN checks below then decide which parts can be laid
			// out.
			double highY = scaledHigh.HasValue ? scaledHigh.Value : ChartDataLoader.GetDoubleValue(2);
			double lowY = scaledLow.HasValue ? scaledLow.Value : ChartDataLoader.GetDoubleValue(2);
			double openY = scaledOpen.HasValue ? scaledOpen.Value : ChartDataLoader.GetDoubleValue(2);
			double closeY = scaledClose.HasValue ? scaledClose.Value : ChartDataLoader.GetDoubleValue(2);
			double rectangleLeft = (left < right) ? left : right;
			List<double> list = new List<double>
			{
				openY,
				closeY
			};
			// Keeps only the open and close coordinates that pass the NaN test, so minY and maxY
			// come from whichever of the two are left; when none are left, both take the fallback
			// value.
			list = ArrayExtensions.filter<double>(list, value => (DoubleHelper.isNaN(value) ? 1 : 0) == ChartDataLoader.GetIntValue(0));
			// Example: openY 70 and closeY 40 give minY 40 and maxY 70, whichever of open and
			// close is larger in price.
			double minY = (list.Count > ChartDataLoader.GetIntValue(0)) ? MathHelper.min(ArrayExtensions.toArray<double>(list)) : ChartDataLoader.GetDoubleValue(2);
			double maxY = (list.Count > ChartDataLoader.GetIntValue(0)) ? MathHelper.max(ArrayExtensions.toArray<double>(list)) : ChartDataLoader.GetDoubleValue(2);
			// With neither open nor close usable, the body collapses to one level taken from high
			// and low: both present gives (highY + lowY) divided by a ChartDataLoader value, one
			// present gives that value, and neither leaves minY and maxY NaN, which skips both
			// lines and the rectangle.
			if (DoubleHelper.isNaN(minY) && DoubleHelper.isNaN(maxY))
			{
				if (!DoubleHelper.isNaN(highY) && !DoubleHelper.isNaN(lowY))
				{
					minY = (maxY = (highY + lowY) / ChartDataLoader.GetDoubleValue(16));
				}
				else if (!DoubleHelper.isNaN(highY))
				{
					minY = (maxY = highY);
				}
				else if (!DoubleHelper.isNaN(lowY))
				{
					minY = (maxY = lowY);
				}
			}
			// The upper line runs from the high down to minY; with no high it starts at minY, so
			// its two endpoints are equal and Draw handles it as a degenerate line.
			if (!DoubleHelper.isNaN(center) && !DoubleHelper.isNaN(minY))
			{
				if (!DoubleHelper.isNaN(highY))
				{
					this._setTopLineStart(new Point2D(center, highY));
				}
				else
				{
					this._setTopLineStart(new Point2D(center, minY));
				}
				this._setTopLineEnd(new Point2D(center, minY));
			}
			// The lower line runs from the low to maxY, with the same fallback to a zero-length
			// line when the low is missing.
			if (!DoubleHelper.isNaN(center) && !DoubleHelper.isNaN(maxY))
			{
				if (!DoubleHelper.isNaN(lowY))
				{
					this._setBottomLineStart(new Point2D(center, lowY));
				}
				else
				{
					this._setBottomLineStart(new Point2D(center, maxY));
				}
				this._setBottomLineEnd(new Point2D(center, maxY));
			}
			// With both open and close usable, the body spans from minY for |closeY - openY| and
			// starts at the smaller x edge. Example: left 100, right 112, openY 70, closeY 40
			// gives Rectangle(100, 40, 12, 30). With only one of them usable, the body is flat at
			// that value. With neither, the rectangle keeps its previous value.
			if (!DoubleHelper.isNaN(center) && !DoubleHelper.isNaN(openY) && !DoubleHelper.isNaN(closeY) && !DoubleHelper.isNaN(right) && !DoubleHelper.isNaN(left))
			{
				this._setRectangle(new Rectangle(rectangleLeft, minY, MathHelper.abs(new double?(right - left)), MathHelper.abs(new double?(closeY - openY))));
			}
			else if (!DoubleHelper.isNaN(center) && !DoubleHelper.isNaN(openY) && !DoubleHelper.isNaN(right) && !DoubleHelper.isNaN(left))
			{
				this._setRectangle(new Rectangle(rectangleLeft, openY, MathHelper.abs(new double?(right - left)), ChartDataLoader.GetDoubleValue(0)));
			}
			else if (!DoubleHelper.isNaN(center) && !DoubleHelper.isNaN(closeY) && !DoubleHelper.isNaN(right) && !DoubleHelper.isNaN(left))
			{
				this._setRectangle(new Rectangle(rectangleLeft, closeY, MathHelper.abs(new double?(right - left)), ChartDataLoader.GetDoubleValue(0)));
			}
			// _refresh must run after the rectangle and lines are final, because the hit segments
			// and hitBounds are derived from them.
			this._refresh();
			// The element adds itself to the plot view's visual views on every layout pass that
			// gets this far.
			List<IView> visualViews = plotView._visualViews;
			IView[] views = new IView[ChartDataLoader.GetIntValue(1)];
			views[ChartDataLoader.GetIntValue(0)] = this;
			ArrayExtensions.Push<IView>(visualViews, views);
		}

		/// <summary>
		/// Wraps drawing in a transform scope and sets up the style before flushing, so the lines
		/// and body drawn through drawables pick up the computed and external styles;
		/// restoreTransform closes the scope opened by beginTransform.
		/// </summary>
		protected override void RenderContent(IRenderSurface surface, IRenderState state)
		{
			IStyle2 style;
			surface.beginTransform();
			StyleBuilder._clearStyle(surface);
			style = this._calculateStyle(state);
			StyleBuilder._applyStyle(surface, style);
			this.ApplyExternalStyle(surface);
			this.drawables._flush(surface, state);
			surface.restoreTransform();
		}

		/// <summary>
		/// Draws the upper line, the lower line and the body from the geometry that ResetLayoutData
		/// stored. A line whose endpoints are equal is still drawn, with its end Y offset by a
		/// ChartDataLoader value, unless it lies on the body's top or bottom edge.
		/// </summary>
		public void Draw(IRenderSurface surface, IRenderState state)
		{
			if (this.topLineStart != null && this.topLineEnd != null)
			{
				if (!this.topLineStart.equalsWith(this.topLineEnd))
				{
					surface.drawLine(this.topLineStart.X, this.topLineStart.Y, this.topLineEnd.X, this.topLineEnd.Y, null, null);
				}
				else if (this.topLineStart.Y != this._getRectangle().Top)
				{
					surface.drawLine(this.topLineStart.X, this.topLineStart.Y, this.topLineEnd.X, this.topLineEnd.Y + ChartDataLoader.GetDoubleValue(1), null, null);
				}
			}
			if (this.bottomLineStart != null && this.bottomLineEnd != null)
			{
				if (!this.bottomLineStart.equalsWith(this.bottomLineEnd))
				{
					surface.drawLine(this.bottomLineStart.X, this.bottomLineStart.Y, this.bottomLineEnd.X, this.bottomLineEnd.Y, null, null);
				}
				else if (this.bottomLineStart.Y != this._getRectangle().bottom)
				{
					surface.drawLine(this.bottomLineStart.X, this.bottomLineStart.Y, this.bottomLineEnd.X, this.bottomLineEnd.Y + ChartDataLoader.GetDoubleValue(1), null, null);
				}
			}
			// A body with non-zero height is drawn as a rectangle; a flat body, as set when only
			// open or only close is known, is drawn as a horizontal line across its width at Top.
			if (this._getRectangle().height != ChartDataLoader.GetDoubleValue(0))
			{
				surface.drawRect(this._getRectangle().Left, this._getRectangle().Top, this._getRectangle().width, this._getRectangle().height, null, null);
				return;
			}
			surface.drawLine(this._getRectangle().Left, this._getRectangle().Top, this._getRectangle().Left + this._getRectangle().width, this._getRectangle().Top, null, null);
		}

		/// <summary>
		/// Returns true when any segment built by _refresh contains the point; before the first
		/// _refresh, or after a _refresh that cleared the segments, it always returns false.
		/// </summary>
		public bool _contains(IPoint point)
		{
			foreach (IRectangle segment in this.segments)
			{
				if (segment.contains(point))
				{
					return true;
				}
			}
			return false;
		}

		public bool _cutOff()
		{
			return false;
		}

		/// <summary>
		/// Answers only for the element's own z level. The first segment in list order that
		/// contains the point decides the description. When the predicate rejects the result, the
		/// method returns null rather than falling back to the base hit test; a point outside every
		/// segment is passed on to base._hitTest.
		/// </summary>
		public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
		{
			if (this._zLevel != zLevel)
			{
				return null;
			}
			for (int i = ChartDataLoader.GetIntValue(0); i < this.segments.Count; i += ChartDataLoader.GetIntValue(1))
			{
				IRectangle segment = ArrayExtensions.Get<IRectangle>(this.segments, i);
				if (segment != null && segment.contains(point))
				{
					double? open = this.model._getOpen();
					double? close = this.model._getClose();
					double openValue = (open == null) ? ChartDataLoader.GetDoubleValue(0) : open.Value;
					// The bar counts as falling when open is greater than close; a missing open or
					// close is replaced by a ChartDataLoader value before the comparison.
					bool isFalling = openValue > ((close == null) ? ChartDataLoader.GetDoubleValue(0) : close.Value);
					string description = null;
					// The case labels are positions in the segment list, while _refresh fills
					// those positions through ChartDataLoader indices, so a change on either side
					// must be checked against the other. For the two body positions, the
					// description swaps depending on whether the bar is falling.
					switch (i)
					{
					case 0:
						description = "średnie wartości skrajnych od otwarcia i zamknięcia";
						break;
					case 1:
						description = (isFalling ? "Minimalne zamknięcie" : "Maksymalne otwarcie");
						break;
					case 2:
						description = (isFalling ? "Maksymalne otwarcie" : "Minimalne zamknięcie");
						break;
					case 3:
						description = "Najniższy (szary)";
						break;
					}
					PlotElementInfo info = new PlotElementInfo(point, this, this, ElementType.OhlcBar, description);
					if (predicate != null && !predicate.predicate(info))
					{
						return null;
					}
					return info;
				}
			}
			return base._hitTest(point, zLevel, predicate);
		}

		/// <summary>
		/// Calls _refresh first so that the segments and hitBounds used by the tracker builders
		/// match the current rectangle, then collects the trackers built for each tracker
		/// configured on the plot; null or empty results are skipped.
		/// </summary>
		public override List<IHitTracker> _tracker()
		{
			List<IHitTracker> trackers = new List<IHitTracker>();
			this._refresh();
			foreach (ITracker tracker in this.GetPlotDefinition()._plotConfigOption.trackers)
			{
				List<IHitTracker> list = this.CreateTrackers(tracker);
				if (list != null && list.Count > ChartDataLoader.GetIntValue(0))
				{
					ArrayExtensions.forEach<IHitTracker>(list, delegate(IHitTracker item)
					{
						IHitTracker[] items = new IHitTracker[ChartDataLoader.GetIntValue(1)];
						items[ChartDataLoader.GetIntValue(0)] = item;
						ArrayExtensions.Push<IHitTracker>(trackers, items);
					});
				}
			}
			return trackers;
		}

		/// <summary>
		/// Trackers are built only when the x axis view implements IAxisLabelMeasure, and only for
		/// the Cross and Level types; any other case returns null, which _tracker skips.
		/// </summary>
		private List<IHitTracker> CreateTrackers(ITracker tracker)
		{
			if ((this._getPlotView() as ICartesianPlotView)._xAxisView() is IAxisLabelMeasure)
			{
				if (tracker.type == TrackerType.Cross)
				{
					return this.CreateCrossTrackers(tracker);
				}
				if (tracker.type == TrackerType.Level)
				{
					return this.CreateLevelTrackers(tracker);
				}
			}
			return null;
		}

		/// <summary>
		/// Builds one line for each of four segments, positioned at their outer edges; the two
		/// outer segments' edges are pushed out by a ChartDataLoader value. With swapped axes the
		/// positions are x coordinates, taken from the right and left edges; otherwise they are y
		/// coordinates, taken from the top and bottom edges. Null lines are filtered out of the
		/// result.
		/// </summary>
		private List<IHitTracker> CreateCrossTrackers(ITracker tracker)
		{
			LineShape2 first;
			LineShape2 second;
			LineShape2 third;
			LineShape2 fourth;
			IRectangle upperSegment = ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(0));
			IRectangle lowerSegment = ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(14));
			IRectangle upperBodySegment = ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(1));
			IRectangle lowerBodySegment = ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(3));
			if (this.IsSwappedAxes())
			{
				first = this.CreateTrackerLine(upperSegment, tracker, upperSegment.right + ChartDataLoader.GetDoubleValue(36));
				second = this.CreateTrackerLine(lowerSegment, tracker, lowerSegment.Left - ChartDataLoader.GetDoubleValue(36));
				third = this.CreateTrackerLine(upperBodySegment, tracker, upperBodySegment.right);
				fourth = this.CreateTrackerLine(lowerBodySegment, tracker, lowerBodySegment.Left);
			}
			else
			{
				first = this.CreateTrackerLine(upperSegment, tracker, upperSegment.Top + ChartDataLoader.GetDoubleValue(36));
				second = this.CreateTrackerLine(lowerSegment, tracker, lowerSegment.bottom - ChartDataLoader.GetDoubleValue(36));
				third = this.CreateTrackerLine(upperBodySegment, tracker, upperBodySegment.Top);
				fourth = this.CreateTrackerLine(lowerBodySegment, tracker, lowerBodySegment.bottom);
			}
			List<IHitTracker> lines = new List<IHitTracker>();
			lines.Add(first);
			lines.Add(second);
			lines.Add(third);
			lines.Add(fourth);
			return ArrayExtensions.filter<IHitTracker>(lines, line => line != null);
		}

		/// <summary>
		/// Builds a single line through hitBounds, which the _tracker call to _refresh has just
		/// rebuilt. Without swapped axes the line is vertical and spans the x axis plot rectangle
		/// from top to bottom; with swapped axes it is horizontal and spans that rectangle from
		/// left to right.
		/// </summary>
		private List<IHitTracker> CreateLevelTrackers(ITracker tracker)
		{
			IRectangle rectangle = this.hitBounds;
			IAxisLabelMeasure axis = (this._getPlotView() as ICartesianPlotView)._xAxisView() as IAxisLabelMeasure;
			List<IHitTracker> result = new List<IHitTracker>();
			Point2D start;
			Point2D end;
			if (!this.IsSwappedAxes())
			{
				double x = rectangle.Left + rectangle.width / ChartDataLoader.GetDoubleValue(16);
				start = new Point2D(x, axis._plotRect().Top);
				end = new Point2D(x, axis._plotRect().bottom);
			}
			else
			{
				double y = rectangle.Top + rectangle.height / ChartDataLoader.GetDoubleValue(16);
				start = new Point2D(axis._plotRect().Left, y);
				end = new Point2D(axis._plotRect().right, y);
			}
			IHitTracker[] items = new IHitTracker[ChartDataLoader.GetIntValue(1)];
			items[ChartDataLoader.GetIntValue(0)] = new LineShape2(tracker, start, end, rectangle);
			ArrayExtensions.Push<IHitTracker>(result, items);
			return result;
		}

		/// <summary>
		/// Unlike the level tracker, the cross line runs horizontally at y = position across the
		/// plot rectangle when the axes are not swapped, and vertically at x = position when they
		/// are. The segment is passed to LineShape2 together with the line.
		/// </summary>
		private LineShape2 CreateTrackerLine(IRectangle segment, ITracker tracker, double position)
		{
			IAxisLabelMeasure axis = (this._getPlotView() as ICartesianPlotView)._xAxisView() as IAxisLabelMeasure;
			Point2D point;
			Point2D point2;
			if (this.IsSwappedAxes())
			{
				point = new Point2D(position, axis._plotRect().Top);
				point2 = new Point2D(position, axis._plotRect().bottom);
			}
			else
			{
				point = new Point2D(axis._plotRect().Left, position);
				point2 = new Point2D(axis._plotRect().right, position);
			}
			return new LineShape2(tracker, point, point2, segment);
		}

		/// <summary>
		/// Builds adorner points from the body corners and the line starts. A null additionalKind
		/// includes both the "highlow" and the "openclose" sets; either name on its own includes
		/// only its set, and any other value adds no points. A falling bar (open &gt; close) puts
		/// its high-low corners on the Top edge and its open-close corners on the bottom edge; a
		/// rising bar swaps them.
		/// </summary>
		protected override List<IPoint> CreateAdornerLocations()
		{
			string text = this.additionalKind;
			IRectangle rectangle = this._getRectangle();
			List<IPoint> result = new List<IPoint>();
			if (rectangle != null)
			{
				// These values come from the base class's Open and close members, not from the
				// model used by layout and hit testing; a missing value is replaced by a
				// ChartDataLoader value.
				double openValue = this.Open.HasValue ? this.Open.Value : ChartDataLoader.GetDoubleValue(0);
				double closeValue = this.close.HasValue ? this.close.Value : ChartDataLoader.GetDoubleValue(0);
				if (text == null || text == "highlow")
				{
					if (openValue > closeValue)
					{
						IPoint[] first = new IPoint[ChartDataLoader.GetIntValue(1)];
						first[ChartDataLoader.GetIntValue(0)] = new Point2D(rectangle.Left, rectangle.Top);
						ArrayExtensions.Push<IPoint>(result, first);
						IPoint[] second = new IPoint[ChartDataLoader.GetIntValue(1)];
						second[ChartDataLoader.GetIntValue(0)] = new Point2D(rectangle.right, rectangle.Top);
						ArrayExtensions.Push<IPoint>(result, second);
					}
					else
					{
						IPoint[] first = new IPoint[ChartDataLoader.GetIntValue(1)];
						first[ChartDataLoader.GetIntValue(0)] = new Point2D(rectangle.right, rectangle.bottom);
						ArrayExtensions.Push<IPoint>(result, first);
						IPoint[] second = new IPoint[ChartDataLoader.GetIntValue(1)];
						second[ChartDataLoader.GetIntValue(0)] = new Point2D(rectangle.Left, rectangle.bottom);
						ArrayExtensions.Push<IPoint>(result, second);
					}
				}
				if (text == null || text == "openclose")
				{
					if (openValue > closeValue)
					{
						IPoint[] first = new IPoint[ChartDataLoader.GetIntValue(1)];
						first[ChartDataLoader.GetIntValue(0)] = new Point2D(rectangle.right, rectangle.bottom);
						ArrayExtensions.Push<IPoint>(result, first);
						IPoint[] second = new IPoint[ChartDataLoader.GetIntValue(1)];
						second[ChartDataLoader.GetIntValue(0)] = new Point2D(rectangle.Left, rectangle.bottom);
						ArrayExtensions.Push<IPoint>(result, second);
					}
					else
					{
						IPoint[] first = new IPoint[ChartDataLoader.GetIntValue(1)];
						first[ChartDataLoader.GetIntValue(0)] = new Point2D(rectangle.Left, rectangle.Top);
						ArrayExtensions.Push<IPoint>(result, first);
						IPoint[] second = new IPoint[ChartDataLoader.GetIntValue(1)];
						second[ChartDataLoader.GetIntValue(0)] = new Point2D(rectangle.right, rectangle.Top);
						ArrayExtensions.Push<IPoint>(result, second);
					}
				}
			}
			// The line starts are cloned so that adorners never share a point object with the
			// element's own geometry, and they are added only for a null or "highlow"
			// additionalKind.
			IPoint topLineStart = this._getTopLineStart();
			IPoint topLineEnd = this._getTopLineEnd();
			if (topLineStart != null && topLineEnd != null && (text == null || text == "highlow"))
			{
				IPoint[] points = new IPoint[ChartDataLoader.GetIntValue(1)];
				points[ChartDataLoader.GetIntValue(0)] = topLineStart.clone();
				ArrayExtensions.Push<IPoint>(result, points);
			}
			IPoint bottomLineStart = this._getBottomLineStart();
			IPoint bottomLineEnd = this._getBottomLineEnd();
			if (bottomLineStart != null && bottomLineEnd != null && (text == null || text == "highlow"))
			{
				IPoint[] points = new IPoint[ChartDataLoader.GetIntValue(1)];
				points[ChartDataLoader.GetIntValue(0)] = bottomLineStart.clone();
				ArrayExtensions.Push<IPoint>(result, points);
			}
			return result;
		}

		/// <summary>
		/// Creates a label layout only when the element has a data label text holder; otherwise
		/// there is no label view.
		/// </summary>
		public override ILabelView _createDataLabelView(DataLabelOptions2 options)
		{
			ITextHolder dataLabel = this._dataLabel();
			if (dataLabel != null)
			{
				return new DataLabelLayout(this, dataLabel, options);
			}
			return null;
		}

		/// <summary>
		/// Splits the area around the bar into four stacked hit rectangles, running from the padded
		/// extreme of the lines down through the body to the other padded extreme, and stores their
		/// overall bounds in hitBounds.
		/// </summary>
		public void _refresh()
		{
			IRectangle rectangle = this._getRectangle();
			bool isEmpty = ChartDataLoader.GetIntValue(0) != 0;
			double upperTop = rectangle.Top;
			double lowerBottom = rectangle.bottom;
			double bodyTop = upperTop;
			double bodyMiddle = rectangle.Top + rectangle.height / ChartDataLoader.GetDoubleValue(16);
			double bodyBottom = rectangle.bottom;
			List<double> tops = new List<double>();
			List<double> bottoms = new List<double>();
			// Both tops and bottoms receive the Y values of both lines, so the later min of tops
			// and max of bottoms give the outermost line coordinates whatever direction the y axis
			// runs.
			if (this.topLineStart != null && this.topLineEnd != null)
			{
				double[] topValues = new double[ChartDataLoader.GetIntValue(3)];
				topValues[ChartDataLoader.GetIntValue(0)] = this.topLineStart.Y;
				topValues[ChartDataLoader.GetIntValue(1)] = this.topLineEnd.Y;
				ArrayExtensions.Push<double>(tops, topValues);
				double[] bottomValues = new double[ChartDataLoader.GetIntValue(3)];
				bottomValues[ChartDataLoader.GetIntValue(0)] = this.topLineStart.Y;
				bottomValues[ChartDataLoader.GetIntValue(1)] = this.topLineEnd.Y;
				ArrayExtensions.Push<double>(bottoms, bottomValues);
			}
			if (this.bottomLineStart != null && this.bottomLineEnd != null)
			{
				double[] topValues = new double[ChartDataLoader.GetIntValue(3)];
				topValues[ChartDataLoader.GetIntValue(0)] = this.bottomLineEnd.Y;
				topValues[ChartDataLoader.GetIntValue(1)] = this.bottomLineStart.Y;
				ArrayExtensions.Push<double>(tops, topValues);
				double[] bottomValues = new double[ChartDataLoader.GetIntValue(3)];
				bottomValues[ChartDataLoader.GetIntValue(0)] = this.bottomLineEnd.Y;
				bottomValues[ChartDataLoader.GetIntValue(1)] = this.bottomLineStart.Y;
				ArrayExtensions.Push<double>(bottoms, bottomValues);
			}
			// A rectangle with zero size and zero position counts as having no body. If any line
			// endpoint is missing, the segments are cleared and the method returns without
			// updating hitBounds. Otherwise each segment is a narrow rectangle around the upper
			// line's x, and the three body boundaries collapse onto the midpoint between the
			// outermost line values.
			if (rectangle.height == ChartDataLoader.GetDoubleValue(0) && rectangle.width == ChartDataLoader.GetDoubleValue(0) && rectangle.Top == ChartDataLoader.GetDoubleValue(0) && rectangle.Left == ChartDataLoader.GetDoubleValue(0))
			{
				isEmpty = ChartDataLoader.GetIntValue(1) != 0;
				if (this.topLineStart == null || this.topLineEnd == null || this.bottomLineStart == null || this.bottomLineEnd == null)
				{
					this.segments = new List<IRectangle>();
					return;
				}
				Rectangle item = new Rectangle(this.topLineStart.X - ChartDataLoader.GetDoubleValue(36), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(37), ChartDataLoader.GetDoubleValue(0));
				this.segments = new List<IRectangle>
				{
					item.clone(),
					item.clone(),
					item.clone(),
					item.clone()
				};
				double middle = MathHelper.min(ArrayExtensions.toArray<double>(tops)) + MathHelper.abs(new double?(MathHelper.max(ArrayExtensions.toArray<double>(bottoms)) - MathHelper.min(ArrayExtensions.toArray<double>(tops)))) / ChartDataLoader.GetDoubleValue(16);
				bodyBottom = middle;
				bodyMiddle = middle;
				bodyTop = middle;
			}
			else
			{
				this.segments = new List<IRectangle>
				{
					rectangle.clone(),
					rectangle.clone(),
					rectangle.clone(),
					rectangle.clone()
				};
			}
			// When there is a body, its Top and bottom join the extremes, so the padded range
			// always covers the rectangle as well.
			if (!isEmpty)
			{
				double[] topValues = new double[ChartDataLoader.GetIntValue(1)];
				topValues[ChartDataLoader.GetIntValue(0)] = rectangle.Top;
				ArrayExtensions.Push<double>(tops, topValues);
				double[] bottomValues = new double[ChartDataLoader.GetIntValue(1)];
				bottomValues[ChartDataLoader.GetIntValue(0)] = rectangle.bottom;
				ArrayExtensions.Push<double>(bottoms, bottomValues);
			}
			// Example: lines at Y 20 to 40 and 70 to 90 with a body from 40 to 70 give a minimum
			// top of 20 and a maximum bottom of 90, each then pushed outward by the padding value.
			upperTop = MathHelper.min(ArrayExtensions.toArray<double>(tops)) - ChartDataLoader.GetDoubleValue(36);
			lowerBottom = MathHelper.max(ArrayExtensions.toArray<double>(bottoms)) + ChartDataLoader.GetDoubleValue(36);
			ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(0)).Top = upperTop;
			ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(0)).height = bodyTop - upperTop;
			ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(1)).Top = bodyTop;
			ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(1)).height = bodyMiddle - bodyTop;
			ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(3)).Top = bodyMiddle;
			ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(3)).height = bodyBottom - bodyMiddle;
			ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(14)).Top = bodyBottom;
			ArrayExtensions.Get<IRectangle>(this.segments, ChartDataLoader.GetIntValue(14)).height = lowerBottom - bodyBottom;
			double height = lowerBottom - upperTop;
			// hitBounds keeps the rectangle's horizontal extent, not the narrow segment width used
			// when there is no body.
			this.hitBounds = new Rectangle(rectangle.Left, upperTop, rectangle.width, height);
		}

		/// <summary>
		/// Returns the smallest rectangle that covers the body and all four line endpoints.
		/// Example: body (100, 40, 12, 30), upper line (106, 20) to (106, 40) and lower line (106,
		/// 90) to (106, 70) give (100, 20, 12, 70).
		/// </summary>
		public override IRectangle _getOutlineRectangle()
		{
			IRectangle rectangle = this._getRectangle();
			double left = rectangle.Left;
			double top = rectangle.Top;
			double right = rectangle.right;
			double bottom = rectangle.bottom;
			IPoint topStart = this.topLineStart;
			IPoint topEnd = this.topLineEnd;
			if (topStart != null && topEnd != null)
			{
				double[] lefts = new double[ChartDataLoader.GetIntValue(14)];
				lefts[ChartDataLoader.GetIntValue(0)] = left;
				lefts[ChartDataLoader.GetIntValue(1)] = topStart.X;
				lefts[ChartDataLoader.GetIntValue(3)] = topEnd.X;
				left = MathHelper.min(lefts);
				double[] rights = new double[ChartDataLoader.GetIntValue(14)];
				rights[ChartDataLoader.GetIntValue(0)] = right;
				rights[ChartDataLoader.GetIntValue(1)] = topStart.X;
				rights[ChartDataLoader.GetIntValue(3)] = topEnd.X;
				right = MathHelper.max(rights);
				double[] tops = new double[ChartDataLoader.GetIntValue(14)];
				tops[ChartDataLoader.GetIntValue(0)] = top;
				tops[ChartDataLoader.GetIntValue(1)] = topStart.Y;
				tops[ChartDataLoader.GetIntValue(3)] = topEnd.Y;
				top = MathHelper.min(tops);
				double[] bottoms = new double[ChartDataLoader.GetIntValue(14)];
				bottoms[ChartDataLoader.GetIntValue(0)] = bottom;
				bottoms[ChartDataLoader.GetIntValue(1)] = topStart.Y;
				bottoms[ChartDataLoader.GetIntValue(3)] = topEnd.Y;
				bottom = MathHelper.max(bottoms);
			}
			IPoint bottomStart = this.bottomLineStart;
			IPoint bottomEnd = this.bottomLineEnd;
			if (bottomStart != null && bottomEnd != null)
			{
				double[] lefts = new double[ChartDataLoader.GetIntValue(14)];
				lefts[ChartDataLoader.GetIntValue(0)] = left;
				lefts[ChartDataLoader.GetIntValue(1)] = bottomStart.X;
				lefts[ChartDataLoader.GetIntValue(3)] = bottomEnd.X;
				left = MathHelper.min(lefts);
				double[] tops = new double[ChartDataLoader.GetIntValue(14)];
				tops[ChartDataLoader.GetIntValue(0)] = top;
				tops[ChartDataLoader.GetIntValue(1)] = bottomStart.Y;
				tops[ChartDataLoader.GetIntValue(3)] = bottomEnd.Y;
				top = MathHelper.min(tops);
				double[] rights = new double[ChartDataLoader.GetIntValue(14)];
				rights[ChartDataLoader.GetIntValue(0)] = right;
				rights[ChartDataLoader.GetIntValue(1)] = bottomStart.X;
				rights[ChartDataLoader.GetIntValue(3)] = bottomEnd.X;
				right = MathHelper.max(rights);
				double[] bottoms = new double[ChartDataLoader.GetIntValue(14)];
				bottoms[ChartDataLoader.GetIntValue(0)] = bottom;
				bottoms[ChartDataLoader.GetIntValue(1)] = bottomStart.Y;
				bottoms[ChartDataLoader.GetIntValue(3)] = bottomEnd.Y;
				bottom = MathHelper.max(bottoms);
			}
			return new Rectangle(left, top, right - left, bottom - top);
		}

		/// <summary>
		/// "IAnnotationContainer" resolves to the element itself and "ICtvDesigner" resolves to its
		/// drawables collection; every other name goes to the base class.
		/// </summary>
		public override IInterfaceQuery queryInterface(string name)
		{
			if (name == "IAnnotationContainer")
			{
				return this;
			}
			if (name == "ICtvDesigner")
			{
				return this.drawables;
			}
			return base.queryInterface(name);
		}

		public const double __padding = 10.0;

		/// <summary>
		/// Four hit rectangles rebuilt by _refresh; the list is empty before the first refresh, and
		/// again when there is no body and some line endpoint is missing.
		/// </summary>
		private List<IRectangle> segments;

		/// <summary>
		/// Padded bounds of all segments; null until a _refresh first reaches its end.
		/// </summary>
		private IRectangle hitBounds;

		/// <summary>
		/// The line endpoints are stored in surface coordinates and are null until layout sets
		/// them; only clones of points passed to the setters are kept.
		/// </summary>
		private IPoint topLineStart;

		private IPoint topLineEnd;

		private IPoint bottomLineStart;

		private IPoint bottomLineEnd;

		/// <summary>
		/// Holds this element as its only drawable; RenderContent flushes it and queryInterface
		/// hands it out for "ICtvDesigner".
		/// </summary>
		private readonly ElementCollection drawables;
	}
}
