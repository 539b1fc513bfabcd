namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Stand-in for the renderer of custom controls, which nothing in this library calls: it does nothing.
    /// </summary>
    internal sealed class CustomControl : ICustomControlRenderer
    {
    }
}
