namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	/// <summary>
	/// Messages and settings of the data providers, in plain form.
	/// </summary>
	internal static class Resources
	{
		internal static string QueryTimeoutOccurred => "The query timed out.";

		internal static string InternetDataRetrievalError => "Data could not be retrieved from the internet: ";

		/// <summary>No data and no locate data source handler set.</summary>
		internal static string DataSetProviderNoDataNoLocateDataSource => "The DataSet provider has no data and no locate data source handler.";

		/// <summary>The source DataSet holds no data.</summary>
		internal static string DataSetProviderNoData => "The source DataSet holds no data.";

		/// <summary>The source DataSet holds several tables and the main table is not named.</summary>
		internal static string DataSetProviderNotSpecifiedMainTable => "The source DataSet holds several tables; name the main table in the command text.";

		/// <summary>
		/// Matches a colon with the white space around it, so "ns : name" becomes "ns:name" in an
		/// XPath command.
		/// </summary>
		internal static string XmlRegexCode => @"\s*:\s*";

		internal static string XmlDataProviderNullUri => "uri";

		internal static string UnsupportedUserDataSource => "A user data source of type {0} is not supported.";

		internal static string XmlDataProviderCommandTextIsNotValidXPath_Prefix => "The command text '";

		internal static string XmlDataProviderCommandTextIsNotValidXPath_Postfix => "' is not an XPath expression that selects nodes.";
	}
}
