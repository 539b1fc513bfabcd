/*
 * Builds a legend rule from a plot definition and a rule-type string, and also answers interface
 * queries.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendRuleItem : IInterfaceQuery
    {
        ILegendRule buildRule(IPlotDefinition2 plotDefinition, string ruleType);
    }
}
