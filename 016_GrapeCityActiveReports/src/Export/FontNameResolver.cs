/*
 * Maps a requested font family name to a resolved name, using an inner resolver chosen once at
 * construction. Off Windows, or in any mode other than GDI, it uses text metrics over the given
 * font resolver, or over the global fonts when none is given. On Windows in GDI mode it asks the
 * Windows metrics factory, which may yield no resolver.
 */
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.Tools;

namespace GrapeCity.ActiveReports.Export
{
    public class FontNameResolver : IFontNameResolver
    {
        private IFontNameResolver fontNameResolver;

        public FontNameResolver(IFontResolver fontResolver, CompatibilityModes compatibilityMode)
        {
            Initialize(fontResolver, compatibilityMode);
        }

        private void Initialize(IFontResolver fontResolver, CompatibilityModes compatibilityMode)
        {
            if (!PlatformHelper.IsWindows || compatibilityMode != CompatibilityModes.GDI)
            {
                var fonts = fontResolver == null ? GlobalFonts.Fonts : new FontResolverFontsFactory(fontResolver);
                fontNameResolver = new TextMetricsProvider(fonts);
            }
            else
            {
                fontNameResolver = WinCoreTools.GetRTextMetricsFactory()?.CreateMetricsProvider() as IFontNameResolver;
            }
        }

        public string GetFontFamily(string fontFamily)
        {
            if (fontNameResolver == null)
                return fontFamily;

            var resolved = fontNameResolver.GetFontFamily(fontFamily);

            // An empty or whitespace result falls back to the requested name, as does a missing
            // inner resolver.
            if (string.IsNullOrWhiteSpace(resolved))
                return fontFamily;

            return resolved;
        }
    }
}
