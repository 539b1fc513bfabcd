using System.Data.Common;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	/// <summary>
	/// The parameter type that the text providers' parameter collection accepts; the parameters
	/// that their commands create are of this type.
	/// </summary>
	internal abstract class XmlParameter : DbParameter
	{
	}
}
