namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Matrix
{
    /// <summary>
    /// A matrix (cross table).
    /// </summary>
    public interface IMatrix : IDataRegion
    {
    }
}
