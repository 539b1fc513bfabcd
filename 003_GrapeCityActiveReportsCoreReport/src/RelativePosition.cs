namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Where an offset pie label stands against its leader line, by the quarter of the pie it is in.
    internal enum RelativePosition
    {
        Center,
        CenterBottom,
        LeftMiddle,
        RightMiddle
    }
}
