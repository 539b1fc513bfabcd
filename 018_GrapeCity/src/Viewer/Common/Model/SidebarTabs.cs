namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// The panes of the viewer's sidebar.
	/// </summary>
	public enum SidebarTabs
	{
		None,
		Thumbs,
		Toc,
		Search,
		Parameters
	}
}
