namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A report item whose content can flow over more than one page.
    /// </summary>
    public interface IOverflowItem
    {
        /// <summary>The placeholder (by name) where the content that does not fit goes on; none when null.</summary>
        string OverflowName { get; }
    }
}
