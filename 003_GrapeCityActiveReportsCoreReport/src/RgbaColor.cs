/*
 * Holds an RGB color whose alpha is kept by ColorBase, and writes it out as a CSS string. The
 * channel setters are private, so the values clamped by the constructor to the range
 * GetDoubleValue(0) to GetDoubleValue(112) cannot change afterwards. _toCss picks a compact form
 * or a formatted form from the rounded alpha.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RgbaColor : ColorBase, IRgbColor, IAlphaColor
    {
        private double red;
        private double green;
        private double blue;
        public double Red
        {
            get
            {
                return red;
            }
            private set
            {
                red = value;
            }
        }
        public double _green
        {
            get
            {
                return green;
            }
            private set
            {
                green = value;
            }
        }
        public double Blue
        {
            get
            {
                return blue;
            }
            private set
            {
                blue = value;
            }
        }
        /// <summary>
        /// Out-of-range inputs, such as values produced by HslToRgb rounding, are clamped rather
        /// than rejected. The alpha goes to the base constructor.
        /// </summary>
        public RgbaColor(double red, double green, double blue, double alpha = 1) : base(alpha)
        {
            Red = (double)MathHelpers._clamp(red, ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(112));
            Blue = (double)MathHelpers._clamp(blue, ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(112));
            _green = (double)MathHelpers._clamp(green, ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(112));
        }
        public override string _toCss()
        {
            // Alpha is scaled by GetDoubleValue(27) and rounded. Above the GetDoubleValue(111)
            // threshold the compact form is used and no alpha is written.
            double alphaPercent = MathHelper.round(new System.Nullable<double>(_alpha * ChartDataLoader.GetDoubleValue(27)));
            if (alphaPercent > ChartDataLoader.GetDoubleValue(111))
            {
                // An offset constant plus shifted red, shifted green and blue are summed and
                // written in the radix from GetIntValue(32). slice then drops the first character
                // of that text.
                return string.Concat(TextResources.DecodeText("", 59042), StringExtensions.slice(ValueFormatter2.toString(ChartDataLoader.GetIntValue(132) + ((int)Red << ChartDataLoader.GetIntValue(32)) + ((int)_green << ChartDataLoader.GetIntValue(26)) + Blue, ChartDataLoader.GetIntValue(32)), ChartDataLoader.GetDoubleValue(1)));
            }
            string format = TextResources.DecodeText("", 58531);
            object[] args = new object[ChartDataLoader.GetIntValue(21)];
            args[ChartDataLoader.GetIntValue(0)] = (object)Red;
            args[ChartDataLoader.GetIntValue(1)] = (object)_green;
            args[ChartDataLoader.GetIntValue(3)] = (object)Blue;
            // The fourth argument is the rounded alpha divided back, so the written alpha is
            // limited to the rounding step rather than the exact _alpha.
            args[ChartDataLoader.GetIntValue(14)] = (object)(alphaPercent / ChartDataLoader.GetDoubleValue(27));
            return EnumHelpers._format(format, args);
        }
    }
}
