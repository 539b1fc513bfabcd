namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Options of a trendline's equation box (EquationOptions): its text, its frame style and its position in the plot.
    internal interface IEquationOptions : IPositioned
    {
        string equationText { get; }
        BackgroundStyle style { get; }
        double? left { get; }
        double? top { get; }
    }
}
