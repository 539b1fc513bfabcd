/*
 * Turns chart option objects (text, background, marker and color options) into values on an
 * IStyle2 target, and adds two small helpers: one cleans up color strings and one compares data
 * values with date handling. Most apply methods copy only the option fields that are set, so unset
 * fields keep the target's earlier values, while the two copy methods assign every field, nulls
 * included. Every color conversion here goes through _colorFromOption, which picks a solid,
 * pattern, linear-gradient or radial-gradient builder by the option's runtime type. The pattern
 * builder calls back into _colorFromOption and _createStyleFromOption. Gradient stops pass through
 * _gradientStopsFromOption, which fills in missing offsets with _interpolateStop.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Holds no state; every member is static and works only on the arguments passed in.
	/// </summary>
	internal class ChartOptionConverter
	{
		/// <summary>
		/// Converts the string value into a color string. It returns an empty string when the value is empty.
		/// </summary>
		/// <param name="a">Source string value.</param>
		/// <returns>Color string.</returns>
		public static string _toStringColorFromString(string a)
		{
			a = StringExtensions.trim(a);
			// Trimming first means whitespace-only input such as "  " also returns the empty
			// string instead of reaching the color parser.
			if (a == "")
			{
				return "";
			}
			return ColorUtilities._toStringColor(a);
		}
		/// <summary>
		/// Indicates whether the parameters are equal or not.
		/// </summary>
		/// <param name="a">First parameter.</param>
		/// <param name="b">Second parameter.</param>
		/// <returns>Returns true when two parameter are equal.</returns>
		public static bool _isDataEqualsConfigData(AggregateValue a, AggregateValue b)
		{
			if (a != null)
			{
				// The second value is parsed as a date only when the first is a date-time and the
				// second is a string, so a configured date text can match real date data; a null
				// first value skips this and goes straight to the comparer.
				if (DataValueConverter.IsDateTimeValue(a))
				{
					if (DataValueConverter.IsStringValue(b))
					{
						b = DataValueConverter.FromObject(DateStringParser._dateStringParser._parseDate(DataValueConverter.ToStringValue(b)));
					}
				}
			}
			return DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(a, b);
		}

		/// <summary>
		/// テキストスタイルのオプションをスタイルに適用
		/// </summary>
		/// <param name="a">適用先のスタイル</param>
		/// <param name="b">テキストスタイルのオプション</param>
		public static void _applyTextStyleOption(IStyle2 a, TextStyle b)
		{
			// A null option leaves the style untouched, and each field below is copied only when
			// set, so several calls can layer onto one style.
			if (b == null)
			{
				return;
			}
			if (b.fontFamily != null)
			{
				a.fontFamily = b.fontFamily;
			}
			if (b.fontSize != null)
			{
				a.fontSize = b.fontSize;
			}
			if (b.fontWeight != null)
			{
				a.fontWeight = b.fontWeight;
			}
			if (b.fontStyle.HasValue)
			{
				// HasValue has already been checked, and the value goes through _toNonNullEnum
				// with Normal as its fallback.
				a.fontStyle = EnumHelpers._toNonNullEnum<FontStyle>(b.fontStyle, FontStyle.Normal);
			}
			if (b.opacity.HasValue)
			{
				a.textOpacity = b.opacity;
			}
			if (b.color != null)
			{
				a.textFill = b.color;
			}
			if (b.textDecoration != null)
			{
				// Each decoration flag is copied on its own, so an option that sets only underline
				// keeps the target's existing overline and line-through.
				if (b.textDecoration.overline.HasValue)
				{
					a.textOverline = b.textDecoration.overline;
				}
				if (b.textDecoration.lineThrough.HasValue)
				{
					a.textLineThrough = b.textDecoration.lineThrough;
				}
				if (b.textDecoration.underline.HasValue)
				{
					a.textUnderline = b.textDecoration.underline;
				}
			}
			if (b.writingMode.HasValue)
			{
				a.textWritingMode = b.writingMode;
			}
		}
		/// <summary>
		/// データポイントのスタイルオプションをスタイルに適用
		/// </summary>
		/// <param name="a">適用先のスタイル</param>
		/// <param name="b">データポイントのスタイルオプション</param>
		public static void _applyDataPointStyleOption(IStyle2 a, IMarkerStyle b)
		{
			if (b == null)
			{
				return;
			}
			if (b.Fill != null)
			{
				a.Fill = _colorFromOption(b.Fill);
			}
			if (b.fillOpacity.HasValue)
			{
				a.fillOpacity = b.fillOpacity;
			}
			if (b.stroke != null)
			{
				a.stroke = _colorFromOption(b.stroke);
			}
			if (b.strokeOpacity.HasValue)
			{
				a.strokeOpacity = b.strokeOpacity;
			}
			if (b.strokeWidth != null)
			{
				// Only the top component of the width option is used; for example, a width whose
				// top is 2 sets strokeWidth to 2 whatever its other sides hold.
				a.strokeWidth = new double?(b.strokeWidth.top);
			}
			if (b.strokeDasharray != null)
			{
				a.strokeDasharray = b.strokeDasharray;
			}
		}

		/// <summary>
		/// データポイントのシンボルのスタイルオプションをスタイルに適用
		/// </summary>
		/// <param name="a">適用先のスタイル</param>
		/// <param name="b">データポイントのスタイルオプション</param>
		public static void _applyDataPointSymbolStyleOption(IStyle2 a, IMarkerStyle b)
		{
			if (b == null)
			{
				return;
			}
			// The symbol fields write into the same Fill, fillOpacity, stroke and stroke
			// properties that _applyDataPointStyleOption uses, so when both run on one style the
			// later call wins for each field it sets.
			if (b.symbolFill != null)
			{
				a.Fill = _colorFromOption(b.symbolFill);
			}
			if (b.symbolOpacity.HasValue)
			{
				a.fillOpacity = b.symbolOpacity;
			}
			if (b.symbolStroke != null)
			{
				a.stroke = _colorFromOption(b.symbolStroke);
			}
			if (b.symbolStrokeOpacity.HasValue)
			{
				a.strokeOpacity = b.symbolStrokeOpacity;
			}
			if (b.symbolStrokeWidth.HasValue)
			{
				a.strokeWidth = b.symbolStrokeWidth;
			}
			if (b.symbolStrokeDasharray != null)
			{
				a.strokeDasharray = b.symbolStrokeDasharray;
			}
		}

		/// <summary>
		/// スタイルオプションをスタイルに適用
		/// </summary>
		/// <param name="a">適用先のスタイル</param>
		/// <param name="b">スタイルオプション</param>
		public static void _applyStyleOption(IStyle2 a, BackgroundStyle b)
		{
			if (b == null)
			{
				return;
			}
			if (b.fillOpacity.HasValue)
			{
				a.fillOpacity = b.fillOpacity;
			}
			if (b.fill != null)
			{
				a.Fill = _colorFromOption(b.fill);
			}
			if (b.strokeOpacity.HasValue)
			{
				a.strokeOpacity = b.strokeOpacity;
			}
			if (b.stroke != null)
			{
				a.stroke = _colorFromOption(b.stroke);
			}
			if (b.strokeWidth.HasValue)
			{
				a.strokeWidth = b.strokeWidth;
			}
			if (b.strokeDasharray != null)
			{
				a.strokeDasharray = b.strokeDasharray;
			}
		}

		/// <summary>
		/// レポートから指定したStyleオブジェクトをDataLabelStyleオブジェクトに変換して反映する。
		/// </summary>
		/// <param name="a">反映先のスタイル</param>
		/// <param name="b">レポートから取得したStyleオブジェクト</param>
		public static void _applyDataLabelStyleFromStyleOption(IStyle2 a, BackgroundStyle b)
		{
			if (b == null)
			{
				return;
			}
			// Sets the same six properties as _applyStyleOption, each only when the option
			// provides it.
			if (b.fillOpacity.HasValue)
			{
				a.fillOpacity = b.fillOpacity;
			}
			if (b.fill != null)
			{
				a.Fill = _colorFromOption(b.fill);
			}
			if (b.strokeOpacity.HasValue)
			{
				a.strokeOpacity = b.strokeOpacity;
			}
			if (b.stroke != null)
			{
				a.stroke = _colorFromOption(b.stroke);
			}
			if (b.strokeWidth.HasValue)
			{
				a.strokeWidth = b.strokeWidth;
			}
			if (b.strokeDasharray != null)
			{
				a.strokeDasharray = b.strokeDasharray;
			}
		}

		/// <summary>
		/// レポートから指定したStyleオブジェクトをDataFillStyleオブジェクトに変換して反映する。
		/// </summary>
		/// <param name="a">反映先のスタイル</param>
		/// <param name="b">レポートから取得したStyleオブジェクト</param>
		public static void _applyFillStyleFromStyleOption(IStyle2 a, BackgroundStyle b)
		{
			if (b == null)
			{
				return;
			}
			// Only the fill color and fill opacity are taken; stroke settings on the option are
			// ignored here.
			if (b.fillOpacity.HasValue)
			{
				a.fillOpacity = b.fillOpacity;
			}
			if (b.fill != null)
			{
				a.Fill = _colorFromOption(b.fill);
			}
		}

		/// <summary>
		/// レポートから指定したStyleオブジェクトをDataLineStyleオブジェクトに変換して反映する。
		/// </summary>
		/// <param name="a">反映先のスタイル</param>
		/// <param name="b">レポートから取得したStyleオブジェクト</param>
		public static void _applyLineStyleFromStyleOption(IStyle2 a, BackgroundStyle b)
		{
			if (b == null)
			{
				return;
			}
			// Only the stroke-related fields are taken; fill settings on the option are ignored
			// here.
			if (b.strokeOpacity.HasValue)
			{
				a.strokeOpacity = b.strokeOpacity;
			}
			if (b.stroke != null)
			{
				a.stroke = _colorFromOption(b.stroke);
			}
			if (b.strokeWidth.HasValue)
			{
				a.strokeWidth = b.strokeWidth;
			}
			if (b.strokeDasharray != null)
			{
				a.strokeDasharray = b.strokeDasharray;
			}
		}

		/// <summary>
		/// 線の色のオプションをスタイルに適用
		/// </summary>
		/// <param name="a">適用先のスタイル</param>
		/// <param name="b">線の色のオプション</param>
		public static void _applyStrokeOption(IStyle2 a, IColorOption b)
		{
			if (b == null)
			{
				return;
			}
			// Once the option is non-null the stroke is always replaced, and it becomes null if
			// _colorFromOption does not recognise the option type.
			a.stroke = _colorFromOption(b);
		}

		/// <summary>
		/// 塗りつぶしの色のオプションをスタイルに適用
		/// </summary>
		/// <param name="a">適用先のスタイル</param>
		/// <param name="b">塗りつぶしの色のオプション</param>
		public static void _applyFillOption(IStyle2 a, IColorOption b)
		{
			if (b == null)
			{
				return;
			}
			a.Fill = _colorFromOption(b);
		}

		/// <summary>
		/// Applies the background color option to the fill and the stroke of the style.
		/// </summary>
		public static void _applyBackgroundColorOption(IStyle2 a, IMarkerStyle b)
		{
			if (b.backgroundColor != null)
			{
				// The single converted color object is assigned to both Fill and stroke, so the
				// outline gets the same color as the fill.
				var dColor = _colorFromOption(b.backgroundColor);
				a.Fill = dColor;
				a.stroke = dColor;
			}
		}
		/// <summary>
		/// グラデーション/単色/パターンのオプションを色に変換する
		/// </summary>
		public static IColor _colorFromOption(IColorOption a)
		{
			if (a == null)
			{
				return null;
			}
			// PatternFill2 is tested before IColorValue, so an option that matches both is treated
			// as a pattern; an option of any other type yields null.
			if (a is PatternFill2)
			{
				return _patternColorFromOption(a as PatternFill2);
			}
			if (a is IColorValue)
			{
				return _solidColorFromOption(a as IColorValue);
			}
			if (a is LinearGradientOption)
			{
				return _linearGradientColorFromOption(a as LinearGradientOption);
			}
			if (a is RadialGradientOption)
			{
				return _radialGradientColorFromOption(a as RadialGradientOption);
			}
			return null;
		}

		/// <summary>
		/// スタイルオプションから新しいスタイルを作成する
		/// </summary>
		public static IStyle2 _createStyleFromOption(BackgroundStyle a)
		{
			IStyle2 _style = StyleBuilder._buildStyle(null, null, null, null, null, null);
			// A null option returns null, not an empty style.
			if (a == null)
			{
				return null;
			}
			if (a.fillOpacity.HasValue)
			{
				_style.fillOpacity = a.fillOpacity;
			}
			if (a.fill != null)
			{
				_style.Fill = _colorFromOption(a.fill);
			}
			if (a.strokeOpacity.HasValue)
			{
				_style.strokeOpacity = a.strokeOpacity;
			}
			if (a.stroke != null)
			{
				_style.stroke = _colorFromOption(a.stroke);
			}
			if (a.strokeWidth.HasValue)
			{
				_style.strokeWidth = a.strokeWidth;
			}
			if (a.strokeDasharray != null)
			{
				_style.strokeDasharray = a.strokeDasharray;
			}
			return _style;
		}
		/// <summary>
		/// レポートから指定したStyleオブジェクトをDataFillOptionオブジェクトに変換して反映する。
		/// </summary>
		/// <param name="a">反映先のスタイル</param>
		/// <param name="b">レポートから取得したStyleオブジェクト</param>
		public static void _copyFillStyleFromStyleOption(IStyle2 a, BackgroundStyle b)
		{
			if (b == null)
			{
				return;
			}
			// Unlike _applyFillStyleFromStyleOption, these are assigned even when null, so an
			// unset fill or opacity clears what the target had.
			a.fillOpacity = b.fillOpacity;
			a.Fill = _colorFromOption(b.fill);
		}
		/// <summary>
		/// レポートから指定したStyleオブジェクトをDataLineOptionオブジェクトに変換して反映する。
		/// </summary>
		/// <param name="a">反映先のスタイル</param>
		/// <param name="b">レポートから取得したStyleオブジェクト</param>
		public static void _copyLineStyleFromStyleOption(IStyle2 a, BackgroundStyle b)
		{
			if (b == null)
			{
				return;
			}
			// All four stroke fields are assigned unconditionally, so unset values on the option
			// clear the target's stroke settings.
			a.strokeOpacity = b.strokeOpacity;
			a.strokeWidth = b.strokeWidth;
			a.strokeDasharray = b.strokeDasharray;
			a.stroke = _colorFromOption(b.stroke);
		}

		/// <summary>
		/// 単色のオプションを色に変換する
		/// </summary>
		private static ISolidColor _solidColorFromOption(IColorValue a)
		{
			// A solid option without a color gives null, which the apply methods then store as the
			// style's color.
			if (a.color == null)
			{
				return null;
			}
			return new ChartColor(a.color);
		}

		/// <summary>
		/// 線形グラデーションのオプションを色に変換する
		/// </summary>
		private static ILinearGradient _linearGradientColorFromOption(LinearGradientOption a)
		{
			// The angle in degrees and the stops, after missing offsets are filled in, are passed
			// to LinearGradient._fromDegree.
			return LinearGradient._fromDegree(a.angle, _gradientStopsFromOption(a.colorStops));
		}

		/// <summary>
		/// 円形グラデーションのオプションを色に変換する
		/// </summary>
		private static IRadialGradient _radialGradientColorFromOption(RadialGradientOption a)
		{
			IPoint _center = _centerFromPosition(a.position);
			double _r = _extentFromKeyword(a.extentKeyword, _center);
			// The same center and radius are passed for both the first and the second
			// center/radius pair of the RadialGradient.
			return new RadialGradient(_center, _r, _center, _r, _gradientStopsFromOption(a.colorStops));
		}

		/// <summary>
		/// dGradientPosition[]のオブジェクトをレポート用中心点に変換する
		/// </summary>
		private static IPoint _centerFromPosition(System.Collections.Generic.List<IGradientStopPosition> a)
		{
			// Positions are fractions of the area, so (0.5, 0.5) is the middle; it stays in place
			// when the list is null or empty, or when the keywords are not Left/Right/Top/Bottom.
			IPoint b = new Point2D(0.5, 0.5);
			if (a == null)
			{
				return b;
			}
			if (a.Count > 0)
			{
				GradientPositionKeyword _horizontal = ArrayExtensions.Get(a, 0).keyword;
				switch (_horizontal)
				{
					case GradientPositionKeyword.Left:
						b.X = ArrayExtensions.Get(a, 0).offset;
						break;
					case GradientPositionKeyword.Right:
						// Right measures from the far edge; for example, Right with offset 0.2
						// puts X at 0.8.
						b.X = 1 - ArrayExtensions.Get(a, 0).offset;
						break;
				}
				// The second entry always supplies the vertical position, and Top and Bottom work
				// like Left and Right; for example, Bottom 0.25 gives Y 0.75.
				GradientPositionKeyword _vertical = ArrayExtensions.Get(a, 1).keyword;
				switch (_vertical)
				{
					case GradientPositionKeyword.Top:
						b.Y = ArrayExtensions.Get(a, 1).offset;
						break;
					case GradientPositionKeyword.Bottom:
						b.Y = 1 - ArrayExtensions.Get(a, 1).offset;
						break;
				}
			}
			return b;
		}

		/// <summary>
		/// dGradientExtentKeywordをレポート用半径に変換する
		/// </summary>
		private static double _extentFromKeyword(GradientExtentKeyword a, IPoint b)
		{
			// _width and _height are the distances from the center to the nearest vertical and
			// horizontal edge. For center (0.8, 0.3): width 0.2 and height 0.3, so ClosestSide
			// gives 0.2, ClosestCorner gives sqrt(0.13)≈0.36, FarthestSide gives max(0.8,
			// 0.7)=0.8, and FarthestCorner gives sqrt(0.64+0.49)≈1.06.
			double _width = MathHelper.smaller(b.X, 1 - b.X);
			double _height = MathHelper.smaller(b.Y, 1 - b.Y);
			switch (a)
			{
				case GradientExtentKeyword.ClosestSide:
					return MathHelper.smaller(_width, _height);
				case GradientExtentKeyword.ClosestCorner:
					return MathHelper.sqrt(_width * _width + _height * _height);
				case GradientExtentKeyword.FarthestSide:
					return MathHelper.larger(1 - _width, 1 - _height);
				case GradientExtentKeyword.FarthestCorner:
					return MathHelper.sqrt((1 - _width) * (1 - _width) + (1 - _height) * (1 - _height));
				default:
					// An unrecognised keyword falls back to a radius of 0.5.
					return 0.5;
			}
		}

		/// <summary>
		/// パターンのオプションを色に変換する
		/// </summary>
		private static IPatternColor _patternColorFromOption(PatternFill2 a)
		{
			double? _mask = null;
			// The pattern's own color option is converted recursively and becomes the first
			// argument of the resulting PatternFill.
			IColor _masker = _colorFromOption(a.color);
			System.Collections.Generic.List<IPatternItem> _contentList = new System.Collections.Generic.List<IPatternItem>();
			foreach (global::IPatternItem _pattern in a.pattern)
			{
				IStyle2 _style = null;
				if (_pattern.style != null)
				{
					// An item with its own style uses it; otherwise it gets a fill style built
					// from _mask and an empty string.
					_style = _createStyleFromOption(_pattern.style);
				}
				else
				{
					_style = StyleBuilder._buildFillStyle(_mask, "");
					_mask = null;
				}
				// Content in the form "img|x" is split on "|", and only the part after "img" is
				// kept, so "img|abc" stores "abc"; any other content, including text with more or
				// fewer parts, is stored whole.
				System.Collections.Generic.List<string> _str = StringExtensions.split(_pattern.content, "|");
				if (_str != null && _str.Count == 2 && ArrayExtensions.Get(_str, 0) == "img")
				{
					_contentList.Push(new StyledColor(_style, ArrayExtensions.Get(_str, 1)));
				}
				else
				{
					_contentList.Push(new StyledColor(_style, _pattern.content));
				}
			}
			return new PatternFill(_masker, _contentList);
		}

		/// <summary>
		/// dGradientStopのオブジェクトをレポート用に変換する
		/// </summary>
		private static System.Collections.Generic.List<IColorStop> _gradientStopsFromOption(System.Collections.Generic.List<IGradientStop> a)
		{
			int _startIndex = 0;
			double _startOffset = 0;
			int _endIndex = 0;
			double _endOffset = 0;
			System.Collections.Generic.List<IColorStop> _list = new System.Collections.Generic.List<IColorStop>();
			for (int i = 0; i < a.Count; i++)
			{
				IGradientStop _x = ArrayExtensions.Get(a, i);
				if (_x.stop == null)
				{
					// A first stop without an offset becomes the start anchor at 0.
					if (i == 0)
					{
						_startIndex = i;
						_startOffset = 0;
					}
					// A middle stop without an offset is skipped here and is placed later when the
					// segment that contains it is interpolated.
					if (i != a.Count - 1)
					{
						continue;
					}
					_endIndex = i;
					_endOffset = 1;
					// A single stop without an offset never forms a segment; it reaches the final
					// push as the only stop, placed at offset 1.
					if (_endIndex > _startIndex)
					{
						_list.Push(_interpolateStop(a, _startOffset, _startIndex, _endOffset, _endIndex).toArray());
						_startIndex = _endIndex;
						_startOffset = _endOffset;
					}
					continue;
				}
				if (i == 0)
				{
					_startIndex = i;
					_startOffset = _x.stop.Value;
				}
				_endIndex = i;
				// On the first stop, end equals start, so no segment is produced until a second
				// anchor appears.
				if (_endIndex <= _startIndex)
				{
					continue;
				}
				_endOffset = _x.stop.Value;
				// Each segment adds the stops from its start index up to just before its end
				// index; the end stop becomes the start of the next segment.
				_list.Push(_interpolateStop(a, _startOffset, _startIndex, _endOffset, _endIndex).toArray());
				_startIndex = _endIndex;
				_startOffset = _endOffset;
			}
			// The last anchor is never added by _interpolateStop, so it is appended here with its
			// own offset.
			_list.Push(new ColorStop(ArrayExtensions.Get(a, _endIndex).color, _endOffset));
			return _list;
		}

		/// <summary>
		/// 開始Indexから終了Indexの手前までの各ストップに、2つのオフセットの間を等間隔に割り振った位置を付けて返す。
		/// </summary>
		/// <param name="a">補間対象のdGradientStop[]</param>
		/// <param name="b">補間対象の開始オフセット位置(補間の重みづけに使用)</param>
		/// <param name="c">補間対象の開始Index（完全に補間したいgradient領域のidx前提）</param>
		/// <param name="d">補間対象の終了オフセット位置(補間の重みづけに使用)</param>
		/// <param name="e">補間対象の終了Index（完全に補間したいgradient領域のidx前提）</param>
		private static System.Collections.Generic.List<IColorStop> _interpolateStop(System.Collections.Generic.List<IGradientStop> a, double b, double c, double d, double e)
		{
			// An empty or reversed index range is rejected with a ChartTypeException that carries
			// all four arguments.
			if (c >= e)
			{
				throw new ChartTypeException(ErrorCode.FundamentalChartError, new object[]
				{
					b,
					c,
					d,
					e
				});
			}
			// The offset gap is shared evenly over the index gap; for example, b=0.2, d=0.8, c=0,
			// e=2 gives a step of 0.3, so stops 0 and 1 land at 0.2 and 0.5.
			double _offsetLen = (d - b) / (e - c);
			System.Collections.Generic.List<IColorStop> list = new System.Collections.Generic.List<IColorStop>();
			// The loop stops before index e, so the end stop is left for the caller to add.
			for (double i = c; i < e; i += 1)
			{
				IGradientStop _from = ArrayExtensions.Get(a, (int)i);
				list.Push(new ColorStop(_from.color, b + (i - c) * _offsetLen));
			}
			return list;
		}
	}
}
