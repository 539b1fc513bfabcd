using GrapeCity.Viewer.Common.Model.PageSetup;

namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// A page view that knows the orientation of its page, when the page has one.
	/// </summary>
	public interface IOrientedPageView
	{
		Orientation? Orientation { get; }
	}

	/// <summary>
	/// A page view drawn into pixels: its resolution, dots per inch across and down.
	/// </summary>
	public interface IRasteredPageView
	{
		Point Resolution { get; }
	}
}
