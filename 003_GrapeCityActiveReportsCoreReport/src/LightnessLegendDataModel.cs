/*
 * Holds the value range and lightness bounds of a lightness legend, and maps each chart point's
 * aggregated value linearly onto that lightness range. The lightness bounds come from the option
 * at construction. Minimum and maximum stay null until the LightnessRangeBuilder returned by
 * CreateInitializer sets them, and until then every point maps to null.
 */
using VELROVEX.ActiveReports.Core.Data.ExpressionInfo;
using VELROVEX.ActiveReports.Core.Rendering.ChartEngineInfo;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LightnessLegendDataModel : LegendBase<INumericFieldDefinition>, ILightnessLegend, ILegend, IInterfaceQuery
  {
    private double? maximum;
    private double? minimum;
    private double minLightness;
    private double maxLightness;

    public double? _maximum
    {
      get => this.maximum;
      set => this.maximum = value;
    }

    public double? _minimum
    {
      get => this.minimum;
      set => this.minimum = value;
    }

    public double _minLightness
    {
      get => this.minLightness;
      private set => this.minLightness = value;
    }

    public double _maxLightness
    {
      get => this.maxLightness;
      private set => this.maxLightness = value;
    }

    public LightnessLegendDataModel(INumericFieldDefinition legendDefinition, ILightnessRangeOption option) : base(legendDefinition) => (this._minLightness, this._maxLightness) = (option.minLightness, option.maxLightness);

    protected override ILegendInitializer CreateInitializer() => new LightnessRangeBuilder(this, this.definition);

    /// <summary>
    /// Returns null when the legend has no field definition.
    /// </summary>
    public double? _getLightnessByPoint(IChartPointView point) => this.definition != null ? this.ComputeLightness(point, this.definition) : new double?();

    private double? ComputeLightness(
      IChartPointView point,
      INumericFieldDefinition legendDefinition)
    {
      double? value = (double?) point._getAggregateValue(legendDefinition._getFieldDefinition()._dataField, new Aggregate?(legendDefinition._aggregate));
      // Points with no value or a NaN value get no lightness.
      if (!value.HasValue)
        return new double?();
      if (double.IsNaN(value.Value))
        return new double?();
      if (!this.minimum.HasValue)
        return new double?();
      if (!this.maximum.HasValue)
        return new double?();
      double num1 = value.Value;
      double num2 = this.minimum.Value;
      double num3 = this.maximum.Value;
      // The mapping is linear and not clamped: value 30 in the range 0 to 100 with lightness 0.2
      // to 0.8 gives 0.3 * 0.6 + 0.2 = 0.38, and values outside the range land outside the
      // lightness bounds.
      return new double?((num1 - num2) / (num3 - num2) * (this.maxLightness - this.minLightness) + this.minLightness);
    }
  }
}
