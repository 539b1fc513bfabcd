namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A report item whose content can flow over more than one page.
    /// </summary>
    public interface IOverflowItem
    {
    }
}
