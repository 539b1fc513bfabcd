using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// An item repeated over the rows of a data set.
    /// </summary>
    public abstract class DataRegion : ReportItem
    {
        public string DataSetName { get; set; }

        public ExpressionInfo AccessibleDescription { get; set; }

        public Action Action { get; set; }

        /// <summary>Custom data that the template keeps for its own tools.</summary>
        public string Custom { get; set; }

        public DataElementOutput DataElementOutput { get; set; }

        /// <summary>The parameters handed to the data set's query.</summary>
        public List<Parameter> DataSetParameters { get; } = new List<Parameter>();

        public List<Filter> Filters { get; } = new List<Filter>();

        /// <summary>The height the region keeps on every page; its own height when empty.</summary>
        public Length FixedHeight { get; set; }

        /// <summary>The width the region keeps on every page; its own width when empty.</summary>
        public Length FixedWidth { get; set; }

        public string LayerName { get; set; }

        /// <summary>The name of the item whose document map entry this region's entry links to.</summary>
        public string LinkToChild { get; set; }

        public bool NewPage { get; set; }

        public bool NewSection { get; set; }

        /// <summary>The text shown in place of the region when its data set has no rows.</summary>
        public ExpressionInfo NoRows { get; set; }

        /// <summary>The name of the region or frame that takes what overflows this region.</summary>
        public string OverflowName { get; set; }

        public bool PageBreakAtStart { get; set; }

        public bool PageBreakAtEnd { get; set; }

        public ExpressionInfo PageName { get; set; }
    }
}
