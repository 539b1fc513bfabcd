namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class LegendItemsView : LegendItemContainer<crh>
    {
        public LegendItemsView(crh args) : base(args)
        {
        }

        protected override ILegendInitializer CreateInitializer()
        {
            return new buk(this, definition);
        }
    }
}
