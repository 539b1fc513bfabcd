using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A fixed-page layout: its pages, each laid out as one page of output.
    /// </summary>
    public class FixedPage : DataRegion
    {
        public List<Page> Pages { get; } = new List<Page>();
    }
}
