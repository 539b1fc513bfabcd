namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Stand-in for the renderer of OLE objects, which nothing in this library calls: it does nothing.
    /// </summary>
    internal sealed class OleObject : IOleObjectRenderer
    {
    }
}
