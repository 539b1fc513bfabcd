namespace GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css
{
    /// <summary>
    /// A CSS value with its unit: a keyword, a number, a percentage or a length.
    /// </summary>
    internal class CssPrimitiveValue : CssValue
    {
        private readonly double _value;

        public CssPrimitiveValue(string cssText, CssPrimitiveType primitiveType, double value)
            : base(cssText)
        {
            PrimitiveType = primitiveType;
            _value = value;
        }

        public CssPrimitiveType PrimitiveType { get; }

        /// <summary>The value in the unit asked for: lengths convert between absolute units (16px to the em); other values come as written.</summary>
        public double GetFloatValue(CssPrimitiveType unit)
        {
            var pixels = ToPixels(PrimitiveType, _value);
            return double.IsNaN(pixels) || unit == PrimitiveType ? _value : pixels / ToPixels(unit, 1);
        }

        private static double ToPixels(CssPrimitiveType unit, double value)
        {
            switch (unit)
            {
                case CssPrimitiveType.Px: return value;
                case CssPrimitiveType.Pt: return value * 96 / 72;
                case CssPrimitiveType.Pc: return value * 16;
                case CssPrimitiveType.In: return value * 96;
                case CssPrimitiveType.Cm: return value * 96 / 2.54;
                case CssPrimitiveType.Mm: return value * 96 / 25.4;
                case CssPrimitiveType.Ems: return value * 16;
                default: return double.NaN;
            }
        }
    }
}
