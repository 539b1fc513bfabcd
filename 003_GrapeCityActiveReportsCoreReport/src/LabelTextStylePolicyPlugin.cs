namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

internal class LabelTextStylePolicyPlugin : IDataLabelStylePolicyBuilder, IInterfaceQuery, IPlugin
{
	private string pluginName;
	/// <summary>
	/// Gets plugin name.
	/// </summary>
	/// <value>Name of the plugin.</value>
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
	/// <value>Type of the plugin.</value>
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
	/// Initializes a new instance of the <see cref="LabelTextStylePolicyPlugin"/> class.
	/// </summary>
	public LabelTextStylePolicyPlugin()
	{
		Name = "BELROVANSwappedBarFloatingLabelPolicyInfrastructure";
		Type = "DataLabelPolicy";
		priority = 0;
	}

	/// <summary>
	/// Default instance of plugin.
	/// </summary>
	public static readonly LabelTextStylePolicyPlugin defaultPlugin = new LabelTextStylePolicyPlugin();

	/// <summary>
	/// Build data label text style policy.
	/// </summary>
	/// <param name="labelView">Data label view.</param>
	/// <returns>The data label text style policy.</returns>
	public ITextStylePolicy _buildDataLabelTextStylePolicy(ILabelView labelView)
	{
		if (labelView is ITextPointView)
		{
			return new LabelTextStylePolicy();
		}

		return null;
	}

	public IInterfaceQuery queryInterface(string interfaceName)
	{
		if (interfaceName == "IGCESSwappedBar")
			return this;
		else if (interfaceName == "IDataLabelTextStylePolicyProvider")
			return this;
		return null;
	}
}
}
