namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class BarSeriesBase<TPointModel>
    {
        /// <summary>
        /// A bar of a cartesian series that draws itself through its own element collection.
        /// </summary>
        protected BarSeriesBase(ICartesianSeriesView seriesView, TPointModel pointModel, int index, IPointStyleBuilder styleBuilder) : base(seriesView, pointModel, index, styleBuilder)
        {
            elements = new ElementCollection(this);
        }
    }
}
