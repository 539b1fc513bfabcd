/*
 * Extends ConditionOption with a read-only connectorLineStyle of type BackgroundStyle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IConnectorOption : ConditionOption
    {
        BackgroundStyle connectorLineStyle { get; }
    }
}
