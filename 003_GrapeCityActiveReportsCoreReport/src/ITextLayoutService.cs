namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The text layout service the chart renders with: it formats values for the chart's texts.
    public interface ITextLayoutService
    {
        // The service to use for the given chart.
        ITextLayoutService GetTextLayoutService(GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent.IChart chart);

        string Format(object value, string format);
    }
}
