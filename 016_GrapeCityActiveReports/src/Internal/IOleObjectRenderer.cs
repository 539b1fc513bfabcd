namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The renderer of OLE objects.
    /// </summary>
    internal interface IOleObjectRenderer
    {
    }
}
