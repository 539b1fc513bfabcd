namespace GrapeCity.ActiveReports.Rendering.Image
{
    /// <summary>
    /// The kind of image content is rendered into.
    /// </summary>
    internal enum ImageTypes
    {
        Metafile,
        PNG
    }
}
