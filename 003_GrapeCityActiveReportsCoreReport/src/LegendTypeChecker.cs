/*
 * Static helpers for chart legends: they merge layout options, test legend types, map them to
 * kinds, and reduce the colors or styles of a legend item's related point views to one shared
 * value. Each reducing method reads the item data from the symbol's item view and walks its
 * related point views. The first view supplies the candidate, and the method returns null as soon
 * as a later view differs or lacks what is needed. The private comparers define what counts as
 * equal. _updateLegendItemSelectedState walks a plot area's legend blocks and sets each item's
 * selected flag from the data points and series it relates to.
 */
using System;

using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LegendTypeChecker
	{
		/// <summary>
		/// Starts from a fresh option set with defaults and overlays each argument in order, so a
		/// later non-null property wins and a null property keeps the earlier value. Example:
		/// a[0].left is 10 and a[1].left is null, so the result's left is 10; if a[1].left were 20,
		/// it would be 20. With no arguments the defaults alone are returned.
		/// </summary>
		public static ILayoutOptions _mergeOptions(params ILayoutOptions[] a)
		{
			ILayoutOptions opts = new LegendOption(null, null);
			// Defaults are set here so that group properties no argument supplies still hold a
			// value: default alignments, vertical orientation and zero padding.
			opts.groupHAlign = default(HAlign);
			opts.groupVAlign = default(VAlign);
			opts.groupOrientation = Orientation.Vertical;
			opts.groupPadding = PaddingBuilder._buildPadding(0, 0, 0, 0);
			for (int i = 0; i < a.Length; i++)
			{
				var o = a[i];
				if (o.left != null)
				{
					opts.left = o.left;
				}
				if (o.top != null)
				{
					opts.top = o.top;
				}
				if (o.groupHAlign != null)
				{
					opts.groupHAlign = o.groupHAlign;
				}
				if (o.groupVAlign != null)
				{
					opts.groupVAlign = o.groupVAlign;
				}
				if (o.groupOrientation != null)
				{
					opts.groupOrientation = o.groupOrientation;
				}
				if (o.groupPadding != null)
				{
					opts.groupPadding = o.groupPadding;
				}
			}
			return opts;
		}

		/// <summary>
		/// Returns false for a null type. A definition host compares its single definition, and an
		/// overlay legend matches if any of its definitions has the type. A legends host recurses
		/// into its child legends, so nested hosts are searched depth-first. Any other legend gives
		/// false.
		/// </summary>
		public static bool _isType(ILegend a, LegendType? b)
		{
			if (b == null)
			{
				return false;
			}
			// The interfaces are tested in this order, so an object implementing several is judged
			// only by the first one that matches.
			if (a is ILegendDefinitionHost)
			{
				return ((ILegendDefinitionHost)a)._getDefinition()._legendType == b.Value;
			}
			else if (a is IOverlayLegend)
			{
				return ArrayExtensions.AnyMatch(((IOverlayLegend)a)._definitions, (d) => d._legendType == b);
			}
			else if (a is ILegendsHost)
			{
				return ArrayExtensions.AnyMatch(((ILegendsHost)a)._legends, (l) => _isType(l, b));
			}
			return false;
		}

		/// <summary>
		/// Maps each of the six legend types to the kind of the same name. Any other value throws
		/// ChartTypeException with LegendTypeError, so a new LegendType reaches the throw unless a
		/// branch is added here.
		/// </summary>
		public static _LegendKind _typeToKind(LegendType a)
		{
			if (a == LegendType.Inner)
			{
				return _LegendKind.Inner;
			}
			else if (a == LegendType.InnerSide)
			{
				return _LegendKind.InnerSide;
			}
			else if (a == LegendType.OuterNorth)
			{
				return _LegendKind.OuterNorth;
			}
			else if (a == LegendType.OuterEast)
			{
				return _LegendKind.OuterEast;
			}
			else if (a == LegendType.OuterSouth)
			{
				return _LegendKind.OuterSouth;
			}
			else if (a == LegendType.OuterWest)
			{
				return _LegendKind.OuterWest;
			}
			throw new ChartTypeException(ErrorCode.LegendTypeError, Array.Empty<object>());
		}

		/// <summary>
		/// Returns the single color shared by the series that own the item's related point views,
		/// or null if they disagree or if a view's parent does not yield an ISeriesModel. A null
		/// series color does not seed the result, so the next one does. Example: series colors
		/// null, red, red give red; red, blue give null at the second view. Data that is not an
		/// ILegendItem, or has no views, gives null.
		/// </summary>
		public static IColor _getRelatedSeriesViewColor(ILegendSymbol a)
		{
			var data = a._legendItemView().Data;
			IColor color = null;
			if (data is ILegendItem)
			{
				foreach (var pointView in ((ILegendItem)data)._getRelatedPointViews())
				{
					var series = pointView.parent.queryInterface(TextResources.DecodeText("", 59062)) as ISeriesModel;
					if (series != null)
					{
						if (color == null)
						{
							color = series.color;
						}
						else if (!_colorEqualityComparer_equalsWith(color, series.color))
						{
							return null;
						}
					}
					else
					{
						return null;
					}
				}
			}
			return color;
		}

		/// <summary>
		/// Works only for items whose legend is an ILegendDataPointsMapHost; any other item gives
		/// null. Each related view's parent must yield an ISeriesPointView with a detail value,
		/// otherwise the result is null. Later views must match the first view's key and series
		/// style, and no related views yields null.
		/// </summary>
		public static SeriesStyle _getRelativedSeriesViewStyle(ILegendSymbol a)
		{
			if (a._legendItemView().Data._legend is ILegendDataPointsMapHost)
			{
				var data = a._legendItemView().Data as SortableLegendItem;
				SeriesStyle style = null;
				AggregateValue key = null;
				// A separate flag is used rather than testing style for null, because the first
				// view's style may itself be null and must still fix the key and style for the
				// comparisons that follow.
				bool first = true;
				foreach (var view in data._getRelatedPointViews())
				{
					var pointView = view.parent.queryInterface(TextResources.DecodeText("", 57900)) as ISeriesPointView;
					if (pointView == null)
					{
						return null;
					}
					var d = pointView._getDetailValue();
					if (d == null)
					{
						return null;
					}
					if (first)
					{
						style = pointView._getSeriesStyle();
						key = d._key();
						first = false;
					}
					else
					{
						if (key != d._key() || !_seriesStyleEqualityComparer_equalsWith(style, pointView._getSeriesStyle()))
						{
							return null;
						}
					}
				}
				return style;
			}
			return null;
		}

		/// <summary>
		/// Like _getRelatedSeriesViewColor, but reads each point view's own point color without
		/// looking up a series. A null color again leaves the seed open for the next view.
		/// </summary>
		public static IColor _getRelatedPointViewsColor(ILegendSymbol a)
		{
			var data = a._legendItemView().Data;
			IColor color = null;
			if (data is ILegendItem)
			{
				foreach (var pointView in ((ILegendItem)data)._getRelatedPointViews())
				{
					if (color == null)
					{
						color = pointView._getPointColor();
					}
					else if (!_colorEqualityComparer_equalsWith(color, pointView._getPointColor()))
					{
						return null;
					}
				}
			}
			return color;
		}

		/// <summary>
		/// Two nulls are equal and one null is unequal, then the fields are compared one by one
		/// with an early return on the first difference. Color options use the shared color
		/// comparer and stroke width uses StrokeWidthComparer. The remaining fields use plain
		/// inequality.
		/// </summary>
		static bool _seriesStyleEqualityComparer_equalsWith(SeriesStyle a, SeriesStyle b)
		{
			if (a == null && b == null)
			{
				return true;
			}
			if (a == null || b == null)
			{
				return false;
			}
			if ((a as global::SeriesStyle)?.symbols != (b as global::SeriesStyle)?.symbols)
			{
				return false;
			}
			if (a.fillOpacity != b.fillOpacity)
			{
				return false;
			}
			if (ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(a.Fill, b.Fill) == false)
			{
				return false;
			}
			if (ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(a.backgroundColor, b.backgroundColor) == false)
			{
				return false;
			}
			if (ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(a.stroke, b.stroke) == false)
			{
				return false;
			}
			if (a.strokeDasharray != b.strokeDasharray)
			{
				return false;
			}
			if (a.strokeOpacity != b.strokeOpacity)
			{
				return false;
			}
			if (StrokeWidthComparer._equalsStrokeWidthOption(a.strokeWidth, b.strokeWidth) == false)
			{
				return false;
			}
			if (ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(a.symbolFill, b.symbolFill) == false)
			{
				return false;
			}
			if (a.symbolOpacity != b.symbolOpacity)
			{
				return false;
			}
			if (a.symbolShape != b.symbolShape)
			{
				return false;
			}
			if (a.symbolSize != b.symbolSize)
			{
				return false;
			}
			if (ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(a.symbolStroke, b.symbolStroke) == false)
			{
				return false;
			}
			if (a.symbolStrokeDasharray != b.symbolStrokeDasharray)
			{
				return false;
			}
			if (a.symbolStrokeOpacity != b.symbolStrokeOpacity)
			{
				return false;
			}
			if (a.symbolStrokeWidth != b.symbolStrokeWidth)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Compares marker styles field by field with value comparers: nullable numbers, color
		/// options, ordinal strings and stroke-width options. Both arguments are dereferenced
		/// directly, so callers must pass non-null styles.
		/// </summary>
		static bool _symbolStyleEqualityComparer_equalsWith(IMarkerStyle a, IMarkerStyle b)
		{
			if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(a.fillOpacity, b.fillOpacity) == false)
			{
				return false;
			}
			if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(a.strokeOpacity, b.strokeOpacity) == false)
			{
				return false;
			}
			if (ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(a.Fill, b.Fill) == false)
			{
				return false;
			}
			if (ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(a.backgroundColor, b.backgroundColor) == false)
			{
				return false;
			}
			if (ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(a.stroke, b.stroke) == false)
			{
				return false;
			}
			if (StrokeWidthEqualityComparer._strokeWidthOptionEqualityComparer._equalsWith(a.strokeWidth, b.strokeWidth) == false)
			{
				return false;
			}
			if (OrdinalStringComparer._stringEqualityComparer._equalsWith(a.strokeDasharray, b.strokeDasharray) == false)
			{
				return false;
			}
			if (OrdinalStringComparer._stringEqualityComparer._equalsWith(a.symbolShape, b.symbolShape) == false)
			{
				return false;
			}
			if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(a.symbolOpacity, b.symbolOpacity) == false)
			{
				return false;
			}
			if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(a.symbolStrokeOpacity, b.symbolStrokeOpacity) == false)
			{
				return false;
			}
			if (ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(a.symbolFill, b.symbolFill) == false)
			{
				return false;
			}
			if (ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(a.symbolStroke, b.symbolStroke) == false)
			{
				return false;
			}
			if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(a.symbolStrokeWidth, b.symbolStrokeWidth) == false)
			{
				return false;
			}
			if (OrdinalStringComparer._stringEqualityComparer._equalsWith(a.symbolStrokeDasharray, b.symbolStrokeDasharray) == false)
			{
				return false;
			}
			if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(a.symbolSize, b.symbolSize) == false)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A selection style counts as equal when its marker fields match and its adorners are the
		/// same by plain inequality.
		/// </summary>
		static bool _unselectedStyleEqualityComparer_equalsWith(ISelectionStyleOption a, ISelectionStyleOption b)
		{
			if (_symbolStyleEqualityComparer_equalsWith(a, b) == false)
			{
				return false;
			}
			if (a.adorners != b.adorners)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Compares text styles through ordinal string and nullable number comparers, with a
		/// dedicated comparer for text decoration. Font style, overflow, writing mode and alignment
		/// use plain inequality.
		/// </summary>
		static bool _textStyleOptionEqualityComparer_equalsWith(TextStyle a, TextStyle b)
		{
			if (OrdinalStringComparer._stringEqualityComparer._equalsWith(a.color, b.color) == false)
			{
				return false;
			}
			if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(a.opacity, b.opacity) == false)
			{
				return false;
			}
			if (OrdinalStringComparer._stringEqualityComparer._equalsWith(a.fontSize, b.fontSize) == false)
			{
				return false;
			}
			if (OrdinalStringComparer._stringEqualityComparer._equalsWith(a.fontFamily, b.fontFamily) == false)
			{
				return false;
			}
			if (OrdinalStringComparer._stringEqualityComparer._equalsWith(a.fontWeight, b.fontWeight) == false)
			{
				return false;
			}
			if (a.fontStyle != b.fontStyle)
			{
				return false;
			}
			if (TextDecorationEqualityComparer._textDecorationOptionEqualityComparer._equalsWith(a.textDecoration, b.textDecoration) == false)
			{
				return false;
			}
			if (a.overflow != b.overflow)
			{
				return false;
			}
			if (a.writingMode != b.writingMode)
			{
				return false;
			}
			if (a.alignment != b.alignment)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Null-safe wrapper so that IColor.equalsWith is only called on a non-null color.
		/// </summary>
		static bool _colorEqualityComparer_equalsWith(IColor a, IColor b)
		{
			if (a == null && b == null)
			{
				return true;
			}
			if (a == null || b == null)
			{
				return false;
			}
			return a.equalsWith(b);
		}

		/// <summary>
		/// The first view's style is the reference, and each later view is compared to it,
		/// returning null on the first mismatch. Example: styles S, S, T return null at index 2.
		/// Data that is not an ILegendItem, or has an empty view list, gives null.
		/// </summary>
		public static IMarkerStyle _getRelatedPointViewsStyle(ILegendSymbol a)
		{
			var data = a._legendItemView().Data;
			IMarkerStyle style = null;
			if (data is ILegendItem)
			{
				var pointViews = ((ILegendItem)data)._getRelatedPointViews();
				if (pointViews.Count > 0)
				{
					style = ArrayExtensions.Get(pointViews, 0).style;
					for (var i = 1; i < pointViews.Count; i++)
					{
						if (_symbolStyleEqualityComparer_equalsWith(style, ArrayExtensions.Get(pointViews, i).style) == false)
						{
							return null;
						}
					}
					return style;
				}
			}
			return null;
		}

		/// <summary>
		/// Same first-view reduction as _getRelatedPointViewsStyle, applied to selectedStyle and
		/// compared with the selection-style comparer.
		/// </summary>
		public static ISelectionStyleOption _getRelatedPointViewsSelectedStyle(ILegendSymbol a)
		{
			var data = a._legendItemView().Data;
			ISelectionStyleOption style = null;
			if (data is ILegendItem)
			{
				var pointViews = ((ILegendItem)data)._getRelatedPointViews();
				if (pointViews.Count > 0)
				{
					style = ArrayExtensions.Get(pointViews, 0).selectedStyle;
					for (var i = 1; i < pointViews.Count; i++)
					{
						if (_unselectedStyleEqualityComparer_equalsWith(style, ArrayExtensions.Get(pointViews, i).selectedStyle) == false)
						{
							return null;
						}
					}
					return style;
				}
			}
			return null;
		}

		/// <summary>
		/// Same reduction, applied to unselectedStyle.
		/// </summary>
		public static ISelectionStyleOption _getRelatedPointViewsUnselectedStyle(ILegendSymbol a)
		{
			var data = a._legendItemView().Data;
			ISelectionStyleOption style = null;
			if (data is ILegendItem)
			{
				var pointViews = ((ILegendItem)data)._getRelatedPointViews();
				if (pointViews.Count > 0)
				{
					style = ArrayExtensions.Get(pointViews, 0).unselectedStyle;
					for (var i = 1; i < pointViews.Count; i++)
					{
						if (_unselectedStyleEqualityComparer_equalsWith(style, ArrayExtensions.Get(pointViews, i).unselectedStyle) == false)
						{
							return null;
						}
					}
					return style;
				}
			}
			return null;
		}

		/// <summary>
		/// Same reduction over each view's Text.textStyle. The Text object of every related view is
		/// read directly.
		/// </summary>
		public static TextStyle _getRelatedPointViewsTextStyle(ILegendSymbol a)
		{
			var data = a._legendItemView().Data;
			TextStyle style = null;
			if (data is ILegendItem)
			{
				var pointViews = ((ILegendItem)data)._getRelatedPointViews();
				if (pointViews.Count > 0)
				{
					style = ArrayExtensions.Get(pointViews, 0).Text.textStyle;
					for (var i = 1; i < pointViews.Count; i++)
					{
						if (_textStyleOptionEqualityComparer_equalsWith(style, ArrayExtensions.Get(pointViews, i).Text.textStyle) == false)
						{
							return null;
						}
					}
					return style;
				}
			}
			return null;
		}

		/// <summary>
		/// An item counts as selected only when all its related data points and series are
		/// selected. The first relevant model seeds the value, and a later unselected one turns
		/// true into false. Once false, the value stays false. Example: flags true, true, false
		/// give false; false, true give false. Related models of other element types are ignored.
		/// </summary>
		public static void _updateLegendItemSelectedState(IPlotAreaModel a)
		{
			IChartItem itemLegendItem = null;
			foreach (var legend in a.legends)
			{
				if (legend is ILegendBlock)
				{
					foreach (var item in ((ILegendBlock)legend).items)
					{
						bool? selected = null;
						foreach (var relatedModel in item.relatedModels())
						{
							if (relatedModel.ElementType == ElementType.DataPoint)
							{
								itemLegendItem = relatedModel as IChartItem;
								if (selected == null)
								{
									selected = itemLegendItem.selected;
								}
								else if (selected == true && !itemLegendItem.selected)
								{
									selected = false;
								}
							}
							else if (relatedModel.ElementType == ElementType.Series)
							{
								var series = relatedModel as ISeriesModel;
								if (selected == null)
								{
									selected = series.selected;
								}
								else if (selected == true && !series.selected)
								{
									selected = false;
								}
							}
						}
						// Null means the item had no related data point or series, and such an
						// item is marked unselected.
						if (selected == null)
						{
							item.selected = false;
						}
						else
						{
							item.selected = selected.Value;
						}
					}
				}
			}
		}
	}
}
