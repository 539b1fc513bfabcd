namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A legend descriptor bound to an aggregated data field (its field definition and aggregate).
    /// </summary>
    internal interface DataFieldBinding : ILegendDescriptor, IAggregatedFieldEncoding
    {
    }
}
