/*
 * Pointer placements of a bubble: four sides, or None.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    public enum BubblePointerType
    {
        Left,
        Right,
        Top,
        Bottom,
        None
    }
}
