namespace GrapeCity.BI.Data.DataProviders.Json.Schema
{
	/// <summary>
	/// The JSON schema types that the JSON provider reads.
	/// </summary>
	public enum JsonSchemaElementType
	{
		/// <summary>A string; also what a null value or an unknown type is read as.</summary>
		String,
		/// <summary>A whole number.</summary>
		Integer,
		/// <summary>A number.</summary>
		Number,
		/// <summary>true or false.</summary>
		Boolean,
		/// <summary>An object with properties.</summary>
		Object,
		/// <summary>An array of items.</summary>
		Array
	}
}
