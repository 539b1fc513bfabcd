/*
 * Lays out, hit-tests and draws one funnel segment of a chart as a six-corner polygon.
 * ResetLayoutData turns the point's x and y domain ranges, the plot's bar top and bottom widths
 * and its neck height into axis coordinates. It builds a TrapezoidShape, stores it, and calls
 * _refresh, which copies the corners and bounds into the coordinate lists that _contains, _shape,
 * CreateAdornerLocations and Draw read. If any domain bound is null or NaN, layout stores nothing
 * new and marks the view invisible. Draw therefore has a polygon to paint only after a successful
 * layout.
 */
using System;
using GrapeCity.ActiveReports.Core.Rdl.I;
using GrapeCity.ActiveReports.Core.Rendering;
using System.Collections.Generic;
using System.Linq;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
/// <summary>
/// Funnel point view on the bar-series base; once a funnel polygon is stored, it replaces the base
/// rectangle for shape and hit testing.
/// </summary>
internal class FunnelSeriesView: BarSeriesBase<ICartesianPointDataModel>, IFunnelPointView, IBaseLinePointView , IStackPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider, IOffsetPoint, IDataPointValue, IChartItem
{
	public FunnelSeriesView(ICartesianSeriesView seriesView, ICartesianPointDataModel model, int index, IPointStyleBuilder styleBuilder) : base(seriesView, model, index, styleBuilder) { }

	/// <summary>
	/// Until ResetLayoutData stores a polygon, the base class shape is used.
	/// </summary>
	public override IShape _shape()
	{
		if (funnelPolygon != null)
		{
			return new PolygonShape2(funnelPolygon.points);
		}
		return base._shape();
	}

	/// <summary>
	/// Null until the first successful layout; read by _shape, Draw and _refresh.
	/// </summary>
	private TrapezoidShape funnelPolygon = null;
	public TrapezoidShape _getFunnelPolygon()
	{
		return funnelPolygon;
	}
	public void _setFunnelPolygon(TrapezoidShape polygon)
	{
		funnelPolygon = polygon;
	}
	private double? xOffsetValue;
	/// <summary>
	/// Per-point override of the group's x offset; when null, ScaleXOffset uses the group value,
	/// and either value is a fraction multiplied by the segment width.
	/// </summary>
	public double? xOffset
	{
		get
		{
			return xOffsetValue;
		}
		set
		{
			xOffsetValue = value;
		}
	}

	private double? yOffsetValue;
	/// <summary>
	/// Per-point override of the group's y offset; unlike x, ScaleYOffset adds it to the y
	/// coordinate without scaling.
	/// </summary>
	public double? yOffset
	{
		get
		{
			return yOffsetValue;
		}
		set
		{
			yOffsetValue = value;
		}
	}

	/// <summary>
	/// Tests the point against the vertex lists that _refresh fills from the funnel polygon.
	/// </summary>
	public override bool _contains(IPoint point)
	{
		return PolygonHelper.ContainsPointXY(point, _getXs(), _getYs());
	}


	public override void Draw(IRenderSurface surface, IRenderState state)
	{
		base.Draw(surface, state);

		var p = _getFunnelPolygon();

		if (p != null)
		{
			IMargins strokeWidth = _getStrokeWidth(state);
			// With no widths, or all four equal, a single polygon call paints the segment with the
			// surface's current stroke.
			if (strokeWidth == null || (strokeWidth.top == strokeWidth.right && strokeWidth.top == strokeWidth.bottom && strokeWidth.top == strokeWidth.left))
			{
				surface.drawPolygon(_getXs(), _getYs(), null, null);
			}
			else
			{
				// With differing side widths, the polygon is filled with stroke width zero inside
				// beginTransform/restoreTransform, and DrawBorders then strokes each side with its
				// own width.
				surface.beginTransform();
				surface.strokeWidth = 0.0;
				surface.drawPolygon(_getXs(), _getYs(), null, null);
				surface.restoreTransform();
				DrawBorders(surface, p, strokeWidth);
			}
		}

	}

	/// <summary>
	/// Precedence, lowest to highest: style width, then the selected or unselected width, then the
	/// selected width set through the API, then the hover width. The selection widths apply only
	/// when the plot area has a selection.
	/// </summary>
	public IMargins _getStrokeWidth(IRenderState state)
	{
		IMargins result = _getStyleStrokeWidth();
		if (state.hasSelectionInPlotArea)
		{
			if (_isSelected())
			{
				IMargins selectedStrokeWidth = _getSelectedStyleStrokeWidth();
				if (selectedStrokeWidth != null)
				{
					result = selectedStrokeWidth;
				}
				IMarkerStyle apiSelectedStyle = state.apiSelectedStyle;
				if (apiSelectedStyle != null && apiSelectedStyle.strokeWidth != null)
				{
					result = apiSelectedStyle.strokeWidth;
				}
			}
			else
			{
				IMargins unselectedStrokeWidth = _getUnselectedStyleStrokeWidth();
				if (unselectedStrokeWidth != null)
				{
					result = unselectedStrokeWidth;
				}
			}
		}
		if (_isHover() && GetPlotDefinition()._plotConfigOption.hoverStyle.strokeWidth != null)
		{
			result = GetPlotDefinition()._plotConfigOption.hoverStyle.strokeWidth;
		}
		return result;
	}

	/// <summary>
	/// Pairs Xs and Ys up to the shorter list and keeps each distinct point once, so repeated
	/// corners give one adorner each; six corners with two repeats give four adorners.
	/// </summary>
	protected override List<IPoint> CreateAdornerLocations()
	{
		var xpos = _getXs();
		var ypos = _getYs();
		var length = (int) (MathHelper.smaller(xpos.Count , ypos.Count));
		var list = new List<IPoint>();
		for (var i = 0; i < length; i++)
		{
			var a = new Point2D(xpos.ElementAt(i), ypos.ElementAt(i));
			if (!list.Any(b => (b.X == a.X && b.Y == a.Y)))
				ArrayExtensions.Push<IPoint>(list, a);
		}

		return list;
	}

	/// <summary>
	/// Strokes the top edge, the bottom edge, and two sides that each run through a neck corner; an
	/// edge whose width is zero or negative is skipped. The physical side used for c.left and
	/// c.right depends on swapped axes and on whether reversed equals positive. For example, with
	/// unswapped axes and reversed == positive, c.left strokes the right-hand corners. The surface
	/// keeps the last width set here.
	/// </summary>
	private void DrawBorders(IRenderSurface surface, TrapezoidShape b, IMargins c)
	{
		bool reversed = _reversed();
		bool positive = _isPositive();


		if (b != null && c != null)
		{
			if (c.top > 0)
			{
				surface.strokeWidth = c.top;
				surface.drawLine(b.leftTop.X, b.leftTop.Y, b.rightTop.X, b.rightTop.Y, null, null);
			}
			if (c.bottom > 0)
			{
				surface.strokeWidth = c.bottom;
				surface.drawLine(b.leftBottom.X, b.leftBottom.Y, b.rightBottom.X, b.rightBottom.Y, null, null);
			}
			if (c.left > 0)
			{
				surface.strokeWidth = c.left;
				if (IsSwappedAxes())
				{
					if (reversed == positive)
					{
						surface.drawLine(b.leftTop.X, b.leftTop.Y, b.leftNeck.X, b.leftNeck.Y, null, null);
						surface.drawLine(b.leftNeck.X, b.leftNeck.Y, b.leftBottom.X, b.leftBottom.Y, null, null);
					}
					else
					{
						surface.drawLine(b.rightTop.X, b.rightTop.Y, b.rightNeck.X, b.rightNeck.Y, null, null);
						surface.drawLine(b.rightNeck.X, b.rightNeck.Y, b.rightBottom.X, b.rightBottom.Y, null, null);
					}
				}
				else
				{
					if (reversed == positive)
					{
						surface.drawLine(b.rightTop.X, b.rightTop.Y, b.rightNeck.X, b.rightNeck.Y, null, null);
						surface.drawLine(b.rightNeck.X, b.rightNeck.Y, b.rightBottom.X, b.rightBottom.Y, null, null);
					}
					else
					{
						surface.drawLine(b.leftTop.X, b.leftTop.Y, b.leftNeck.X, b.leftNeck.Y, null, null);
						surface.drawLine(b.leftNeck.X, b.leftNeck.Y, b.leftBottom.X, b.leftBottom.Y, null, null);
					}
				}

			}

			if (c.right > 0)
			{
				surface.strokeWidth = c.right;
				if (IsSwappedAxes())
				{
					if (reversed == positive)
					{
						surface.drawLine(b.rightTop.X, b.rightTop.Y, b.rightNeck.X, b.rightNeck.Y, null, null);
						surface.drawLine(b.rightNeck.X, b.rightNeck.Y, b.rightBottom.X, b.rightBottom.Y, null, null);
					}
					else
					{
						surface.drawLine(b.leftTop.X, b.leftTop.Y, b.leftNeck.X, b.leftNeck.Y, null, null);
						surface.drawLine(b.leftNeck.X, b.leftNeck.Y, b.leftBottom.X, b.leftBottom.Y, null, null);
					}
				}
				else
				{
					if (reversed == positive)
					{
						surface.drawLine(b.leftTop.X, b.leftTop.Y, b.leftNeck.X, b.leftNeck.Y, null, null);
						surface.drawLine(b.leftNeck.X, b.leftNeck.Y, b.leftBottom.X, b.leftBottom.Y, null, null);
					}
					else
					{
						surface.drawLine(b.rightTop.X, b.rightTop.Y, b.rightNeck.X, b.rightNeck.Y, null, null);
						surface.drawLine(b.rightNeck.X, b.rightNeck.Y, b.rightBottom.X, b.rightBottom.Y, null, null);
					}
				}

			}
		}
	}



/// <summary>
/// Does nothing when no polygon is stored, so the previous coordinates and rectangle remain.
/// </summary>
public void _refresh()
	{
		var p = _getFunnelPolygon();
		if (p != null)
		{
			_setXs(p.XValues);
			_setYs(p.YValues);
			_setRectangle(p._rectangle());
		}
	}

	/// <summary>
	/// Larger of the plot's top and bottom bar widths; ResetLayoutData uses it when the cluster
	/// width is missing or NaN.
	/// </summary>
	protected override double GetBarWidth()
	{
		IBarSeriesView plotView = _getPlotView() as IBarSeriesView;
		return MathHelper.larger(plotView._barBottom(), plotView._barTop());
	}

	protected override void ResetLayoutData(IRenderSurface surface, IRenderState state)
	{
		base.ResetLayoutData(surface, state);
		var seriesView = this;
		var d = seriesView._getXDomainValues(null);
		var e = seriesView._getYDomainValues();
		// Needs all four domain bounds non-null and non-NaN; otherwise control reaches _visible =
		// false, and any earlier polygon stays stored.
		if (d.MinValue != null && d.MaxValue != null && e.MinValue != null && e.MaxValue != null)
		{
			if (!DoubleHelper.isNaN(d.MinValue) && !DoubleHelper.isNaN(d.MaxValue) && !DoubleHelper.isNaN(e.MinValue) && !DoubleHelper.isNaN(e.MaxValue))
			{
				var c = EnumHelpers._toNonNullNumber(d.MinValue, 0.0);
				var f = EnumHelpers._toNonNullNumber(d.MaxValue, 0.0);
				// X position is the midpoint of the x domain, e.g. min 2 and max 4 give 3.
				seriesView._setXPos(c + (f - c) / 2.0);
				var h = GetCartesianGroupView();
				var i = _getPlotView() as IBarSeriesView;
				var j = h._xAxisView();
				var k = h._yAxisView();
				var l = i.__getClusterWidth(seriesView._getCartesianSeriesView()._getCartesianSeriesDataModel());
				if (DoubleHelper.isNaN(l) || !l.HasValue)
				{
					l = GetBarWidth();
				}
				// The neck value lies at fraction _neckHeight of the y range above its minimum,
				// e.g. range 0..100 with neck 0.3 gives 30.
				var m = (double) ((e.MaxValue - e.MinValue) * i._neckHeight() + e.MinValue);
				// Top and bottom widths become fractions of the cluster width, e.g. barTop 60,
				// barBottom 20 and width 60 give 1 and about 0.33. _getXDomainValues turns these
				// into the top edge range q and the bottom edge range r.
				var o = i._barTop() / l.Value;
				var p = i._barBottom() / l.Value;

				IScaleRange q = seriesView._getXDomainValues(o);
				IScaleRange r = seriesView._getXDomainValues(p);

				// For stacked groups, the neck is measured from the baseline to the extreme
				// stacked value v1: the maximum when the y range ascends, otherwise the minimum.
				if (h._isStack())
				{
					//堆叠
					var s = i._getBaseLineValue();
					var values = i._getStackedValueByPoint(seriesView);
					var v1 = (e.MaxValue >= e.MinValue) ? MathHelper.max(values.ToArray()) : MathHelper.min(values.ToArray());
					m = (v1 - s) * i._neckHeight() + s;

					double xmax = q.MaxValue != null ? (double) q.MaxValue : 0.0;
					double xmin = q.MinValue != null ? (double) q.MinValue : 0.0;

					var xwide = xmax - xmin;

					double ymax = r.MaxValue != null ? (double) r.MaxValue : 0.0;
					double ymin = r.MinValue != null ? (double) r.MinValue : 0.0;

					var ywide = ymax - ymin;

					// Rate at which the edge width changes per unit of value between neck and v1,
					// built from the difference of the top and bottom widths times a value read
					// from ChartDataLoader.
					var neckHeight = (xwide - ywide) * ChartDataLoader.GetDoubleValue(29) / (v1 - m);

					// A segment whose top lies between the neck and v1 gets an interpolated top
					// width. A top at or inside the neck gets the bottom width, making the segment
					// a straight-sided block. The comparisons use absolute values.
					if (MathHelper.abs(e.MaxValue) > MathHelper.abs(m) && MathHelper.abs(e.MaxValue) < MathHelper.abs(v1))
					{
						var bottomValue = xwide > ywide ? ((e.MaxValue - m) * neckHeight * 2 + ywide) / xwide : ((e.MaxValue - m) * neckHeight * 2 + ywide) / ywide;
						q = seriesView._getXDomainValues(bottomValue);
					}
					else if (MathHelper.abs(e.MaxValue) <= MathHelper.abs(m))
					{
						q = seriesView._getXDomainValues(p);
					}

					// Same interpolation for the segment's bottom edge, which replaces r.
					if (MathHelper.abs(e.MinValue) > MathHelper.abs(m) && MathHelper.abs(e.MinValue) < MathHelper.abs(v1))
					{
						var bottomValue = xwide > ywide ? ((e.MinValue - m) * neckHeight * 2 + ywide) / xwide : ((e.MinValue - m) * neckHeight * 2 + ywide) / ywide;
						r = seriesView._getXDomainValues(bottomValue);
					}
				}

				// Edge ends ordered by domain value, then mapped to surface coordinates by the x
				// axis scale.
				var x1 = j._scaleModel._value(MathHelper.min(new double?[] { q.MaxValue, q.MinValue })).Value;
				var x2 = j._scaleModel._value(MathHelper.max(new double?[] { q.MaxValue, q.MinValue })).Value;
				var x3 = j._scaleModel._value(MathHelper.min(new double?[] { r.MaxValue, r.MinValue })).Value;
				var x4 = j._scaleModel._value(MathHelper.max(new double?[] { r.MaxValue, r.MinValue })).Value;

				// Surface positions of the segment's top, bottom and neck values.
				var y1 = k._scaleModel._value(e.MaxValue).Value;
				var y2 = k._scaleModel._value(e.MinValue).Value;
				var y3 = k._scaleModel._value(m).Value;


				// Strict test, so a neck exactly at either end of the range counts as outside.
				var isNeckInside = (m > MathHelper.min(new double?[] { e.MinValue, e.MaxValue }) && m < MathHelper.max(new double?[] { e.MinValue, e.MaxValue }));
				// Width of the wider edge; ScaleXOffset multiplies the x offset fraction by it.
				var dif = (i._barBottom() > i._barTop() ? x4 - x3 : x2 - x1);


				var xOffset = ScaleXOffset(h, dif);
				var yOffset = ScaleYOffset(h);


				// With swapped axes, the value position goes into X and the category position into
				// Y.
				var point1 = IsSwappedAxes() ? new Point2D(y1 + yOffset, x1 + xOffset) : new Point2D(x1 + xOffset, y1 + yOffset);
				var point2 = IsSwappedAxes() ? new Point2D(y1 + yOffset, x2 + xOffset) : new Point2D(x2 + xOffset, y1 + yOffset);
				var point3 = IsSwappedAxes() ? new Point2D(y3 + yOffset, x3 + xOffset) : new Point2D(x3 + xOffset, y3 + yOffset);
				var point4 = IsSwappedAxes() ? new Point2D(y3 + yOffset, x4 + xOffset) : new Point2D(x4 + xOffset, y3 + yOffset);
				var point5 = IsSwappedAxes() ? new Point2D(y2 + yOffset, x3 + xOffset) : new Point2D(x3 + xOffset, y2 + yOffset);
				var point6 = IsSwappedAxes() ? new Point2D(y2 + yOffset, x4 + xOffset) : new Point2D(x4 + xOffset, y2 + yOffset);



				// With the neck outside the range, corners repeat, leaving a four-corner shape
				// from the top corners to the bottom corners with no bend.
				var polygon = isNeckInside ?  new TrapezoidShape(point1, point2, point4, point6, point5, point3) : new TrapezoidShape(point1, point2, point2, point6, point5, point1);
				_setFunnelPolygon(polygon);

				_refresh();
				// Each successful layout appends this view to the plot view's visual view list.
				ArrayExtensions.Push<IView>(h._getCartesianPlotView()._visualViews, this);
				_visible = true;
				return;
			}
		}
		_visible = false;
	}

	/// <summary>
	/// Null or NaN offsets become 0, so the shift is zero; e.g. an offset of 0.1 with width 80
	/// shifts the segment by 8.
	/// </summary>
	protected double ScaleXOffset(ICartesianGroupView groupView, double width)
	{
		System.Nullable<double> d = (!this.xOffset.HasValue ? groupView._getXOffset() : this.xOffset);
		if (!(d != null && !DoubleHelper.isNaN(d)))
		{
			d = (new Func<double?>(delegate{
				return 0.0;
			}))();
		}
		return ((double) d * width);
	}

	/// <summary>
	/// Same fallback from this point's value to the group's value and then to 0, but the result is
	/// returned unscaled.
	/// </summary>
	protected double ScaleYOffset(ICartesianGroupView groupView)
	{
		System.Nullable<double> c = (!this.yOffset.HasValue ? groupView._getYOffset() : this.yOffset);
		if (!(c != null && !DoubleHelper.isNaN(c)))
		{
			c = (new Func<double?>(delegate{
				return 0.0;
			}))();
		}
		return ((double) c);
	}

	/// <summary>
	/// Labels and other attachments are positioned through a single rotated-rectangle agent.
	/// </summary>
	public override AttachmentAgentManager _getAttachmentAgentManager()
	{
		return new AttachmentAgentManager(new AttachmentAgent[] { new RotatedRectAttachmentAlt(this) });
	}

	/// <summary>
	/// No label view is created when the point has no data label text.
	/// </summary>
	public override ILabelView _createDataLabelView(DataLabelOptions2 options)
	{
		ITextHolder dataLabel = this._dataLabel();
		return !(dataLabel != null) ? null : new PieLabelRenderer(this, dataLabel, options);
	}
	/// <summary>
	/// Built on first request and cached; later layouts return the same instance without rebuilding
	/// it.
	/// </summary>
	public override IShape _backgroundShape()
	{
		if (this.backgroundShapeValue == null)
		{
			this.backgroundShapeValue = this.BuildRectangleShape();
		}
		return this.backgroundShapeValue;
	}
}





}
