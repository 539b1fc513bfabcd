/*
 * Converts chart colors between RGB and HSL forms, lightens or darkens them, and tests whether a
 * color string counts as transparent. ToRgba, ToHsla and Tint check whether the IAlphaColor is an
 * IRgbColor or an IHslColor. A color already in the wanted form is returned as it is, and any
 * other kind raises ChartTypeException with the color as its one argument. Tint on an RGB color
 * goes through HSL: _toHslaFromRgba, then _tintHslaNativeColor, then _toRgbaFromHsla, which uses
 * HslToRgb and HueToRgb. Each conversion passes the source color's _alpha to the new color, and
 * the class keeps no state.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ColorConverter2
    {
        /// <summary>
        /// A null value, an empty string, a match on the first decoded string (compared as given)
        /// or a match on the next two (compared in lower case) all give the result at the end. Any
        /// other text is true only when its lower-case form equals the last decoded string.
        /// </summary>
        public static bool _isStringColorTransparent(string value)
        {
            // The conditional is 0 only when value is null, so null returns here before any string
            // work.
            if ((value == null ? 0 : 1) == 0)
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            string text = MathHelpers._toNonNullString(value, "");
            // An empty string skips every comparison and reaches the same final return as the
            // matched strings.
            if ((!(text == "") ? 0 : 1) == 0)
            {
                if ((!(text == TextResources.DecodeText("", 60476)) ? 0 : 1) == 0)
                {
                    if ((!(StringExtensions.toLowerCase(text) == TextResources.DecodeText("", 58339)) ? 0 : 1) == 0)
                    {
                        if ((!(StringExtensions.toLowerCase(text) == TextResources.DecodeText("", 63502)) ? 0 : 1) == 0)
                        {
                            return StringExtensions.toLowerCase(text) == TextResources.DecodeText("", 62811);
                        }
                    }
                }
            }
            return ChartDataLoader.GetIntValue(1) != 0;
        }
        /// <summary>
        /// The IRgbColor test comes first, so a color that implements both interfaces is returned
        /// unchanged rather than converted.
        /// </summary>
        public static IRgbColor ToRgba(IAlphaColor color)
        {
            int rgbFlag;
            if ((object)color is IRgbColor)
            {
                rgbFlag = 0;
            }
            else
            {
                rgbFlag = 1;
            }
            if (rgbFlag == 0)
            {
                return (object)color as IRgbColor;
            }
            int hslFlag;
            if ((object)color is IHslColor)
            {
                hslFlag = 0;
            }
            else
            {
                hslFlag = 1;
            }
            if (hslFlag == 0)
            {
                return _toRgbaFromHsla((object)color as IHslColor);
            }
            // Only reached when the color is neither an RGB nor an HSL color. The color itself is
            // the single error argument.
            int errorCode = ChartDataLoader.GetIntValue(27);
            object[] errorArgs = new object[ChartDataLoader.GetIntValue(1)];
            errorArgs[ChartDataLoader.GetIntValue(0)] = color;
            throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)errorCode, errorArgs);
        }
        /// <summary>
        /// Mirrors ToRgba with the checks reversed: an HSL color is returned as it is and an RGB
        /// color is converted.
        /// </summary>
        public static IHslColor ToHsla(IAlphaColor color)
        {
            int hslFlag;
            if ((object)color is IHslColor)
            {
                hslFlag = 0;
            }
            else
            {
                hslFlag = 1;
            }
            if (hslFlag == 0)
            {
                return (object)color as IHslColor;
            }
            int rgbFlag;
            if ((object)color is IRgbColor)
            {
                rgbFlag = 0;
            }
            else
            {
                rgbFlag = 1;
            }
            if (rgbFlag == 0)
            {
                return _toHslaFromRgba((object)color as IRgbColor);
            }
            int errorCode = ChartDataLoader.GetIntValue(27);
            object[] errorArgs = new object[ChartDataLoader.GetIntValue(1)];
            errorArgs[ChartDataLoader.GetIntValue(0)] = color;
            throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)errorCode, errorArgs);
        }
        /// <summary>
        /// Each channel is divided by the scale from GetDoubleValue(112), and HSL is derived from
        /// the largest and smallest of the three. The result is a new HslaColor whose hue is
        /// multiplied by GetDoubleValue(19).
        /// </summary>
        public static IHslColor _toHslaFromRgba(IRgbColor color)
        {
            double green = default, blue = default, max = default, min = default, hue = default, saturation = default, lightness = default;
            double red = color.Red / ChartDataLoader.GetDoubleValue(112);
            green = color._green / ChartDataLoader.GetDoubleValue(112);
            blue = color.Blue / ChartDataLoader.GetDoubleValue(112);
            // The three channels are copied into one array for MathHelper.max and into another for
            // MathHelper.min.
            double[] maxValues = new double[ChartDataLoader.GetIntValue(14)];
            maxValues[ChartDataLoader.GetIntValue(0)] = red;
            maxValues[ChartDataLoader.GetIntValue(1)] = green;
            maxValues[ChartDataLoader.GetIntValue(3)] = blue;
            max = MathHelper.max(maxValues);
            double[] minValues = new double[ChartDataLoader.GetIntValue(14)];
            minValues[ChartDataLoader.GetIntValue(0)] = red;
            minValues[ChartDataLoader.GetIntValue(1)] = green;
            minValues[ChartDataLoader.GetIntValue(3)] = blue;
            min = MathHelper.min(minValues);
            lightness = (max + min) / ChartDataLoader.GetDoubleValue(16);
            double delta;
            // When all channels are equal the color is grey and delta would be zero. The else
            // branch sets hue and saturation directly so that no division by delta takes place.
            if (max != min)
            {
                delta = max - min;
                // The saturation formula depends on which side of the GetDoubleValue(29) threshold
                // the lightness falls.
                saturation = lightness > ChartDataLoader.GetDoubleValue(29) ? delta / (ChartDataLoader.GetDoubleValue(16) - max - min) : delta / (max + min);
                // The largest channel picks the hue sector. Ties go to red first and then green,
                // so a color with red equal to green uses the red branch.
                if (max == red)
                {
                    hue = (green - blue) / delta + (green < blue ? ChartDataLoader.GetIntValue(20) : ChartDataLoader.GetIntValue(0));
                }
                else if (max == green)
                {
                    hue = (blue - red) / delta + ChartDataLoader.GetDoubleValue(16);
                }
                else if (max == blue)
                {
                    hue = (red - green) / delta + ChartDataLoader.GetDoubleValue(40);
                }
                // The hue is normalised here and then rescaled by GetDoubleValue(19) in the
                // return. _toRgbaFromHsla divides Hue by that same constant, so both directions
                // share one hue scale.
                hue /= ChartDataLoader.GetDoubleValue(55);
            }
            else
            {
                hue = saturation = ChartDataLoader.GetDoubleValue(0);
            }
            return new HslaColor(hue * ChartDataLoader.GetDoubleValue(19), saturation, lightness, color._alpha);
        }
        public static IRgbColor _toRgbaFromHsla(IHslColor color)
        {
            // HslToRgb returns the channels in red, green, blue order, which the Get calls read by
            // index. It throws if the rescaled hue, the saturation or the lightness is outside its
            // checked range.
            System.Collections.Generic.List<double> rgb = HslToRgb(color.Hue / ChartDataLoader.GetDoubleValue(19), color._saturation, color._lightness);
            return new RgbaColor(ArrayExtensions.Get<double>(rgb, ChartDataLoader.GetIntValue(0)), ArrayExtensions.Get<double>(rgb, ChartDataLoader.GetIntValue(1)), ArrayExtensions.Get<double>(rgb, ChartDataLoader.GetIntValue(3)), color._alpha);
        }
        /// <summary>
        /// The result keeps the input's form. An RGB color is tinted in HSL and converted back to
        /// RGB, while an HSL color is tinted directly.
        /// </summary>
        public static IAlphaColor Tint(IAlphaColor color, double amount)
        {
            int rgbFlag;
            if ((object)color is IRgbColor)
            {
                rgbFlag = 0;
            }
            else
            {
                rgbFlag = 1;
            }
            if (rgbFlag == 0)
            {
                return _toRgbaFromHsla(_tintHslaNativeColor(_toHslaFromRgba((object)color as IRgbColor), amount));
            }
            int hslFlag;
            if ((object)color is IHslColor)
            {
                hslFlag = 0;
            }
            else
            {
                hslFlag = 1;
            }
            if (hslFlag == 0)
            {
                return _tintHslaNativeColor((object)color as IHslColor, amount);
            }
            int errorCode = ChartDataLoader.GetIntValue(27);
            object[] errorArgs = new object[ChartDataLoader.GetIntValue(1)];
            errorArgs[ChartDataLoader.GetIntValue(0)] = color;
            throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)errorCode, errorArgs);
        }
        /// <summary>
        /// A non-negative amount moves lightness toward GetDoubleValue(1) by that fraction of the
        /// remaining gap. A negative amount scales lightness down by (GetDoubleValue(1) + amount).
        /// With amount 0 the first branch gives lightness + gap × 0, so the lightness is unchanged.
        /// Hue, saturation and alpha are copied over.
        /// </summary>
        public static IHslColor _tintHslaNativeColor(IHslColor color, double amount)
        {
            double lightness;
            if (amount >= ChartDataLoader.GetDoubleValue(0))
            {
                lightness = color._lightness + (ChartDataLoader.GetDoubleValue(1) - color._lightness) * amount;
            }
            else
            {
                lightness = color._lightness * (ChartDataLoader.GetDoubleValue(1) + amount);
            }
            return new HslaColor(color.Hue, color._saturation, lightness, color._alpha);
        }
        private static System.Collections.Generic.List<double> HslToRgb(double hue, double saturation, double lightness)
        {
            // All three inputs must lie between GetDoubleValue(0) and GetDoubleValue(1). Otherwise
            // ChartFormatException is raised with hue, saturation and lightness as arguments, in
            // that order.
            if (hue < ChartDataLoader.GetDoubleValue(0) || hue > ChartDataLoader.GetDoubleValue(1) || saturation < ChartDataLoader.GetDoubleValue(0) || saturation > ChartDataLoader.GetDoubleValue(1) || lightness < ChartDataLoader.GetDoubleValue(0) || lightness > ChartDataLoader.GetDoubleValue(1))
            {
                int errorCode = ChartDataLoader.GetIntValue(133);
                object[] errorArgs = new object[ChartDataLoader.GetIntValue(14)];
                errorArgs[ChartDataLoader.GetIntValue(0)] = hue;
                errorArgs[ChartDataLoader.GetIntValue(1)] = saturation;
                errorArgs[ChartDataLoader.GetIntValue(3)] = lightness;
                throw new ChartFormatException((GrapeCity.DataVisualization.Chart.ErrorCode)errorCode, errorArgs);
            }
            double red, green, blue;
            // Zero saturation means grey, so every channel takes the lightness directly and
            // HueToRgb is not used.
            if (saturation == ChartDataLoader.GetDoubleValue(0))
            {
                red = green = blue = lightness;
            }
            else
            {
                // q is picked by comparing lightness with the GetDoubleValue(29) threshold, and p
                // is derived from q. Red and blue sample HueToRgb at the hue shifted up and down
                // by GetDoubleValue(93), and green samples it at the hue itself.
                double q = lightness < ChartDataLoader.GetDoubleValue(29) ? lightness * (ChartDataLoader.GetDoubleValue(1) + saturation) : lightness + saturation - lightness * saturation;
                double p = ChartDataLoader.GetDoubleValue(16) * lightness - q;
                red = HueToRgb(p, q, hue + ChartDataLoader.GetDoubleValue(93));
                green = HueToRgb(p, q, hue);
                blue = HueToRgb(p, q, hue - ChartDataLoader.GetDoubleValue(93));
            }
            // Channels are scaled back by GetDoubleValue(112) and rounded. RgbaColor's constructor
            // then clamps them.
            return new System.Collections.Generic.List<double>() { MathHelper.round(new System.Nullable<double>(red * ChartDataLoader.GetDoubleValue(112))), MathHelper.round(new System.Nullable<double>(green * ChartDataLoader.GetDoubleValue(112))), MathHelper.round(new System.Nullable<double>(blue * ChartDataLoader.GetDoubleValue(112))) };
        }
        /// <summary>
        /// t is wrapped by at most one step of GetDoubleValue(1) in each direction. It then falls
        /// into one of four pieces: a rising ramp from p, a plateau at q, a falling ramp toward p,
        /// and p itself.
        /// </summary>
        private static double HueToRgb(double p, double q, double t)
        {
            if (t < ChartDataLoader.GetDoubleValue(0))
            {
                t += ChartDataLoader.GetDoubleValue(1);
            }
            if (t > ChartDataLoader.GetDoubleValue(1))
            {
                t -= ChartDataLoader.GetDoubleValue(1);
            }
            if (t < ChartDataLoader.GetDoubleValue(113))
            {
                return p + (q - p) * ChartDataLoader.GetDoubleValue(55) * t;
            }
            else
            {
                if (t < ChartDataLoader.GetDoubleValue(29))
                {
                    return q;
                }
                else
                {
                    if (t < ChartDataLoader.GetDoubleValue(114))
                    {
                        return p + (q - p) * (ChartDataLoader.GetDoubleValue(114) - t) * ChartDataLoader.GetDoubleValue(55);
                    }
                    else
                    {
                        return p;
                    }
                }
            }
        }
    }
}
