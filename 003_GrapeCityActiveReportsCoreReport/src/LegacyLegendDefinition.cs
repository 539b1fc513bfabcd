using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.Enterprise.Data.Expressions;
using Orientation = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition.Orientation;
using Position = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition.Position;
using Style = GrapeCity.ActiveReports.PageReportModel.Style;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A plot's legend in the older chart definition, as LegendStyles and LegacyLegendStyles read it (the legend
    /// definition of the overlays, LegendDefinition, is another thing under the same name).
    /// </summary>
    internal class LegacyLegendDefinition
    {
        public bool Hidden { get; set; }

        public List<LegendRangeOption> RangeOptions { get; } = new List<LegendRangeOption>();

        public ExpressionInfo IconColor { get; set; }

        public double? MaxHeight { get; set; }

        public double? MaxWidth { get; set; }

        public Orientation Orientation { get; set; }

        public Position Position { get; set; }

        public Style Style { get; set; } = new Style();

        public Style TextStyle { get; set; } = new Style();

        public ExpressionInfo Title { get; set; }

        public Style TitleStyle { get; set; } = new Style();
    }
}
