namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix
{
    /// <summary>
    /// A tablix: rows and columns of cells over row and column groups.
    /// </summary>
    public interface ITablix : IDataRegion
    {
        ITablixBody Body { get; }
    }
}
