namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// An image item: its value (bytes or another source), how it is sized and aligned.
    /// </summary>
    public interface IImage : IReportItem
    {
        object Value { get; }

        /// <summary>Where the value comes from.</summary>
        ImageSource Source { get; }

        ImageSizing Sizing { get; }

        string HorizontalAlignment { get; }

        string VerticalAlignment { get; }
    }
}
