using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A data point of a classic chart series: its values, label, marker, tooltip, action and style.
    /// </summary>
    public class ChartDataPoint
    {
        public List<DataValue> DataValues { get; } = new List<DataValue>();

        /// <summary>The point's label; none when null.</summary>
        public ChartDataLabel DataLabel { get; set; }

        /// <summary>The point's marker; none when null.</summary>
        public ChartMarker Marker { get; set; }

        public ExpressionInfo ToolTip { get; set; } = ExpressionInfo.EmptyString;

        public Action Action { get; set; }

        public string DataElementName { get; set; }

        public DataElementOutput DataElementOutput { get; set; }

        public Style Style { get; set; } = new Style();
    }
}
