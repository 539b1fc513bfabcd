/*
 * Names the data fields of a stock series as strings: the x field and the open, high, low and
 * close fields.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IStockField
    {
        string close { get; }
        string high { get; }
        string low { get; }
        string open { get; }
        string x { get; }
    }
}
