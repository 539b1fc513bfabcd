/*
 * Legend item container for overlay definitions that initializes itself with a
 * LegendItemsViewBuilder given this view and its definition.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class LegendItemsView : LegendItemContainer<ILegendOverlayDefinition>
    {
        public LegendItemsView(ILegendOverlayDefinition args) : base(args)
        {
        }

        protected override ILegendInitializer CreateInitializer()
        {
            return new LegendItemsViewBuilder(this, definition);
        }
    }
}
