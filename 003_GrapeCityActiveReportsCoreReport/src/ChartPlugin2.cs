/*
 * Plugin that creates plot definitions for bar plots. It carries the name "BarPlotDefinition", the
 * type "ashPlotTypeBar" and priority 0, and answers interface queries for "PlotDefinition" and
 * "Plot". It builds a WaterfallPlotDefinition only for plot options whose type is that same
 * string.
 */
using System;
using GrapeCity.ActiveReports.Core.Internal.ReportItem;
using GrapeCity.ActiveReports.Core.Internal.Rendering;
using GrapeCity.ActiveReports.Core.Internal.Rendering.Capabilities;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core.Data;
using GrapeCity.ActiveReports.Core.Expressions;
using GrapeCity.ActiveReports.Core.Rendering.GdiPlus;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ChartPlugin2 : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
  {
    private string pluginName;

    public string Name
    {
      get
      {
        return this.pluginName;
      }
      private set
      {
        this.pluginName = value;
      }
    }

    private string pluginType;

    public string Type
    {
      get
      {
        return this.pluginType;
      }
      private set
      {
        this.pluginType = value;
      }
    }

    private double pluginPriority;

    public double priority
    {
      get
      {
        return this.pluginPriority;
      }
      private set
      {
        this.pluginPriority = value;
      }
    }

    /// <summary>
    /// Shared instance. Its name, type and priority are fixed by the constructor, because their
    /// setters are private.
    /// </summary>
    public static readonly ChartPlugin2 _defaultPlugin = new ChartPlugin2();

    public ChartPlugin2()
      : base()
    {
      this.Name = "BarPlotDefinition";
      this.priority = 0.0;
      this.Type = "ashPlotTypeBar";
    }

    public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition plotArea, PlotOption2 plotOption, ICoordinateSystemHolder coordinateSystem)
    {

#pragma warning disable 252
      // Any other option type gets null. The data schema is looked up on the plot area from the
      // option's data field and passed in with the option; the last two constructor arguments are
      // left null.
      if (plotOption.type == "ashPlotTypeBar")
#pragma warning restore 252
      {

        return new WaterfallPlotDefinition<IPlotAreaDefinition>(plotArea, plotArea._findDataSchema(plotOption.data), plotOption, null, null);
      }

      return null;
    }

    public IInterfaceQuery queryInterface(string name)
    {

#pragma warning disable 252
      if (name == "PlotDefinition" || name == "Plot")
#pragma warning restore 252
      {
        return this;
      }

      return null;
    }
  }
}
