namespace GrapeCity.BI.Data.DataProviders.Json.Schema
{
	/// <summary>
	/// How generated schema text is laid out.
	/// </summary>
	public enum Formatting
	{
		/// <summary>On one line.</summary>
		None,
		/// <summary>Indented, one member a line.</summary>
		Indented
	}
}
