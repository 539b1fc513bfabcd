/*
 * Sankey flow styling: a settable palette of colors, a color mode, the normal and hover marker
 * styles, and separate selection styles for the selected and unselected states.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ISankeyFlow
    {
        List<PaletteColor> palette { get; set; }

        IMarkerStyle style { get; }

        SankeyColorMode colorMode { get; }

        IMarkerStyle hoverStyle { get; }

        ISelectionStyleOption selectedStyle { get; }

        ISelectionStyleOption unselectedStyle { get; }
    }
}
