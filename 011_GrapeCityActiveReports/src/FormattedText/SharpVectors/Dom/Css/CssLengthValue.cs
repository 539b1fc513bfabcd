namespace GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css
{
    /// <summary>
    /// A CSS length (px, pt, em, in, cm, mm).
    /// </summary>
    internal sealed class CssLengthValue : CssPrimitiveValue
    {
        public CssLengthValue(string cssText, CssPrimitiveType primitiveType, double value)
            : base(cssText, primitiveType, value)
        {
        }

        public float GetFloatValueInPixels() => (float)GetFloatValue(CssPrimitiveType.Px);
    }
}
