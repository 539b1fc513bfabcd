namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A page of a fixed page: its items, whether it is hidden, and whether it must not stay with its
    /// overflow placeholders empty.
    /// </summary>
    public interface IPage : IReportItemContainer
    {
        bool Hidden { get; }

        bool ThrowIfPlaceHoldersEmpty { get; }
    }
}
