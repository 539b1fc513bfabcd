/*
 * Internal contract that tests whether another object matches by its property values.
 */
namespace GrapeCity.ActiveReports.Chart
{
	internal interface IComparableByProperties
	{
		bool MatchesProperties(object obj);
	}
}
