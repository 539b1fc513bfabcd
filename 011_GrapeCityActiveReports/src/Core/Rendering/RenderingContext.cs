namespace GrapeCity.ActiveReports.Core.Rendering
{
    /// <summary>
    /// A rendering pass that an evaluation context can be forked for. It carries nothing yet: no
    /// caller reads from it.
    /// </summary>
    internal sealed class RenderingContext
    {
    }
}
