using System;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Marks a setting that applies only to reports of continuous page layout.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	internal sealed class CplOnlyAttribute : Attribute
	{
	}
}
