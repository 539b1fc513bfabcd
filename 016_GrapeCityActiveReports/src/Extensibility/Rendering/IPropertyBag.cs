namespace GrapeCity.ActiveReports.Extensibility.Rendering
{
    /// <summary>
    /// The custom properties a report item is initialized with.
    /// </summary>
    public interface IPropertyBag
    {
    }
}
