namespace GrapeCity.ActiveReports.Export.Pdf.Page
{
	using GrapeCity.ActiveReports.Document.Drawing.Internal;
	using GrapeCity.ActiveReports.Export.Pdf.Internal;
	using GrapeCity.ActiveReports.ImageRenderers;
	using GrapeCity.ActiveReports.Rendering.Tools;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Security.Cryptography.X509Certificates;
	using BooleanConverter = GrapeCity.ActiveReports.Export.Pdf.Internal.BooleanConverter;

	/// <summary>
	/// Class representing the PDF file settings
	/// </summary>
	[TypeConverter(typeof(PageSettingsConverter))]
	public sealed partial class Settings : GrapeCity.ActiveReports.Extensibility.Rendering.ISettings
	{
		#region internal

		private int _endPage;
		private int _startPage;
		private bool _pagination = true;
		private System.Collections.Specialized.NameValueCollection _settings;
		/// <summary>
		/// This is a bit mask, 0x804 in hex. It is OR-ed into the writable permissions only when
		/// bit 0x4 is already present.
		/// </summary>
		private const int ALLOW_PRINTING = 2052;

		#region Invisible Properties

		/// <summary>
		/// Gets or sets the fixed page layout option. 
		/// </summary>
		/// <remarks>If true, pagination is always turned on. The default value is false.</remarks>
		[DefaultValue(false)]
		[RefreshProperties(RefreshProperties.All)]
		[Description("FPL invisible property. Really.")]
		[DisplayName("FixedPageLayout")]
		[TypeConverter(typeof(BooleanConverter))]
		internal bool? FixedPageLayout { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the output is compressed. 
		/// </summary>
		/// <remarks>The default value is true.</remarks>
		[DefaultValue(true)]
		[RefreshProperties(RefreshProperties.All)]
		[Description("Compression is turned on/off. Really.")]
		[DisplayName("Compression")]
		[TypeConverter(typeof(BooleanConverter))]
		internal bool Compression { get; set; } = true;
		#endregion
	

		/// <summary>
		/// Indicates if PDF (A) should be produced
		/// </summary>
		internal bool IsPdfA
		{
			get { return IsPdfA1 || IsPdfA2 || IsPdfA3; }
		}

		/// <summary>
		/// Indicates if PDF/A-1 should be produced
		/// </summary>
		internal bool IsPdfA1
		{
			get { return Version == PdfVersion.PDFA1a || Version == PdfVersion.PDFA1b; }
		}

	   /// <summary>
	   /// Indicates if PDF/A-2 should be produced
	   /// </summary>
		internal bool IsPdfA2
		{
		   get { return Version == PdfVersion.PDFA2u || Version == PdfVersion.PDFA2b || Version == PdfVersion.PDFA2a; }
		}

	   /// <summary>
	   /// Indicates if PDF/A-3 should be produced
	   /// </summary>
		internal bool IsPdfA3
		{
		   get { return Version == PdfVersion.PDFA3u || Version == PdfVersion.PDFA3b || Version == PdfVersion.PDFA3a; }
		}

	   /// <summary>
	   /// Indicates if PDF/UA-1 should be produced
	   /// </summary>
		internal bool IsPdfUA
		{
		   get { return Version == PdfVersion.PDFUA1; }
		}
		#endregion

		#region Ctor

		static Settings()
		{
			GrapeCity.ActiveReports.Tools.EmbeddedResourceManager.InjectTo(typeof(Resources));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Settings"/> class.
		/// </summary>
		public Settings()
		{
			FallbackFonts = Resources.FontFallbackDefault;
			NeverEmbedFonts = Resources.NeverEmbedFontsDefault;
		}
		#endregion
		#region PDFSettings

		/// <summary>
		/// PDF version used for rendering
		/// </summary>
		[DefaultValue(PdfVersion.Pdf14)]
		[LocalizedDescription("Desc_Version")]
		[LocalizedDisplayName("Version")]
		[TypeConverter(typeof(NullFirstEnumConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public PdfVersion Version { get; set; } = PdfVersion.Pdf14;

		/// <summary>
		/// Path to PDF document that will be added before report doument
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("Desc_PrependedDocument")]
		[LocalizedDisplayName("PrependedDocumentName")]
		[Editor("System.Windows.Forms.Design.FileNameEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
		   "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public string DocumentToAddBeforeReport { get; set; } = "";

		/// <summary>
		/// Path to PDF document that will be added after report doument
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("Desc_AppendedDocument")]
		[LocalizedDisplayName("AppendedDocumentName")]
		[Editor("System.Windows.Forms.Design.FileNameEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
			"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public string DocumentToAddAfterReport { get; set; } = "";

		/// <summary>
		/// Gets or sets the document title. 
		/// </summary>
		/// <remarks>Title stored in the document's special information dictionary. The default value is empty string.</remarks>
		[DefaultValue("")]
		[LocalizedDescription("Desc_Title")]
		[LocalizedDisplayName("TitleName")]
		public string Title { get; set; } = "";

		/// <summary>
		/// Gets or sets the document author. 
		/// </summary>
		/// <remarks>Author stored in the document's special information dictionary. The default value is empty string.</remarks>
		[DefaultValue("")]
		[LocalizedDescription("Desc_Author")]
		[LocalizedDisplayName("AuthorName")]
		public string Author { get; set; } = "";

		/// <summary>
		/// Gets or sets the document subject. 
		/// </summary>
		/// <remarks>Subject stored in the document's special information dictionary. The default value is empty string.</remarks>
		[DefaultValue("")]
		[LocalizedDescription("Desc_Subject")]
		[LocalizedDisplayName("SubjectName")]
		public string Subject { get; set; } = "";

		/// <summary>
		/// Gets or sets the document keywords. 
		/// </summary>
		/// <remarks>Individual words in a string of keywords do not need to be separated by commas. The default value is empty string.</remarks>
		[DefaultValue("")]
		[LocalizedDescription("Desc_Keywords")]
		[LocalizedDisplayName("KeywordsName")]
		public string Keywords { get; set; } = "";

		/// <summary>
		/// Gets or sets the application used to create the document. 
		/// </summary>
		[ResourceDefaultValue("ApplicationDefault")]
		[LocalizedDescription("Desc_Application")]
		[LocalizedDisplayName("ApplicationName")]
		public string Application { get; set; } = Resources.ApplicationDefault;

		/// <summary>
		/// Gets or sets horizontal DPI for the target device. 
		/// </summary>
		/// <remarks>The default value is 300.</remarks>
		[DefaultValue(300f)]
		[LocalizedDescription("Desc_DpiX")]
		[LocalizedDisplayName("DpiXName")]
		public float DpiX { get; set; } = DefaultSettingValues.DpiX;

		/// <summary>
		/// Gets or sets vertical DPI for the target device.
		/// </summary>
		/// <remarks>The default value is 300.</remarks>
		[DefaultValue(300f)]
		[LocalizedDescription("Desc_DpiY")]
		[LocalizedDisplayName("DpiYName")]
		public float DpiY { get; set; } = DefaultSettingValues.DpiY;

		/// <summary>
		/// This parameter is obsolete. Since 8.6 version we do not support it anymore.
		/// </summary>
		[DefaultValue("")]
		[Obsolete("Can be removed in future versions.", false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string MarginBottom { get; set; } = "";

		/// <summary>
		/// This parameter is obsolete. Since 8.6 version we do not support it anymore.
		/// </summary>
		[DefaultValue("")]
		[Obsolete("Can be removed in future versions.", false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string MarginTop { get; set; } = "";

		/// <summary>
		/// This parameter is obsolete. Since 8.6 version we do not support it anymore.
		/// </summary>
		[DefaultValue("")]
		[Obsolete("Can be removed in future versions.", false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string MarginLeft { get; set; } = "";

		/// <summary>
		/// This parameter is obsolete. Since 8.6 version we do not support it anymore.
		/// </summary>
		[DefaultValue("")]
		[Obsolete("Can be removed in future versions.", false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string MarginRight { get; set; } = "";

		/// <summary>
		/// Specifies a page height. The height can be specified either as a number, in which case it is treated as inches, or followed by a unit that identifies the units.
		/// </summary>
		/// <example>
		/// pdfExport.PageHeight = "75%";
		/// pdfExport.PageHeight = "8.6in";
		/// pdfExport.PageHeight = "8.6 in";
		/// </example>
		[DefaultValue("")]
		[LocalizedDescription("Desc_PageHeight")]
		[LocalizedDisplayName("PageHeightName")]
		public string PageHeight { get; set; } = "";

		/// <summary>
		/// Specifies a page width. The width can be specified either as a number, in which case it is treated as inches, or followed by a unit that identifies the units.
		/// <example>
		/// pdfExport.PageWidth = "75%";
		/// pdfExport.PageWidth = "8.6in";
		/// pdfExport.PageWidth = "8.6 in";
		/// </example>
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("Desc_PageWidth")]
		[LocalizedDisplayName("PageWidthName")]
		public string PageWidth { get; set; } = "";

		/// <summary>
		/// Specifies a hyperlinks resolver. If property value is string.Empty then runtime default instance is used.  The default value is string.Empty.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("Desc_LinkProvider")]
		[LocalizedDisplayName("LinkProviderName")]
		internal string LinkProvider { get; set; } = "";

		/// <summary>
		/// Specifies how to embed fonts into PDF file. The default value is <see cref="FontEmbedding.Partial"/>
		/// </summary>
		[DefaultValue(FontEmbedding.Partial)]
		[LocalizedDescription("Desc_EmbedFonts")]
		[LocalizedDisplayName("EmbedFontsName")]
		public FontEmbedding EmbedFonts { get; set; } = FontEmbedding.Partial;

		/// <summary>
		/// Gets or sets the owner password. The default value is <see cref="string.Empty"/>
		/// </summary>
		/// <remarks>
		/// One of two passwords that may be used with Adobe Reader. If set to null or empty, any user will possess owner permissions.
		/// </remarks>
		[DefaultValue("")]
		[LocalizedDescription("Desc_OwnerPassword")]
		[LocalizedDisplayName("OwnerPasswordName")]
		public string OwnerPassword { get; set; } = "";

		/// <summary>
		/// Gets or sets the user password. The default value is <see cref="string.Empty"/>
		/// </summary>
		/// <remarks>
		/// One of two passwords that may be used with Adobe Reader. Gives the user the permissions specified by its its properties. If set to null or empty, any user will possess user permissions.
		/// </remarks>
		[DefaultValue("")]
		[LocalizedDescription("Desc_UserPassword")]
		[LocalizedDisplayName("UserPasswordName")]
		public string UserPassword { get; set; } = "";

		/// <summary>
		/// Specifies PDF document's permissions
		/// </summary>
		[DefaultValue(PdfPermissions.Default)]
		[LocalizedDescription("Desc_Permissions")]
		[LocalizedDisplayName("PermissionsName")]
		public PdfPermissions Permissions { get; set; } = PdfPermissions.Default;

		/// <summary>
		/// Gets or sets the encryption type, 128-bits or 40-bits. The default value is true.
		/// </summary>
		/// <remarks>
		/// True for 128-bit encryption, false for 40-bit encryption.
		/// </remarks>
		[DefaultValue(true)]
		[LocalizedDescription("Desc_Use128Bit")]
		[LocalizedDisplayName("Use128BitName")]
		[TypeConverter(typeof(BooleanConverter))]
		[Browsable(false)]
		[Obsolete]
		public bool Use128Bit { get; set; } = true;

		/// <summary>
		/// Gets or sets the watermark title. 
		/// </summary>
		/// <remarks>Watermark is a word or phrase drawn diagonally across the pages of the document. The default value is empty string.</remarks>
		[DefaultValue("")]
		[LocalizedDescription("Desc_WatermarkTitle")]
		[LocalizedDisplayName("WatermarkTitleName")]
		public string WatermarkTitle { get; set; } = "";

		/// <summary>
		/// Gets or sets the watermark font name. 
		/// </summary>
		[LocalizedDescription("Desc_WatermarkFont")]
		[LocalizedDisplayName("WatermarkFontName")]
		[Editor("System.Drawing.Design.FontNameEditor, System.Drawing.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
		   "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[TypeConverter(typeof(FontNameConverter))]
		public string WatermarkFontName { get; set; } = PdfSettingKeys.DefaultFontName;

		/// <summary>
		/// Gets or sets the watermark font size value.
		/// </summary>
		/// <remarks>
		/// The font size value is in points.
		/// </remarks>
		[LocalizedDescription("Desc_WatermarkFontSize")]
		[LocalizedDisplayName("WatermarkFontSize")]
		public float WatermarkFontSize { get; set; } = PdfSettingKeys.DefaultFontSize;

		/// <summary>
		/// Gets or sets the watermark font style. 
		/// </summary>
		[LocalizedDescription("Desc_WatermarkFontStyle")]
		[LocalizedDisplayName("WatermarkFontStyle")]
		public GrapeCity.ActiveReports.Drawing.FontStyle WatermarkFontStyle { get; set; } = PdfSettingKeys.DefaultFontStyle;

		/// <summary>
		/// Gets or sets the watermark color. 
		/// </summary>
		/// <remarks>
		/// The default value is Color.Gray
		/// </remarks>
		[DefaultValue(typeof(Color), "Color.Gray")]
		[LocalizedDescription("Desc_WatermarkColor")]
		[LocalizedDisplayName("WatermarkColorName")]
		public Color WatermarkColor { get; set; } = Color.Gray;

		/// <summary>
		/// Gets or sets the print presets to define printing behaviour in the PDF viewer application.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedDescription("Desc_PrintPresets")]
		[LocalizedDisplayName("PrintPresetsName")]
		public PrintPresets PrintPresets { get; set; } = PdfSettingKeys.DefaultPrintPresets;

#region Signings

	    /// <summary>
	    /// Gets or sets the name of the signature stamp font.
	    /// </summary>
		[Browsable(false)]
		public string SignatureStampFontName { get; set; } = PdfSettingKeys.DefaultFontName;

		/// <summary>
		/// Gets or sets the signature stamp font size value.
		/// </summary>
		[Browsable(false)]
		public float SignatureStampFontSize { get; set; } = PdfSettingKeys.DefaultFontSize;

		/// <summary>
		/// Gets or sets the signature stamp font style.
		/// </summary>
		[Browsable(false)]
		public GrapeCity.ActiveReports.Drawing.FontStyle SignatureStampFontStyle { get; set; } = PdfSettingKeys.DefaultFontStyle;
#endregion

		/// <summary>
		/// Gets the metadata info
		/// </summary>
		[Browsable(false)]
		public List<AdditionalMetadataInfo> AdditionalMetadata { get; } = new List<AdditionalMetadataInfo>();

		/// <summary>
		/// Gets the file attachments
		/// </summary>
		[Browsable(false)]
		public List<AttachmentInfo> Attachments { get; } = new List<AttachmentInfo>();
		#region Visibility of properties

		/// <summary>
		/// True if hide toolbar. The default value is False.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("Desc_HideToolbar")]
		[LocalizedDisplayName("HideToolbarName")]
		[TypeConverter(typeof(BooleanConverter))]
		public bool HideToolbar { get; set; } = false;

		/// <summary>
		///  True if hide menubar. The default value is False.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("Desc_HideMenuBar")]
		[LocalizedDisplayName("HideMenubarName")]
		[TypeConverter(typeof(BooleanConverter))]
		public bool HideMenubar { get; set; } = false;

		/// <summary>
		///  True if hide window ui. The default value is False.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("Desc_HideWindowUI")]
		[LocalizedDisplayName("HideWindowUIName")]
		[TypeConverter(typeof(BooleanConverter))]
		public bool HideWindowUI { get; set; } = false;

		/// <summary>
		/// True if fit window. The default value is False.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("Desc_FitWindow")]
		[LocalizedDisplayName("FitWindowName")]
		[TypeConverter(typeof(BooleanConverter))]
		public bool FitWindow { get; set; } = false;

		/// <summary>
		/// True if center window. The default value is False.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("Desc_CenterWindow")]
		[LocalizedDisplayName("CenterWindowName")]
		[TypeConverter(typeof(BooleanConverter))]
		public bool CenterWindow { get; set; } = false;

		/// <summary>
		/// True if display title. The default value is False.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("Desc_DisplayTitle")]
		[LocalizedDisplayName("DisplayTitleName")]
		[TypeConverter(typeof(BooleanConverter))]
		public bool DisplayTitle { get; set; } = false;

		/// <summary>
		/// Gets or sets the page mode. 
		/// </summary>
		/// <remarks>The default value is DisplayMode.None.</remarks>
		[DefaultValue(DisplayMode.None)]
		[LocalizedDescription("Desc_DisplayMode")]
		[LocalizedDisplayName("DisplayModeName")]
		public DisplayMode DisplayMode { get; set; } = DisplayMode.None;

		/// <summary>
		/// Gets or sets Print on Open flag.
		/// </summary>
		/// <remarks>A boolean value specifying that PrintOnOpen action needs to be added.</remarks>
		[DefaultValue(false)]
		[LocalizedDescription("Desc_PrintOnOpen")]
		[LocalizedDisplayName("PrintOnOpenName")]
		public bool PrintOnOpen { get; set; } = false;

		#endregion

		/// <summary>
		/// Gets or sets Image Interpolation type.
		/// </summary>
		/// <remarks>Select Image interpolation type. This values used for output PDF document if need to improve image quality. Attention!: Using this parameter may increase PDF file size.</remarks>
		[DefaultValue(Enums.ImageInterpolation.None)]
		[LocalizedDescription("Desc_ImageInterpolation")]
		[LocalizedDisplayName("ImageInterpolationName")]
		[TypeConverter(typeof(EnumConverter))]
		public Enums.ImageInterpolation ImageInterpolation { get; set; } = Enums.ImageInterpolation.None;

		/// <summary>
		/// Gets or sets the end page number of the document. The default value is 0.
		/// </summary>
		[DefaultValue(DefaultSettingValues.EndPage)]
		[LocalizedDescription("Desc_EndPage")]
		[LocalizedDisplayName("EndPageName")]
		public int EndPage
		{
			get
			{
				return this._endPage;
			}

			set
			{
				// EndPage 0 means "no end" and is never checked against StartPage. Any other value
				// must be greater than or equal to the current StartPage.
				if ((value != DefaultSettingValues.EndPage))
				{
					if (value < this._startPage)
					{
						throw new ArgumentException(Resources.ResourceManager.GetString("LastPageLessStartPage"));
					}
				}

				this._endPage = value;
			}
		}

		/// <summary>
		/// Gets or sets the start page number of the document. The default value is 0.
		/// </summary>
		[DefaultValue(DefaultSettingValues.StartPage)]
		[LocalizedDescription("Desc_StartPage")]
		[LocalizedDisplayName("StartPageName")]
		public int StartPage
		{
			get
			{
				return this._startPage;
			}

			set
			{
				// The check only runs when both values are non-zero. Setting StartPage first and
				// EndPage second is therefore checked by the EndPage setter. Setting them in the
				// opposite order is checked here.
				if (value != DefaultSettingValues.StartPage)
				{
					if (this._endPage != DefaultSettingValues.EndPage)
					{
						// Equal start and end pages are allowed, so a single page is a valid
						// range.
						if (value > this._endPage)
						{
							throw new ArgumentException(Resources.ResourceManager.GetString("StartPageOverEndPage"));
						}
					}
				}

				this._startPage = value;
			}
		}

		/// <summary>
		/// Pagination flag. Toggles continuous mode. True - default.
		/// </summary>
		[DefaultValue(true)]
		[LocalizedDescription("Desc_Pagination")]
		[LocalizedDisplayName("PaginationName")]
		[TypeConverter(typeof(BooleanConverter))]
		[GrapeCity.ActiveReports.Internal.CplOnly]
		[RefreshProperties(RefreshProperties.All)]
		public bool Pagination
		{
			get
			{
				// When FixedPageLayout is true, this getter always returns true, whatever was
				// stored. A false or null FixedPageLayout falls back to the stored _pagination
				// value. The setter never touches FixedPageLayout.
				return FixedPageLayout ?? false ? true : _pagination;
			}

			set { _pagination = value; }
		}

		/// <summary>
		/// Gets or sets the security option.
		/// </summary>
		/// <remarks>Encryption type, 128-bits or 40-bits. The default value is false.</remarks>
		[DefaultValue(false)]
		[LocalizedDescription("Desc_Encrypt")]
		[LocalizedDisplayName("EncryptName")]
		[TypeConverter(typeof(BooleanConverter))]
		public bool Encrypt { get; set; }

		internal int GetWritablePermissions()
		{
			// Bits 0 and 1 are cleared, 0x40 and 0x80 are forced on, and every bit above 0xFFF is
			// forced on. The value always comes out negative as an int. For example, Permissions
			// 0x4 gives 0x4 | 0xC0 | ~0xFFF, which is 0xFFFFF0C4.
			int permissions = ((int)Permissions & ~0x3) | 0xC0 | ~0xFFF;
			// When bit 0x4 is present, the bits of ALLOW_PRINTING (0x800 and 0x4) are OR-ed in.
			// Because 0x4 is already set, the only bit this adds is 0x800. Without bit 0x4 the
			// value is returned unchanged.
			return ((permissions & 0x0004) == 0x0004) ? (permissions | ALLOW_PRINTING) : permissions;
		}

		#region Additional settings

		/// <summary>
		/// <para>Gets or sets the layout mode.</para>
		/// <para>RTL Note: opposite Header/Footer alignment to left/right.</para>
		/// </summary>
		/// <remarks>PrintLayoutMode affects the output printed layout of pages.</remarks>
		[DefaultValue(DefaultSettingValues.PrintLayoutMode)]
		[LocalizedDescription("Desc_PrintLayoutMode")]
		[LocalizedDisplayName("PrintLayoutModeName")]
		public ImageRenderers.PageControl.PrintLayoutMode PrintLayoutMode { get; set; } = 0;

		/// <summary>
		/// Gets or sets a value indicating whether to display watermark on printed document.
		/// </summary>
		/// <remarks>True if watermark is displayed only on printed document pages; otherwise, false. The default value is false.</remarks>
		[DefaultValue(false)]
		[LocalizedDescription("Desc_WatermarkPrintOnly")]
		[LocalizedDisplayName("WatermarkPrintOnly")]
		public bool WatermarkPrintOnly { get; set; } = false;

		/// <summary>
		/// Gets or sets the watermark angle.
		/// </summary>
		/// <remarks>Watermark angle in degree. The default value is 0.</remarks>
		[DefaultValue(DefaultSettingValues.WatermarkAngle)]
		[LocalizedDescription("Desc_WatermarkAngle")]
		[LocalizedDisplayName("WatermarkAngleName")]
		public float WatermarkAngle { get; set; } = DefaultSettingValues.WatermarkAngle;

		/// <summary>
		/// Gets or sets flag indicating whether to resize the document to fit its display window when it is opened.
		/// </summary>
		/// <remarks>
		/// Setting this property to true is equivalent to calling the ViewerPreferences method with the
		/// FitWindow argument. The default value of this property is false.
		/// </remarks>
		[DefaultValue(false)]
		[LocalizedDescription("Desc_SizeToFit")]
		[LocalizedDisplayName("SizeToFitName")]
		[TypeConverter(typeof(BooleanConverter))]
		public bool SizeToFit { get; set; } = false;
		#endregion

		/// <summary>
		/// Gets or sets comma delimited list of fonts that should be used if document font is not available.
		/// </summary>
		[LocalizedDefaultValue(nameof(Resources.FontFallbackDefault), typeof(string))]
		[LocalizedDescription("Desc_FallbackFonts")]
		[LocalizedDisplayName("FallbackFontsName")]
		public string FallbackFonts { get; set; }

		/// <summary>
		/// Gets or sets comma delimited list of fonts that should not be embedded.
		/// </summary>
		[LocalizedDefaultValue(nameof(Resources.NeverEmbedFontsDefault), typeof(string))]
		[LocalizedDescription("Desc_NeverEmbedFonts")]
		[LocalizedDisplayName("NeverEmbedFontsName")]
		public string NeverEmbedFonts { get; set; }

		/// <summary>
		/// Gets or sets the digital signature format type.
		/// </summary>
		[Browsable(false)]
		public GrapeCity.ActiveReports.Export.Pdf.Section.Signing.SignatureFormat SignatureFormat { get; set; }

		/// <summary>
		/// Gets or sets digest algorithm that is used when signing the document.
		/// </summary>
		[Browsable(false)]
		public GrapeCity.ActiveReports.Export.Pdf.Section.Signing.SignatureDigestAlgorithm SignatureDigestAlgorithm { get; set; }

		/// <summary>
		/// Gets or sets the digital certificate with the private key that is used to sign the document.
		/// </summary>
		[Browsable(false)]
		public string SignatureCertificateFileName { get; set; }

		/// <summary>
		/// Gets or sets the password that is used during the signing process.
		/// </summary>
		[Browsable(false)]
		public string SignatureCertificatePassword { get; set; }

		/// <summary>
		/// Gets or sets the signature certification level. See the description for the Certification Level enumeration.
		/// </summary>
		[Browsable(false)]
		public GrapeCity.ActiveReports.Export.Pdf.Section.Signing.CertificationLevel? SignatureCertificationLevel { get; set; }

		/// <summary>
		/// Gets or sets the type of the signature visibility.
		/// </summary>
		[DefaultValue(GrapeCity.ActiveReports.Export.Pdf.Section.Signing.VisibilityType.Invisible)]
		[Browsable(false)]
		public Section.Signing.VisibilityType SignatureVisibilityType { get; set; }

		/// <summary>
		/// Gets or sets the sign date. More <see cref="GrapeCity.ActiveReports.Export.Pdf.Section.Signing.Signature.SignDate"/>.
		/// </summary>
		[Browsable(false)]
		public string SignatureSignDate { get; set; }

		/// <summary>
		/// Gets or sets the contact.
		/// </summary>
		[Browsable(false)]
		public Section.Signing.SignatureField<string> SignatureContact { get; set; }

		/// <summary>
		/// Gets or sets the reason.
		/// </summary>
		[Browsable(false)]
		public string SignatureReason { get; set; }

		/// <summary>
		/// Gets or sets the signature location.
		/// </summary>
		[Browsable(false)]
		public string SignatureLocation { get; set; }

		/// <summary>
		/// Gets or sets a <see cref="Section.Signing.TimeStamp"/> model.
		/// </summary>
		[Browsable(false)]
		public GrapeCity.ActiveReports.Export.Pdf.Section.Signing.TimeStamp SignatureTimeStamp { get; set; }

		/// <summary>
		/// Gets or sets the value that should the "Name" of the certificate be prefixed by the "Name:" Field Name properties prefix.
		/// </summary>
		[Browsable(false)]
		public bool? SignatureNameShowLabel { get; set; }

		/// <summary>
		/// Gets or sets the value that should the "Name" of the certificate be visible.
		/// </summary>
		[Browsable(false)]
		public bool? SignatureNameVisible { get; set; }

		/// <summary>
		/// Gets or sets the value that should the "DistinguishedName" of the certificate be prefixed by the "DistinguishedName:" Field Name properties prefix.
		/// </summary>
		[Browsable(false)]
		public bool? SignatureDistinguishedShowLabel { get; set; }

		/// <summary>
		/// Gets or sets the value that should the "DistinguishedName" of the certificate be visible.
		/// </summary>
		[Browsable(false)]
		public bool? SignatureDistinguishedNameVisible { get; set; }

		/// <summary>
		/// Gets or sets the name of signature stamp image file.
		/// </summary>
		[Browsable(false)]
		public string SignatureStampImageFileName { get; set; }

		/// <summary>
		/// Gets or sets the signature stamp bounds.
		/// </summary>
		[Browsable(false)]
		public RectangleF? SignatureStampBounds { get; set; }

		/// <summary>
		/// Gets or sets the signature stamp text rectangle.
		/// </summary>
		[Browsable(false)]
		public RectangleF? SignatureStampTextRectangle { get; set; }

		/// <summary>
		/// Gets or sets the signature stamp image rectangle.
		/// </summary>
		[Browsable(false)]
		public RectangleF? SignatureStampImageRectangle { get; set; }

		/// <summary>
		/// Gets or sets the signature stamp text alignment.
		/// </summary>
		[Browsable(false)]
		public Section.Signing.Alignment? SignatureStampTextAlignment { get; set; }

		/// <summary>
		/// Gets or sets the signature stamp image alignment.
		/// </summary>
		[Browsable(false)]
		public Section.Signing.Alignment? SignatureStampImageAlignment { get; set; }

		/// <summary>
		/// Gets or sets the color of the signature stamp's text.
		/// </summary>
		[Browsable(false)]
		public Color? SignatureStampTextColor { get; set; }

		/// <summary>
		/// Gets or sets the index of signature stamp page.
		/// </summary>
		[Browsable(false)]
		public int? SignatureStampPageIndex { get; set; }

		/// <summary>
		/// Gets or sets the signature stamp custom text.
		/// </summary>
		[Browsable(false)]
		public string SignatureStampCustomText { get; set; }

		System.Collections.Specialized.NameValueCollection GrapeCity.ActiveReports.Extensibility.Rendering.ISettings.GetSettings()
		{
			// Only public instance properties are written here. Internal properties such as
			// FixedPageLayout, Compression and LinkProvider are added explicitly further down.
			// ApplySettings also reads non-public properties, so those keys round-trip.
			PropertyInfo[] fields = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);

			// The collection is reused across calls and can be the copy stored by ApplySettings.
			// Keys from an earlier ApplySettings that match no property stay in it. Set overwrites
			// matching keys rather than appending duplicates.
			if (this._settings == null)
			{
				this._settings = new System.Collections.Specialized.NameValueCollection();
			}

			foreach (var field in fields)
			{
				// Colors are stored as their signed ARGB integer. ParseColor reads an integer
				// string back through Color.FromArgb, so the value round-trips. For example,
				// Color.Gray is written as "-8355712".
				if (field.PropertyType == typeof(Color))
				{
					Color color = (Color)field.GetValue(this, null);
					this._settings.Set(field.Name, Convert.ToString(color.ToArgb()));
				}
				else
				{
					// Convert.ToString on a null value gives an empty string. ApplySettings skips
					// empty values for non-class property types, so unset strings and nullables
					// read back as unchanged.
					this._settings.Set(field.Name, Convert.ToString(field.GetValue(this, null)));
				}
			}

			_settings[PdfSettingKeys.WaterMarkFontName] = this.WatermarkFontName;
			_settings[PdfSettingKeys.WaterMarkFontStyle] = this.WatermarkFontStyle.ToString();
			_settings[PdfSettingKeys.WaterMarkFontSize] = this.WatermarkFontSize.ToString(CultureInfo.InvariantCulture);

			// The stamp text is rebuilt from the certificate and signature fields unless
			// SignatureStampCustomText is already set. Building it may open the certificate file.
			_settings[PdfSettingKeys.SignatureStampCustomText] = this.PrepareStampText();

			_settings[PdfSettingKeys.SignatureStampFontName] = this.SignatureStampFontName;
			_settings[PdfSettingKeys.SignatureStampFontStyle] = this.SignatureStampFontStyle.ToString();
			_settings[PdfSettingKeys.SignatureStampFontSize] = this.SignatureStampFontSize.ToString(CultureInfo.InvariantCulture);

			_settings[PdfSettingKeys.PrintPresetsPageScaling] = PrintPresets.PageScaling.ToString();
			_settings[PdfSettingKeys.PrintPresetsDuplexMode] = PrintPresets.DuplexMode.ToString();
			_settings[PdfSettingKeys.PrintPresetsPaperSourceByPageSize] = PrintPresets.PaperSourceByPageSize.ToString();
			_settings[PdfSettingKeys.PrintPresetsPrintPageRange] = PrintPresets.PrintPageRange;
			_settings[PdfSettingKeys.PrintPresetsNumberOfCopies] = ((int)PrintPresets.NumberOfCopies).ToString(CultureInfo.InvariantCulture);

			_settings[PdfSettingKeys.SignatureCertificateFileName] = this.SignatureCertificateFileName;
			_settings[PdfSettingKeys.SignatureCertificatePassword] = this.SignatureCertificatePassword;
			_settings[PdfSettingKeys.SignatureSignDate] = this.SignatureSignDate;
			_settings[PdfSettingKeys.SignatureLocation] = this.SignatureLocation;
			_settings[PdfSettingKeys.SignatureReason] = this.SignatureReason;

			// With no contact, the three contact keys are left as they are in the reused
			// collection. A stale contact from an earlier collection can therefore survive.
			if (this.SignatureContact != null)
			{
				_settings[PdfSettingKeys.SignatureContact] = this.SignatureContact.Value;
				_settings[PdfSettingKeys.SignatureContactVisible] = this.SignatureContact.Visible.ToString();
				_settings[PdfSettingKeys.SignatureContactShowLabel] = this.SignatureContact.ShowLabel.ToString();
			}

			_settings[PdfSettingKeys.LinkProvider] = LinkProvider;

			// The reflection loop above stored List.ToString() under this name. It is removed and
			// replaced by the indexed keys written by UpdateSettings.
			_settings.Remove(nameof(AdditionalMetadata));
			AdditionalMetadataExtensions.UpdateSettings(_settings, AdditionalMetadata);

			// The same replacement applies to Attachments: the reflected list string is dropped in
			// favour of the indexed attachment keys.
			_settings.Remove(nameof(Attachments));
			AttachmentExtensions.UpdateSettings(_settings, Attachments);

			// Compression is internal and so was skipped by the public-only reflection. It is
			// added here so ApplySettings can read it back.
			_settings[nameof(Compression)] = Compression.ToString();
			return _settings;
		}

		/// <summary>
		/// Missing or empty values return defval. Enum names are matched without case and parse
		/// errors are not caught, so an unknown name throws ArgumentException to the caller.
		/// Numeric text uses invariant culture: "12.5" parses and "12,5" fails with
		/// FormatException, which logs a warning and returns defval.
		/// </summary>
		private static T GetValue<T>(System.Collections.Specialized.NameValueCollection settings, string name, T defval)
		{
			string s = settings[name];
			if (string.IsNullOrEmpty(s))
				return defval;

			var t = typeof(T);
			if (t.IsEnum)
				return (T)Enum.Parse(t, s, true);

			try
			{
				return (T)Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			}
			catch (FormatException e)
			{
				Trace.TraceWarning("Could not set specified '{0}' value. Default value will be used. The error is {1}", name, e.Message);
				return defval;
			}
			catch (OverflowException e)
			{
				Trace.TraceWarning("Could not set specified '{0}' value. Default value will be used. The error is {1}", name, e.Message);
				return defval;
			}
		}

		/// <summary>
		/// Apply settings to a PDF export.
		/// </summary>
		/// <param name="settings">Appliable settings.</param>
		public void ApplySettings(System.Collections.Specialized.NameValueCollection settings)
		{
			// The input is copied so the Remove calls below do not change the caller's collection.
			// A null input is treated as empty, so every property keeps its default or current
			// value.
			settings = settings != null
				? new System.Collections.Specialized.NameValueCollection(settings)
				: new System.Collections.Specialized.NameValueCollection();

			string fontName;
			float fontSize;
			GrapeCity.ActiveReports.Drawing.FontStyle fontStyle;
			// The combined font key, if present, is parsed first. The separate name, size and
			// style keys serve only as fallbacks. A blank name falls back to the default font
			// name.
			ParseFont(
				settings[PdfSettingKeys.WaterMarkFont],
				out fontName,
				string.IsNullOrWhiteSpace(settings[PdfSettingKeys.WaterMarkFontName]) ? PdfSettingKeys.DefaultFontName : settings[PdfSettingKeys.WaterMarkFontName],
				out fontSize,
				GetValue<float>(settings, PdfSettingKeys.WaterMarkFontSize, PdfSettingKeys.DefaultFontSize),
				out fontStyle,
				GetValue<GrapeCity.ActiveReports.Drawing.FontStyle>(settings, PdfSettingKeys.WaterMarkFontStyle, PdfSettingKeys.DefaultFontStyle));

			WatermarkFontName = fontName;
			WatermarkFontSize = fontSize;
			WatermarkFontStyle = fontStyle;

			// The combined key is removed so it is not applied again by name in the reflection
			// loop below. The separate keys stay in the collection.
			settings.Remove(PdfSettingKeys.WaterMarkFont);

			ParseFont(
				settings[PdfSettingKeys.SignatureStampFont],
				out fontName,
				string.IsNullOrWhiteSpace(settings[PdfSettingKeys.SignatureStampFontName]) ? PdfSettingKeys.DefaultFontName : settings[PdfSettingKeys.SignatureStampFontName],
				out fontSize,
				GetValue<float>(settings, PdfSettingKeys.SignatureStampFontSize, PdfSettingKeys.DefaultFontSize),
				out fontStyle,
				GetValue<GrapeCity.ActiveReports.Drawing.FontStyle>(settings, PdfSettingKeys.SignatureStampFontStyle, PdfSettingKeys.DefaultFontStyle));

			this.SignatureStampFontName = fontName;
			this.SignatureStampFontSize = fontSize;
			this.SignatureStampFontStyle = fontStyle;

			settings.Remove(PdfSettingKeys.SignatureStampFont);

			// NonPublic is included, so internal properties such as FixedPageLayout, Compression
			// and LinkProvider are read back too. Properties are visited in reflection order, so
			// StartPage and EndPage can throw ArgumentException if the stored range is checked
			// against the value set before it. That exception is logged and the property is
			// skipped.
			PropertyInfo[] fields = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty);

			foreach (var field in fields)
			{
				var fieldValue = settings.Get(field.Name);
				// Class-typed properties such as PrintPresets, TimeStamp, SignatureField and the
				// lists are visited even when no value is stored under their own name. Their data
				// lives under separate keys. Nullable structs are not classes and are skipped when
				// empty.
				bool isStruct = field.PropertyType != typeof(string) && field.PropertyType.IsClass;

				// An empty value never clears a string or value-type property. The current value
				// stays.
				if (!string.IsNullOrEmpty(fieldValue) || isStruct)
				{
					try
					{
						if (field.PropertyType == typeof(bool) || field.PropertyType == typeof(bool?))
							field.SetValue(this, Convert.ToBoolean(fieldValue), null);
						else if (field.PropertyType == typeof(int) || field.PropertyType == typeof(int?))
							field.SetValue(this, Convert.ToInt32(fieldValue), null);
						else if (field.PropertyType == typeof(float))
							field.SetValue(this, Convert.ToSingle(fieldValue), null);
						else if (field.PropertyType == typeof(PdfVersion))
							field.SetValue(this, Enum.Parse(typeof(PdfVersion), fieldValue, true), null);
						else if (field.PropertyType == typeof(GrapeCity.ActiveReports.Drawing.FontStyle))
							field.SetValue(this, Enum.Parse(typeof(GrapeCity.ActiveReports.Drawing.FontStyle), fieldValue, true), null);
						else if (field.PropertyType == typeof(GrapeCity.ActiveReports.Drawing.FontWeight))
							field.SetValue(this, Enum.Parse(typeof(GrapeCity.ActiveReports.Drawing.FontWeight), fieldValue, true), null);
						else if (field.PropertyType == typeof(GrapeCity.ActiveReports.Drawing.FontDecoration))
							field.SetValue(this, Enum.Parse(typeof(GrapeCity.ActiveReports.Drawing.FontDecoration), fieldValue, true), null);
						else if (field.PropertyType == typeof(GrapeCity.ActiveReports.Export.Pdf.Section.Signing.SignatureFormat))
							field.SetValue(this, Enum.Parse(typeof(GrapeCity.ActiveReports.Export.Pdf.Section.Signing.SignatureFormat), fieldValue, true), null);
						else if (field.PropertyType == typeof(GrapeCity.ActiveReports.Export.Pdf.Section.Signing.SignatureDigestAlgorithm))
							field.SetValue(this, Enum.Parse(typeof(GrapeCity.ActiveReports.Export.Pdf.Section.Signing.SignatureDigestAlgorithm), fieldValue, true), null);
						else if (field.PropertyType == typeof(Enums.ImageInterpolation))
							field.SetValue(this, Enum.Parse(typeof(Enums.ImageInterpolation), fieldValue, true), null);
						#region Casting values
						else if (field.PropertyType == typeof(DisplayMode))
							field.SetValue(this, Enum.Parse(typeof(DisplayMode), fieldValue, true), null);
						else if (field.PropertyType == typeof(PdfPermissions))
						{
							// Permissions may be a comma list such as "AllowPrint, AllowCopy".
							// Each name is trimmed and OR-ed into the result. Because the parsing
							// starts from None, the flags are replaced rather than merged with the
							// current value.
							var permissions = fieldValue.Split(',');
							var permFields = PdfPermissions.None;

							foreach (var p in permissions)
								permFields |= (PdfPermissions)Enum.Parse(typeof(PdfPermissions), p.Trim(), true);

							field.SetValue(this, permFields, null);
						}
						else if (field.PropertyType == typeof(ImageRenderers.PageControl.PrintLayoutMode))
							field.SetValue(this, Enum.Parse(typeof(ImageRenderers.PageControl.PrintLayoutMode), fieldValue, true), null);
						else if (field.PropertyType == typeof(Color) || field.PropertyType == typeof(Color?))
							field.SetValue(this, ParseColor(fieldValue), null);
						else if (field.PropertyType == typeof(Section.Signing.SignatureField<string>))
						{
							// Only SignatureContact is handled. Its data comes from the separate
							// contact keys, not from this value.
							if (field.Name.Equals("SignatureContact"))
								this.ApplySignatureContactSettings(settings);
						}
						else if (field.PropertyType == typeof(Section.Signing.TimeStamp))
							this.ApplySignatureTimeStampSettings(settings);
						else if (field.PropertyType == typeof(RectangleF?))
						{
							// This matches the RectangleF.ToString form, for example
							// "{X=1,Y=2,Width=3,Height=4}". A value that does not match is
							// ignored, and the property keeps its current value.
							var rectangleExpression = new Regex(@"\{X=(?<xValue>[0-9+-.,]+?),Y=(?<yValue>[0-9+-.,]+?),Width=(?<widthValue>[0-9+-.,]+?),Height=(?<heightValue>[0-9+-.,]+?)\}");
							var match = rectangleExpression.Match(fieldValue);

							if (match.Success)
							{
								// float.Parse uses the current culture, so decimal text must match
								// the separator RectangleF.ToString produced under that culture.
								RectangleF r = new RectangleF(
									float.Parse(match.Result("${xValue}")),
									float.Parse(match.Result("${yValue}")),
									float.Parse(match.Result("${widthValue}")),
									float.Parse(match.Result("${heightValue}")));

								if (field.Name.Equals("SignatureStampBounds"))
									this.SignatureStampBounds = r;
								else if (field.Name.Equals("SignatureStampTextRectangle"))
									this.SignatureStampTextRectangle = r;
								else if (field.Name.Equals("SignatureStampImageRectangle"))
									this.SignatureStampImageRectangle = r;
							}
						}
						else if (field.PropertyType == typeof(Section.Signing.Alignment?))
						{
							var alignment = (Section.Signing.Alignment)Enum.Parse(typeof(Section.Signing.Alignment), fieldValue, true);

							if (field.Name.Equals("SignatureStampTextAlignment"))
								this.SignatureStampTextAlignment = alignment;
							else if (field.Name.Equals("SignatureStampImageAlignment"))
								this.SignatureStampImageAlignment = alignment;
						}
						else if (field.PropertyType == typeof(Section.Signing.VisibilityType))
							this.SignatureVisibilityType = (Section.Signing.VisibilityType)Enum.Parse(typeof(GrapeCity.ActiveReports.Export.Pdf.Section.Signing.VisibilityType), fieldValue, true);
						else if (field.PropertyType == typeof(Section.Signing.CertificationLevel?))
							this.SignatureCertificationLevel = (Section.Signing.CertificationLevel)Enum.Parse(typeof(Section.Signing.CertificationLevel), fieldValue, true);
						#endregion

						else if (field.PropertyType == typeof(FontEmbedding))
						{
							// A boolean value is accepted for compatibility with older settings:
							// true means All and false means None. Otherwise the text must be a
							// FontEmbedding name, matched without case.
							if (bool.TryParse(fieldValue, out var shouldEmbedFonts))
							{
								EmbedFonts = shouldEmbedFonts ? FontEmbedding.All : FontEmbedding.None;
							}
							else
							{
								EmbedFonts = (FontEmbedding)Enum.Parse(typeof(FontEmbedding), fieldValue, true);
							}
						}
						else if (field.PropertyType == typeof(PrintPresets))
							ApplyPrintPresetsSettings(settings);
						else if (field.SetMethod != null)
							field.SetValue(this, fieldValue, null);
					}
					catch (FormatException fe)
					{
						Trace.TraceError(
							"Unable to load PDF settings. Value:'{0}' cannot be converted to type {1}.  More information: {2}",
							fieldValue,
							field.PropertyType.ToString(),
							fe.ToString());
						continue;
					}
					catch (InvalidCastException ic)
					{
						Trace.TraceError(
							"Unable to load PDF settings. Value:'{0}' cannot be cast to type {1}.  More information: {2}",
							fieldValue,
							field.PropertyType.ToString(),
							ic.ToString());
						continue;
					}
					catch (ArgumentException ac)
					{
						Trace.TraceError(
							"Unable to load PDF settings. Value:'{0}' is invalid argument and cannot be cast to type {1}.  More information: {2}",
							fieldValue,
							field.PropertyType.ToString(),
							ac.ToString());
						continue;
					}
				}
			}

			// The LinkProvider key may differ from the property name, so it is read directly.
			// Unlike in the loop, an empty string here does overwrite the current value.
			var linkProvider = settings.Get(PdfSettingKeys.LinkProvider);
			if (linkProvider != null)
			{
				LinkProvider = linkProvider;
			}

			// The stamp text is rebuilt after every signature field has been applied. An explicit
			// SignatureStampCustomText that was just loaded takes precedence.
			this.SignatureStampCustomText = this.PrepareStampText();

			SetAttachmentsSettings(settings);
			SetAdditionalMetadataSettings(settings);
			// The working copy becomes the cached collection, so a later GetSettings starts from
			// it.
			this._settings = settings;
		}

		/// <summary>
		/// Attachments use indexed keys: the first set has no suffix and later sets use "1", "2"
		/// and so on. Reading stops at the first index that lacks a file name or content, so a gap
		/// ends the list. Existing attachments are always cleared first.
		/// </summary>
		private void SetAttachmentsSettings(System.Collections.Specialized.NameValueCollection settings)
		{
			Attachments.Clear();
			// ToDictionary throws if AllKeys contains null. NameValueCollection allows a null key.
			var d = settings.AllKeys.ToDictionary(t => t, t => settings[t]);
			for (var i = 0; ; ++i)
			{
				var suffix = i > 0 ? i.ToString() : string.Empty;
				if (d.TryGetValue("AttachmentFileName" + suffix, out var name)
					&& d.TryGetValue("AttachmentFileContent" + suffix, out var content))
				{
					// The content string is stored as its UTF-8 bytes. Binary content must survive
					// that conversion.
					var attachment = new AttachmentInfo { Name = name, Content = Encoding.UTF8.GetBytes(content) };
					if (d.TryGetValue("AttachmentFileMimeType" + suffix, out var mimeType))
					{
						attachment.MIMEType = mimeType;
					}
					if (d.TryGetValue("AttachmentFileCreationDate" + suffix, out var creationDate))
					{
						attachment.CreationDate = PdfStringToDateTime(creationDate);
					}
					if (d.TryGetValue("AttachmentFileModificationDate" + suffix, out var modificationDate))
					{
						attachment.ModificationDate = PdfStringToDateTime(modificationDate);
					}
					// A relationship that is empty or unknown is ignored, and the attachment keeps
					// its default relationship.
					if (d.TryGetValue("AttachmentFileRelationship" + suffix, out var relationship)
						&& !string.IsNullOrEmpty(relationship)
						&& Enum.TryParse<Relationship>(relationship, true, out var parsedRelationship))
					{
						attachment.Relationship = parsedRelationship;
					}

					if (d.TryGetValue("AttachmentFileDescription" + suffix, out var description))
					{
						attachment.Description = description;
					}

					Attachments.Add(attachment);
				}
				else
				{
					break;
				}
			}
		}

		/// <summary>
		/// The first two characters, "D:", are dropped by Substring(2), so a string shorter than
		/// two characters throws. A "Z" suffix is tried first. Otherwise the offset apostrophes
		/// become ISO form: "+02'00'" turns into "+02:00". Unparseable text returns null.
		/// </summary>
		private DateTime? PdfStringToDateTime(string pdfString)
		{
			//Expected format: D:YYYYMMDDHHmmSSOHH'mm', where O is +, - or Z.
			//Example: D:20170207120922+02'00'
			var isDateParsedValue = DateTime.TryParseExact(pdfString.Substring(2),
				"yyyyMMddHHmmssZ", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var parsedDate);
			if (isDateParsedValue)
				return parsedDate;
			if (DateTime.TryParseExact(pdfString.Substring(2).TrimEnd('\'').Replace('\'', ':'),
				"yyyyMMddHHmmsszzz", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out parsedDate))
			{
				return parsedDate;
			}
			return null;
		}

		/// <summary>
		/// Metadata entries are indexed in the same way as attachments. An entry needs all three
		/// keys, and the list ends at the first missing one. Existing entries are cleared first.
		/// </summary>
		private void SetAdditionalMetadataSettings(System.Collections.Specialized.NameValueCollection settings)
		{
			AdditionalMetadata.Clear();
			var d = settings.AllKeys.ToDictionary(t => t, t => settings[t]);

			for (var i = 0; ; ++i)
			{
				var suffix = i > 0 ? i.ToString() : string.Empty;
				if (d.TryGetValue("AdditionalMetadataNamespace" + suffix, out var ns)
					&& d.TryGetValue("AdditionalMetadataKey" + suffix, out var key)
					&& d.TryGetValue("AdditionalMetadataValue" + suffix, out var value))
				{
					var info = new AdditionalMetadataInfo
					{
						Namespace = FromStringValue(ns),
						Key = key,
						Value = value
					};

					AdditionalMetadata.Add(info);
				}
				else
				{
					break;
				}
			}
		}
		private const string PurlOrgNamespace = "http://purl.org/dc/elements/1.1/";
		private const string AdobeXapNamespace = "http://ns.adobe.com/xap/1.0/";
		private const string AdobePdfNamespace = "http://ns.adobe.com/pdf/1.3/";
		/// <summary>
		/// Only these three exact namespace strings are accepted. The comparison is ordinal and
		/// case-sensitive.
		/// </summary>
		private static AdditionalMetadataNamespace FromStringValue(string s)
		{
			switch (s)
			{
				case PurlOrgNamespace:
					return AdditionalMetadataNamespace.PurlOrg;
				case AdobeXapNamespace:
					return AdditionalMetadataNamespace.NsAdobeComXap;
				case AdobePdfNamespace:
					return AdditionalMetadataNamespace.NsAdobeComPdf;
				default:
					throw new ArgumentException($"Unknown namespace '{s}");
			}
		}


		private static Color ParseColor(string color)
		{
			// Integer text is read as ARGB, which is the form GetSettings writes. Other text goes
			// through ColorExtension. An empty result falls back to Gray, so a Color property can
			// never be left Empty.
			if (int.TryParse(color, out int intColorValue))
			{
				return Color.FromArgb(intColorValue);
			}
			else
			{
				var parsedColor = ColorExtension.ToColor(color, Color.Gray);

				return !parsedColor.IsEmpty ? parsedColor : Color.Gray;
			}
		}

		/// <summary>
		/// Prepares signing stamp text.
		/// </summary>
		/// <returns>The custom stamp text.</returns>
		private string PrepareStampText()
		{
			// Custom text wins, and the certificate is never opened when it is set.
			if (!string.IsNullOrEmpty(this.SignatureStampCustomText))
				return this.SignatureStampCustomText;

			var textBuilder = new StringBuilder();

			var certificateName = "";
			var certificateDistinguishedName = "";

			if (!string.IsNullOrEmpty(this.SignatureCertificateFileName))
			{
				// A null visibility flag counts as visible. The certificate is loaded only if the
				// name or the distinguished name will be shown.
				if (SignatureNameVisible != false || SignatureDistinguishedNameVisible != false)
				{
					X509Certificate2 certificate = null;

					// A missing password is passed as an empty string. A bad file or password
					// throws CryptographicException, which is not caught here.
					if (string.IsNullOrEmpty(SignatureCertificatePassword))
						certificate = new X509Certificate2(SignatureCertificateFileName, "", X509KeyStorageFlags.Exportable);
					else
						certificate = new X509Certificate2(SignatureCertificateFileName, SignatureCertificatePassword, X509KeyStorageFlags.Exportable);

					if (certificate != null)
					{
						var cert = new CertificateNameReader(certificate);

						// A failure to read the name leaves it empty. A failure to read the
						// distinguished name is not caught.
						try
						{
							certificateName = cert.GetName();
						}
						catch { }

						certificateDistinguishedName = cert.GetDistinguishedName();
					}
				}
			}

			// With a null flag the line is still emitted, possibly with an empty name, for example
			// when no certificate file is set.
			if (SignatureNameVisible != false)
			{
				if (SignatureNameShowLabel != false)
					textBuilder.AppendLine(Resources.SignatureLabel_Name + " " + certificateName);
				else
					textBuilder.AppendLine(certificateName + "");
			}

			if (SignatureDistinguishedNameVisible != false)
			{
				if (SignatureDistinguishedShowLabel != false)
					textBuilder.AppendLine(Resources.SignatureLabel_DN + " " + certificateDistinguishedName);
				else
					textBuilder.AppendLine(certificateDistinguishedName + "");
			}

			if (!string.IsNullOrEmpty(this.SignatureSignDate))
				textBuilder.AppendLine(Resources.SignatureLabel_Date + " " + this.SignatureSignDate);

			if (this.SignatureContact != null)
			{
				// With ShowLabel set but Visible false, only the bare label is written, without
				// the contact value.
				if (this.SignatureContact.ShowLabel && this.SignatureContact.Visible)
					textBuilder.AppendLine(Resources.SignatureLabel_Contact + " " + this.SignatureContact.Value);
				else if (this.SignatureContact.Visible)
					textBuilder.AppendLine(this.SignatureContact.Value);
				else if (this.SignatureContact.ShowLabel)
					textBuilder.AppendLine(Resources.SignatureLabel_Contact + "");
			}

			if (!string.IsNullOrEmpty(this.SignatureReason))
				textBuilder.AppendLine(Resources.SignatureLabel_Reason + " " + this.SignatureReason);

			if (!string.IsNullOrEmpty(this.SignatureLocation))
				textBuilder.AppendLine(Resources.SignatureLabel_Location + " " + this.SignatureLocation);

			// Every line, including the last, ends with Environment.NewLine from AppendLine. With
			// every field hidden and empty the result is an empty string.
			return textBuilder.ToString();
		}

		/// <summary>
		/// Applies the signature time stamp settings.
		/// </summary>
		/// <param name="settings">The settings.</param>
		private void ApplySignatureTimeStampSettings(System.Collections.Specialized.NameValueCollection settings)
		{
			if (settings == null)
			{
				Trace.TraceWarning("No settings to create Sign Time Stamp. Default value will be used.");
				return;
			}

			// The timestamp server URL is required, and without it SignatureTimeStamp is left
			// unchanged. Credentials are used only when both the user and the password are
			// non-empty.
			var tsaUrl = settings[PdfSettingKeys.SignatureTimeStamp];
			if (string.IsNullOrEmpty(tsaUrl))
			{
				Trace.TraceWarning("No SignTimeStamp server url is set. Default will be used.");
				return;
			}

			var useCredentials = true;
			var user = settings[PdfSettingKeys.SignatureTimeStampUser];
			var password = settings[PdfSettingKeys.SignatureTimeStampPassword];

			if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
				useCredentials = false;

			this.SignatureTimeStamp = useCredentials ?
				new Section.Signing.TimeStamp(tsaUrl.ToString(), user, password) :
				new Section.Signing.TimeStamp(tsaUrl.ToString());
		}

		/// <summary>
		/// Applies the signature contact settings.
		/// </summary>
		/// <param name="settings">The settings.</param>
		private void ApplySignatureContactSettings(System.Collections.Specialized.NameValueCollection settings)
		{
			if (settings == null)
			{
				Trace.TraceWarning("No settings to create SignatureContact. Default value will be used.");
				return;
			}

			// Without a contact value, SignatureContact keeps its current value even if the
			// visibility or label keys are set.
			var contact = settings[PdfSettingKeys.SignatureContact];

			if (string.IsNullOrEmpty(contact))
			{
				Trace.TraceWarning("No SignatureContact is set. Default will be used.");
				return;
			}

			// When the visibility text is unparseable, the two-argument and one-argument
			// constructors are used instead. Those constructors then supply their own defaults for
			// the flags.
			var contactVisibility = true;
			var contactVisible = true;
			var contactVisibilityStr = settings[PdfSettingKeys.SignatureContactVisible];
			if (!string.IsNullOrEmpty(contactVisibilityStr))
			{
				try
				{
					contactVisible = bool.Parse(contactVisibilityStr);
				}
				catch (Exception) { contactVisibility = false; }
			}

			var showContactLabel = true;
			var contactShowLabel = settings[PdfSettingKeys.SignatureContactShowLabel];
			var contactLabelShowingIsParsed = true;
			if (!string.IsNullOrEmpty(contactShowLabel))
			{
				try
				{
					showContactLabel = bool.Parse(contactShowLabel);
				}
				catch (Exception) { contactLabelShowingIsParsed = false; }
			}

			if (contactVisibility && contactLabelShowingIsParsed)
			{
				this.SignatureContact = new Section.Signing.SignatureField<string>(contact, contactVisible, showContactLabel);
				return;
			}
			if (contactVisibility)
			{
				this.SignatureContact = new Section.Signing.SignatureField<string>(contact, contactVisible);
				return;
			}

			this.SignatureContact = new Section.Signing.SignatureField<string>(contact);
		}

		/// <summary>
		/// Applies the print presets settings.
		/// </summary>
		/// <param name="settings">The settings.</param>
		private void ApplyPrintPresetsSettings(System.Collections.Specialized.NameValueCollection settings)
		{
			if (settings == null)
			{
				Trace.TraceWarning("No settings to create print presets. Default value will be used.");
				return;
			}

			// The presets are reset to the default instance before the stored keys are applied.
			// The fields below are then set on that shared default object.
			this.PrintPresets = PdfSettingKeys.DefaultPrintPresets;

			var pageScaling = settings[PdfSettingKeys.PrintPresetsPageScaling];
			if (!string.IsNullOrEmpty(pageScaling))
				this.PrintPresets.PageScaling = (GrapeCity.ActiveReports.Export.Pdf.Enums.PageScaling)Enum.Parse(typeof(Enums.PageScaling), pageScaling);

			var duplexMode = settings[PdfSettingKeys.PrintPresetsDuplexMode];
			if (!string.IsNullOrEmpty(duplexMode))
				this.PrintPresets.DuplexMode = (GrapeCity.ActiveReports.Export.Pdf.Enums.DuplexMode)Enum.Parse(typeof(Enums.DuplexMode), duplexMode);

			var pageSizeSource = settings[PdfSettingKeys.PrintPresetsPaperSourceByPageSize];
			if (!string.IsNullOrEmpty(pageSizeSource))
				this.PrintPresets.PaperSourceByPageSize = bool.Parse(pageSizeSource);

			var printPageRange = settings[PdfSettingKeys.PrintPresetsPrintPageRange];
			if (!string.IsNullOrEmpty(printPageRange))
				this.PrintPresets.PrintPageRange = printPageRange;

			var copiesCount = settings[PdfSettingKeys.PrintPresetsNumberOfCopies];
			if (!string.IsNullOrEmpty(copiesCount))
			{
				// The stored copy count is cast straight to the enum. Any integer is accepted,
				// including values that are not named members.
				this.PrintPresets.NumberOfCopies = (GrapeCity.ActiveReports.Export.Pdf.Enums.NumberOfCopies)int.Parse(copiesCount);
			}
		}

		/// <summary>
		/// Implicitly converts the <see cref="Settings"/> to a collection of string key/value settings.
		/// </summary>
		/// <param name="settings"><see cref="Settings"/> instance.</param>
		/// <returns><see cref="System.Collections.Specialized.NameValueCollection"/> collection.</returns>
		public static implicit operator System.Collections.Specialized.NameValueCollection(Settings settings)
		{
			// GetSettings does not write the timestamp, because its type is a class converted with
			// ToString. Its keys are added only here, so the interface call alone loses the
			// timestamp.
			var collection = ((GrapeCity.ActiveReports.Extensibility.Rendering.ISettings)settings).GetSettings();
			if (settings.SignatureTimeStamp != null)
			{
				collection[PdfSettingKeys.SignatureTimeStamp] = settings.SignatureTimeStamp.ServerUrl.ToString();
				collection[PdfSettingKeys.SignatureTimeStampPassword] = settings.SignatureTimeStamp.Password;
				collection[PdfSettingKeys.SignatureTimeStampUser] = settings.SignatureTimeStamp.UserName;
			}

			return collection;
		}

		/// <summary>
		/// Creates PDF rendering settings from a collection of string key/value settings.
		/// </summary>
		/// <param name="settings">The settings to apply.</param>
		/// <returns>The PDF rendering settings.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static PdfSettings GetPdfRenderingSettings(System.Collections.Specialized.NameValueCollection settings)
		{
			// A fresh instance starts from the defaults, so unspecified keys take the constructor
			// and initializer values.
			var pdfSettings = new Settings();
			pdfSettings.ApplySettings(settings);

			return PdfSettingsBuilder.ApplySettings(pdfSettings);
		}

		private static class DefaultSettingValues
		{
			public const PdfVersion PdfVersion = GrapeCity.ActiveReports.Export.Pdf.Page.PdfVersion.Pdf14;
			public const bool HideToolbar = false;
			public const bool HideMenubar = false;
			public const bool HideWindowUi = false;
			public const bool FitWindow = false;
			public const bool CenterWindow = false;
			public const bool DisplayTitle = false;
			public const DisplayMode DisplayMode = GrapeCity.ActiveReports.Export.Pdf.Page.DisplayMode.None;
			public const string Title = "";
			public const string Author = "";
			public const string Subject = "";
			public const string Keywords = "";
			public const Enums.ImageInterpolation ImageInterpolation = GrapeCity.ActiveReports.Export.Pdf.Enums.ImageInterpolation.None;
			public const float DpiX = 300f;
			public const float DpiY = 300f;
			public const int EndPage = 0;
			public const int StartPage = 0;
			public const string MarginBottom = "";
			public const string MarginLeft = "";
			public const string MarginRight = "";
			public const string MarginTop = "";
			public const bool Pagination = true;
			public const string PageWidth = "";
			public const string PageHeight = "";
			public const string LinkProvider = "";
			public const string OwnerPassword = "";
			public const string UserPassword = "";
			public const bool Use128Bit = true;
			public const bool Encrypt = false;
			public const ImageRenderers.PageControl.PrintLayoutMode PrintLayoutMode = default(ImageRenderers.PageControl.PrintLayoutMode);
			public const string WatermarkTitle = "";
			public const bool WatermarkPrintOnly = false;
			public const float WatermarkAngle = 0f;
			public const bool SizeToFit = false;
			public const string AddedDocument = "";
			public const bool PrintOnOpen = false;
		}
	}
	#endregion
}
