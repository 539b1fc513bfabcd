/*
 * Plugin entry named and typed "Dash" that hands out a DashSymbolDefinition on request; a shared
 * static instance sits alongside public construction.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DashSymbolDefinitionBuilder : ISymbolDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		public static readonly DashSymbolDefinitionBuilder _dashSymbolDefinitionBuilder = new DashSymbolDefinitionBuilder();

		private string _name;

		private string _type;

		private double _priority;

		public DashSymbolDefinitionBuilder()
		{
			Name = "Dash";
			Type = "Dash";
			priority = ChartDataLoader.GetDoubleValue(1);
		}

		/// <summary>
		/// Each call returns a separate definition object, so callers share no state through it.
		/// </summary>
		public ISymbolDefinition buildSymbolDefinition()
		{
			return new DashSymbolDefinition();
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

		/// <summary>
		/// Only the names "IData" and "IChartData" return this builder; any other name, null
		/// included, yields null.
		/// </summary>
		public IInterfaceQuery queryInterface(string name)
		{
			if (name == "IData" || name == "IChartData")
			{
				return this;
			}
			return null;
		}
	}
}
