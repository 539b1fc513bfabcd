namespace GrapeCity.Viewer.Common.Model.PageSetup
{
	/// <summary>
	/// Orientation of a page.
	/// </summary>
	public enum Orientation
	{
		Portrait,
		Landscape
	}
}
