/*
 * Contract that returns an untyped value for an integer index.
 */
namespace ActiveReports.Chart.Internal
{
	internal interface IValueProvider
	{
		object GetValue(int index);
	}
}
