namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IEquationOptions : IPositioned
    {
        string equationText { get; }
        BackgroundStyle style { get; }
        double? left { get; }
        double? top { get; }
    }
}
