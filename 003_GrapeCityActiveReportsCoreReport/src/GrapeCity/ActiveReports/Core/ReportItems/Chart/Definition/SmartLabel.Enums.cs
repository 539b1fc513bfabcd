namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    /// <summary>
    /// Specifies if the Chart allows data point labels (SmartLabels) to overlap.
    /// </summary>
    public enum OverlappingLabels
    {
        /// <summary>
        /// Automatically allows data labels to overlap.
        /// </summary>
        Auto,
        /// <summary>
        /// Shows all overlapping data labels.
        /// </summary>
        Show,
        /// <summary>
        /// Hides any overlapping data labels, showing only   non-overlapping labels.
        /// </summary>
        Hide,
    }

    /// <summary>
    /// Specifies text positioning for SmartLabel or data labels.
    /// </summary>
    public enum TextPosition
    {
        /// <summary>
        /// Use the item's default text position.
        /// </summary>
        Auto,
        /// <summary>
        /// Position the text in the center of the marker.
        /// </summary>
        Center,
        /// <summary>
        /// Position the text on the inside edge of the marker.
        /// </summary>
        Inside,
        /// <summary>
        /// Position the text on the outside edge of the marker.
        /// </summary>
        Outside,
    }
}
