namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A piece that is rendered; report items are made of them.
    /// </summary>
    public interface IRenderComponent
    {
    }
}
