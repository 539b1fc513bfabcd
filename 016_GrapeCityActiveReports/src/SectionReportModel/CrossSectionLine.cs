namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A vertical line from a header section to its footer.
    /// </summary>
    public class CrossSectionLine : CrossSectionControl
    {
    }
}
