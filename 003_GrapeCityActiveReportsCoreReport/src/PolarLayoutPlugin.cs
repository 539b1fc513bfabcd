/*
 * Supplies a LineCoordinateLayoutPolicy for views that are both ICartesianCoordinateSystem and
 * ICartesianAxisTraversal, when the view's layout type and definition type each match a fixed
 * string. It builds the policy from the config's padding options, or from a PaddingOption2
 * fallback when the arguments carry no padding. Every other view gets null. A shared instance is
 * available through _defaultPlugin, and the priority is read from ChartDataLoader at index 49.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

	internal class PolarLayoutPlugin : ICoordinateSystemLayoutPolicyBuilder, IInterfaceQuery, IPlugin
	{

		public readonly static PolarLayoutPlugin _defaultPlugin = new PolarLayoutPlugin();


		private string _name;

		private string _type;

		private double _priority;


		public PolarLayoutPlugin()
		{
			_name = "";
			_priority = ChartDataLoader.GetDoubleValue(49);
			_type = "";
		}


		public ICoordinateSystemLayoutPolicy _buildCoordinateSystemViewLayoutPolicy(ICoordinateSystemView _coordinatesSystem, IPluginConfig _coordinateSystemLayoutPolicy)
		{
			if (_coordinatesSystem is ICartesianCoordinateSystem)
			{
				if (_coordinatesSystem is ICartesianAxisTraversal)
				{
					// The is-check above guarantees that this cast is non-null.
					ICartesianAxisTraversal cartesianSystem = _coordinatesSystem as ICartesianAxisTraversal;

					// The layout type is checked first, so the definition is fetched only when the
					// layout type matches.
					if (cartesianSystem._getLayoutType() == "")
					{
						if (cartesianSystem._getDefinition()._getType() == "")
						{
							IChartOption arguments = (_coordinateSystemLayoutPolicy != null ? _coordinateSystemLayoutPolicy.arguments : null);

							bool? strictMode = (arguments as IStrictModeOption)?._strictMode;

							// The padding fallback works as in the Cartesian plugin:
							// padding-carrying arguments are used directly, and everything else is
							// wrapped along with its strict flag.
							IPaddingHolder option = arguments is IPaddingHolder paddingHolder ? paddingHolder : new PaddingOption2(arguments?.option(), strictMode);

							return new LineCoordinateLayoutPolicy(option);
						}
					}
				}
			}

			// Null lets other plugins handle the view.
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
			if (interfaceName == "" || interfaceName == "")
			{
				return this;
			}

			return null;
		}
	}
}
