/*
 * Chart legend container for data-field bindings. Its initializer is a RangeLegendBuilder, built
 * from this container and its definition.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartLegendContainer
        : DataPointLegendContainer<DataFieldBinding>
    {
        public ChartLegendContainer(DataFieldBinding legendDefinition)
            : base(legendDefinition)
        {
        }

        protected override ILegendInitializer CreateInitializer()
        {
            return new RangeLegendBuilder(this, definition);
        }
    }
}
