using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface SankeyNodeConfig
    {
        ICornerRadius borderRadius { get; set; }
        IMarkerStyle hoverStyle { get; set; }
        ISelectionStyleOption selectedStyle { get; set; }
        ISelectionStyleOption unselectedStyle { get; set; }
    }
}
