namespace GrapeCity.Viewer.Common.Model.Document
{
	/// <summary>
	/// Gives the view of a page of the viewer's document.
	/// </summary>
	public interface IDocumentRenderer
	{
		PageView RenderPage(int index);
	}

	/// <summary>
	/// Gives the view of a page rasterized at a zoom factor.
	/// </summary>
	public interface IRasteredRenderer
	{
		PageView RenderPage(int index, double zoom);
	}
}
