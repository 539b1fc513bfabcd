/*
 * Names six legend positions: two inner kinds and four outer sides.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    public enum _LegendKind
    {
        Inner,
        InnerSide,
        OuterNorth,
        OuterEast,
        OuterSouth,
        OuterWest
    }
}
