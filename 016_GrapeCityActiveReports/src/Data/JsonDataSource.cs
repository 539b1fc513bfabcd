using System;
using System.Data.Common;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.BI.Data.DataProviders.Json;

namespace GrapeCity.ActiveReports.Data
{
	/// <summary>
	/// JSON data of a section report; the connection string is that of the JSON provider ("jsondoc=orders.json") and
	/// <see cref="JsonPath"/> selects the records ("$.orders[*]").
	/// </summary>
	public class JsonDataSource : FileProviderDataSource
	{
		/// <summary>
		/// Gets or sets the JSON path of the records.
		/// </summary>
		public string JsonPath { get; set; }

		/// <summary>
		/// Puts the report's parameters into the connection string and the JSON path; set by the data layer.
		/// </summary>
		internal Func<string, string> GetParameterValueFn { get; set; }

		internal override string Resolve(string text) => GetParameterValueFn == null || text == null ? text : GetParameterValueFn(text);

		internal override DbProviderFactory Factory => JsonDataProviderFactory.Instance;

		internal override IDbConnectionAdapter Adapter => JsonConnectionAdapter.Instance;

		internal override string CommandText => JsonPath;
	}
}
