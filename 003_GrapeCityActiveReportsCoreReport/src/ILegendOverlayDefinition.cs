/*
 * Adds no members to ILegendDescriptor; implementers differ from it by type only.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendOverlayDefinition : ILegendDescriptor
    {
    }
}
