/*
 * Lays out the data label of an OHLC point view. LayoutText stops early when the point lacks
 * high-low ends. Otherwise it measures the text, and ResolvePosition turns the configured text
 * position and placement into a concrete position by testing against the plot rectangle.
 * PlaceLabel then computes a text center plus start and end points clamped to the data-labels
 * rectangle and lays out the text view there. _isVisible defers to the base check only when
 * HasHighLow passes. The inherited pointView, __option and maxWidth feed every step.
 */
using RdlTextPosition = GrapeCity.DataVisualization.Options.TextPosition;
using RdlPlacement = GrapeCity.DataVisualization.Options.Placement;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataLabelView2 : LabelLayoutBase<IOhlcPointView>
	{
		public DataLabelView2(IOhlcPointView a, ITextHolder b, DataLabelOptions2 c)
			:base(a, b, c)
		{

		}

		/// <summary>
		/// a is the surface, b the render state, c the resolved position, d the placement, e the
		/// offset, f the measured text size and g the bounding rectangle. All three points start at
		/// the point rectangle's center and are moved per case.
		/// </summary>
		private void PlaceLabel(IRenderSurface a, IRenderState b, RdlTextPosition c, RdlPlacement d, double e, ISize f, IRectangle g)
		{
			IRectangle rectangle = pointView._getRectangle();
			IPoint highLowStart = pointView._highLowStart();
			IPoint highLowEnd = pointView._highLowEnd();
			IPoint textCenter = rectangle.center;
			IPoint endPoint = rectangle.center;
			IPoint startPoint = rectangle.center;
			// For this position only textCenter.X changes: it is clamped so the text, extending
			// f.width divided by the loader value on each side, stays inside g. Only one edge is
			// corrected per call, and the start and end points stay at the center.
			if ((int)c == ChartDataLoader.GetIntValue(3))
			{
				if (textCenter.X + f.width / ChartDataLoader.GetDoubleValue(16) > g.right)
				{
					textCenter.X = g.right - f.width / ChartDataLoader.GetDoubleValue(16);
				}
				else if (textCenter.X - f.width / ChartDataLoader.GetDoubleValue(16) < g.Left)
				{
					textCenter.X = g.Left + f.width / ChartDataLoader.GetDoubleValue(16);
				}
			}
			else
			{
				bool isInside = (int)c == ChartDataLoader.GetIntValue(14);
				// The side is chosen separately, so only the magnitude is used here; for example,
				// an offset of -5 becomes 5.
				if (e < ChartDataLoader.GetDoubleValue(0))
				{
					e = -e;
				}
				switch (d)
				{
					case RdlPlacement.Auto:
					case RdlPlacement.Top:
					case RdlPlacement.Bottom:
						// A nonzero atStart anchors both points at highLowStart.Y; zero anchors
						// them at highLowEnd.Y.
						int atStart = ((int)d == 0) ? ChartDataLoader.GetIntValue(1) : (((int)d == ChartDataLoader.GetIntValue(3)) ? 1 : 0);
						if (atStart != 0)
						{
							startPoint.Y = highLowStart.Y;
							endPoint.Y = highLowStart.Y;
						}
						else
						{
							startPoint.Y = highLowEnd.Y;
							endPoint.Y = highLowEnd.Y;
						}
						// When the anchor flag matches isInside, the end point moves by e toward
						// larger Y; otherwise it moves toward smaller Y. It is clamped so that
						// f.height still fits inside g, and textCenter lies beyond the end point
						// by the scaled height.
						if (atStart == (isInside ? 1 : 0))
						{
							endPoint.Y = endPoint.Y + e;
							if (endPoint.Y + f.height > g.bottom)
							{
								endPoint.Y = g.bottom - f.height;
							}
							textCenter.Y = endPoint.Y + f.height / ChartDataLoader.GetDoubleValue(16);
						}
						else
						{
							endPoint.Y = endPoint.Y - e;
							if (endPoint.Y - f.height < g.Top)
							{
								endPoint.Y = g.Top + f.height;
							}
							textCenter.Y = endPoint.Y - f.height / ChartDataLoader.GetDoubleValue(16);
						}
						break;
					case RdlPlacement.Left:
					case RdlPlacement.Right:
						// With isLeft the anchor is the rectangle's left edge at the open tick's
						// Y. Otherwise it is the right edge at the close tick's Y. If that tick is
						// null, Y stays at the center.
						bool isLeft = (int)d == ChartDataLoader.GetIntValue(1);
						if (isLeft)
						{
							startPoint.X = rectangle.Left;
							endPoint.X = startPoint.X;
							if (pointView._openStart() != null)
							{
								startPoint.Y = pointView._openStart().Y;
								endPoint.Y = startPoint.Y;
								textCenter.Y = startPoint.Y;
							}
						}
						else
						{
							startPoint.X = rectangle.right;
							endPoint.X = startPoint.X;
							if (pointView._closeStart() != null)
							{
								startPoint.Y = pointView._closeStart().Y;
								endPoint.Y = startPoint.Y;
								textCenter.Y = startPoint.Y;
							}
						}
						// This is the horizontal counterpart of the vertical case: it moves by e
						// toward larger X when isInside equals isLeft, else toward smaller X,
						// clamping against g using f.width.
						if (isInside == isLeft)
						{
							endPoint.X = endPoint.X + e;
							if (endPoint.X + f.width > g.right)
							{
								endPoint.X = g.right - f.width;
							}
							textCenter.X = endPoint.X + f.width / ChartDataLoader.GetDoubleValue(16);
						}
						else
						{
							endPoint.X = endPoint.X - e;
							if (endPoint.X - f.width < g.Left)
							{
								endPoint.X = g.Left + f.width;
							}
							textCenter.X = endPoint.X - f.width / ChartDataLoader.GetDoubleValue(16);
						}
						break;
				}
			}
			// The computed points go into the inherited fields. The layout rectangle keeps the
			// measured size and is offset from textCenter by the scaled width and height.
			_startPoint = startPoint;
			_textView()._layout(a, new Rectangle(textCenter.X - f.width / ChartDataLoader.GetDoubleValue(16), textCenter.Y - f.height / ChartDataLoader.GetDoubleValue(16), f.width, f.height), b);
			_endPoint = endPoint;
		}

		/// <summary>
		/// b is the placement, c the point rectangle, d the plot rectangle, e the offset and f the
		/// text size. Position value 3 passes through unchanged. Value 0 is resolved by a fit test
		/// against d. Value 14 keeps 14 for a non-negative e and yields 1 otherwise. Any other
		/// value does the reverse.
		/// </summary>
		private RdlTextPosition ResolvePosition(RdlTextPosition a, RdlPlacement b, IRectangle c, IRectangle d, double e, ISize f)
		{
			if ((int)a == ChartDataLoader.GetIntValue(3))
			{
				return (RdlTextPosition)ChartDataLoader.GetIntValue(3);
			}
			if ((int)a == 0)
			{
				bool isNegative = e < ChartDataLoader.GetDoubleValue(0);
				if (e < ChartDataLoader.GetDoubleValue(0))
				{
					e = -e;
				}
				IPoint highLowStart = pointView._highLowStart();
				IPoint center = c.center;
				// Vertical placements test from highLowStart.Y and horizontal ones from the center
				// X of c. A negative e flips which edge of d is tested and which result wins. For
				// example, with Top and e = 4, if highLowStart.Y - 4 - f.height falls above d.Top
				// the result is position 14, otherwise 1.
				switch (b)
				{
					case RdlPlacement.Auto:
					case RdlPlacement.Top:
						if (isNegative)
						{
							if (highLowStart.Y + e + f.height > d.bottom)
							{
								return (RdlTextPosition)ChartDataLoader.GetIntValue(1);
							}
							return (RdlTextPosition)ChartDataLoader.GetIntValue(14);
						}
						else
						{
							if (highLowStart.Y - e - f.height < d.Top)
							{
								return (RdlTextPosition)ChartDataLoader.GetIntValue(14);
							}
							return (RdlTextPosition)ChartDataLoader.GetIntValue(1);
						}

					case RdlPlacement.Bottom:
						if (isNegative)
						{
							if (highLowStart.Y - e - f.height < d.Top)
							{
								return (RdlTextPosition)ChartDataLoader.GetIntValue(1);
							}
							return (RdlTextPosition)ChartDataLoader.GetIntValue(14);
						}
						else
						{
							if (highLowStart.Y + e + f.height > d.bottom)
							{
								return (RdlTextPosition)ChartDataLoader.GetIntValue(14);
							}
							return (RdlTextPosition)ChartDataLoader.GetIntValue(1);
						}

					case RdlPlacement.Left:
						if (isNegative)
						{
							if (center.X + e + f.width > d.right)
							{
								return (RdlTextPosition)ChartDataLoader.GetIntValue(1);
							}
							return (RdlTextPosition)ChartDataLoader.GetIntValue(14);
						}
						else
						{
							if (center.X - e - f.width < d.Left)
							{
								return (RdlTextPosition)ChartDataLoader.GetIntValue(14);
							}
							return (RdlTextPosition)ChartDataLoader.GetIntValue(1);
						}

					case RdlPlacement.Right:
						if (isNegative)
						{
							if (center.X - e - f.width < d.Left)
							{
								return (RdlTextPosition)ChartDataLoader.GetIntValue(1);
							}
							return (RdlTextPosition)ChartDataLoader.GetIntValue(14);
						}
						else
						{
							if (center.X + e + f.width > d.right)
							{
								return (RdlTextPosition)ChartDataLoader.GetIntValue(14);
							}
							return (RdlTextPosition)ChartDataLoader.GetIntValue(1);
						}

				}
				// Reached only when b matches none of the listed placements.
				return (RdlTextPosition)ChartDataLoader.GetIntValue(0);
			}
			if ((int)a == ChartDataLoader.GetIntValue(14))
			{
				if (e < ChartDataLoader.GetDoubleValue(0))
				{
					return (RdlTextPosition)ChartDataLoader.GetIntValue(1);
				}
				return (RdlTextPosition)ChartDataLoader.GetIntValue(14);
			}
			if (e < ChartDataLoader.GetDoubleValue(0))
			{
				return (RdlTextPosition)ChartDataLoader.GetIntValue(14);
			}
			return (RdlTextPosition)ChartDataLoader.GetIntValue(1);
		}

		/// <summary>
		/// When both high-low endpoints are present, the result is true; with a null start the end
		/// is never examined.
		/// </summary>
		private bool HasHighLow()
		{
			IOhlcPointView view = pointView;
			IPoint start = view._highLowStart();
			IPoint end = view._highLowEnd();
			if (start != null)
			{
				return end != null;
			}
			return ChartDataLoader.GetIntValue(0) != 0;
		}

		public override bool _isVisible()
		{
			if (!HasHighLow())
			{
				return ChartDataLoader.GetIntValue(0) != 0;
			}
			return base._isVisible();
		}

		/// <summary>
		/// Returns without laying out the text view when the point has no complete high-low line.
		/// </summary>
		protected override void LayoutText(IRenderSurface a, IRectangle b, IRenderState c)
		{
			if (!HasHighLow())
			{
				return;
			}
			ICartesianPlotView plotView = pointView._getPlotView() as ICartesianPlotView;
			IRectangle labelsRectangle = plotView._getLayoutView()._dataLabelsRectangle();
			// The text is measured within maxWidth and a height taken from the loader.
			ISize size = _measure(a, new RegionSize(maxWidth, ChartDataLoader.GetDoubleValue(39))).Size;
			RdlTextPosition position = _position();
			IRectangle pointRectangle = pointView._getRectangle();
			double offset = __option.offset;
			RdlPlacement placement = __option.placement;
			// The fit test uses the plot rectangle while placement clamps to the data-labels
			// rectangle, and both get the raw signed offset.
			RdlTextPosition resolvedPosition = ResolvePosition(position, placement, pointRectangle, plotView._rectangle(), offset, size);
			PlaceLabel(a, c, resolvedPosition, placement, offset, size, labelsRectangle);
		}
	}
}
