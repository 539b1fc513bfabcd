using System;
using System.Runtime.Serialization;

namespace GrapeCity.BI.Data.DataProviders
{
	/// <summary>
	/// Represents exceptions related to invalid field names.
	/// </summary>
	[Serializable]
	public sealed class InvalidFieldNameException : Exception
	{
		/// <summary>
		/// Initializes a new instance of <c>InvalidFieldNameException</c>.
		/// </summary>
		public InvalidFieldNameException()
		{
		}

		/// <summary>
		/// Initializes a new instance of <c>InvalidFieldNameException</c> with the specified exception <paramref name="message"/>.
		/// </summary>
		public InvalidFieldNameException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of <c>InvalidFieldNameException</c> with the specified exception <paramref name="message"/> and <paramref name="innerException"/>.
		/// </summary>
		public InvalidFieldNameException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instances of <c>InvalidFieldNameException</c> with the specified <paramref name="info"/> and <paramref name="context"/>.
		/// </summary>
		public InvalidFieldNameException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
