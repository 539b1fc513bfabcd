/*
 * Plugin that creates ParallelAxisDefinition objects for plot data models, choosing the axis
 * orientation from the plot's coordinate-system type. The name, type and priority it reports are
 * set in the constructor, and _defaultBuilder holds one shared instance.
 */
using System;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelAxisBuilder : IAxisDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		private string pluginName;
		private string pluginType;
		private double pluginPriority;
		public ParallelAxisBuilder()
		{
			Name = TextResources.DecodeText("閴谇苿馰谭軵荬馪茸苿馲菸輯莿", 59688);
			priority = ChartDataLoader.GetDoubleValue(1);
			Type = TextResources.DecodeText("閵诼苿馰厮苿茸馰茸苿苑厰苑陼陼輯菽", 60783);
		}
		/// <summary>
		/// Only two coordinate-system type strings are recognised, each mapped to its own
		/// orientation. Any other type, or a plot definition that is not an IPlotDataModel, returns
		/// null.
		/// </summary>
		public IAxisDefinition _buildAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IPlotDefinition2 plotDefinition, IAxis2 axis, IPluginConfig config)
		{
			if (plotDefinition is IPlotDataModel)
			{
				if (plotDefinition._getCoordinateSystemType() == TextResources.DecodeText("苿陸苿苺苑茸茼輯茻菾馳茲陶陰菾荻陼輯茻莾米豉垎菾荻陼輯輀苿荻采陼庂輯茲苿采采陶", 63436))
				{
					return new ParallelAxisDefinition(coordinateSystem, axis, (GrapeCity.DataVisualization.Chart.Orientation)ChartDataLoader.GetIntValue(1), null);
				}
				if (plotDefinition._getCoordinateSystemType() == TextResources.DecodeText("荻陼輯輀苿荻采陼庂輯茲苿采陶茟苺茼陸苿", 60218))
				{
					return new ParallelAxisDefinition(coordinateSystem, axis, (GrapeCity.DataVisualization.Chart.Orientation)ChartDataLoader.GetIntValue(0), null);
				}
				return null;
			}
			return null;
		}
		/// <summary>
		/// Name, Type and priority have private setters, so after construction callers can only
		/// read them.
		/// </summary>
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
		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == TextResources.DecodeText("", 58858) || interfaceName == TextResources.DecodeText("", 61697))
			{
				return this;
			}
			return null;
		}
		public static readonly ParallelAxisBuilder _defaultBuilder = new ParallelAxisBuilder();
	}
}
