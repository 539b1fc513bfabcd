// ReSharper disable InconsistentNaming

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Radial Sankey plot definition that hands the default radial view builder and numeric
	/// comparer builder to the base class, and precomputes two node-geometry values from the Sankey
	/// config.
	/// </summary>
	internal class SankeyPlotDefinition<T> : SankeyPlotBase<T>, ISankeyRadialPlotDefinition, ISankeyPlotDataModel, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where T: IPlotDefinition
	{
		public SankeyPlotDefinition(T data, ISchema schema, PlotOption2 opt) :
			base(data, schema, opt, SankeyRadialPlotViewBuilder._defaultBuilder, NumericComparerBuilder._defaultBuilder)
		{
			// The config is read once, after the base constructor has run with the plot data,
			// schema and options; both derived values are fixed here and only privately settable
			// afterwards.
			SankeyConfig option = this._getSankeyPlotConfigOption();
			this._nodeHeightInPercentageOfRadius = _calcNodeHeightInPercentageOfRadius(option);
			this._nodeGapInRadian = _calcNodeGapInRadian(option);
		}

		public double _nodeHeightInPercentageOfRadius { get; private set; }
		public double _nodeGapInRadian { get; private set; }
		public override string _getCoordinateSystemType()
		{
			return TextResources.DecodeText("", 57801);
		}

		double _calcNodeHeightInPercentageOfRadius(SankeyConfig option)
		{
			// When innerRadius is set, node height is the loader value at index 1 minus that
			// radius; otherwise the loader value at index 117 is used unchanged.
			if (option.innerRadius != null)
				return ChartDataLoader.GetDoubleValue(1) - (double)option.innerRadius.Value;
			return ChartDataLoader.GetDoubleValue(117);
		}

		double _calcNodeGapInRadian(SankeyConfig option)
		{
			// padAngle from the node config is taken as degrees and converted to radians; without
			// node config, the loader value at index 1 is converted instead.
			if (option.node != null)
				return MathHelpers._degreeToRadian(option.node.padAngle);
			return MathHelpers._degreeToRadian(ChartDataLoader.GetDoubleValue(1));
		}
	}
}
