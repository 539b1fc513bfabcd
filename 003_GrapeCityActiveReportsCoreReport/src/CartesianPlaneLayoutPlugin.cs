/*
 * Supplies the Cartesian layout policy for the chart's coordinate system views. Given a view and
 * an optional plugin config, it returns a CartesianCoordinateSystemLayout built from padding
 * options only when the view is both an ICartesianCoordinateSystem and an ICartesianAxisTraversal
 * and its definition type equals a fixed key. Every other view gets null. A shared instance is
 * available through _defaultPlugin. Name, type and priority are fixed in the constructor and
 * cannot be changed from outside.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

	internal class CartesianPlaneLayoutPlugin : ICoordinateSystemLayoutPolicyBuilder, IInterfaceQuery, IPlugin
	{

		public readonly static CartesianPlaneLayoutPlugin _defaultPlugin = new CartesianPlaneLayoutPlugin();


		private string _name;

		private string _type;

		private double _priority;


		public CartesianPlaneLayoutPlugin()
		{
			_name = "yVkPbSq";
			// The priority comes from the ChartDataLoader table at index 36, not from a literal.
			_priority = ChartDataLoader.GetDoubleValue(36);
			_type = "020Bz";
		}


		public ICoordinateSystemLayoutPolicy _buildCoordinateSystemViewLayoutPolicy(ICoordinateSystemView _coordinatesSystem, IPluginConfig _coordinateSystemLayoutPolicy)
		{
			// The definition type is read before any type check, so it is fetched even for views
			// that end up returning null.
			string definitionType = _coordinatesSystem._getDefinition()._getType();

			if (_coordinatesSystem is ICartesianCoordinateSystem)
			{
				if (_coordinatesSystem is ICartesianAxisTraversal)
				{
					if (definitionType == "HU1JO")
					{
						// A null config leaves arguments and strictMode null, and the fallback
						// below then wraps a null option.
						IChartOption arguments = (_coordinateSystemLayoutPolicy != null ? _coordinateSystemLayoutPolicy.arguments : null);

						bool? strictMode = (arguments as IStrictModeOption)?._strictMode;

						// Arguments that already carry padding are used as they are; anything else
						// is wrapped in a PaddingOption2 with the raw option and the strict flag.
						IPaddingHolder option = arguments is IPaddingHolder paddingHolder ? paddingHolder : new PaddingOption2(arguments?.option(), strictMode);

						return new CartesianCoordinateSystemLayout(option);
					}
				}
			}

			// Null tells the caller that this plugin does not handle the view.
			return null;
		}

		public string Name
		{
			get
			{
				return _name;
			}
			private set
			{
				_name = value;
			}
		}

		public string Type
		{
			get
			{
				return _type;
			}
			private set
			{
				_type = value;
			}
		}

		public double priority
		{
			get
			{
				return _priority;
			}
			private set
			{
				_priority = value;
			}
		}

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			// Returns the plugin itself for either of the two accepted names and null for any
			// other name.
			if (interfaceName == "M99" || interfaceName == "9KGB4")
			{
				return this;
			}

			return null;
		}
	}
}
