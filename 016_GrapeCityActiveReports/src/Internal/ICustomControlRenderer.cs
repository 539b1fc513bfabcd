namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The renderer of custom controls.
    /// </summary>
    internal interface ICustomControlRenderer
    {
    }
}
