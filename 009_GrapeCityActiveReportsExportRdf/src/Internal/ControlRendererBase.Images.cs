using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Rendering.GraphicalRenderers;
using DD = GrapeCity.ActiveReports.Document.Drawing;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	internal abstract partial class ControlRendererBase
	{
		/// <summary>
		/// Reads the picture of an area from its image data, as the page keeps it (its encoded bytes); null when
		/// the data has no stream.
		/// </summary>
		protected static DD.Image GetImageForArea(ILayoutArea area, ImageInfo imageInfo, IImageRenderer renderer, bool fixRotation)
			=> imageInfo.Stream == null ? null : DD.Image.FromStream(imageInfo.Stream);
	}
}
