namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A chart in a section. The chart engine of section reports (part 012) draws it; here it holds its
    /// place in the section.
    /// </summary>
    public class ChartControl : ARControl
    {
        /// <summary>Takes the values of the report's parameters into the chart's data source queries; this control holds none.</summary>
        internal void UpdateParameterValues()
        {
        }
    }
}
