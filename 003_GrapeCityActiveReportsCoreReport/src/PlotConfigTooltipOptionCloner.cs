/*
 * Copies a tooltip option into a new DefaultChartEntry, passing on the source's strict-mode flag
 * when it has one, then copying the option data, scope and template by plain assignment.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PlotConfigTooltipOptionCloner : ICloneFactory<TooltipOption>
    {
        public TooltipOption _cloneOf(TooltipOption a)
        {
            bool? strictScope = ((((a is IStrictModeOption))
                    ? (bool?)((IStrictModeOption)a)._strictMode
                    : default(bool?)));
            var result = new DefaultChartEntry(default(JsonElement?), strictScope);
            result._setOption(a.option());
            result.scope = a.scope;
            result.template = a.template;
            // Style and text style are null-checked and passed through their own cloners, unlike
            // scope and template, which are assigned directly.
            result.style = a.style == null ? null : StyleOptionCloner._styleOptionCloneMaker._cloneOf(a.style);
            result.textStyle = a.textStyle == null ? null : TextStyleOptionCloner._textStyleOptionCloneMarker._cloneOf(a.textStyle);
            return result;
        }
        public static readonly PlotConfigTooltipOptionCloner _plotConfigTooltipOptionCloneMarker = new PlotConfigTooltipOptionCloner();
    }
}
