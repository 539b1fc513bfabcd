using System.ComponentModel;
using GrapeCity.ActiveReports.Export.Pdf.Internal;
using GrapeCity.ActiveReports.Export.Pdf.Section;
using GrapeCity.ActiveReports.Export.Pdf.Page;

namespace GrapeCity.ActiveReports.Export.Pdf
{
	/// <summary>
    /// These settings will be applied over printer dialog
    /// </summary>
    public class PrintPresets
    {
        /// <summary>
        /// Scaling of document to printable area of paper.
        /// </summary>
        [DefaultValue(Enums.PageScaling.Default)]
        [LocalizedDescription("Desc_PageScaling")]
        [LocalizedDisplayName("PageScalingName")]
        public Enums.PageScaling PageScaling { get; set; }

        /// <summary>
        /// Printing mode for two-sider printer.
        /// </summary>
        [DefaultValue(Enums.DuplexMode.Simplex)]
        [LocalizedDescription("Desc_DuplexMode")]
        [LocalizedDisplayName("DuplexModeName")]
        public Enums.DuplexMode DuplexMode { get; set; }

        /// <summary>
        /// The option "PaperSourceByPageSize" is used to determine the printer
        /// paper tray based on the page size.
        /// </summary>
        [DefaultValue(false)]
        [LocalizedDescription("Desc_PaperSourceByPageSize")]
        [LocalizedDisplayName("PaperSourceByPageSizeName")]
        public bool PaperSourceByPageSize { get; set; }

        /// <summary>
        /// Range of pages which have to be printed
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("Desc_PrintPageRange")]
        [LocalizedDisplayName("PrintPageRangeName")]
        public string PrintPageRange { get; set; }

        /// <summary>
        /// Number of copies
        /// </summary>
        [DefaultValue(Enums.NumberOfCopies.Default)]
        [LocalizedDescription("Desc_NumberOfCopies")]
        [LocalizedDisplayName("NumberOfCopiesName")]
        public Enums.NumberOfCopies NumberOfCopies { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintPresets()
        {
            //defaults
            PageScaling = Enums.PageScaling.Default;
            // These values must match the DefaultValue attributes and the Defaults class, or
            // IsDefault and designer serialization will disagree.
            DuplexMode = Enums.DuplexMode.Simplex;
            PaperSourceByPageSize = false;
            // An empty range, not null, is the default, because IsDefault compares the range with
            // "" and null would count as non-default.
            PrintPageRange = "";
            NumberOfCopies = Enums.NumberOfCopies.Default;
        }

        /// <summary>
        /// Gets the string represeted by the settings
        /// </summary>
        /// <returns>System.String</returns>
        public override System.String ToString()
        {
            // Always empty, so a property grid shows no summary text for this object.
            return string.Empty;
        }

        /// <summary>
        /// Specifies if settings are equal to the default values
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsDefault(PdfVersion version)
        {
            // Which settings count depends on the PDF version, since older versions cannot hold
            // all of these print presets.
            switch (version)
            {
                case PdfVersion.Pdf16:
                    // For PDF 1.6 only PageScaling is compared, so changing the other settings
                    // still reports default for this version.
                    return PageScaling == Enums.PageScaling.Default;
                case PdfVersion.Pdf11:
                case PdfVersion.Pdf12:
                case PdfVersion.Pdf13:
                case PdfVersion.Pdf14:
                case PdfVersion.Pdf15:
                case PdfVersion.PDFA1b:
                case PdfVersion.PDFA1a:
                    // These versions never report non-default, whatever the settings hold, so
                    // callers relying on this skip writing presets for them.
                    return true;
                default:
                    // Any version not listed above, PDF 1.7 included, compares all five settings;
                    // a new setting must be added here as well as in Defaults.
                    return PageScaling == Enums.PageScaling.Default &&
                           DuplexMode == Enums.DuplexMode.Simplex &&
                           !PaperSourceByPageSize && PrintPageRange == "" &&
                           NumberOfCopies == Enums.NumberOfCopies.Default;
            }
        }

        /// <summary>
        /// Kept in step with the constructor values and the DefaultValue attributes, which cannot
        /// refer to these constants for the enum types without repeating them.
        /// </summary>
        [Browsable(false)]
        public static class Defaults
        {
            public const Enums.PageScaling PageScaling = Enums.PageScaling.Default;
            public const Enums.DuplexMode DuplexMode = Enums.DuplexMode.Simplex;
            public const bool PaperSourceByPageSize = false;
            public const string PrintPageRange = "";
            public const Enums.NumberOfCopies NumberOfCopies = Enums.NumberOfCopies.Default;
        }
    }
}
