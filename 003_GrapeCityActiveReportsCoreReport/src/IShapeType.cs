namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Kinds of shapes (a shape's ShapeKind).
    /// </summary>
    internal static class IShapeType
    {
        public const string polygon = "polygon";

        public const string polyline = "polyline";
    }
}
