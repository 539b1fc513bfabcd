/*
 * Filter that rejects a row only when its named value is numeric and negative; zero and
 * non-numeric values pass, and queryInterface exposes no interfaces.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ValueFilter : IFilterable, IInterfaceQuery
	{
		public ValueFilter()
		{
		}

		public bool filter(object data, string name)
		{
			var value = DataValueReader._dataValue(data, name);
			if (DataValueConverter.IsNumberValue(value))
			{
				return DataValueConverter.ToDouble(value) >= 0;
			}
			return true;
		}

		static public ValueFilter Default = new ValueFilter();

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			return null;
		}
    }

}
