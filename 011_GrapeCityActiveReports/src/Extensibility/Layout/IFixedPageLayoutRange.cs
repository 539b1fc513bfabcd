namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// The content range of a page laid out from a fixed page.
    /// </summary>
    public interface IFixedPageLayoutRange
    {
    }
}
