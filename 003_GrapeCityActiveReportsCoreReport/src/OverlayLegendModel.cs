/*
 * Declares a host that builds an overlay legend from a plot definition, and a legend that exposes
 * its descriptor.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IOverlayLegendBuilderHost : IInterfaceQuery
    {
        ILegend _buildOverlayLegendDataModel(IPlotDefinition2 plotDefinition);
    }

    internal interface ILegendDefinitionHost : ILegend, IInterfaceQuery
    {
        ILegendDescriptor _definition1111 { get; }
    }
}
