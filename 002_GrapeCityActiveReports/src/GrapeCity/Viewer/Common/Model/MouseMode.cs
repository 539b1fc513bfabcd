namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// What dragging the mouse over a page does: select, or move the page in its view.
	/// </summary>
	public enum MouseMode
	{
		Selection,
		Pan
	}
}
