/*
 * Turns a chart colour encoding bound to a numeric field into a lightness legend definition with a
 * gradient visual. _buildLegendDefinition returns null unless the label resolves to a colour
 * legend type, has a field, and that field builds into a numeric data field definition. The
 * lightness option is taken from the plugin config arguments when they already are one, and
 * otherwise is built from them.
 */
using VELROVEX.ActiveReports.Core.Data.ExpressionInfo;
using VELROVEX.ActiveReports.Core.Rdl;
using VELROVEX.ActiveReports.Core.Rdl.Elements;
using VELROVEX.ActiveReports.Core.Rendering.ChartEngineInfo;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.ActiveReports.Core.Rdl.ReportItems;
using GrapeCity.ActiveReports.Rdl.Extension;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LightnessLegendPlugin : LegendBuilderBase3, IPlugin, IInterfaceQuery
  {
    private string name;
    private string type;
    private double priorityValue;
    /// <summary>
    /// Shared instance with priority 1.0.
    /// </summary>
    public static readonly LightnessLegendPlugin defaultPlugin = new LightnessLegendPlugin();

    public LightnessLegendPlugin()
    {
      this.Name = TextResources.DecodeText("", 63642);
      this.Type = TextResources.DecodeText("", 59971);
      this.priority = 1.0;
    }

    public override ILegendDefinition _buildLegendDefinition(IPlotDefinition2 plotDefinition, IFieldLabel label, IEncodingsDefinitionWritable encodings, IPluginConfig config)
    {
      LegendType? nallable = this.ResolveLegendType(label);
      if (!nallable.HasValue)
        return null;
      LegendType valueOrDefault = nallable.GetValueOrDefault();
      if (valueOrDefault == LegendType.Color)
      {
        if (label.field != null)
        {
          ColorEncoding colorEncoding = label as ColorEncoding;
          IDataFieldDefinition fieldDefinition = NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(colorEncoding.field, plotDefinition._dataSchema, colorEncoding.label);
          if (fieldDefinition is INumberDataFieldDefinition field_definition)
          {
            // Arguments are null when there is no config; the new option is then built from a null
            // option and a null strict mode.
            IChartOption arguments = (config == null ? 0 : 1) != 0 ? config.arguments : (IChartOption) null;
            ILightnessRangeOption rangeOption = arguments is ILightnessRangeOption existingOption ? existingOption : new LightnessRangeOption(arguments?.option(), (arguments as IStrictModeOption)?._strictMode);
            // Aggregate falls back to none when the encoding gives none, and no sort is set.
            return new LightnessLegendDefinition(plotDefinition, valueOrDefault, LegendVisualType.Gradient, field_definition, EnumHelpers._toNonNullEnum<Aggregate>(colorEncoding.aggregate, Aggregate.none), null, rangeOption);
          }
        }
      }
      return null;
    }

    public string Name
    {
      get => this.name;
      private set => this.name = value;
    }

    public string Type
    {
      get => this.type;
      private set => this.type = value;
    }

    public double priority
    {
      get => this.priorityValue;
      private set => this.priorityValue = value;
    }

    /// <summary>
    /// Answers with itself for either of two encoded interface names and with null for any other.
    /// </summary>
    public override IInterfaceQuery queryInterface(string interfaceName) => !(interfaceName == TextResources.DecodeText("", 61559)) && !(interfaceName == TextResources.DecodeText("", 58624)) ? null : (IInterfaceQuery) this;
  }
}
