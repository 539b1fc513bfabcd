/*
 * Plugin that turns chart options into point overlay definitions for area, line, bar and pie
 * plots. Sized labels are wrapped directly. Conditions of type "legend" are first converted into
 * ShapeOptions, carrying over the condition's strict mode. Any other input yields null, so the
 * host can try other factories. A shared static instance answers interface queries for overlay
 * plugins and binding resolvers.
 */
using System;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PointOverlayPlugin: IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
	{
		public PointOverlayPlugin() { this.Name = "default"; this.Type = "default"; this.priority = ChartDataLoader.GetDoubleValue(0); } 
		public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plot, IChartOption option, IPluginConfig config)
		{
			// Every other plot model is declined before the option is looked at.
			if(!(plot is IAreaChartModel) && !(plot is ILineChartModel) && !(plot is IBarChartModel) && !(plot is IPieChartModel))
			{
				return null;
			}
			if(option is ISizedLabel)
			{
				ISizedLabel label = option as ISizedLabel;
				return new PointOverlayDefinition(plot, label);
			}
			if(option is ConditionOption)
			{
				ConditionOption condition = option as ConditionOption;
				// Only "legend" conditions are handled; conditions of any other type fall through
				// to null.
				if(condition.type == "legend")
				{
					global::System.Nullable<global::System.Boolean> strictMode;
					// Strict mode is copied only when the condition implements IStrictModeOption;
					// otherwise null is passed to ShapeOptions.
					if(!(condition is IStrictModeOption))
					{
						strictMode = null;
					}
					else
					{
						strictMode = ((IStrictModeOption)condition)._strictMode;
					}
					return new PointOverlayDefinition(plot, new ShapeOptions(option.option(), strictMode));
				}
			}
			return null;
		}
		public global::System.String Name { get {
			return this.name; } private set {
			this.name = value; } }
		private global::System.String name;
		public global::System.String Type { get {
			return this.type; } private set {
			this.type = value; } }
		private global::System.String type;
		public global::System.Double priority { get {
			return this.priorityValue; } private set {
			this.priorityValue = value; } }
		private global::System.Double priorityValue;
		public IInterfaceQuery queryInterface(global::System.String name)
		{
			// The same object serves both roles; any other name yields null.
			if(name == "overlayPlugin" || name == "bindingResolver")
			{
				return this;
			}
			return null;
		}
		// default overlay plugin instance
		public static readonly PointOverlayPlugin _defaultPlugin = new PointOverlayPlugin();
	}
}
