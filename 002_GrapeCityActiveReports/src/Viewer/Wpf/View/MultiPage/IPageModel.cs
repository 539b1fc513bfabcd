using GrapeCity.Viewer.Common;

namespace GrapeCity.ActiveReports.Viewer.Wpf.View.MultiPage
{
	/// <summary>
	/// Mode of view.
	/// </summary>
	public enum ViewMode
	{
		/// <summary>
		/// Fixed zoom.
		/// </summary>
		Fixed,
		/// <summary>
		/// Scale zoom to fit for the viewer's height and width.
		/// </summary>
		ScaleToFit,
		/// <summary>
		/// Scale zoom to fit for the viewer's height and wrap.
		/// </summary>
		Wrap
	}

	/// <summary>
	/// Represents the model of page.
	/// </summary>
	public interface IPageModel
	{
		/// <summary>
		/// Gets the page view.
		/// </summary>
		PageView PageView { get; }

		/// <summary>
		/// Gets or sets zoom.
		/// </summary>
		double Zoom { get; set; }

		/// <summary>
		/// Gets the caption.
		/// </summary>
		string Caption { get; }
	}
}
