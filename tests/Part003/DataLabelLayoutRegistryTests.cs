/*
 * Checks that once the basic data-label layout plugin is registered in a plugin collection, the
 * shared builder lookup returns a list layout for that collection.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class DataLabelLayoutRegistryTests
	{
		[Fact]
		public void TheSharedRegistryFindsARegisteredLabelLayoutPlugin()
		{
			var plugins = new PluginCollection();
			plugins.register(BasicDataLabelLayoutPlugin._defaultPlugin);
			Assert.IsType<DataLabelListLayout<IPlotViewBase>>(DataLabelLayoutRegistry._builders()._nativeDataLabelLayout(null, null, plugins));
		}
	}
}
