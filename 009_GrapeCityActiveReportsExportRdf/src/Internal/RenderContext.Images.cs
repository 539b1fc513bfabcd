using System.Runtime.CompilerServices;
using DD = GrapeCity.ActiveReports.Document.Drawing;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	internal sealed partial class RenderContext
	{
		/// <summary>
		/// Gets the pictures already read, by a hash of their bytes, so that a picture repeated on the pages is
		/// read once.
		/// </summary>
		public ConditionalWeakTable<string, DD.Image> ImagesCache { get; } = new ConditionalWeakTable<string, DD.Image>();

		/// <summary>
		/// Gets the factory of the renderers that items give for their pictures.
		/// </summary>
		public Rendering.RenderersFactory RenderersFactory => Rendering.RenderersFactory.Instance;
	}
}
