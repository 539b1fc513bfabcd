using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// An axis of a classic chart: its line, labels, title, scale, range, intervals, tick marks and grid lines.
    /// </summary>
    public class Axis
    {
        /// <summary>The end of the crossing axis at which this axis stands.</summary>
        public enum AxisLocation
        {
            Min,
            Max
        }

        public string Name { get; set; }

        public bool Visible { get; set; }

        public Style Style { get; set; } = new Style();

        public ChartAxisTitle Title { get; set; } = new ChartAxisTitle();

        public TextOrientation LabelsTextOrientation { get; set; }

        public AxisLocation Location { get; set; }

        public bool LogScale { get; set; }

        /// <summary>Whether the values of a category axis are read as numbers or dates on a continuous scale.</summary>
        public bool Scalar { get; set; }

        public bool Reverse { get; set; }

        public ExpressionInfo Min { get; set; }

        public ExpressionInfo Max { get; set; }

        /// <summary>The value at which the crossing axis crosses this one.</summary>
        public ExpressionInfo CrossAt { get; set; }

        public ExpressionInfo MajorInterval { get; set; }

        public ExpressionInfo MinorInterval { get; set; }

        public TickMarks MajorTickMarks { get; set; }

        public TickMarks MinorTickMarks { get; set; }

        public ChartGridLines MajorGridLines { get; set; } = new ChartGridLines();

        public ChartGridLines MinorGridLines { get; set; } = new ChartGridLines();
    }
}
