namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// The service a report gives its renderers to lay it out.
    /// </summary>
    public interface ILayoutEngineFactory
    {
        ILayoutEngine GetLayoutEngine();
    }
}
