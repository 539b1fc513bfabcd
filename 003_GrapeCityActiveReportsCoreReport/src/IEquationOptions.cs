namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IEquationOptions : IPositioned
    {
        string equationText { get; }
    // Options of a trendline's equation box (EquationOptions): its frame style and its position in the plot.
    internal interface IEquationOptions
    {
        BackgroundStyle style { get; }
        double? left { get; }
        double? top { get; }
    }
}
