namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Annotation overlay types that are compared with an annotation option's type.
    /// </summary>
    internal static class OverlayType
    {
        public const string HTMLLabel = "HTMLLabel";
        public const string Label = "Label";
    }
}
