namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// How the viewer lays out pages: one at a time, several side by side, or a custom grid of rows and columns.
	/// </summary>
	public enum ViewType
	{
		SinglePage,
		MultiplePages,
		Custom
	}
}
