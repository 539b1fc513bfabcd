namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// Base of the elements of the engine's tree.
	/// </summary>
	internal abstract class ElementBase
	{
	}
}
