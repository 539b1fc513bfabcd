namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// Whether an item's value goes into data exports.
    /// </summary>
    public enum DataElementOutput
    {
        Auto,
        Output,
        NoOutput,
        ContentsOnly
    }
}
