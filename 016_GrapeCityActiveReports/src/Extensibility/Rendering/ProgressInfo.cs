namespace GrapeCity.ActiveReports.Extensibility.Rendering
{
    /// <summary>
    /// The progress a rendering extension reports: the number of pages done so far.
    /// </summary>
    public sealed class ProgressInfo
    {
        public ProgressInfo(int pageCount)
        {
            PageCount = pageCount;
        }

        public int PageCount { get; }
    }
}
