namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// How an image fills its item.
    /// </summary>
    public enum ImageSizing
    {
        AutoSize,
        Fit,
        FitProportional,
        Clip
    }
}
