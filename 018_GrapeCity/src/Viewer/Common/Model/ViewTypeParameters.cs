namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// A view type to switch to, with the rows and columns of pages that a custom view shows.
	/// </summary>
	public class ViewTypeParameters
	{
		public ViewTypeParameters(ViewType viewType, int rows = 1, int columns = 1)
		{
			ViewType = viewType;
			Rows = rows;
			Columns = columns;
		}

		public ViewType ViewType { get; }

		public int Rows { get; }

		public int Columns { get; }
	}
}
