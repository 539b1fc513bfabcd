/*
 * A plugin that supplies the "xCrossHair" symbol definition. It carries a name, a type and a
 * priority of 1, and each call to buildSymbolDefinition returns a new ShapeSymbolDefinition.
 */
using System;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SymbolDefinitionBuilder : ISymbolDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		/// <summary>
		/// A shared static instance, created when the class is first initialised.
		/// </summary>
		public static readonly SymbolDefinitionBuilder _xSymbolDefinitionBuilder = new SymbolDefinitionBuilder();
		private string builderName;
		private string builderType;
		private double builderPriority;
		public SymbolDefinitionBuilder()
		{
			// Name and Type both match the SymbolType that ShapeSymbolDefinition reports.
			Name = "xCrossHair";
			Type = "xCrossHair";
			priority = 1;
		}
		public ISymbolDefinition buildSymbolDefinition()
		{
			return (new ShapeSymbolDefinition());
		}
		public string Name
		{
			get
			{
				return builderName;
			}
			private set
			{
				builderName = value;
			}
		}
		public string Type
		{
			get
			{
				return builderType;
			}
			private set
			{
				builderType = value;
			}
		}
		public double priority
		{
			get
			{
				return builderPriority;
			}
			private set
			{
				builderPriority = value;
			}
		}
		/// <summary>
		/// Answers "IClonable" and "IPluginBuilder" with itself, and any other name with null.
		/// </summary>
		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == "IClonable" || interfaceName == "IPluginBuilder")
			{
				return this;
			}
			return null;
		}
	}
}
