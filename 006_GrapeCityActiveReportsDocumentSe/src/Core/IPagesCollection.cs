using System.Collections;

namespace GrapeCity.ActiveReports.Core.Document
{
	/// <summary>
	/// Pages of a document, in order.
	/// </summary>
	public interface IPagesCollection<TPage> : IEnumerable where TPage : Page
	{
		/// <summary>
		/// Gets the number of pages.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Gets the page at the index.
		/// </summary>
		TPage this[int index] { get; }
	}
}
