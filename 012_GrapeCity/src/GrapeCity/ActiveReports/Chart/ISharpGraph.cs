using System.Collections.Generic;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A chart as its persistence and designers see it. Its properties are what the XML
	/// persistence writes and reads, save those marked GraphXmlNonSerializable.
	/// </summary>
	public interface ISharpGraph : ISupportInitialize
	{
		BackdropItem Backdrop { get; set; }

		Border Border { get; set; }

		TitlesCollection Titles { get; }

		SeriesCollection Series { get; }

		ChartAreasCollection ChartAreas { get; }

		GridLayout GridLayout { get; set; }

		LegendsCollection Legends { get; }

		bool AutoRefresh { get; set; }

		UIOptions UIOptions { get; set; }

		DeviceModes DeviceMode { get; set; }

		ColorPalette ColorPalette { get; set; }

		[GraphXmlNonSerializable]
		object DataSource { get; set; }

		[GraphXmlNonSerializable]
		ICustomBorderDrawer ChartCustomBorderDrawer { get; set; }

		[GraphXmlNonSerializable]
		ICustomBorderDrawer AreaCustomBorderDrawer { get; set; }

		/// <summary>Component to id, kept across exports.</summary>
		[GraphXmlNonSerializable]
		IDictionary<object, string> RegisteredComponents { get; }

		/// <summary>Puts back references to areas, axes and legends of this chart after a load.</summary>
		void FixReferences();

		/// <summary>Builds the chart's element tree in the given engine.</summary>
		void TransferToCore(object engine);
	}
}
