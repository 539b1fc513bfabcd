namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// Questions about the part of a box a drawing pass shows.
    /// </summary>
    internal static class BoxHelper
    {
        /// <summary>Whether the first child of the container is in the part shown.</summary>
        public static bool IsFirstChildDisplayed(BoxContainer container, BoxStatus status) =>
            status.BoxLayoutStatus == BoxLayoutStatus.All || status.DisplayFromChild <= 0;
    }
}
