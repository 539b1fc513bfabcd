using System;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.Documents.Drawing;

namespace GrapeCity.ActiveReports.Rendering.SectionReport
{
    /// <summary>
    /// A surface the graphical renderers draw on: a graphics of part 015, the fonts it draws text with and its
    /// settings.
    /// </summary>
    public sealed class GraphicsCanvas : IDisposable
    {
        public GraphicsCanvas(GcGraphics graphics, IFontsFactory fonts, CanvasSettings settings)
        {
            Graphics = graphics;
            Fonts = fonts;
            Settings = settings;
        }

        public GcGraphics Graphics { get; }

        public IFontsFactory Fonts { get; }

        public CanvasSettings Settings { get; }

        /// <summary>The graphics stays with its owner, who disposes of it.</summary>
        public void Dispose()
        {
        }

        /// <summary>What a canvas draws images through.</summary>
        public sealed class CanvasSettings
        {
            public ImageManager ImageManager { get; set; }
        }
    }
}
