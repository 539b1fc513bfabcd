using GrapeCity.SpreadBuilder.Printing;

namespace GrapeCity.ActiveReports.Export.Excel.Page
{
    /// <summary>
    /// The print setup given to the rendered worksheets.
    /// </summary>
    public sealed class ExcelRenderingExtensionPageSettings
    {
        /// <summary>
        /// Paper sizes, by their Excel paper size codes.
        /// </summary>
        public enum PaperSizes
        {
            /// <summary>Excel's own default paper.</summary>
            Default = 0,
            /// <summary>A3, 297 by 420 millimetres.</summary>
            A3 = 8,
            /// <summary>A4, 210 by 297 millimetres.</summary>
            A4 = 9
        }

        /// <summary>
        /// Gets or sets the orientation the worksheets print in.
        /// </summary>
        public PagePrintOrientation Orientation { get; set; }

        /// <summary>
        /// Gets or sets the paper the worksheets print on.
        /// </summary>
        public PaperSizes PaperSize { get; set; }
    }
}
