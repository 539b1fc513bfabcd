namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// A laid-out page that is printed on paper: the paper size, orientation and margins, in twips.
    /// </summary>
    public interface ILayoutPrintPage : ILayoutPage
    {
        float PaperWidth { get; }

        float PaperHeight { get; }

        PaperOrientation PaperOrientation { get; }

        float PaperLeftMargin { get; }

        float PaperTopMargin { get; }

        float PaperRightMargin { get; }

        float PaperBottomMargin { get; }
    }
}
