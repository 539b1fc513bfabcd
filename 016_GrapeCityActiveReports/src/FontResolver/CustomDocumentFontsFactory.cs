/*
 * Adapts a font resolver, a fonts factory or a factory creator to the document font interfaces,
 * with each constructor setting only one source. Every lookup first makes sure a factory exists,
 * invoking the creator and caching its result. It then prefers the factory's answer and falls back
 * to the resolver. So the fallback only matters when the source is a resolver.
 */
using GrapeCity.ActiveReports.Core.Document.Drawing.Gc;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.Documents.Text;
using System;
using Txt = GrapeCity.Documents.Text;

namespace GrapeCity.ActiveReports.FontResolver
{
    /// <summary>
    /// Implements IDocumentFontsFactory and IDocumentGlobalFontsProvider interfaces for custom fonts factories and resolvers.
    /// </summary>
    /// <remarks>
    /// Added for internal usage, can be removed or changed without prior notice.
    /// </remarks>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] 
    public sealed class CustomDocumentFontsFactory : IDocumentFontsFactory, IDocumentGlobalFontsProvider
    {
        private readonly IFontResolver? _fontResolver;
        private readonly Func<IFontsFactory>? _fontFactoryCreator;

        private IFontsFactory? _fontsFactory;

        Txt.FontCollection? IDocumentFontsFactory.GetFonts(ActiveReports.Document.Drawing.Font font)
        {
            Txt.FontCollection? collection = null;
            // A null result from the creator leaves the field empty, so the creator is invoked
            // again on the next call.
            _fontsFactory ??= _fontFactoryCreator?.Invoke();
            if (_fontsFactory != null)
            {
                // Only the name, italic and bold carry over; the lookup passes a fixed size of 10
                // and no decoration.
                collection = _fontsFactory.GetFonts(new FontInfo(
                    font.Name,
                    10f,
                    font.Italic ? Drawing.FontStyle.Italic : Drawing.FontStyle.Normal,
                    font.Bold ? Drawing.FontWeight.Bold : Drawing.FontWeight.Normal,
                    Drawing.FontDecoration.None));
            }
            // Reached when there is no factory or the factory returned null.
            collection ??= _fontResolver?.GetFonts(font.Name, font.Bold, font.Italic);
            return collection;
        }

        FontFallbackScope IDocumentFontsFactory.Scope
        {
            get
            {
                _fontsFactory ??= _fontFactoryCreator?.Invoke();
                // A factory that does not implement IFontScope, or no factory at all, gives
                // per-document fallback.
                return (_fontsFactory as IFontScope)?.FontFallbackScope ?? FontFallbackScope.PerDocument;
            }
        }

        Txt.FontCollection? IDocumentGlobalFontsProvider.GetFonts()
        {
            _fontsFactory ??= _fontFactoryCreator?.Invoke();
            // A non-null result from the factory wins. Otherwise the resolver is tried, but only
            // if it implements the global provider interface.
            return (_fontsFactory as IGlobalFontsProvider)?.GetFonts() ??
                   (_fontResolver as IGlobalFontsProvider)?.GetFonts();
        }

        public CustomDocumentFontsFactory(IFontResolver fontResolver)
        {
            _fontResolver = fontResolver;
        }

        public CustomDocumentFontsFactory(IFontsFactory fontsFactory)
        {
            _fontsFactory = fontsFactory;
        }

        public CustomDocumentFontsFactory(Func<IFontsFactory> fontFactoryCreator)
        {
            _fontFactoryCreator = fontFactoryCreator;
        }
    }
}
