namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// What an aggregate over a series computes; Default gives the point count.
	/// </summary>
	internal enum AggregateFunc
	{
		Default,
		Max,
		Min,
		Sum,
		PosSum
	}
}
