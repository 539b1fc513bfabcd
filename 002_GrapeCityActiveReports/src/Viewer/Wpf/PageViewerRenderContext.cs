using System;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Viewer.Wpf
{
	/// <summary>
	/// Encapsulates report rendering state.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class PageViewerRenderContext
	{
		/// <summary>
		/// Used in rendering, stores guid of pages<see cref="Internal.RasteredDocumentRenderer.IImagePageView"/> from a document
		/// loaded by the viewer.
		/// </summary>
		private Guid _storedViewGuid = Guid.Empty;
		internal void StoreViewGuid(Guid viewGuid)
		{
			// Only one guid is kept; storing a new one invalidates all earlier views.
			_storedViewGuid = viewGuid;
		}

		/// <summary>
		/// Returns true if viewGuid equals stored one.
		/// </summary>
		/// <param name="viewGuid"></param>
		/// <returns></returns>
		internal bool IsStoredViewGuid(Guid viewGuid)
		{
			// Before any guid is stored this only matches the empty guid.
			return _storedViewGuid.Equals(viewGuid);
		}
	}
}
