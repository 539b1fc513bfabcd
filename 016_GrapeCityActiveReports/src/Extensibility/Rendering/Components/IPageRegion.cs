namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A report item that can break the page before or after itself.
    /// </summary>
    public interface IPageRegion
    {
    }
}
