namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// The part of a report item that a layout area shows.
    /// </summary>
    public interface IContentRange
    {
    }
}
