using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The report definition read from an .rdlx template.
    /// </summary>
    public class Report
    {
        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>The language of the report's texts (an expression).</summary>
        public ExpressionInfo Language { get; set; }

        public Length Width { get; set; }

        public Length PageWidth { get; set; }

        public Length PageHeight { get; set; }

        public Length LeftMargin { get; set; }

        public Length RightMargin { get; set; }

        public Length TopMargin { get; set; }

        public Length BottomMargin { get; set; }

        public PaperOrientation PaperOrientation { get; set; }

        /// <summary>The body of a report written without sections.</summary>
        public Body Body { get; set; } = new Body();

        public PageSection PageHeader { get; set; }

        public PageSection PageFooter { get; set; }

        public List<ReportSection> ReportSections { get; } = new List<ReportSection>();

        public List<ReportParameter> ReportParameters { get; } = new List<ReportParameter>();

        public List<DataSource> DataSources { get; } = new List<DataSource>();

        public List<DataSet> DataSets { get; } = new List<DataSet>();

        /// <summary>The images embedded in the template, by name: their MIME type and bytes.</summary>
        internal Dictionary<string, KeyValuePair<string, byte[]>> EmbeddedImages { get; } = new Dictionary<string, KeyValuePair<string, byte[]>>();
    }
}
