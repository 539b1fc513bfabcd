/*
 * Extends overlay building for this plot definition. The overlays produced by the base class are
 * kept. A waterfall overlay is requested from the waterfall plugin registry for this definition,
 * with the same configs and plugins, and is added when one is returned.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Data.Expressions;
using GrapeCity.ActiveReports.Core.Data.Expressions.Parser;
using GrapeCity.ActiveReports.Core.Drawing;
using GrapeCity.ActiveReports.Core.Internal.ReportItem;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.RdlObjectModel;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core.Data;
using GrapeCity.ActiveReports.Core.Expressions;
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using GrapeCity.ActiveReports.Core.Rdl;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal partial class WaterfallPlotDefinition<TDefinition> : PlotDefinitionBase<TDefinition>, IAreaChartModel, ICartesianPlotDefinition, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where TDefinition : IPlotDefinition
  {
    protected override List<IOverlayDefinition> BuildOverlayDefinitions(List<ConditionOption> options, List<IPluginConfig> configs, PluginCollection plugins)
    {
      List<IOverlayDefinition> definitions = base.BuildOverlayDefinitions(options, configs, plugins);
      // The waterfall overlay is pushed onto the list returned by the base, after all base
      // overlays. A null result leaves that list as the base built it.
      IOverlayDefinition waterfall = WaterfallPluginRegistry._builders()._waterfall(this, configs, plugins);

      if (waterfall != null)
      {
        ArrayExtensions.Push<IOverlayDefinition>(definitions, new IOverlayDefinition[] { waterfall });
      }

      return definitions;
    }
  }
}
