namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// Where the value of an image item comes from: a file or URL, an image embedded in the report, or data.
    /// </summary>
    public enum ImageSource
    {
        External,
        Embedded,
        Database
    }
}
