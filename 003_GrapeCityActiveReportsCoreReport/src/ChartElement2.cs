/*
 * Supplies an axis definition that carries an axis option, an orientation and the plugin
 * collection of the owning coordinate system definition, and exposes an axis view builder through
 * interface lookup by name. Default title padding and default label padding both come from the
 * same ChartDataLoader value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class ChartElement2 :
		IAxisDefinition, IInterfaceQuery
	{
		private readonly IAxisViewBuilder _chartObj;
		private string coordinateSystemType;
		public ChartElement2(
			ICoordinateSystemDefinition builder,
			IAxis2 option,
			GrapeCity.DataVisualization.Chart.Orientation orientation,
			IAxisViewBuilder chartObj
		)
		{
			this._option = option;
			// Only the plugin collection is kept from the coordinate system definition; the
			// definition object itself is not stored.
			this._pluginCollection = builder._pluginCollection;
			this._orientation = orientation;
			this._chartObj = chartObj;
		}
		
		public IAxis2 _option { get; private set; }
		public PluginCollection _pluginCollection { get; private set; }
		public string _coordinateSystemType
		{
			get
			{
				return this.coordinateSystemType;
			}
		}
		public GrapeCity.DataVisualization.Chart.Orientation _orientation { get; private set; }
		
		public double _getDefaultTitlePadding()
		{
			return ChartDataLoader.GetDoubleValue(16);
		}
		
		public double _getDefaultLabelPadding()
		{
			return ChartDataLoader.GetDoubleValue(16);
		}
		
		/// <summary>
		/// Returns the axis view builder given to the constructor for one specific interface name,
		/// and null for every other name.
		/// </summary>
		public IInterfaceQuery queryInterface(string type)
		{
			if (type == TextResources.DecodeText("", 60763))
			{
				return this._chartObj;
			}
			return null;
		}
	}
}
