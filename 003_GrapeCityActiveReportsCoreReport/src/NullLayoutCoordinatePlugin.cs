/*
 * NullLayoutCoordinatePlugin maps one decoded chart-type name to a new NullLayoutDefinition built
 * from the plot area and alignments. It returns null for every other type and reports itself for
 * two decoded interface names.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class NullLayoutCoordinatePlugin : ICoordinateSystemDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		private string _name;
		private string _type;
		private double _priority;

		public ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition plotArea, string chartType, System.Nullable<GrapeCity.DataVisualization.Options.HAlign> horizontalAlign, System.Nullable<GrapeCity.DataVisualization.Options.VAlign> verticalAlign)
		{
			if (chartType == TextResources.DecodeText("", 61062))
			{
				// Each matching request gets a fresh definition, and the trailing argument is
				// passed as null.
				return new NullLayoutDefinition(plotArea, horizontalAlign, verticalAlign, null);
			}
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
			if (interfaceName == TextResources.DecodeText("", 60762) || interfaceName == TextResources.DecodeText("", 59829))
			{
				return this;
			}
			return null;
		}

		/// <summary>
		/// The shared instance is created once, when the type is initialized.
		/// </summary>
		public static readonly NullLayoutCoordinatePlugin _defaultPlugin = new NullLayoutCoordinatePlugin();
	}
}
