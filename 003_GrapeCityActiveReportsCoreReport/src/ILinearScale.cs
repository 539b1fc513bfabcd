/*
 * A linear scale. _setDomain takes values that may be null, _setMajorUnit takes an optional step,
 * and _setRange takes plain doubles. niceMin, niceMax and ticks read back the rounded bounds and
 * the tick values.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILinearScale
    {
        void _setDomain(List<double?> values);
        void _setMajorUnit(double? value);
        void _setRange(List<double> values);
        double niceMax();
        double niceMin();
        List<double> ticks();
    }
}
