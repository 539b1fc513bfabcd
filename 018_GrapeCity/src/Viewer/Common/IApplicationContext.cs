namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// What the application hosting the viewer offers its panes.
	/// </summary>
	public interface IApplicationContext
	{
	}
}
