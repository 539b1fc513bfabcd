namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class SymbolDataPointView
    {
        /// <summary>
        /// A point of a cartesian series that draws its marker through its own element collection.
        /// </summary>
        public SymbolDataPointView(ICartesianSeriesView seriesView, ICartesianPointDataModel pointModel, int index, IPointStyleBuilder styleBuilder) : base(seriesView, pointModel, index, styleBuilder)
        {
            columnMarkerPackable = new ElementCollection(this);
        }
    }
}
