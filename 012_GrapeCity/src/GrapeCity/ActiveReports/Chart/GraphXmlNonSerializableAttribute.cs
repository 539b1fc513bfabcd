using System;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Marks a property that the XML persistence neither writes nor reads.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class GraphXmlNonSerializableAttribute : Attribute
	{
	}
}
