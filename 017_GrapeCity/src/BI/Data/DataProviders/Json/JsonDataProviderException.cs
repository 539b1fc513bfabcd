using System;
using System.ComponentModel;
using System.Data;

namespace GrapeCity.BI.Data.DataProviders.Json
{
	/// <summary>
	/// Exception of the JSON data provider; the error kind is kept in Data["ErrorCode"] as the
	/// enum name, which ErrorCode parses back. Each access builds a new instance.
	/// </summary>
	[Serializable]
	public sealed class JsonDataProviderException : DataException
	{
		/// <summary>
		/// Kinds of JSON provider errors.
		/// </summary>
		public enum ErrorCodes
		{
			/// <summary>The connection string holds a keyword the provider does not know.</summary>
			UnknownConnectionStringKeyword,
			/// <summary>The connection string names no data.</summary>
			NoResultReturned,
			/// <summary>The data source returned no data.</summary>
			NoDataReturned,
			/// <summary>The data could not be fetched.</summary>
			DataSourceIsNotAccessible
		}

		/// <summary>
		/// The kind of the error.
		/// </summary>
		public ErrorCodes ErrorCode => (ErrorCodes)Enum.Parse(typeof(ErrorCodes), Data["ErrorCode"].ToString());

		/// <summary>
		/// Constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public JsonDataProviderException()
		{
		}

		private JsonDataProviderException(ErrorCodes errorCode, string message, Exception inner = null)
			: base(message, inner)
		{
			Data["ErrorCode"] = errorCode.ToString();
		}

		internal static Exception NoResultReturnedError => new JsonDataProviderException(ErrorCodes.NoResultReturned, "The connection string names no JSON data.");

		internal static Exception NoDataReturnedError => new JsonDataProviderException(ErrorCodes.NoDataReturned, "The JSON data source returned no data.");

		internal static Exception UnknownConnectionStringKeywordError(string key)
		{
			return new JsonDataProviderException(ErrorCodes.UnknownConnectionStringKeyword, "Unknown keyword in the connection string: " + key)
			{
				Data = { ["Key"] = key }
			};
		}

		internal static Exception ConvertFetchHttpDataException(Exception exception)
		{
			return new JsonDataProviderException(ErrorCodes.DataSourceIsNotAccessible, "The JSON data could not be fetched: " + exception.Message, exception);
		}
	}
}
