/*
 * Maps numeric data values onto colors by placing each value within a numeric domain and blending
 * between the color stops of a gradient. The domain (_minimum, _maximum) is set by _updateDomain,
 * which the constructor calls. The stops are supplied through _updateRange, and this must happen
 * before _scaleValue or _calculateColorStopsOfRange is called, because both read _range.
 * _normalizeValue turns a value into a 0..1 position, and _scaleValue finds the stop segment
 * holding that position and blends its two colors. _calculateColorStopsOfRange reuses both to
 * build a gradient for a sub-interval of the domain.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class GradientColorScale : IColorScale
    {
        static double _DEFAULT_MINIMUM => ChartDataLoader.GetDoubleValue(64);
        static double _DEFAULT_MAXIMUM => ChartDataLoader.GetDoubleValue(29);
        static double _DEFAULT_NORMALIZER => ChartDataLoader.GetDoubleValue(29);
        double _minimum;
        double _maximum;
        List<IColorStop> _range;
        /// <summary>
        /// Returns the value's position in the domain as (value - min) / (max - min), clamped to
        /// 0..1, with null giving 0; for a domain of 10..20, a value of 15 gives 0.5, and 25 gives
        /// 1.5, which is clamped to 1.
        /// </summary>
        double _normalizeValue(double? value)
        {
            if (value == null) {
                return 0;
            }
            double raw = _getMaximum() - _getMinimum();
            double? sub = value - _getMinimum();
            double result = (double)sub / (double)raw;
            if (result > 1)
            {
                result = 1;
            }
            else
            {
                if (result < 0)
                {
                    result = 0;
                }
            }
            return result;
        }
        //you can customize the reverse of your scale, default value is false.
        bool _isReversed;
        public bool _reversed
        {
            get
            {
                return _isReversed;
            }
            set
            {
                _isReversed = value;
            }
        }
        public GradientColorScale(double? minimum = null, double? maximum = null)
        {
            _updateDomain(minimum, maximum);
            _reversed = false;
        }
        /// <summary>
        /// Sets the domain from optional bounds. When both are given they are stored in ascending
        /// order, whatever order they arrive in. When both are equal, or only one is given, the
        /// domain becomes that value minus and plus _DEFAULT_NORMALIZER, so min 5 and max 5 give 5
        /// - N to 5 + N, which keeps the domain width non-zero for _normalizeValue.
        /// </summary>
        public void _updateDomain(double? minimum, double? maximum)
        {
            if (minimum == null && maximum == null) {
                _minimum = _DEFAULT_MINIMUM;
                _maximum = _DEFAULT_MAXIMUM;
                return;
            }
            if (minimum != null && maximum != null)
            {
                double implicitMinimum = EnumHelpers._toNonNullNumber(minimum, _DEFAULT_MINIMUM);
                double implicitMaximum = EnumHelpers._toNonNullNumber(maximum, _DEFAULT_MAXIMUM);
                if (implicitMinimum < implicitMaximum)
                {
                    _minimum = implicitMinimum;
                    _maximum = implicitMaximum;
                    return;
                }
                if (implicitMinimum > implicitMaximum)
                {
                    _minimum = implicitMaximum;
                    _maximum = implicitMinimum;
                    return;
                }
                _minimum = implicitMinimum - _DEFAULT_NORMALIZER;
                _maximum = implicitMinimum + _DEFAULT_NORMALIZER;
                return;
            }
            else if (minimum != null)
            {
                double implicitMinimum = EnumHelpers._toNonNullNumber(minimum, _DEFAULT_MINIMUM);
                
                _minimum = implicitMinimum - _DEFAULT_NORMALIZER;
                _maximum = implicitMinimum + _DEFAULT_NORMALIZER;
                return;
            }
            else if (maximum != null)
            {
                double implicitMaximum = EnumHelpers._toNonNullNumber(maximum, _DEFAULT_MAXIMUM);
                
                _minimum = implicitMaximum - _DEFAULT_NORMALIZER;
                _maximum = implicitMaximum + _DEFAULT_NORMALIZER;
                return;
            }
        }
        
        public double _getMinimum()
        {
            return _minimum;
        }
        public double _getMaximum()
        {
            return _maximum;
        }
        public List<IColorStop> _getRange()
        {
            return _range;
        }
        public void _updateRange(List<IColorStop> range)
        {
            _range = range;
        }
        /// <summary>
        /// Returns a stop at the value's normalized position, whose color is blended from the two
        /// _range stops that bracket that position.
        /// </summary>
        public IColorStop _scaleValue(double value)
        {
            double normalizedValue = _normalizeValue(value);
            ColorStop firstStop = new ColorStop(null, normalizedValue);
            int i;
            int index = 0;
            double ratio = 0;
            // The scan treats _range as ordered by ascending Stop: the first stop above the
            // position makes the stop before it the lower end of the segment, and an exact match
            // uses that stop itself.
            for (i = 0; i < _range.Count; i++)
            {
                if (firstStop.Stop < _range[i].Stop)
                {
                    index = i - 1;
                    break;
                }
                if (firstStop.Stop == _range[i].Stop)
                {
                    index = i;
                    break;
                }
            }
            // A position on the last stop has no upper neighbor, so that stop's color is returned
            // unblended.
            if (index == _range.Count - 1)
            {
                firstStop.color = _range[_range.Count - 1].color;
                return firstStop;
            }
            // Ratio is how far the position lies through the segment; for stops at 0.2 and 0.6 and
            // a position of 0.3 it is 0.25. It stays 0 when both stops share a position, which
            // avoids dividing by zero.
            if (_range[index + 1].Stop != _range[index].Stop)
            {
                ratio = (firstStop.Stop - _range[index].Stop) / (_range[index + 1].Stop - _range[index].Stop);
            }
            IRgbColor lowerStopRgba;
            IRgbColor upperStopRgba;
            // When reversed, the segment's end colors swap, so the blend runs from the upper
            // stop's color toward the lower stop's.
            if (_reversed)
            {
                lowerStopRgba = ColorConverter2.ToRgba(ColorParser._buildNativeColorFromCss(_range[index + 1].color));
                upperStopRgba = ColorConverter2.ToRgba(ColorParser._buildNativeColorFromCss(_range[index].color));
            }
            else
            {
                lowerStopRgba = ColorConverter2.ToRgba(ColorParser._buildNativeColorFromCss(_range[index].color));
                upperStopRgba = ColorConverter2.ToRgba(ColorParser._buildNativeColorFromCss(_range[index + 1].color));
            }
            double lowerStopRed = lowerStopRgba.Red;
            double lowerStopGreen = lowerStopRgba._green;
            double lowerStopBlue = lowerStopRgba.Blue;
            double lowerStopAlpha = lowerStopRgba._alpha;
            double upperStopRed = upperStopRgba.Red;
            double upperStopGreen = upperStopRgba._green;
            double upperStopBlue = upperStopRgba.Blue;
            double upperStopAlpha = upperStopRgba._alpha;
            double differentRed = upperStopRed - lowerStopRed;
            double differentGreen = upperStopGreen - lowerStopGreen;
            double differentBlue = upperStopBlue - lowerStopBlue;
            double differentAlpha = upperStopAlpha - lowerStopAlpha;

            // Each channel is lower + difference * ratio. Red, green and blue are floored to whole
            // numbers while alpha keeps its fraction, so a red channel going from 0 to 200 at
            // ratio 0.25 becomes 50.
            firstStop.color = new RgbaColor(
                    MathHelper.floor(differentRed * ratio + lowerStopRed),
                    MathHelper.floor(differentGreen * ratio + lowerStopGreen),
                    MathHelper.floor(differentBlue * ratio + lowerStopBlue),
                    differentAlpha * ratio + lowerStopAlpha)._toCss();
            return firstStop;
        }

        /// <summary>
        /// Builds a gradient running 0..1 across the data interval fromValue..toValue. The two ends
        /// take the colors _scaleValue gives those values, and between them go the _range stops
        /// whose positions fall strictly inside the interval.
        /// </summary>
        public List<IColorStop> _calculateColorStopsOfRange(double fromValue, double toValue)
        {
            List<IColorStop> _calculatedRange = new List<IColorStop>();
            IColorStop lowerStopBoundaryDuo = _scaleValue(fromValue);
            IColorStop upperStopBoundaryDuo = _scaleValue(toValue);
            double lowerDataValue;
            double upperDataValue;
            double axisMinimum = _getMinimum();
            double axisMaximum = _getMaximum();
            ArrayExtensions.Push(_calculatedRange, new IColorStop[] { new ColorStop(lowerStopBoundaryDuo.color, 0) });
            lowerDataValue = _normalizeValue(fromValue);
            upperDataValue = _normalizeValue(toValue);
            foreach (IColorStop newColorStop in _range)
            {
                double newColorStopStop = newColorStop.Stop;
                if (newColorStopStop < upperDataValue && newColorStopStop > lowerDataValue)
                {
                    // A stop's position is turned back into a data value (stop * (max - min) +
                    // min) and then placed relative to the interval; with a domain of 0..100, stop
                    // 0.5 is the value 50, which in the interval 20..70 lands at (50 - 20) / 50 =
                    // 0.6.
                    double newColorStopValue = (newColorStopStop * (axisMaximum - axisMinimum) + axisMinimum - fromValue) / (toValue - fromValue);
                    ArrayExtensions.Push(_calculatedRange, new IColorStop[] { new ColorStop(newColorStop.color, newColorStopValue) });
                }
            }
            ArrayExtensions.Push(_calculatedRange, new IColorStop[] { new ColorStop(upperStopBoundaryDuo.color, 1) });
            return _calculatedRange;
        }
    }
}
