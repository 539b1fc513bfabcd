/*
 * Plugin that builds a ParallelCoordinateSystemDefinition when the requested coordinate-system
 * type equals one of two TextResources strings, and returns null otherwise. Name, type and
 * priority are fixed in the constructor and can only be read from outside. queryInterface returns
 * the plugin itself for two interface names and null for any other. One shared instance is exposed
 * as _defaultPlugin.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelXyPlugin: ICoordinateSystemDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		string _name;
		string _type;
		double _priority;
		public ParallelXyPlugin()
		{
			Name = TextResources.DecodeText("", 58904);
			Type = TextResources.DecodeText("", 62790);
			priority = ChartDataLoader.GetDoubleValue(1);
		}

		/// <summary>
		/// A null type equals neither string, so it yields null.
		/// </summary>
		public ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition plotArea, string coordinateSystemType, GrapeCity.DataVisualization.Options.HAlign? hAlign, GrapeCity.DataVisualization.Options.VAlign? vAlign)
		{
			if (coordinateSystemType != TextResources.DecodeText("", 62318) && coordinateSystemType != TextResources.DecodeText("", 61644))
			{
				return null;
			}
			return new ParallelCoordinateSystemDefinition(plotArea, coordinateSystemType, hAlign, vAlign, null);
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
			if (interfaceName != TextResources.DecodeText("", 61964) && interfaceName != TextResources.DecodeText("", 58873))
			{
				return null;
			}
			return this;
		}

		/// <summary>
		/// Created once when the type initializes, with the constructor's fixed name, type and
		/// priority.
		/// </summary>
		public static readonly ParallelXyPlugin _defaultPlugin = new ParallelXyPlugin();
	}
}
