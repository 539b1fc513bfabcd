/*
 * Read-only indexed collection contract that exposes a count and untyped items by position.
 */
namespace ActiveReports.Chart.Internal
{
	internal interface IItemCollection
	{
		int Count { get; }

		object this[int index] { get; }
	}
}
