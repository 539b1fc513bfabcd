/*
 * Builds callout data-label definitions for area plots. _buildDataLabelDefinition checks the plot
 * type and axis mode, takes the label from the config arguments or wraps their JSON option, and
 * returns a DataLabelView only when the label scope passes the test below. In every other case it
 * returns null.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataLabelPlugin : IDataLabelDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		/// <summary>
		/// A single shared instance; its name, priority and type are set once in the constructor
		/// through private setters.
		/// </summary>
		public static readonly DataLabelPlugin defaultPlugin = new DataLabelPlugin();

		private string name;

		public string Name
		{
			get
			{
				return this.name;
			}
			private set
			{
				this.name = value;
			}
		}

		private string type;

		public string Type
		{
			get
			{
				return this.type;
			}
			private set
			{
				this.type = value;
			}
		}

		private double _priority;

		public double priority
		{
			get
			{
				return this._priority;
			}
			private set
			{
				this._priority = value;
			}
		}

		public DataLabelPlugin()
		{
			this.Name = "ReportLabelBuilderPlugin";
			this.priority = ChartDataLoader.GetDoubleValue(49);
			this.Type = "x";
		}

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			// Any other interface name gives null.
			if (interfaceName == "IDatalabelPlugin" || interfaceName == "IPlugin")
			{
				return this;
			}
			return null;
		}

		public IDataLabelDefinition _buildDataLabelDefinition(IPlotDefinition2 plot, DataLabelOptions2 options, IPluginConfig config)
		{
			AxisMode axisMode = plot._plotConfigOption.axisMode;
			if ((object)plot is IAreaChartModel)
			{
				// The axis mode is compared as an int against two ChartDataLoader values; any
				// other mode falls through to null.
				if ((int)axisMode == ChartDataLoader.GetIntValue(1) || (int)axisMode == ChartDataLoader.GetIntValue(3))
				{
					// A null config gives null arguments, so strictMode becomes null and
					// LabelLayout4 is built with a null option.
					IChartOption arguments = config != null ? config.arguments : null;
					bool? strictMode = (object)arguments is IStrictModeOption
						? ((IStrictModeOption)(object)arguments)._strictMode
						: (bool?)null;
					ICalloutLabel label;
					// Arguments that already implement ICalloutLabel are used as they are;
					// otherwise they are wrapped together with the strict mode read above.
					if ((object)arguments is ICalloutLabel)
					{
						label = (ICalloutLabel)(object)arguments;
					}
					else
					{
						label = new LabelLayout4(arguments != null ? arguments.option() : (JsonElement?)null, strictMode);
					}
					if (label.scope == "")
					{
						return new DataLabelView(plot, label);
					}
				}
			}
			return null;
		}
	}
}
