using GrapeCity.ActiveReports.Drawing.Core;

namespace GrapeCity.ActiveReports.Rendering
{
    /// <summary>
    /// The renderers factory of an export, with the fonts the export draws with.
    /// </summary>
    public class DocRenderersFactory : RenderersFactory
    {
        public DocRenderersFactory(IFontsFactory fonts)
        {
            Fonts = fonts;
        }

        public IFontsFactory Fonts { get; }
    }
}
