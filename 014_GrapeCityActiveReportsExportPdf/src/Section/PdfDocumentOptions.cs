using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Converters;
using GrapeCity.ActiveReports.Export.Pdf.Internal;
using GrapeCity.ActiveReports.Tools;

namespace GrapeCity.ActiveReports.Export.Pdf.Section
{
    /// <summary>
    /// PdfDocumentOptions options class
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class PdfDocumentOptions
    {
        /// <summary>
        /// Each default below is used by its DefaultValue attribute, and the string ones also as
        /// initialisers, so the grid shows a value as changed only when it differs from these.
        /// </summary>
        private const bool HideToolbarDefault = false;
        private const bool HideMenubarDefault = false;
        private const bool HideWindowUiDefault = false;
        private const bool FitWindowDefault = false;
        private const bool CenterWindowDefault = false;
        private const bool DisplayTitleDefault = false;
        private const DisplayMode DisplayModeDefault = DisplayMode.None;
        private const string TitleDefault = "";
        private const string AuthorDefault = "";
        private const string SubjectDefault = "";
        private const string KeywordsDefault = "";
        private const bool OnlyForPrintDefault = false;

        /// <summary>
        /// Resources must be hooked up before the Application initialiser reads
        /// Resources.ApplicationDefault and before any localized description is shown.
        /// </summary>
        static PdfDocumentOptions() => EmbeddedResourceManager.InjectTo(typeof(Resources));
        
        /// <summary>
        /// Tell to hide or display the tools menu bar presented at the top side.
        /// </summary>
        [DefaultValue(HideToolbarDefault)]
		[LocalizedDescription(nameof(Resources.Desc_HideToolbar))]
        public bool HideToolbar { get; set; }

        /// <summary>
        /// Tell to hide or display the main menu bar presented at the top side.
        /// </summary>
        [DefaultValue(HideMenubarDefault)]
		[LocalizedDescription(nameof(Resources.Desc_HideMenuBar))]
        public bool HideMenubar { get; set; }

        /// <summary>
        /// Tell to hide or display the UI components like menu bars, scroll bars etc.
        /// </summary>
        [DefaultValue(HideWindowUiDefault)]
		[LocalizedDescription(nameof(Resources.Desc_HideWindowUI))]
        public bool HideWindowUI { get; set; }

        /// <summary>
        /// Tell to fit the document view to the displayer area's size.
        /// </summary>
        [DefaultValue(FitWindowDefault)]
		[LocalizedDescription(nameof(Resources.Desc_FitWindow))]
        public bool FitWindow { get; set; }

        /// <summary>
        /// Tell to display the document into the center of displayer area.
        /// </summary>
        [DefaultValue(CenterWindowDefault)]
		[LocalizedDescription(nameof(Resources.Desc_CenterWindow))]
        public bool CenterWindow { get; set; }

        /// <summary>
        /// Tell to display the document title into displayer window's title bar.
        /// </summary>
        [DefaultValue(DisplayTitleDefault)]
		[LocalizedDescription(nameof(Resources.Desc_DisplayTitle))]
        public bool DisplayTitle { get; set; }

        /// <summary>
        /// Tell how to display the document.
        /// </summary>
        [DefaultValue(DisplayModeDefault)]
		[LocalizedDescription(nameof(Resources.Desc_DisplayMode))]
        public DisplayMode DisplayMode { get; set; }

		/// <summary>
		/// Specifies whether the pdf document can be viewed or only printed.
        /// </summary>
		[DefaultValue(OnlyForPrintDefault)]
		[LocalizedDescription(nameof(Resources.Desc_OnlyForPrint))]
		public bool OnlyForPrint { get; set; }

		/// <summary>
		/// Specifies the document title.
		/// </summary>
		[DefaultValue(TitleDefault)]
		[LocalizedDescription(nameof(Resources.Desc_Title))]
		public string Title { get; set; } = TitleDefault;

		/// <summary>
		/// Specifies the document author.
        /// </summary>
        [DefaultValue(AuthorDefault)]
		[LocalizedDescription(nameof(Resources.Desc_Author))]
		public string Author { get; set; } = AuthorDefault;

		/// <summary>
		/// Specifies the document subject.
		/// </summary>
		[DefaultValue(SubjectDefault)]
		[LocalizedDescription(nameof(Resources.Desc_Subject))]
		public string Subject { get; set; } = SubjectDefault;

		/// <summary>
        /// Specifies the document keywords.
        /// </summary>
        [DefaultValue(KeywordsDefault)]
		[LocalizedDescription(nameof(Resources.Desc_Keywords))]
		public string Keywords { get; set; } = KeywordsDefault;

		/// <summary>
		/// Specifies the document application metadata.
        /// </summary>
		[ResourceDefaultValue(nameof(Resources.ApplicationDefault))]
		[LocalizedDescription(nameof(Resources.Desc_Application))]
		public string Application { get; set; } = Resources.ApplicationDefault;

		/// <summary>
		/// Specifies additional XMP metadata.
		/// </summary>
		[Browsable(false)]
		public List<AdditionalMetadataInfo> AdditionalMetadata { get; } = new List<AdditionalMetadataInfo>();

		/// <summary>
		/// Specifies the list of files that should be attached to the document.
		/// </summary>
		[Browsable(false)]
		public List<AttachmentInfo> Attachments { get; } = new List<AttachmentInfo>();
	}
}
