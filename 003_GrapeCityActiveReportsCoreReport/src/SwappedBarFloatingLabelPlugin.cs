/*
 * Plugin that creates SwappedBarFloatingLabel definitions. _buildDataLabelDefinition returns null
 * unless the options scope is "Bar", a config is given and the plot type is "Bar". The plot must
 * also have swapped axes and not use the throughCenter or stacked axis modes. The config arguments
 * become the label option, and that option's own scope must also be "Bar". queryInterface answers
 * for two builder interface names and returns null for all others.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

internal class SwappedBarFloatingLabelPlugin : IDataLabelDefinitionBuilder, IInterfaceQuery, IPlugin
{
	private string pluginName;
	/// <summary>
	/// Gets plugin name.
	/// </summary>
	/// <value>The name of the plugin.</value>
	public string Name
	{
		get
		{
			return pluginName;
		}

		private set
		{
			pluginName = value;
		}
	}

	private string pluginType;
	/// <summary>
	/// Gets plugin type.
	/// </summary>
	/// <value>The type of the plugin.</value>
	public string Type
	{
		get
		{
			return pluginType;
		}

		private set
		{
			pluginType = value;
		}
	}

	private double pluginPriority;
	/// <summary>
	/// Gets plugin priority.
	/// </summary>
	/// <value>The priority.</value>
	public double priority
	{
		get
		{
			return pluginPriority;
		}

		private set
		{
			pluginPriority = value;
		}
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="SwappedBarFloatingLabelPlugin"/> class.
	/// </summary>
	public SwappedBarFloatingLabelPlugin()
	{
		Name = "BELROVANSwappedBarFloatingLabelPolicyInfrastructure";
		Type = "DataLabelBuilder";
		priority = 0;
	}

	public static readonly SwappedBarFloatingLabelPlugin defaultPlugin = new SwappedBarFloatingLabelPlugin();

	/// <summary>
	/// True for the throughCenter and stacked axis modes; plots in either mode get no floating
	/// labels from this plugin.
	/// </summary>
	private bool IsCenteredOrStacked(IPlotDefinition2 plot)
	{
		return plot._plotConfigOption.axisMode == GrapeCity.DataVisualization.Options.AxisMode.throughCenter || plot._plotConfigOption.axisMode == GrapeCity.DataVisualization.Options.AxisMode.stacked;
	}

	public IDataLabelDefinition _buildDataLabelDefinition(IPlotDefinition2 plot, DataLabelOptions2 options, IPluginConfig config)
	{
		// Each guard returns null, so the plot is left without this label definition.
		if (options.scope != "Bar")
			return null;

		if (config == null)
			return null;

		if (plot._getType() != "Bar")
			return null;

		if (!plot._plotConfigOption.swapAxes)
			return null;

		if (IsCenteredOrStacked(plot))
			return null;

		var arguments = config.arguments;
		var strictMode = arguments is IStrictModeOption strictOption ? strictOption._strictMode : default(bool?);
		// Arguments that are already an IBoxLabel are used as they are; any other arguments are
		// wrapped in a new PaddingOptions built from their raw option, or from null when the
		// arguments are null.
		IBoxLabel labelOption = arguments is IBoxLabel boxLabel ? boxLabel : new PaddingOptions(arguments?.option(), strictMode);
		// The scope is checked again on the resolved option, so both the options and the
		// configured label must target "Bar".
		if (labelOption.scope != "Bar")
			return null;

		return new SwappedBarFloatingLabel(plot, labelOption);
	}

	public IInterfaceQuery queryInterface(string interfaceName)
	{
		if (interfaceName == "IGCESSwappedBarFloatingLabelBuilder")
			return this;
		else if (interfaceName == "IDataLabelBuilderProvider")
			return this;
		return null;
	}
}
}
