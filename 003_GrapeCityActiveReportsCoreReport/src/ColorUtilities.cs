/*
 * Converts chart colors between object and CSS-string forms and derives new colors from them.
 * Solid colors and every gradient stop are parsed into a native color, adjusted (lightness, tint
 * or alpha) and serialized back to CSS, while gradient geometry is copied over unchanged.
 * _toCssString goes the other way and builds CSS gradient text with the private helpers
 * FormatColorStops, GetRadialExtentKeyword, FormatPosition and IsNearlyEqual. Pattern colors give
 * null results. The transparency, tint and alpha methods throw ChartTypeException for any kind
 * other than solid, linear, radial or pattern. All methods are static and keep no shared state.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class ColorUtilities
    {
        /// <summary>
        /// A null color and a solid color get their answer directly, with the solid color tested
        /// through its CSS string. Linear, radial and pattern colors all share the flag looked up
        /// from ChartDataLoader.GetIntValue(0), and any other IColor kind throws
        /// ChartTypeException.
        /// </summary>
        public static bool _isTransparent(IColor color)
        {
            if (0 == ((color != null ? 1 : 0)))
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }

            if (color is ISolidColor)
            {
                return ColorConverter2._isStringColorTransparent((color as ISolidColor).color);
            }

            // The nested checks let only linear, radial and pattern colors reach the shared return
            // below; anything else falls into the throw.
            if ((!(color is ILinearGradient) ? 0 : 1) == 0)
            {
                if ((!(color is IRadialGradient) ? 0 : 1) == 0)
                {
                    if (!(color is IPatternColor))
                    {
                        throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), Array.Empty<object>());
                    }
                }
            }

            return ChartDataLoader.GetIntValue(0) != 0;
        }

        /// <summary>
        /// Keeps the source color's hue, saturation and alpha and swaps in the two lightness
        /// values, so the gradient stays within one hue from startLightness to endLightness.
        /// Returns null when the CSS string can't be parsed.
        /// </summary>
        public static ILinearGradient _buildLinearGradientColorByLightnessRange(ISolidColor color, double startLightness, double endLightness, Orientation orientation)
        {
            var nativeColor = ColorParser._buildNativeColorFromCss(color.color);
            if (0 == ((nativeColor != null ? 1 : 0)))
            {
                return null;
            }

            var hsla = ColorConverter2.ToHsla(nativeColor);
            var startColor = new HslaColor(hsla.Hue, hsla._saturation, startLightness, hsla._alpha);
            var endColor = new HslaColor(hsla.Hue, hsla._saturation, endLightness, hsla._alpha);
            // Builds exactly two stops, placed at the positions ChartDataLoader returns for
            // indexes 0 and 1; each HSLA end color is converted to RGBA before being serialized to
            // CSS.
            var colorStops = new List<IColorStop>() { new ColorStop(ColorConverter2._toRgbaFromHsla(startColor)._toCss(), ChartDataLoader.GetDoubleValue(0)), new ColorStop(ColorConverter2._toRgbaFromHsla(endColor)._toCss(), ChartDataLoader.GetDoubleValue(1)) };
            // The angle is one of two looked-up values: index 31 when orientation is the enum
            // default, index 28 otherwise.
            return LinearGradient._fromDegree((orientation == default(Orientation)) ? ChartDataLoader.GetIntValue(31) : ChartDataLoader.GetIntValue(28), colorStops);
        }

        /// <summary>
        /// Returns null for null input and for pattern colors, and a new solid color or gradient
        /// otherwise. A solid string or gradient stop that won't parse throws ChartTypeException
        /// carrying the original color, as does an unknown IColor kind.
        /// </summary>
        public static IColor _buildColorByTint(IColor color, double amount)
        {
            if (0 == ((color != null ? 1 : 0)))
            {
                return null;
            }

            if (color is ISolidColor)
            {
                var nativeColor = ColorParser._buildNativeColorFromCss((color as ISolidColor).color);
                if (0 == ((nativeColor != null ? 1 : 0)))
                {
                    throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { color });
                }

                return new ChartColor(ColorConverter2.Tint(nativeColor, amount)._toCss());
            }

            if (color is ILinearGradient)
            {
                var linearGradient = color as ILinearGradient;
                var linearStops = new List<IColorStop>();
                foreach (var colorStop in linearGradient.colorStops)
                {
                    var stopColor = ColorParser._buildNativeColorFromCss(colorStop.color);
                    if (0 == ((stopColor != null ? 1 : 0)))
                    {
                        throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { color });
                    }

                    // Unlike the solid branch, the tint amount is scaled by each stop's own alpha.
                    // For example, a stop with alpha 0.5 and amount 0.4 is tinted by 0.2, so more
                    // translucent stops change less.
                    var tinted = ColorConverter2.Tint(stopColor, stopColor._alpha * amount);
                    linearStops.Add(new ColorStop(tinted._toCss(), colorStop.Stop));
                }

                // Geometry comes from the source gradient and only the stop list is replaced; each
                // stop keeps its original position.
                return LinearGradient._cloneWithColorStops(color as LinearGradient, linearStops);
            }
            else if (color is IRadialGradient)
            {
                var radialGradient = color as IRadialGradient;
                var radialStops = new List<IColorStop>();
                foreach (var colorStop in radialGradient.colorStops)
                {
                    var stopColor = ColorParser._buildNativeColorFromCss(colorStop.color);
                    if (0 == ((stopColor != null ? 1 : 0)))
                    {
                        throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { color });
                    }

                    var tinted = ColorConverter2.Tint(stopColor, stopColor._alpha * amount);
                    radialStops.Add(new ColorStop(tinted._toCss(), colorStop.Stop));
                }

                // The radial gradient is rebuilt from its center, radius, focus and focus radius,
                // with the tinted stops.
                return new RadialGradient(radialGradient.center, radialGradient.radius, radialGradient.focus, radialGradient.focusRadius, radialStops);
            }
            else
            {
                // Pattern colors are not tinted and fall through to the null return.
                if (!(color is IPatternColor))
                {
                    throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { color });
                }
            }

            return null;
        }

        /// <summary>
        /// Follows the same shape as _buildColorByTint, but every solid color or stop has its alpha
        /// multiplied by the factor. For example, alpha 0.8 with a factor of 0.5 becomes 0.4. Stop
        /// positions and gradient geometry are kept.
        /// </summary>
        public static IColor _buildColorByAlpha(IColor color, double alpha)
        {
            if (0 == ((color != null ? 1 : 0)))
            {
                return null;
            }

            if (color is ISolidColor)
            {
                var nativeColor = ColorParser._buildNativeColorFromCss((color as ISolidColor).color);
                if (0 == ((nativeColor != null ? 1 : 0)))
                {
                    throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { color });
                }

                // Multiplying rather than assigning keeps any existing translucency in proportion.
                nativeColor._alpha = nativeColor._alpha * alpha;
                return new ChartColor(nativeColor._toCss());
            }

            if (color is ILinearGradient)
            {
                var linearGradient = color as ILinearGradient;
                var linearStops = new List<IColorStop>();
                foreach (var colorStop in linearGradient.colorStops)
                {
                    IAlphaColor stopColor = ColorParser._buildNativeColorFromCss(colorStop.color);
                    if (0 == ((stopColor != null ? 1 : 0)))
                    {
                        throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { color });
                    }

                    stopColor._alpha = stopColor._alpha * alpha;
                    linearStops.Add(new ColorStop(stopColor._toCss(), colorStop.Stop));
                }

                return LinearGradient._cloneWithColorStops(color as LinearGradient, linearStops);
            }
            else if (color is IRadialGradient)
            {
                var radialGradient = color as IRadialGradient;
                var radialStops = new List<IColorStop>();
                foreach (var colorStop in radialGradient.colorStops)
                {
                    var stopColor = ColorParser._buildNativeColorFromCss(colorStop.color);
                    if (0 == ((stopColor != null ? 1 : 0)))
                    {
                        throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { color });
                    }

                    stopColor._alpha = stopColor._alpha * alpha;
                    radialStops.Add(new ColorStop(stopColor._toCss(), colorStop.Stop));
                }

                return new RadialGradient(radialGradient.center, radialGradient.radius, radialGradient.focus, radialGradient.focusRadius, radialStops);
            }
            else
            {
                // Patterns yield null and any unknown kind throws.
                if (!(color is IPatternColor))
                {
                    throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { color });
                }
            }

            return null;
        }

        /// <summary>
        /// Parses a CSS color and serializes it back, optionally multiplying its alpha. Returns
        /// null when the string can't be parsed, so callers must handle null even when no alpha is
        /// given.
        /// </summary>
        public static string _toStringColor(string color, double? alpha = null)
        {
            var nativeColor = ColorParser._buildNativeColorFromCss(color);
            if (null != nativeColor)
            {
                if (alpha.HasValue)
                {
                    // HasValue has already been checked, so the fallback passed to
                    // _toNonNullNumber is not reached here.
                    nativeColor._alpha = nativeColor._alpha * EnumHelpers._toNonNullNumber(alpha, ChartDataLoader.GetDoubleValue(1));
                }

                return nativeColor._toCss();
            }

            return null;
        }

        /// <summary>
        /// Solid colors return their stored string as is. Linear and radial gradients are assembled
        /// into gradient text from their angle or center, extent and stops. Returns null for null
        /// input, for pattern colors and for linear gradients with non-default units.
        /// </summary>
        public static string _toCssString(IColor color)
        {
            if (null != color)
            {
                if (color is ISolidColor)
                {
                    return (color as ISolidColor).color;
                }
                else if (color is ILinearGradient)
                {
                    var linearGradient = (color as ILinearGradient);
                    // Any non-default gradientUnits value yields null, so the angle below is only
                    // computed from coordinates in the default units.
                    if (linearGradient.gradientUnits != default(GrapeCity.DataVisualization.Options.GradientUnits))
                    {
                        return null;
                    }

                    var precision = ChartDataLoader.GetIntValue(14);
                    // The two endpoints go in as a flat list X1, Y1, X2, Y2 and come out as one
                    // angle. That angle is printed with the fixed decimal count looked up at index
                    // 14.
                    var degree = GradientMath._position2degree(new List<double>() { linearGradient.X1, linearGradient.Y1, linearGradient.X2, linearGradient.Y2 });
                    var stops = FormatColorStops(linearGradient.colorStops);
                    return TextResources.DecodeText("", 58637) + (ValueFormatter2.toFixed(degree, precision)) + TextResources.DecodeText("", 60353) + (stops) + TextResources.DecodeText("", 60640);
                }
                else if (color is IRadialGradient)
                {
                    var radialGradient = color as IRadialGradient;
                    // The extent keyword is null when the radius matches none of the four
                    // distances tested in GetRadialExtentKeyword.
                    var extent = GetRadialExtentKeyword(radialGradient.center, radialGradient.radius);
                    var position = FormatPosition(radialGradient.center);
                    var stops = FormatColorStops(radialGradient.colorStops);
                    // Without a keyword the shorter form is emitted; with one, the keyword comes
                    // before the position.
                    if (extent == null)
                    {
                        return TextResources.DecodeText("", 63242) + (position) + TextResources.DecodeText("", 59773) + (stops) + TextResources.DecodeText("", 60640);
                    }

                    return TextResources.DecodeText("", 60542) + (extent) + TextResources.DecodeText("", 62293) + (position) + TextResources.DecodeText("", 59773) + (stops) + TextResources.DecodeText("", 60640);
                }
            }

            return null;
        }

        /// <summary>
        /// Joins the stops in list order. Each stop is written as its color, a separator, then its
        /// position scaled by the looked-up factor at index 27 with a suffix. A separator goes
        /// between stops but not after the last, and an empty list yields an empty string.
        /// </summary>
        static string FormatColorStops(List<IColorStop> colorStops)
        {
            var result = "";
            var count = colorStops.Count;
            for (int index = ChartDataLoader.GetIntValue(0); index < count; index += ChartDataLoader.GetIntValue(1))
            {
                var stopColor = ArrayExtensions.Get<IColorStop>(colorStops, index).color;
                var stopPosition = ValueFormatter2.toString(ArrayExtensions.Get<IColorStop>(colorStops, index).Stop * ChartDataLoader.GetDoubleValue(27)) + TextResources.DecodeText("", 60987);
                result = result + (stopColor) + TextResources.DecodeText("", 59233) + (stopPosition);
                // Comparing against count minus the step keeps a trailing separator off the final
                // stop.
                if (index != count - ChartDataLoader.GetIntValue(1))
                {
                    result = result + (((TextResources.DecodeText("", 63038))));
                }
            }

            return result;
        }

        /// <summary>
        /// Tests the radius against the nearest side, nearest corner, farthest side and farthest
        /// corner, in that order. The first match within IsNearlyEqual's tolerance wins, and null
        /// means no keyword fits.
        /// </summary>
        static string GetRadialExtentKeyword(IPoint center, double radius)
        {
            // horizontal and vertical are the distances to the nearer bound on each axis: the
            // smaller of the coordinate and its complement against the looked-up bound.
            var horizontal = MathHelper.smaller(center.X, ChartDataLoader.GetDoubleValue(1) - center.X);
            var vertical = MathHelper.smaller(center.Y, ChartDataLoader.GetDoubleValue(1) - center.Y);
            var side = MathHelper.smaller(horizontal, vertical);
            if (IsNearlyEqual(radius, side))
            {
                return TextResources.DecodeText("", 59315);
            }

            // The near-corner distance is the hypotenuse of the two near-side distances.
            var corner = MathHelper.sqrt(horizontal * horizontal + vertical * vertical);
            if (IsNearlyEqual(radius, corner))
            {
                return TextResources.DecodeText("", 63522);
            }

            // The complements of the near distances give the far distance on each axis, and the
            // larger of these is the farthest side.
            var farSide = MathHelper.larger(ChartDataLoader.GetDoubleValue(1) - horizontal, ChartDataLoader.GetDoubleValue(1) - vertical);
            if (IsNearlyEqual(radius, farSide))
            {
                return TextResources.DecodeText("", 60196);
            }

            var farCorner = MathHelper.sqrt((ChartDataLoader.GetDoubleValue(1) - horizontal) * (ChartDataLoader.GetDoubleValue(1) - horizontal) + (ChartDataLoader.GetDoubleValue(1) - vertical) * (ChartDataLoader.GetDoubleValue(1) - vertical));
            if (IsNearlyEqual(radius, farCorner))
            {
                return TextResources.DecodeText("", 61629);
            }

            return null;
        }

        /// <summary>
        /// Scales both coordinates by the same factor used for stop positions. When both equal the
        /// looked-up value at index 54, a single fixed text replaces the pair; otherwise each value
        /// gets a suffix and the two are joined by a separator.
        /// </summary>
        static string FormatPosition(IPoint point)
        {
            var x = point.X * ChartDataLoader.GetDoubleValue(27);
            var y = point.Y * ChartDataLoader.GetDoubleValue(27);
            if (x == ChartDataLoader.GetDoubleValue(54))
            {
                if (y == ChartDataLoader.GetDoubleValue(54))
                {
                    return TextResources.DecodeText("", 59152);
                }
            }

            var xText = ValueFormatter2.toString(x) + TextResources.DecodeText("", 58386);
            var yText = ValueFormatter2.toString(y) + TextResources.DecodeText("", 58386);
            return xText + TextResources.DecodeText("", 61789) + yText;
        }

        /// <summary>
        /// Uses a strict less-than against the looked-up tolerance, so a difference exactly equal
        /// to the tolerance does not count as a match.
        /// </summary>
        static bool IsNearlyEqual(double first, double second)
        {
            var tolerance = ChartDataLoader.GetDoubleValue(75);
            if (MathHelper.abs(first - second) < tolerance)
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            else
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
        }
    }
}
