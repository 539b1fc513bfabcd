using GrapeCity.ActiveReports.Export.Excel;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.SpreadBuilder;
using GrapeCity.SpreadBuilder.Printing;

namespace GrapeCity.ActiveReports.Rendering.Export
{
    /// <summary>
    /// The settings of one <see cref="ExcelExport"/> run.
    /// </summary>
    public sealed class ExcelExportSettings
    {
        /// <summary>
        /// The print setup of the worksheets.
        /// </summary>
        public sealed class PageSetupSettings
        {
            public PagePrintOrientation Orientation { get; set; }

            public ExcelRenderingExtensionPageSettings.PaperSizes PaperSize { get; set; }

            /// <summary>
            /// Gets or sets whether the worksheets print with the report's page margins.
            /// </summary>
            public bool IncludeMargins { get; set; }
        }

        public SheetMode SheetMode { get; set; }

        public bool UseCompression { get; set; }

        public bool UseDefaultPalette { get; set; }

        public string Author { get; set; }

        public string Title { get; set; }

        public string Categories { get; set; }

        public string SheetName { get; set; }

        public ExcelOutputFormat OutputFormat { get; set; }

        public PageSetupSettings PageSettings { get; } = new PageSetupSettings();

        public DDSecurity Security { get; } = new DDSecurity();

        public bool EnableToggles { get; set; }

        public bool RightToLeft { get; set; }

        public LayoutMode LayoutMode { get; set; }
    }
}
