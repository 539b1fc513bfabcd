/*
 * Numeric legend definition that keeps the lightness range option chosen by the plugin. It passes
 * that option, with itself as the field definition, into a new LightnessLegendDataModel.
 */
using VELROVEX.ActiveReports.Core.Data.ExpressionInfo;
using VELROVEX.ActiveReports.Core.Rdl.Elements;
using VELROVEX.ActiveReports.Core.Rendering.ChartEngineInfo;
using VELROVEX.ActiveReports.Core.Rendering.Primitive;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.ActiveReports.Core.Rdl.ReportItems;
using GrapeCity.ActiveReports.Rdl.Extension;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Options;
using GrapeCity.ExtensionMethod;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LightnessLegendDefinition : NumericLegendDefinition
  {
    /// <summary>
    /// Supplies minLightness and maxLightness to the data model; it is set only by the constructor.
    /// </summary>
    private ILightnessRangeOption argumentsOption;

    public LightnessLegendDefinition(
      IPlotDefinition2 plotDefinition,
      LegendType legendType,
      LegendVisualType visualType,
      INumberDataFieldDefinition fieldDefinition,
      Aggregate aggregate,
      ISortDefinition sort,
      ILightnessRangeOption option) : base(plotDefinition, legendType, visualType, fieldDefinition, aggregate, sort) => this._argumentsOption = option;

    public ILightnessRangeOption _argumentsOption
    {
      get => this.argumentsOption;
      private set => this.argumentsOption = value;
    }

    /// <summary>
    /// Creates a new data model on each call, and each one reads its lightness bounds from the same
    /// option.
    /// </summary>
    public override ILegend _createDataModel() => new LightnessLegendDataModel(this, this._argumentsOption);
  }
}
