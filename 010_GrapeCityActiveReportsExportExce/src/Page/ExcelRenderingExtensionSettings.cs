/*
 * Holds the options of the Excel rendering extension and turns them into name-value pairs and
 * back, always in the invariant culture. GetSettings writes each property through the type
 * converter of its value. ApplySettings reads back only the names present and converts them with
 * the converter of the property's type, so a collection from GetSettings restores the same values.
 * The constructor that takes a collection starts from the defaults of the property initializers
 * and applies the pairs over them.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using GrapeCity.ActiveReports.Export.Excel.Internal;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.SpreadBuilder;

namespace GrapeCity.ActiveReports.Export.Excel.Page
{
    /// <summary>
    /// The settings of <see cref="ExcelRenderingExtension"/>; <see cref="GetSettings"/> and the
    /// constructor that takes a <see cref="NameValueCollection"/> turn them into name-value pairs
    /// and back, keyed by property name ("PageSettings.PaperSize", "Security.Password" for the
    /// nested ones).
    /// </summary>
    [TypeConverter(typeof(ExcelSettingsConverter))]
    public sealed class ExcelRenderingExtensionSettings : ISettings
    {
        public ExcelRenderingExtensionSettings()
        {
        }

        /// <summary>
        /// The property initializers run before this body, so any name missing from the collection
        /// keeps its default, and a null collection keeps all of them.
        /// </summary>
        public ExcelRenderingExtensionSettings(NameValueCollection settings)
        {
            ApplySettings(settings);
        }

        /// <summary>
        /// Xlsx unless set; the enum converter writes it and reads it back by member name.
        /// </summary>
        public FileFormat FileFormat { get; set; } = FileFormat.Xlsx;

        public OpenXmlStandard OpenXmlStandard { get; set; } = OpenXmlStandard.Iso29500Transitional;

        public SheetMode SheetMode { get; set; } = SheetMode.SingleSheet;

        /// <summary>
        /// Gets or sets the name of the worksheet; with one sheet per page, the page number follows it.
        /// </summary>
        public string SheetName { get; set; } = "Sheet";

        /// <summary>
        /// Gets or sets whether the pages keep their page headers, footers and page breaks.
        /// </summary>
        public bool Pagination { get; set; }

        /// <summary>
        /// On by default, unlike the other flags, which start false.
        /// </summary>
        public bool UseCompression { get; set; } = true;

        public bool UseDefaultPalette { get; set; }

        public string Author { get; set; }

        public string Title { get; set; }

        public string Categories { get; set; }

        public bool EnableToggles { get; set; }

        public bool RightToLeft { get; set; }

        /// <summary>
        /// Read-only: ApplySettings changes this instance in place through its "PageSettings." keys
        /// instead of replacing it.
        /// </summary>
        public ExcelRenderingExtensionPageSettings PageSettings { get; } = new ExcelRenderingExtensionPageSettings();

        /// <summary>
        /// Read-only, like PageSettings; its values travel under the "Security." keys.
        /// </summary>
        public DDSecurity Security { get; } = new DDSecurity();

        /// <inheritdoc/>
        public NameValueCollection GetSettings()
        {
            var settings = new NameValueCollection();
            // Skips null values, so a string left null, such as Author, Title or Categories,
            // leaves no key at all rather than an empty one. Enums and bools are boxed and never
            // null, so they are always written.
            void Put(string name, object value)
            {
                // Example: Pagination = true is stored as "True" and PaperSize = A4 as "A4".
                if (value != null)
                    settings[name] = TypeDescriptor.GetConverter(value).ConvertToInvariantString(value);
            }
            Put(nameof(FileFormat), FileFormat);
            Put(nameof(OpenXmlStandard), OpenXmlStandard);
            Put(nameof(SheetMode), SheetMode);
            Put(nameof(SheetName), SheetName);
            Put(nameof(Pagination), Pagination);
            Put(nameof(UseCompression), UseCompression);
            Put(nameof(UseDefaultPalette), UseDefaultPalette);
            Put(nameof(Author), Author);
            Put(nameof(Title), Title);
            Put(nameof(Categories), Categories);
            Put(nameof(EnableToggles), EnableToggles);
            Put(nameof(RightToLeft), RightToLeft);
            Put("PageSettings.Orientation", PageSettings.Orientation);
            Put("PageSettings.PaperSize", PageSettings.PaperSize);
            Put("Security.Password", Security.Password);
            Put("Security.WritePassword", Security.WritePassword);
            Put("Security.ProtectedBy", Security.ProtectedBy);
            Put("Security.ReadOnlyRecommended", Security.ReadOnlyRecommended);
            return settings;
        }

        /// <inheritdoc/>
        public void ApplySettings(NameValueCollection settings)
        {
            // Null means nothing to apply, and every property keeps its value.
            if (settings == null)
                return;
            // A name that is missing keeps the current value.
            T Get<T>(string name, T current) =>
                settings[name] is string value ? (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value) : current;
            // Each text goes through the converter of the property's type, so "A4" becomes
            // PaperSizes.A4 and "True" becomes true. A text the converter can't read throws, which
            // leaves the properties above it already changed and those below it untouched.
            FileFormat = Get(nameof(FileFormat), FileFormat);
            OpenXmlStandard = Get(nameof(OpenXmlStandard), OpenXmlStandard);
            SheetMode = Get(nameof(SheetMode), SheetMode);
            // A string comes back as given, so a present but empty value replaces the name instead
            // of keeping the old one.
            SheetName = Get(nameof(SheetName), SheetName);
            Pagination = Get(nameof(Pagination), Pagination);
            UseCompression = Get(nameof(UseCompression), UseCompression);
            UseDefaultPalette = Get(nameof(UseDefaultPalette), UseDefaultPalette);
            Author = Get(nameof(Author), Author);
            Title = Get(nameof(Title), Title);
            Categories = Get(nameof(Categories), Categories);
            EnableToggles = Get(nameof(EnableToggles), EnableToggles);
            RightToLeft = Get(nameof(RightToLeft), RightToLeft);
            PageSettings.Orientation = Get("PageSettings.Orientation", PageSettings.Orientation);
            PageSettings.PaperSize = Get("PageSettings.PaperSize", PageSettings.PaperSize);
            Security.Password = Get("Security.Password", Security.Password);
            Security.WritePassword = Get("Security.WritePassword", Security.WritePassword);
            Security.ProtectedBy = Get("Security.ProtectedBy", Security.ProtectedBy);
            Security.ReadOnlyRecommended = Get("Security.ReadOnlyRecommended", Security.ReadOnlyRecommended);
        }
    }
}
