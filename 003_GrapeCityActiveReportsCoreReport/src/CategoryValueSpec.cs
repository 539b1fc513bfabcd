/*
 * Read-only spec giving a category field, a list of names, and two strings, outputAs and
 * valueFieldAs.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface CategoryValueSpec
    {
        FieldOption category { get; }
        List<string> names { get; }
        string outputAs { get; }
        string valueFieldAs { get; }
    }
}
