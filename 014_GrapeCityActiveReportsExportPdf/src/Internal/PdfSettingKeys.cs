/*
 * Collects the string keys used to name PDF export settings, along with a few defaults:
 * DefaultFontName, DefaultFontSize, DefaultFontStyle and DefaultPrintPresets. Every readonly entry
 * except DefaultPrintPresets is assigned in the static constructor rather than inline.
 * PageSettingsConverter indexes a property collection by several of these keys, so those strings
 * must equal the Settings property names; a mismatch makes the lookup return null.
 */
using GrapeCity.ActiveReports.Drawing;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    internal static class PdfSettingKeys
    {
        public static readonly string TargetDevice;
        public static readonly string Pagination;
        public static readonly string FixedPageLayout;
        public static readonly string Compression;
        public static readonly string Header;
        public static readonly string Footer;
        public static readonly string On;
        public static readonly string Off;
        public static readonly string PageWidth;
        public static readonly string PageHeight;
        public static readonly string MarginLeft;
        public static readonly string MarginTop;
        public static readonly string MarginRight;
        public static readonly string MarginBottom;
        public static readonly string SizeToFit;
        public static readonly string OptimizeStatic;
        public static readonly string DefaultFontName;
        public static readonly float DefaultFontSize;
        public static readonly FontStyle DefaultFontStyle;
        public static readonly string WaterMarkFont;
        public static readonly string WaterMarkFontName;
        public static readonly string WaterMarkFontStyle;
        public static readonly string WaterMarkFontSize;
        public static readonly string WaterMarkPrintOnly;
        public static readonly string LinkProvider;

        public static readonly string SignatureStampCustomText;
        public static readonly string SignatureStampFont;
        public static readonly string SignatureStampFontName;
        public static readonly string SignatureStampFontStyle;
        public static readonly string SignatureStampFontSize;

        public static readonly string SignatureContact;
		public static readonly string SignatureContactVisible;
		public static readonly string SignatureContactShowLabel;
        public static readonly string SignatureTimeStamp;
        public static readonly string SignatureTimeStampUser;
        public static readonly string SignatureTimeStampPassword;
        public static readonly string SignatureCertificateFileName;
        public static readonly string SignatureCertificatePassword;
        public static readonly string SignatureSignDate;
        public static readonly string SignatureLocation;
        public static readonly string SignatureReason;

        /// <summary>
        /// Unlike the other keys, these three are not readonly, so any code in the assembly can
        /// reassign them after the static constructor runs.
        /// </summary>
        public static string ProfessionalEdition;
        public static string PrintOnOpen;
        public static string Target;

        public static readonly string DpiX;
        public static readonly string DpiY;
        public static readonly string PrintPresetsPageScaling;
        public static readonly string PrintPresetsDuplexMode;
        public static readonly string PrintPresetsPaperSourceByPageSize;
        public static readonly string PrintPresetsPrintPageRange;
        public static readonly string PrintPresetsNumberOfCopies;
        /// <summary>
        /// Its field initializer runs before the static constructor body; only PrintPageRange and
        /// NumberOfCopies are set, and the rest keep what the PrintPresets constructor gives them.
        /// </summary>
        public static readonly PrintPresets DefaultPrintPresets = new PrintPresets { PrintPageRange = string.Empty, NumberOfCopies = Enums.NumberOfCopies.Default };

        static PdfSettingKeys()
        {
            // Target device, header and footer keys carry a Config prefix that their field names
            // lack.
            TargetDevice = "ConfigTargetDevice";
            Pagination = "Pagination";
            // FixedPageLayout, Compression, PageWidth, PageHeight, the four margins and SizeToFit
            // are the keys PageSettingsConverter uses to hide properties, so renaming one of these
            // strings stops that property from being hidden.
            FixedPageLayout = "FixedPageLayout";
            Compression = "Compression";
            Header = "ConfigHeader";
            Footer = "ConfigFooter";
            // On and Off are lowercase words, unlike the capitalised key names around them.
            On = "on";
            Off = "off";
            PageWidth = "PageWidth";
            PageHeight = "PageHeight";
            MarginLeft = "MarginLeft";
            MarginTop = "MarginTop";
            MarginRight = "MarginRight";
            MarginBottom = "MarginBottom";
            SizeToFit = "SizeToFit";
            OptimizeStatic = "OptimizeStatic";
            // The font defaults are values, not key names: the font name, a size of 20 and the
            // regular style.
            DefaultFontName = "Arial";
            DefaultFontSize = 20f;
            DefaultFontStyle = FontStyle.Regular;
            // Watermark keys spell the word with a lowercase m, while the field names use
            // WaterMark.
            WaterMarkFont = "WatermarkFont";
            WaterMarkFontName = "WatermarkFontName";
            WaterMarkFontStyle = "WatermarkFontStyle";
            WaterMarkFontSize = "WatermarkFontSize";
            WaterMarkPrintOnly = "WatermarkPrintOnly";
            LinkProvider = "LinkProvider";

            SignatureStampCustomText = "SignatureStampCustomText";
            SignatureStampFont = "SignatureStampFont";
            SignatureStampFontName = "SignatureStampFontName";
            SignatureStampFontStyle = "SignatureStampFontStyle";
            SignatureStampFontSize = "SignatureStampFontSize";

            SignatureContact = "SignatureContact";
            SignatureContactVisible = "SignatureContactVisible";
            SignatureContactShowLabel = "SignatureContactShowLabel";
            SignatureTimeStamp = "SignatureTimeStamp";
            SignatureTimeStampUser = "SignatureTimeStampUser";
            SignatureTimeStampPassword = "SignatureTimeStampPassword";
            // The certificate, signing date, location and reason keys drop the Signature prefix of
            // their field names, and the sign date key reads SigningDateTime.
            SignatureCertificateFileName = "CertificateFileName";
            SignatureCertificatePassword = "CertificatePassword";
            SignatureSignDate = "SigningDateTime";
            SignatureLocation = "Location";
            SignatureReason = "Reason";
            ProfessionalEdition = "ProfessionalEdition";
            PrintOnOpen = "PrintOnOpen";
            Target = "Target";

            DpiX = "DpiX";
            DpiY = "DpiY";
            // Print preset keys likewise drop the PrintPresets prefix of their field names.
            PrintPresetsPageScaling = "PageScaling";
            PrintPresetsDuplexMode = "DuplexMode";
            PrintPresetsPaperSourceByPageSize = "PaperSourceByPageSize";
            PrintPresetsPrintPageRange = "PrintPageRange";
            PrintPresetsNumberOfCopies = "NumberOfCopies";
        }
    }
}
