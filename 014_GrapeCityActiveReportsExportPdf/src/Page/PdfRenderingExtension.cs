using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Export.Pdf.Internal;
using GrapeCity.ActiveReports.Export.Pdf.Section;
using GrapeCity.ActiveReports.Export.Pdf.Settings;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;
using GrapeCity.ActiveReports.Rendering;
using GrapeCity.ActiveReports.Rendering.Export;
using GrapeCity.ActiveReports.Rendering.Settings;

namespace GrapeCity.ActiveReports.Export.Pdf.Page
{
    /// <summary>
    /// Represents the class that implements the rendering extension interface for rendering reports into Portable Document Format.
    /// </summary>
    public sealed class PdfRenderingExtension : ITrackableRenderingExtension
    {
        private static License GetLicense(Type type, object obj)
        {
            return LicenseManager.Validate(type, obj);
        }

        /// <summary>
        /// Renders a report to one or more streams.
        /// </summary>
        /// <param name="report">The paginated report to render.</param>
        /// <param name="streams">The streams to use to render the report to. Use<see cref="M:StreamProvider.GetPrimaryStream" />
        /// to get the primary stream. If the rendering extension supports linked reports, use
        /// <see cref="M:StreamProvider.CreateStream(System.String,System.String)" />
        /// to pass in the stream name and file extension for additional linked reports.</param>
        /// <param name="settings">The <see cref="T:System.Collections.Specialized.NameValueCollection" />
        /// object obtained from the
        /// <see cref="GetSupportedSettings()" />
        /// method. The collection contains the keys and values to indicate settings
        /// for rendering the report.</param>
        public void Render(IReport report, StreamProvider streams, NameValueCollection settings) => Render(report, streams, settings, CancellationToken.None, null);

        /// <summary>
        /// Renders a report to one or more streams.
        /// </summary>
        /// <param name="report">The paginated report to render.</param>
        /// <param name="streams">The streams to use to render the report to. Use<see cref="M:StreamProvider.GetPrimaryStream" />
        /// to get the primary stream. If the rendering extension supports linked reports, use
        /// <see cref="M:StreamProvider.CreateStream(System.String,System.String)" />
        /// to pass in the stream name and file extension for additional linked reports.</param>
        /// <param name="settings">The <see cref="T:System.Collections.Specialized.NameValueCollection" />
        /// object obtained from the
        /// <see cref="GetSupportedSettings()" />
        /// method. The collection contains the keys and values to indicate settings
        /// for rendering the report.</param>
        /// <param name="cancel">The <see cref="Token" /> that specifies that, if canceled, the operation should be stopped.</param>
        public void Render(IReport report, StreamProvider streams, NameValueCollection settings, CancellationToken cancel) =>
            Render(report, streams, settings, cancel, null);

        /// <summary>
        /// Renders a report to one or more streams.
        /// </summary>
        /// <param name="report">The paginated report to render.</param>
        /// <param name="streams">The streams to use to render the report to. Use<see cref="M:StreamProvider.GetPrimaryStream" />
        /// to get the primary stream. If the rendering extension supports linked reports, use
        /// <see cref="M:StreamProvider.CreateStream(System.String,System.String)" />
        /// to pass in the stream name and file extension for additional linked reports.</param>
        /// <param name="settings">The <see cref="T:System.Collections.Specialized.NameValueCollection" />
        /// object obtained from the
        /// <see cref="GetSupportedSettings()" />
        /// method. The collection contains the keys and values to indicate settings
        /// for rendering the report.</param>
        /// <param name="cancel">The <see cref="Token" /> that specifies that, if canceled, the operation should be stopped.</param>
        /// <param name="progress">An <see cref="T:System.IProgress`1" />  to report progress.</param>
        public void Render(IReport report, StreamProvider streams, NameValueCollection settings, CancellationToken cancel,
            IProgress<ProgressInfo> progress)
        {
            var pdfSettings = Settings.GetPdfRenderingSettings(settings);
            // Archival (PdfA) and accessible (PdfUA) versions are detected by enum name prefix, so
            // any new version whose name starts with these prefixes gets the same rules.
            if (pdfSettings.RenderingInfo.Version.ToString().StartsWith("PdfA", StringComparison.OrdinalIgnoreCase) ||
                pdfSettings.RenderingInfo.Version.ToString().StartsWith("PdfUA", StringComparison.OrdinalIgnoreCase))
            {
                // Prepending or appending an external document is rejected for these versions
                // instead of being silently dropped.
                if (!string.IsNullOrEmpty(pdfSettings.DocumentInfo.DocumentToAddBeforeReport))
                {
                    throw new InvalidOperationException(Resources.DocumentToAddBeforeReportException);
                }

                if (!string.IsNullOrEmpty(pdfSettings.DocumentInfo.DocumentToAddAfterReport))
                {
                    throw new InvalidOperationException(Resources.DocumentToAddAfterReportException);
                }
            }

            // Version 1.9 output gets a title when none is set; whitespace-only counts as missing.
            if (pdfSettings.RenderingInfo.Version == PdfVersion.Version1_9 && string.IsNullOrWhiteSpace(pdfSettings.DocumentInfo?.Title))
            {
                // With no DocumentInfo object the title stays unset; nothing is created here.
                if (pdfSettings.DocumentInfo != null)
                {
                    // The application name is used when present, otherwise the product name.
                    pdfSettings.DocumentInfo.Title =
                        !string.IsNullOrWhiteSpace(pdfSettings.DocumentInfo?.Application)
                            ? pdfSettings.DocumentInfo?.Application
                            : Resources.ProductName;
                }
            }

            try
            {
                // An existing primary stream is reused; a PDF primary stream is created only when
                // none exists.
                using (var stream = (streams.GetPrimaryStream() ?? streams.CreatePrimaryStream("application/pdf", ".pdf")).OpenStream())
                {
                    // Font names may be separated by commas or semicolons; an empty or absent
                    // setting yields a single empty entry.
                    var fonts = (settings?.Get("FallbackFonts") ?? string.Empty).Split(new[] { ',', ';' })
                        .Select(font => font.Trim()).ToList();
                    // A font factory supplied by the report takes precedence over the global
                    // fonts.
                    var customFonts = ((IServiceProvider)report).GetService(typeof(IFontsFactory)) as IFontsFactory ?? GlobalFonts.Fonts;
                    // This call also checks the license and throws before any export work when the
                    // license is invalid.
                    customFonts = GetFontsFactory(fonts, customFonts);

                    var exporter = new PdfExport(customFonts, new DocRenderersFactory(customFonts), new PdfExport.ExportSettings
                    {
                        ConverterService = GrapeCity.ActiveReports.ReportsCore.Tools.ImageConverterService.InstanceExport,
                        LineBreaking = report.GetLineBreaking()
                    });
                    // The exporter writes into the stream, which is disposed when the using block
                    // ends, even if Export throws.
                    exporter.Export(report, stream, progress, pdfSettings, cancel);
                }
            }
            catch
            {
                // On any failure, including cancellation or a license exception, partially written
                // streams are cleaned up and the original exception is rethrown unchanged.
                streams.CleanUpOnError();
                throw;
            }
        }

        /// <summary>
        /// Renders a report to one or more streams.
        /// </summary>
        /// <param name="report">The paginated report to render.</param>
        /// <param name="streams">The streams to use to render the report to. Use<see cref="M:StreamProvider.GetPrimaryStream" />
        /// to get the primary stream. If the rendering extension supports linked reports, use
        /// <see cref="M:StreamProvider.CreateStream(System.String,System.String)" />
        /// to pass in the stream name and file extension for additional linked reports.</param>
        public void Render(IReport report, StreamProvider streams) => Render(report, streams, null, CancellationToken.None, null);

        /// <summary>
        /// Wraps the fonts factory with EUDC support that depends on the license level; only a pro
        /// license keeps the fallback font list and EUDC.
        /// </summary>
        private IFontsFactory GetFontsFactory(IEnumerable<string> fonts, IFontsFactory customFonts)
        {
            using (var license = GetLicense(typeof(PdfExport), this))
            {
                // Without a valid license the export stops here with a LicenseException.
                if (!PdfLicenseProvider.IsLicensed(license)) throw new LicenseException(typeof(PdfExport));
                var withEudc = PdfLicenseProvider.IsProLicensed(license);
                // Without a pro license the requested fallback fonts are discarded.
                if (!withEudc)
                    fonts = Enumerable.Empty<string>();
                // Only the default FontsFactory type is rebuilt with the fallback list and EUDC
                // flag; any other factory is wrapped as is, so the fallback list does not reach
                // it.
                return customFonts is FontsFactory
                    ? new EudcFontsScope(new FontsFactory(withEudc, fonts, null, true), withEudc)
                    : new EudcFontsScope(customFonts, withEudc);
            }
        }

        /// <summary>
        /// Returns a collection of rendering extension settings supported by this rendering extension.
        /// </summary>
        /// <returns>A collection of rendering extension settings supported by this rendering extension.</returns>
        public ISettings GetSupportedSettings() => GetSupportedSettings(false);

        /// <summary>
        /// Represents the method that returns a collection of rendering extension settings supported by this rendering extension for a specified rendering type.
        /// </summary>
        /// <param name="fpl">
        /// If <see langword="true"/>, the returned <see cref="ISettings"/> contains fixed page layout settings, otherwise the returned <see cref="ISettings"/> contains flow based settings.
        /// </param>
        /// <returns>
        /// An <see cref="ISettings"/> containing the rendering extension settings supported by this rendering extension for the specified rendering type.
        /// </returns>
        public ISettings GetSupportedSettings(bool fpl) => new Settings { FixedPageLayout = fpl };

        /// <summary>
        /// Forwards font lookups to the wrapped factory and adds the EUDC flag; optional interfaces
        /// the wrapped factory lacks fall back to document scope or a null global font list.
        /// </summary>
        private sealed class EudcFontsScope : IFontsFactory, IFontScope, IGlobalFontsProvider
        {
            private readonly IFontsFactory _fonts;
            private readonly bool _withEudc;

            public EudcFontsScope(IFontsFactory fonts, bool withEudc)
            {
                _fonts = fonts;
                _withEudc = withEudc;
            }

            GrapeCity.Documents.Text.FontCollection IFontsFactory.GetFonts(FontInfo fontInfo) => _fonts.GetFonts(fontInfo);

            /// <summary>
            /// Falls back to document-level font fallback when the wrapped factory does not define
            /// a scope.
            /// </summary>
            GrapeCity.Documents.Text.FontFallbackScope IFontScope.FontFallbackScope =>
                (_fonts as IFontScope)?.FontFallbackScope ?? GrapeCity.Documents.Text.FontFallbackScope.Document;

            bool IFontScope.WithEudc => _withEudc;

            /// <summary>
            /// Returns null when the wrapped factory does not provide global fonts.
            /// </summary>
            GrapeCity.Documents.Text.FontCollection IGlobalFontsProvider.GetFonts() => (_fonts as IGlobalFontsProvider)?.GetFonts();
        }
    }
}
