namespace GrapeCity.Viewer.Common.ViewModel
{
	/// <summary>
	/// A place where the searched text was found: the page (0-based) and the text around it.
	/// </summary>
	public class SearchResultViewModel
	{
		public SearchResultViewModel(int pageIndex, string text)
		{
			PageIndex = pageIndex;
			Text = text;
		}

		public int PageIndex { get; }

		public string Text { get; }
	}
}
