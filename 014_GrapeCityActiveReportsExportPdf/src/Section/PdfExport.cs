/*
 * Holds PDF export settings on a designer component and writes a SectionDocument to a file or
 * stream as PDF. The constructor validates the license and stores either the license with its pro
 * and trial flags or the LicenseException, which every Export overload rethrows before writing. On
 * Windows NT, a document not in Topaz compatibility mode goes to a GDI export service obtained
 * from a locator, with all settings gathered into one RenderingSettings. If no service is
 * registered, or on any other platform, ExportCore copies the settings into a core PdfSettings,
 * builds a font factory, filters pages by range and runs the core exporter. A static constructor
 * reads a process-wide compression flag from app settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Rm = System.Resources;
using System.Configuration;
using System.ComponentModel;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Export.Html;
using GrapeCity.Documents.Text;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gc;
using GrapeCity.ActiveReports.FontResolver;
using GrapeCity.ActiveReports.Export.Pdf.Section.Signing;
using GrapeCity.ActiveReports.ImageRenderers.Interfaces;
using GrapeCity.ActiveReports.Export.Pdf.Internal;
using GrapeCity.ActiveReports.Tools;







namespace GrapeCity.ActiveReports.Export.Pdf.Section
{
	/// <summary>
	/// Represents PDF export.
	/// </summary>
	[LicenseProvider(typeof(PdfLicenseProvider))]
	[LocalizedDescription("Desc_PdfExport")]
	[ToolboxItem(false)]
	public sealed class PdfExport : Component, IDocumentExport
	{
		/// <summary>
		/// Determines whether document may be used without license key. For internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsProFeaturePermitted { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the PDF Export has trial license. For internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsTrialLicense => _isTrial;

		/// <summary>
		/// Holds the license returned by validation; Dispose releases it and clears the reference.
		/// </summary>
		private volatile System.ComponentModel.License _license;
		/// <summary>
		/// Non-null when validation threw. A license failure is thus deferred from construction to
		/// the first Export call, which rethrows this stored exception.
		/// </summary>
		private System.ComponentModel.LicenseException _licenseError;

		/// <summary>
		/// Because _isTrial is passed by out, GetLicense writes true into the field before
		/// LicenseManager runs. If validation throws, the instance is left with _isTrial true and
		/// IsProFeaturePermitted false.
		/// </summary>
		private void ValidateLicense()
		{
			try
			{
				_license = PdfExport.GetLicense(typeof(PdfExport), this, out bool isPro, out _isTrial);
				IsProFeaturePermitted = isPro;
			}
			catch (System.ComponentModel.LicenseException le)
			{
				_licenseError = le;
			}
		}

		/// <summary>
		/// LicenseManager.Validate throws LicenseException when no valid license can be granted.
		/// </summary>
		private static System.ComponentModel.License GetLicense(Type type, Object obj)
		{
			return System.ComponentModel.LicenseManager.Validate(type, obj);
		}

		/// <summary>
		/// Overrides only the pro flag: Professional enables it, while None and Standard clear it.
		/// The trial flag is left as it is.
		/// </summary>
		internal void SetLicLevel(LicLevel level) => IsProFeaturePermitted = level == LicLevel.Professional;
		/// <summary>
		/// Marks the instance as an evaluation, with pro features enabled and the trial flag set.
		/// </summary>
		internal void SetEval()
		{
			IsProFeaturePermitted = true;
			_isTrial = true;
		}

		/// <summary>
		/// Both flags start as trial and non-pro, so a null license returns with those defaults.
		/// Since they are written before validating, a field passed by out keeps them even if
		/// validation throws. Otherwise PdfLicenseProvider derives both flags from the license.
		/// </summary>
		internal static System.ComponentModel.License GetLicense(Type type, object obj, out bool isPro, out bool isTrial)
		{
			isTrial = true;
			isPro = false;
			var l = GetLicense(type, obj);
			if (l == null)
				return null;
			isPro = GrapeCity.ActiveReports.Export.Pdf.Internal.PdfLicenseProvider.IsProLicensed(l);
			isTrial = GrapeCity.ActiveReports.Export.Pdf.Internal.PdfLicenseProvider.IsTrial(l);
			return l;
		}

		/// <summary>
		/// Passes false so the license object is not touched during finalization.
		/// </summary>
		~PdfExport()
		{
			Dispose(false);
		}

		// The bulk of the clean-up code is implemented in Dispose(bool)
		protected override void Dispose(bool disposing)
		{
			// Once the flag is set, repeated calls return immediately.
			if (_disposed)
				return;
			try
			{
				// Only an explicit dispose releases the license, because during finalization the
				// referenced object may already have been finalized.
				if (disposing)
				{
					_license?.Dispose();
					_license = null;

					base.Dispose(disposing); // call base class Dispose()
				}
				_disposed = true;
			}
			finally
			{
				base.Dispose(true);  // call base class Dispose()
			}
		}

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="PdfExport"/> class.
		/// </summary>
		public PdfExport()
		{
			// Validation failures are stored rather than thrown, so the constructor always
			// completes and InitDefaults runs.
			ValidateLicense();
			InitDefaults();
		}

		/// <summary>
		/// Initializes default values.
		/// </summary>
		void InitDefaults()
		{
			// Creates fresh option objects for each instance. The read-only properties Security,
			// Options, PrintPresets, Signature and Watermark return these objects, so callers
			// change them in place instead of replacing them.
			_security = new PdfSecurity();
			_options = new PdfDocumentOptions();
			_printPresets = new PrintPresets();
			_imageQuality = (GrapeCity.ActiveReports.Export.Pdf.Section.ImageQuality)ImageQualityDefault;
			_imageInterpolation = ImageInterpolationDefault;
			_signature = new PdfSignature();
			// Starts from the localized resource default, matching the LocalizedDefaultValue
			// declared on FontFallback.
			_fontFallbackList = Resources.FontFallbackDefault;
			_watermark = new PdfWatermarkSettings();
		}
		#endregion

		#region User parameters
		private const string NeverEmbedDefault = "";
		private const ImageQuality ImageQualityDefault = GrapeCity.ActiveReports.Export.Pdf.Section.ImageQuality.Highest;
		private const Enums.ImageInterpolation ImageInterpolationDefault = Enums.ImageInterpolation.None;

		[LocalizedDescription("Desc_PdfExport_Pagination")]
		public bool Pagination
		{
			get { return _pagination; }
			set { _pagination = value; }
		}

		/// <summary>
		/// ExportCore maps this value to a number: Lowest to 1, Medium to 60 and Highest to 100.
		/// The GDI path receives the enum itself.
		/// </summary>
		[DefaultValue(GrapeCity.ActiveReports.Export.Pdf.Section.ImageQuality.Highest)]
		[LocalizedDescription("Desc_PdfExport_ImageQuality")]
		[LocalizedCategory("Cat_PdfExport_ImageQuality")]
		public ImageQuality ImageQuality
		{
			get { return _imageQuality; }
			set { _imageQuality = value; }
		}

		/// <summary>
		/// Forwarded through RenderingSettings on the GDI path.
		/// </summary>
		[DefaultValue(Enums.ImageInterpolation.None)]
		[LocalizedDescription("Desc_ImageInterpolation")]
		[LocalizedCategory("Cat_PdfExport_ImageInterpolation")]
		[TypeConverter(typeof(EnumConverter))]
		public Enums.ImageInterpolation ImageInterpolation
		{
			get { return _imageInterpolation; }
			set { _imageInterpolation = value; }
		}

		[DefaultValue(false)]
		[LocalizedDescription("Desc_ConvertMetaToPng")]
		[LocalizedCategory("Cat_PdfExport_ImageQuality")]
		public bool ConvertMetaToPng
		{
			get { return _convertMetaToPng; }
			set { _convertMetaToPng = value; }
		}

		/// <summary>
		/// ExportCore copies the encryption flag, the permissions and both passwords from this
		/// object.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedDescription("Desc_PdfExport_Security")]
		[LocalizedCategory("Cat_PdfExport_Security")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PdfSecurity Security
		{
			get { return _security; }
		}

		[DefaultValue(true)]
		[LocalizedDescription("Desc_PdfExport_ExportBookmarks")]
		[LocalizedCategory("Cat_PdfExport_ExportBookmarks")]
		public bool ExportBookmarks
		{
			get { return _exportBookmarks; }
			set { _exportBookmarks = value; }
		}

		/// <summary>
		/// Reads and writes only the Outlines bit of Options.DisplayMode. True sets the bit, false
		/// clears it, and every other display-mode bit is preserved.
		/// </summary>
		[DefaultValue(false)]
		[Obsolete("Please use Options.DisplayMode instead.")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShowBookmarks
		{
			get { return (Options.DisplayMode & DisplayMode.Outlines) != 0; }
			set
			{
				if (value) Options.DisplayMode |= DisplayMode.Outlines;
				else Options.DisplayMode &= ~DisplayMode.Outlines;
			}
		}



		[LocalizedDescription("Desc_PdfExport_Options")]
		[LocalizedCategory("Cat_PdfExport_Options")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PdfDocumentOptions Options
		{
			get { return _options; }
		}

		[LocalizedDescription("Desc_PrintPresets")]
		[LocalizedCategory("Cat_PdfExport_Options")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PrintPresets PrintPresets
		{
			get { return _printPresets; }
		}

		/// <summary>
		/// Returns PdfSignature object that defines the PDF signature.
		/// </summary>
		[Browsable(false)]
		[LocalizedDescription("Desc_Signature")]
		public PdfSignature Signature
		{
			get { return _signature; }
		}

		/// <summary>
		/// ExportCore parses this value's name, ignoring case, into the core PdfVersion enum. Every
		/// value here therefore needs a same-named member there, or Enum.Parse throws.
		/// </summary>
		[DefaultValue(PdfVersion.Pdf14)]
		[LocalizedDescription("Desc_PdfExport_Version")]
		[LocalizedCategory("Cat_PdfExport_Version")]
		[TypeConverter(typeof(GrapeCity.ActiveReports.Export.Pdf.Internal.SortedEnumConverter))]
		public PdfVersion Version
		{
			get { return _version; }
			set { _version = value; }
		}

		/// <summary>
		/// Zero by default. It reaches the GDI path as RenderingSettings.Resolution.
		/// </summary>
		[DefaultValue(0)]
		[LocalizedDescription("Desc_PdfExport_ImageResolution")]
		[LocalizedCategory("Cat_PdfExport_ImageResolution")]
		public int ImageResolution
		{
			get { return _resolution; }
			set { _resolution = value; }
		}

		/// <summary>
		/// Passed unchanged to both export paths as the list of fonts excluded from embedding.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("Desc_PdfExport_NeverEmbedFonts")]
		[LocalizedCategory("Cat_PdfExport_NeverEmbedFonts")]
		public string NeverEmbedFonts
		{
			get { return _neverEmbedFonts; }
			set { _neverEmbedFonts = value; }
		}

		/// <summary>
		/// A null assignment is stored as an empty string, so after any set the getter does not
		/// return null. ExportCore splits this value on commas and semicolons.
		/// </summary>
		[LocalizedDefaultValue("FontFallbackDefault", typeof(string))]
		[LocalizedDescription("Desc_PdfExport_FontFallback")]
		[LocalizedCategory("Cat_PdfExport_FontFallback")]
		public string FontFallback
		{
			get { return _fontFallbackList; }
			set
			{
				if (_fontFallbackList == value)
					return;
				_fontFallbackList = value ?? string.Empty;
			}
		}

		[LocalizedDescription("Desc_PdfWatermark_Settings")]
		[LocalizedCategory("Cat_PdfWatermark_Settings")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PdfWatermarkSettings Watermark
		{
			get { return _watermark; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// The app-settings key read once by the static constructor.
		/// </summary>
		private const string CompressionKey = "ActiveReports.PdfExport.Compression";
		/// <summary>
		/// Process-wide and mutable, with a default of true. It is forwarded as
		/// RenderingSettings.Compress on the GDI path.
		/// </summary>
		internal static bool Compress = true;

		/// <summary>
		/// Shared by all instances and passed only to the GDI path. Only the 45-degree angle is set
		/// here.
		/// </summary>
		private static readonly ImageRenderers.PageControl.WatermarkSettings WatermarkSettings = new ImageRenderers.PageControl.WatermarkSettings() { Angle = 45 };

		/// <summary>
		/// Any exception is swallowed, so a failure cannot make the type unusable. If resource
		/// injection throws, InitCompression is skipped and Compress stays true.
		/// </summary>
		static PdfExport()
		{
			try
			{
				EmbeddedResourceManager.InjectTo(typeof(Resources));
				InitCompression();
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Internal memory options, forwarded to the GDI path as OptimizeMemory and
		/// OptimizeMemoryLocation.
		/// </summary>
		internal bool OptimizeMemory
		{
			get { return _optimizeMemory; }
			set { _optimizeMemory = value; }
		}
		internal string OptimizeMemoryLocation
		{
			get { return _optimizeLocation; }
			set { _optimizeLocation = value; }
		}
		/// <summary>
		/// Leaves Compress untouched when the key is absent, empty or not a boolean. Parsing
		/// ignores case, so "false" or "False" turns compression off, while "no" is ignored.
		/// </summary>
		private static void InitCompression()
		{
			var settings = ConfigurationSettings.AppSettings;
			if (!settings.AllKeys.Contains(CompressionKey))
				return;
			var val = settings[CompressionKey];
			if (string.IsNullOrEmpty(val))
				return;
			if (!bool.TryParse(val, out var bVal))
				return;
			Compress = bVal;
		}

		/// <summary>
		/// Exports the document to the file.
		/// </summary>
		/// <param name="document">Document to export.</param>
		/// <param name="filePath">File path where to export the document.</param>
		public void Export(SectionDocument document, string filePath)
		{
			Export(document, filePath, null);
		}

		/// <summary>
		/// Exports the document to the file.
		/// </summary>
		/// <param name="document">Document to export.</param>
		/// <param name="filePath">File path where to export the document.</param>
		/// <param name="pageRange">The pageRange parameter should use the following format:<para/>
		/// <b>Print all pages</b> - null or "" or "1-" (when the pageRange is null, the document is exported to memory)<para/>
		/// <b>5-8, 10</b> - prints pages 5, 6, 7, 8 and 10<para/>
		/// <b>-5</b> - prints all pages up to page 5<para/>
		/// <b>10-</b> - prints all pages from page 10 through the end of the document</param>
		public void Export(SectionDocument document, string filePath, string pageRange)
		{
			// The path is checked before the license, so a null path reports
			// ArgumentNullException. The license error is rethrown before the file is created, so
			// an unlicensed call leaves no empty file.
			if (filePath == null)
				throw new ArgumentNullException(nameof(filePath));
			if (_licenseError != null)
				throw _licenseError;
			// FileMode.Create truncates an existing file. The stream is closed whether the export
			// returns or throws.
			using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
				Export(document, stream, pageRange);
		}

		/// <summary>
		/// Exports the document to the stream.
		/// </summary>
		/// <param name="document">Document to export.</param>
		/// <param name="stream">Stream where to export the document.</param>
		public void Export(SectionDocument document, System.IO.Stream stream)
		{
			Export(document, stream, null);
		}

		/// <summary>
		/// Exports the document to the stream.
		/// </summary>
		/// <param name="document">Document to export.</param>
		/// <param name="stream">Stream where to export the document.</param>
		/// <param name="pageRange">The pageRange parameter should use the following format:<para/>
		/// <b>Print all pages</b> - null or "" or "1-" (when the pageRange is null, the document is exported to memory)<para/>
		/// <b>5-8, 10</b> - prints pages 5, 6, 7, 8 and 10<para/>
		/// <b>-5</b> - prints all pages up to page 5<para/>
		/// <b>10-</b> - prints all pages from page 10 through the end of the document</param>
		public void Export(SectionDocument document, System.IO.Stream stream, string pageRange)
		{
			// The stored license failure is rethrown on every call, not just the first.
			if (_licenseError != null)
				throw _licenseError;
			// Windows NT documents outside Topaz mode are sent to the GDI renderer if one is
			// registered; every other case uses ExportCore.
			if (Environment.OSVersion.Platform == PlatformID.Win32NT
				&& document.CompatibilityMode != CompatibilityModes.Topaz)
			{
				var gdiExportService = GrapeCity.ActiveReports.Export.Pdf.Internal.PdfExportServiceLocator.GetGdiExportService();
				if (gdiExportService == null)
				{
					// This changes the caller's document for good: later exports of the same
					// document skip the GDI branch even on Windows.
					document.CompatibilityMode = CompatibilityModes.Topaz;
					ExportCore(document, stream, pageRange);
				}
				else
				{
					// Gathers every export setting into one object for the service, including the
					// shared static watermark settings and compression flag.
					var settings = new Internal.RenderingSettings
					{
						WatermarkSettings = WatermarkSettings,
						Security = Security,
						PrintPresets = PrintPresets,
						Version = Version,
						Compress = Compress,
						OptimizeMemory = OptimizeMemory,
						OptimizeMemoryLocation = OptimizeMemoryLocation,
						Resolution = _resolution,
						ImageQuality = ImageQuality,
						ImageInterpolation = ImageInterpolation,
						ConvertMetaToPng = ConvertMetaToPng,
						ExportBookmarks = ExportBookmarks,
						PageRange = pageRange,
						NeverEmbedFonts = NeverEmbedFonts,
						FontFallback = FontFallback,
						Signature = Signature,
						Options = Options
					};
					gdiExportService.Export(document, settings, stream);
				}
			}
			else
			{
				ExportCore(document, stream, pageRange);
			}
		}
		#endregion Methods

		#region Implementation
		/// <summary>
		/// This interface member always throws, so HTML output cannot be produced through this
		/// class.
		/// </summary>
		void IDocumentExport.Export(SectionDocument document, IOutputHtml outputHandler, string pageRange)
		{
			throw new NotImplementedException("Can only be called from HtmlExport");
		}

		/// <summary>
		/// Export section document via core implementation.
		/// </summary>
		/// <param name="document">A document to export.</param>
		/// <param name="stream">An output stream.</param>
		/// <param name="pageRange">Pages range.</param>
		void ExportCore(SectionDocument document, System.IO.Stream stream, string pageRange) {
			// Builds the core settings field by field from this instance's options, then runs the
			// core exporter over the range-filtered pages. A new option added to this class
			// reaches the core exporter only if it is copied here.
			Core.Export.Pdf.Section.PdfSettings settings = new Core.Export.Pdf.Section.PdfSettings();
			// Members are matched by name rather than numeric value, so they pair up correctly
			// even if the two enums number them differently.
			settings.Version = (Core.Export.Pdf.Section.PdfVersion)System.Enum.Parse(typeof(Core.Export.Pdf.Section.PdfVersion), _version.ToString(), true);
			settings.NeverEmbedFonts = _neverEmbedFonts;
			// The core PrintOnOpen flag comes from the OnlyForPrint option.
			settings.PrintOnOpen = _options.OnlyForPrint;
			// Maps to a 1 to 100 scale. Medium gives 60, and any value outside the three named
			// cases also falls back to 60.
			switch (_imageQuality) {
				case GrapeCity.ActiveReports.Export.Pdf.Section.ImageQuality.Lowest:
					settings.ImageQuality = 1;
					break;
				case GrapeCity.ActiveReports.Export.Pdf.Section.ImageQuality.Medium:
					settings.ImageQuality = 60;
					break;
				case GrapeCity.ActiveReports.Export.Pdf.Section.ImageQuality.Highest:
					settings.ImageQuality = 100;
					break;
				default:
					settings.ImageQuality = 60;
					break;
			}
			
			// Viewer options are copied one by one, so a new option on PdfDocumentOptions must
			// also be added here to take effect.
			settings.Options.Title = _options.Title;
			settings.Options.Author = _options.Author;
			settings.Options.Subject = _options.Subject;
			settings.Options.Keywords = _options.Keywords;
			settings.Options.Application = _options.Application;
			settings.Options.FitWindow = _options.FitWindow;
			settings.Options.DisplayMode = _options.DisplayMode;
			settings.Options.HideMenubar = _options.HideMenubar;
			settings.Options.HideToolbar = _options.HideToolbar;
			settings.Options.CenterWindow = _options.CenterWindow;
			settings.Options.DisplayTitle = _options.DisplayTitle;
			settings.Options.HideWindowUI = _options.HideWindowUI;

			// These are the per-instance watermark settings, separate from the static
			// WatermarkSettings that only the GDI path uses.
			settings.Watermark.PrintOnly = _watermark.PrintOnly;
			settings.Watermark.FontStyle = _watermark.FontStyle;
			settings.Watermark.Text = _watermark.Text;
			settings.Watermark.FontSize = _watermark.FontSize;
			settings.Watermark.FontName = _watermark.FontName;
			settings.Watermark.Color = _watermark.Color;
			settings.Watermark.Angle = _watermark.Angle;

			settings.Security.Encrypt = _security.Encrypt;
			settings.Security.Permissions = _security.Permissions;
			settings.Security.UserPassword = _security.UserPassword;
			settings.Security.OwnerPassword = _security.OwnerPassword;

			settings.PrintPresets.DuplexMode = _printPresets.DuplexMode;
			settings.PrintPresets.PageScaling = _printPresets.PageScaling;
			settings.PrintPresets.NumberOfCopies = _printPresets.NumberOfCopies;
			settings.PrintPresets.PrintPageRange = _printPresets.PrintPageRange;
			settings.PrintPresets.PaperSourceByPageSize = _printPresets.PaperSourceByPageSize;

			// Attachments and metadata entries are copied in their original order, one new core
			// object per entry with the same field values.
			foreach (var attachment in _options.Attachments) {
				settings.Attachments.Add(new Core.Export.Pdf.Section.AttachmentInfo() {
					Name = attachment.Name,
					MIMEType = attachment.MIMEType,
					CreationDate = attachment.CreationDate,
					ModificationDate = attachment.ModificationDate,
					Relationship = attachment.Relationship,
					Content = attachment.Content,
					Description = attachment.Description
				});
			}

			foreach (var metadata in _options.AdditionalMetadata) {
				settings.AdditionalMetadata.Add(new Core.Export.Pdf.Section.AdditionalMetadataInfo() {
					Value = metadata.Value,
					Key = metadata.Key,
					Namespace = metadata.Namespace
				});
			}


			// Each text field is an optional wrapper, and a null wrapper gives null in the core
			// settings. The signing date is formatted with the invariant culture so the text does
			// not depend on the current culture.
			settings.Signature.Location = _signature.Location?.Value;
			settings.Signature.Reason = _signature.Reason?.Value;
			settings.Signature.SignerName = _signature.DistinguishedName?.Value;
			settings.Signature.ContactInfo = _signature.Contact?.Value;
			settings.Signature.Certificate = _signature.Certificate;
			settings.Signature.SigningDateTime = _signature.SignDate?.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
			settings.Signature.SignatureCertificationLevel = _signature.CertificationLevel;
			settings.Signature.SignatureFormat = _signature.SignatureFormat;
			settings.Signature.SignatureDigestAlgorithm = _signature.SignatureDigestAlgorithm;
			// Timestamp server details are copied only when a timestamp is configured; otherwise
			// the core TimeStamp object keeps its own values.
			if (_signature.TimeStamp != null) {
				settings.Signature.TimeStamp.Password = _signature.TimeStamp.Password;
				settings.Signature.TimeStamp.UserName = _signature.TimeStamp.UserName;
				settings.Signature.TimeStamp.ServerUrl = _signature.TimeStamp.ServerUrl;
			}

			// The visibility type is always copied, but stamp text, image and layout are copied
			// only when a stamp exists. The stamp text is composed from the whole signature by
			// SignatureTextFormatter.
			settings.Signature.Stamp.VisibilityType = _signature.VisibilityType;
			if (_signature.Stamp != null) {
				settings.Signature.Stamp.Text = SignatureTextFormatter.PrepareText(_signature);
				// When no image is set, the stamp gets null bytes.
				settings.Signature.Stamp.ImageBytes = _signature.Stamp.Image?.Data;
				settings.Signature.Stamp.Font = _signature.Stamp.Font;
				settings.Signature.Stamp.Bounds = (_signature.Stamp.Bounds);
				settings.Signature.Stamp.PageIndex = _signature.Stamp.PageIndex;
				settings.Signature.Stamp.TextColor = _signature.Stamp.TextColor;
				settings.Signature.Stamp.TextAlignment = _signature.Stamp.TextAlignment;
				settings.Signature.Stamp.TextRectangle = _signature.Stamp.TextRectangle;
				settings.Signature.Stamp.ImageAlignment = _signature.Stamp.ImageAlignment;
				settings.Signature.Stamp.ImageRectangle = _signature.Stamp.ImageRectangle;
			}

			// Names are split on commas and semicolons without trimming. For example, "Arial;
			// Tahoma" yields "Arial" and " Tahoma", with the leading space kept.
			var fallbackFontsList = _fontFallbackList ?? string.Empty;
			char[] delimiters = new char[] { ',', ';' };
			var fallbackFonts = fallbackFontsList.Split(delimiters).ToArray();
			// A document font resolver takes precedence. Without one, the factory is built by a
			// callback. It returns the global font source as is unless that source is a
			// FontsFactory. In that case it creates a new FontsFactory that receives the fallback
			// list only when pro features are permitted.
			var factory = document.FontResolver == null
				? new CustomDocumentFontsFactory(() =>
				{
					if (!(GlobalFonts.Fonts is FontsFactory))
						return GlobalFonts.Fonts;
					return new FontsFactory(IsProFeaturePermitted, IsProFeaturePermitted ? fallbackFonts : Enumerable.Empty<string>(), (Func<GrapeCity.Documents.Text.Font, bool>)null, true);
				})
				: new CustomDocumentFontsFactory(document.FontResolver);
			// Line breaking follows the document's own setting.
			var portableDocumentSettings = new Core.Export.Pdf.Section.PdfExport.ExportSettings() {
				LineBreaking = document.LineBreaking
			};
			var pdfExportService = new global::GrapeCity.ActiveReports.Core.Export.Pdf.Section.PdfExport(factory, portableDocumentSettings);
			// The same dictionary instance is passed to FilterByRange and then to the exporter, so
			// whatever the filter records is what the exporter sees. With bookmarks off, both the
			// dictionary and the bookmark list are null.
			Dictionary<int, int> bookmarksStructure;
			if (!_exportBookmarks)
				bookmarksStructure = null;
			else
				bookmarksStructure = new Dictionary<int, int>();
			var pagesEnumerable = document.Pages.FilterByRange(pageRange, bookmarksStructure);
			pdfExportService.Export(pagesEnumerable, (_exportBookmarks ? document.Bookmarks : null), bookmarksStructure, stream, settings);
		}

		#endregion Implementation

		#region Private fields




		/// <summary>
		/// Font fallback list.
		/// </summary>
		string _fontFallbackList;





		/// <summary>
		/// Output resolution.
		/// </summary>
		int _resolution;

		/// <summary>
		/// Image quality.
		/// </summary>
		ImageQuality _imageQuality;

		/// <summary>
		/// Starts as None through the field initializer path in InitDefaults.
		/// </summary>
		Enums.ImageInterpolation _imageInterpolation;

		/// <summary>
		/// Determines whether should render metafiles as PNG.
		/// </summary>
		bool _convertMetaToPng;

		/// <summary>
		/// PDF security option.
		/// </summary>
		PdfSecurity _security;

		/// <summary>
		/// Export bookmarks.
		/// </summary>
		bool _exportBookmarks = true;



		/// <summary>
		/// Comma-separated font names list to exclude embedding from PDF.
		/// </summary>
		string _neverEmbedFonts = NeverEmbedDefault;

		/// <summary>
		/// PDF Document options.
		/// </summary>
		PdfDocumentOptions _options;

		/// <summary>
		/// PDF Watermark settings.
		/// </summary>
		PdfWatermarkSettings _watermark;

		/// <summary>
		/// Acrobat print presets.
		/// </summary>
		PrintPresets _printPresets;

		/// <summary>
		/// PDF version.
		/// </summary>
		PdfVersion _version = PdfVersion.Pdf14;

		/// <summary>
		/// Set by the first Dispose so that later calls return early.
		/// </summary>
		bool _disposed;



		bool _pagination = true;

		bool _optimizeMemory;
		string _optimizeLocation;

		/// <summary>
		/// Created in InitDefaults and never replaced; the Signature property exposes it.
		/// </summary>
		PdfSignature _signature;
		#endregion Private fields

		#region Nested types
		/// <summary>
		/// Input to SetLicLevel; only Professional enables pro features.
		/// </summary>
		internal enum LicLevel
		{
			None,
			Standard,
			Professional
		}
		#endregion Nested types


		/// <summary>
		/// Written by ValidateLicense through an out argument, or by SetEval, and exposed as
		/// IsTrialLicense.
		/// </summary>
		private bool _isTrial;
	}
}
