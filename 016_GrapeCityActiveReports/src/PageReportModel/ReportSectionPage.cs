namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The page of a report section: paper size, orientation, margins, page header and footer.
    /// </summary>
    public class ReportSectionPage
    {
        public Length PageWidth { get; set; }

        public Length PageHeight { get; set; }

        public PaperOrientation PaperOrientation { get; set; }

        public Length LeftMargin { get; set; }

        public Length RightMargin { get; set; }

        public Length TopMargin { get; set; }

        public Length BottomMargin { get; set; }

        public PageSection PageHeader { get; set; }

        public PageSection PageFooter { get; set; }
    }
}
