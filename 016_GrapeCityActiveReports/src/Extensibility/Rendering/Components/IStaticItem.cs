namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A report item whose content does not depend on the page it lands on.
    /// </summary>
    public interface IStaticItem
    {
    }
}
