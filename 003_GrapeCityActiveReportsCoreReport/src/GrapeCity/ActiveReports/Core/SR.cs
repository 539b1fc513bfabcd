namespace GrapeCity.ActiveReports.Core
{
    /// <summary>
    /// String resources of the chart annotations: the key the option validators pass to
    /// TextResources.DecodeText, the annotation legend symbol's dash pattern and its path expressions.
    /// </summary>
    internal static class SR
    {
        public const string a = "";
        public const string LegendSymbolLineDashArray = "4,2";
        public const string PathExpressionCenterLineIntervalCircle = "M 0 0.5 L 0.25 0.5 M 0.75 0.5 L 1 0.5 M 0.75 0.5 A 0.25 0.25 0 1 1 0.25 0.5 A 0.25 0.25 0 1 1 0.75 0.5";
        public const string PathExpressionCenterLineCross = "M 0.5 0.25 L 0.5 0.75 M 0.25 0.5 L 0.75 0.5";
    }
}
