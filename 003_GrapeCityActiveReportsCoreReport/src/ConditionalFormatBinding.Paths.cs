namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class ConditionalFormatBinding
	{
		/// <summary>Separates the names of a property path ("style.fill").</summary>
		private const char SeparatorChar = '.';

		/// <summary>The member a view's custom properties are bound under, in place of "CustomProperty" in a path.</summary>
		private const string InnerCustomPropertiesDesignation = "customProperties";
	}
}
