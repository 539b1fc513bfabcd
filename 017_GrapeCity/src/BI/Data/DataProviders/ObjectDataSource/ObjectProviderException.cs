using System;
using System.Data;

namespace GrapeCity.BI.Data.DataProviders.ObjectDataSource
{
	/// <summary>
	/// Exception of the object data provider. Each access builds a new instance.
	/// </summary>
	[Serializable]
	public sealed class ObjectProviderException : DataException
	{
		private ObjectProviderException(string message)
			: base(message)
		{
		}

		/// <summary>No data and no locate data source handler set.</summary>
		internal static Exception NoDataNoLocateException => new ObjectProviderException("The object provider has no data and no locate data source handler.");

		/// <summary>The locate data source handler gave no data.</summary>
		internal static Exception LocatedNoDataException => new ObjectProviderException("The locate data source handler gave no data.");

		/// <summary>The data source, or the member that the command text names, is not a collection.</summary>
		internal static Exception NotEnumerableException => new ObjectProviderException("The object data source is not enumerable.");

		/// <summary>The member that the command text names takes parameters.</summary>
		internal static Exception MemberWithParametersException(string member)
		{
			return new ObjectProviderException("The member '" + member + "' takes parameters.");
		}
	}
}
