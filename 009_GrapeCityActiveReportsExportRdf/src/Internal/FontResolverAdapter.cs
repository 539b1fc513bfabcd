/*
 * Wraps an IFontsFactory so it can serve as a section document's font resolver, font scope and
 * global font provider. RdfRenderingExtension and DocumentExportExtension install it when the
 * fonts factory is not the stock FontsFactory.
 */
using System.ComponentModel;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using IFixedFontResolver = GrapeCity.ActiveReports.IFontResolver;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class FontResolverAdapter : IFixedFontResolver, IFontScope, IGlobalFontsProvider
	{
        private readonly IFontsFactory _fontsFactory;

        public FontResolverAdapter(IFontsFactory fontsFactory)
		{
            _fontsFactory = fontsFactory;
        }

        Documents.Text.FontCollection IFixedFontResolver.GetFonts(string familyName, bool isBold, bool isItalic)
        {
            // The resolver call supplies only family, bold and italic, so the lookup uses a fixed
            // 10-point size and no decoration.
            return _fontsFactory.GetFonts(
                new FontInfo(
                    familyName,
                    10f,
                    isItalic ? FontStyle.Italic : FontStyle.Regular,
                    isBold ? FontWeight.Bold : FontWeight.Normal,
                    decoration: FontDecoration.None));
        }

        #region IFontScope

        /// <summary>
        /// When the wrapped factory does not implement IFontScope, the adapter falls back to
        /// AllFonts and to WithEudc being true.
        /// </summary>
        Documents.Text.FontFallbackScope IFontScope.FontFallbackScope =>
            (_fontsFactory as IFontScope)?.FontFallbackScope ?? Documents.Text.FontFallbackScope.AllFonts;

        bool IFontScope.WithEudc => (_fontsFactory as IFontScope)?.WithEudc ?? true;

        #endregion IFontScope


        #region IGlobalFontsProvider

        /// <summary>
        /// Yields null when the wrapped factory does not implement IGlobalFontsProvider.
        /// </summary>
        Documents.Text.FontCollection IGlobalFontsProvider.GetFonts() =>
            (_fontsFactory as IGlobalFontsProvider)?.GetFonts();

        #endregion IGlobalFontsProvider
    }
}
