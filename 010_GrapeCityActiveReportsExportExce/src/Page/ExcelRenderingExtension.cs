using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Export.Excel.Page.ExcelRe;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;
using GrapeCity.ActiveReports.Rendering;
using GrapeCity.ActiveReports.Rendering.Export;
using GrapeCity.SpreadBuilder;

namespace GrapeCity.ActiveReports.Export.Excel.Page
{
    /// <summary>
    /// Rendering extension for section reports to generate excel output. 
    /// </summary>
    /// <remarks>
    /// This public class supports <see cref="ITrackableRenderingExtension"/> allowing to track generation progress.
    /// </remarks>
    /// <example>The example below demonstrates generating of output excel file from page report with active reports API.
    /// <code lang="C#">
    /// using System;
    /// using System.Collections.Specialized;
    /// using GrapeCity.ActiveReports;
    ///  using GrapeCity.ActiveReports.Export.Excel;
    ///  using GrapeCity.ActiveReports.Export.Excel.Section;
    /// using GrapeCity.ActiveReports.Rendering.IO;
    /// 
    /// namespace ArdnUdeExample
    /// {
    ///     public partial class PageReport1 : GrapeCity.ActiveReports.PageReport
    ///     {
    ///         static void Main(string[] args)
    ///        {
    ///             // Instantiate report
    ///             var report = new PageReport1();
    ///             // Run it
    ///             report.Run(false);
    ///
    ///             // Instantiate render extension
    ///             var render = new ExcelRenderingExtension();
    ///             // Create stream provider
    ///             var streamProvider = new FileStreamProvider("Report.xls");
    ///             // Set up render extension settings
    ///             var set = render.GetSupportedSettings() as ExcelRenderingExtensionSettings;
    ///             // Set rendering options
    ///             set.SheetMode = SheetMode.OneSheetPerPage;
    ///             set.UseCompression = false;
    ///             set.UseDefaultPalette = true;
    ///             set.PageSettings.Orientation = Orientation.Portrait;
    ///             set.PageSettings.PaperSize = System.Drawing.Printing.PaperKind.A4;
    ///             // Render report
    ///             render.Render(report, streamProvider, set);
    ///         }
    ///     }
    /// }
    /// </code>
    /// <para>The example below demonstrates generating of output excel file from section report.</para>
    /// <code lang="C#">
    /// using System;
    /// using System.Collections.Specialized;
    /// using GrapeCity.ActiveReports;
    /// using GrapeCity.ActiveReports.Export.Excel;
    /// using GrapeCity.ActiveReports.Export.Excel.Section;
    /// using GrapeCity.ActiveReports.Rendering.IO;
    /// 
    /// namespace ArdnUdeExample
    /// {
    ///     public partial class SectionReport1 : GrapeCity.ActiveReports.SectionReport
    ///     {
    ///         static void Main(string[] args)
    ///        {
    ///             // Instantiate report
    ///             var report = new SectionReport1();
    ///             // Run it
    ///             report.Run(false);
    ///
    ///             // Instantiate render extension
    ///             var render = new ExcelRenderingExtension();
    ///             // Create stream provider
    ///             var streamProvider = new FileStreamProvider("Report.xls");
    ///             // Set up render extension settings
    ///             var set = render.GetSupportedSettings() as ExcelRenderingExtensionSettings;
    ///             // Set rendering options
    ///             set.SheetMode = SheetMode.OneSheetPerPage;
    ///             set.UseCompression = false;
    ///             set.UseDefaultPalette = true;
    ///             set.PageSettings.Orientation = Orientation.Portrait;
    ///             set.PageSettings.PaperSize = System.Drawing.Printing.PaperKind.A4;
    ///             // Render report
    ///             render.Render(report, streamProvider, set);
    ///         }
    ///     }
    /// }
    /// </code>
    /// </example>
    public sealed class ExcelRenderingExtension : ITrackableRenderingExtension
    {
        /// <summary>
        /// Renders the specified report using default settings. 
        /// </summary>
        /// <param name="report">The instance of <see cref="IReport" />, which contains pages for rendering.</param>
        /// <param name="streams">A stream wrapper for outputting and allocating streams in excel tranformation device for rendering.</param>
        public void Render(IReport report, StreamProvider streams)
        {
            // Empty settings give the defaults of ExcelRenderingExtensionSettings; no cancellation
            // and no progress reporting.
            Render(report, streams, new NameValueCollection(), CancellationToken.None, null);
        }

        /// <summary>
        /// Renders the specified report using specified rendering <paramref name="settings"/> specified.
        /// </summary>
        /// <param name="report">The instance of <see cref="IReport" />, which contains pages for rendering.</param>
        /// <param name="streamProvider">A stream wrapper for outputting and allocating streams in excel tranformation device for rendering</param>
        /// <param name="settings">Settings for export.</param>
        /// <remarks>User can specify following settings in <paramref name="settings"/>: Sheet mode, Compression, Default Palette, PageSettings and et. </remarks>
        public void Render(IReport report, StreamProvider streamProvider, NameValueCollection settings)
        {
            Render(report, streamProvider, settings, CancellationToken.None, null);
        }

        /// <summary>
        /// Renders the specified report using specified rendering <paramref name="settings" />.
        /// </summary>
        /// <param name="report">The instance of <see cref="IReport" />, which contains pages for rendering.</param>
        /// <param name="streamProvider">A stream wrapper for outputting and allocating streams in excel tranformation device for rendering.</param>
        /// <param name="settings">Settings for export.</param>
        /// <param name="cancel">Specified cancellation token.</param>
        public void Render(IReport report, StreamProvider streamProvider, NameValueCollection settings, CancellationToken cancel)
        {
            Render(report, streamProvider, settings, cancel, null);
        }

        /// <summary>
        /// Renders the specified report using specified rendering <paramref name="settings" />.
        /// </summary>
        /// <param name="report">The instance of <see cref="IReport" />, which contains pages for rendering.</param>
        /// <param name="streamProvider">A stream wrapper for outputting and allocating streams in excel tranformation device for rendering.</param>
        /// <param name="settings">Settings for export.</param>
        /// <param name="cancel">Specified cancellation token.</param>
        /// <param name="progress">Report progress</param>
        public void Render(IReport report, StreamProvider streamProvider, NameValueCollection settings, CancellationToken cancel, IProgress<ProgressInfo> progress)
        {
            // The name-value pairs are turned into typed settings here, so every overload ends in
            // the typed Render below.
            Render(report, streamProvider, new ExcelRenderingExtensionSettings(settings), cancel, progress);
        }

        /// <summary>
        /// Renders the specified report using specified rendering <paramref name="settings" />.
        /// </summary>
        /// <param name="report">The instance of <see cref="IReport" />, which contains pages for rendering.</param>
        /// <param name="streamProvider">A stream wrapper for outputting and allocating streams in excel tranformation device for rendering.</param>
        /// <param name="settings">Settings for export.</param>
        /// <param name="cancel">Specified cancellation token.</param>
        /// <param name="progress">Report progress</param>
        public void Render(IReport report, StreamProvider streamProvider, ExcelRenderingExtensionSettings settings, CancellationToken cancel, IProgress<ProgressInfo> progress)
        {
            if (report == null)
                throw new ArgumentNullException("report");
            if (streamProvider == null)
                throw new ArgumentNullException("streamProvider");
            if (settings == null)
                throw new ArgumentNullException("settings");

            // The report's own font factory wins when it provides one; otherwise the global fonts
            // are used, so measured text and drawn text share one font source.
            var fontsFactory = (report as IServiceProvider)?.GetService(typeof(IFontsFactory)) as IFontsFactory ?? GlobalFonts.Fonts;

            var excelExport = new ExcelExport(new TextMetricsProvider(fontsFactory, new TextMetricsProvider.TextSettings()
                {LineBreaking = report.GetLineBreaking()}), new DocRenderersFactory(fontsFactory), EncryptedOpenXmlTools.Export);

            // Copies the user options into the export settings; margins are always included
            // whatever the caller asked for.
            var excelExportSettings = new ExcelExportSettings()
            {
                SheetMode = settings.SheetMode,
                UseCompression = settings.UseCompression,
                UseDefaultPalette = settings.UseDefaultPalette,
                Author = settings.Author,
                Title = settings.Title,
                Categories = settings.Categories,
                SheetName = settings.SheetName,
                OutputFormat = settings.FileFormat == FileFormat.Biff8 ? ExcelOutputFormat.Xls : settings.OpenXmlStandard == OpenXmlStandard.Iso29500Transitional ? ExcelOutputFormat.TransitionalXlsx : ExcelOutputFormat.StrictXlsx,
                PageSettings =
                {
                    Orientation = settings.PageSettings.Orientation,
                    PaperSize = settings.PageSettings.PaperSize,
                    IncludeMargins = true,
                },
                Security =
                {
                    Password = settings.Security.Password,
                    ProtectedBy = settings.Security.ProtectedBy,
                    ReadOnlyRecommended = settings.Security.ReadOnlyRecommended,
                    WritePassword = settings.Security.WritePassword,
                },
                EnableToggles = !settings.Pagination && settings.EnableToggles,
                RightToLeft = settings.RightToLeft,
                LayoutMode = settings.Pagination ? LayoutMode.Document : LayoutMode.Worksheet
            };
            // Any failure, including cancellation, cleans the stream provider so no half-written
            // file is left, then rethrows the original exception.
            try
            {
                Write(streamProvider, excelExportSettings.OutputFormat, stream =>
                {
                    try
                    {
                        excelExport.Export(report, stream, cancel, progress, excelExportSettings);
                    }
                    catch (SheetNameValidationException e)
                    {
                        // Sheet name errors are rethrown as ReportException carrying a readable
                        // message, and the original stays as the inner exception.
                        throw SheetNameReportException(e);
                    }
                });
            }
            catch
            {
                // Write already cleans up on its own errors, so CleanUpOnError can run twice for
                // one failure; it has to tolerate repeated calls.
                streamProvider.CleanUpOnError();
                throw;
            }
        }

        private void Write(StreamProvider streams, ExcelOutputFormat outputFormat, Action<Stream> write)
        {
            // A primary stream the caller already created is reused as it is; only when there is
            // none is one created with the MIME type and extension of the chosen format.
            if (streams.GetPrimaryStream() == null)
            {
                if (outputFormat == ExcelOutputFormat.Xls)
                {
                    streams.CreatePrimaryStream("application/vnd.ms-excel", ".xls");
                }
                else
                {
                    streams.CreatePrimaryStream("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", ".xlsx");
                }
            }
            try
            {
                var stream = streams.GetPrimaryStream();
                // Checked again because creating the stream may still leave the provider without a
                // primary stream.
                if (stream == null)
                    throw new InvalidOperationException("InvalidPrimaryStreamInfoErrorMessage");
                var s = stream.OpenStream();
                // Null or read-only streams are refused before any export work begins.
                if (s == null || !s.CanWrite)
                    throw new InvalidOperationException("InvalidStreamErrorMessage");
                try
                {
                    write(s);
                }
                finally
                {
                    // Closed even when the export throws, so the file handle is released before
                    // cleanup runs.
                    s.Close();
                }
            }
            catch
            {
                streams.CleanUpOnError();
                throw;
            }
        }

        private static ReportException SheetNameReportException(SheetNameValidationException e)
        {
            // Each known code gets a resource message formatted with the offending property name
            // from e.Data; unknown codes keep the original message.
            switch (e.ErrorCode)
            {
                case ErrorCodes.ForbiddenSheetNameCharacters:
                    return new ReportException(string.Format(ExcelREResources.ForbiddenSheetNameCharactersMessage, e.Data["PropertyName"]), e);
                case ErrorCodes.LongSheetName:
                    return new ReportException(string.Format(ExcelREResources.LongSheetNameMessage, e.Data["PropertyName"]), e);
                case ErrorCodes.Empty:
                    return new ReportException(string.Format(ExcelREResources.EmptyPropertyValueMessage, e.Data["PropertyName"]), e);
                case ErrorCodes.SheetNameStartsWithQuote:
                    return new ReportException(string.Format(ExcelREResources.SheetNameStartsWithQuoteMessage, e.Data["PropertyName"]),e);
                default:
                    return new ReportException(e.Message, e);
            }
        }

        /// <summary>
        /// Returns the <see cref="ISettings" /> instance that can be used to specify supported settings.
        /// </summary>
        /// <returns>The settings that can be specified.</returns>
        public ISettings GetSupportedSettings()
        {
            return new ExcelRenderingExtensionSettings();
        }

        /// <summary>
        /// Returns the <see cref="ISettings" /> instance that can be used to specify supported settings.
        /// </summary>
        /// <returns>The settings that can be specified.</returns>
        public ISettings GetSupportedSettings(bool fpl)
        {
            // The flag is ignored, so both overloads return identical default settings.
            return new ExcelRenderingExtensionSettings();
        }
    }
}
