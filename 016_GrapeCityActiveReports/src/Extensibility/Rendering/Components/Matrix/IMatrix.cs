namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Matrix
{
    /// <summary>
    /// A matrix (cross table).
    /// </summary>
    public interface IMatrix : IDataRegion
    {
        /// <summary>The items of the matrix's data cells, each at its place in the matrix.</summary>
        IItemCollection<IReportItem> DataCells { get; }
    }
}
