/*
 * Sets up and tears down the report object's services. The constructor wires together the
 * document, sections, data layer, page settings, script references and license, then points the
 * resource locator at the working directory. Text metrics come from InitMetricsProvider, which
 * reruns whenever the document's font resolver changes and announces each new provider through
 * MetricsProviderChanged. Section notifications, opening and closing the data layer, and site
 * naming go through small wrappers over private handler fields. Dispose releases the owned
 * services field by field and nulls them. RunAndSaveDocument runs the report and writes the
 * document to a stream.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Printing;
using System.IO;
using System.Drawing;
using System.Reflection;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Core.Drawing;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.Data.Internal;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.Rendering;
using GrapeCity.ActiveReports.SectionReportModel;
using GrapeCity.ActiveReports.Tools;
using Page = GrapeCity.ActiveReports.Document.Section.Page;
namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// This class provides the base for the reports you design at the design time. SectionReport is the base class of your reports.
    /// It provides the core functionality like page background processing and exporting.
    /// </summary>
    public partial class SectionReport : MarshalByRefObject, IComponent, IDisposable, IStyleSheetProvider, ISupportInitialize, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SectionReport"/> class.
        /// </summary>
        private SectionReport(SectionDocument document)
        {
            // Rejects a null document at once, because every later step in this constructor either
            // reads from the document or subscribes to it.
            m_document = document ?? throw new ArgumentNullException(nameof(document));
            // Rebuilds the text metrics provider each time the document's font resolver is
            // replaced, so measurement follows the current fonts; the constructor itself does not
            // call InitMetricsProvider.
            m_document.FontResolverChanged += InitMetricsProvider;
            // Delayed pages are tracked against the document's own page list, and
            // DelayedPagesCount reads its count from this object.
            delayedPages = new DelayedPageList(Document.Pages);
            _styleSheet = new DDCssLib.StyleSheet(true);
            m_sections = new SectionCollection(this);
            m_sections.Changed += OnSectionsChanged;
            m_maxPages = 0;
            // The data layer is created for this report, and its FetchData event is forwarded to
            // OnFetchData.
            m_dataLayer = ReportDataLayer.CreateForReport(this);
            m_dataLayer.FetchData += OnFetchData;
            m_bindingLayer = new BindingLayer(this);
            m_pageSettings = new PageSettings();
            m_printWidth = GetDefaultPrintWidth();
            m_scriptLang = Resources.DefaultSectionReportScriptLanguage;
            calculatedFields = new FieldCollection(this);
            masterReport = false;
            // Script references are built for the language assigned on the line above, so that
            // assignment has to come first.
            _scriptReferences = ScriptReferences.Create(m_scriptLang);
            // Each assembly listed in configuration is registered before the license check runs.
            foreach (var assembly in AssembliesFromConfig)
            {
                AddAssembly(assembly);
            }
            ValidateLicense();
            // The working directory at construction time becomes the base for relative resource
            // paths, and it stays the base until SetResourceLocatorUri is called again.
            var defaultResourcesPath = Directory.GetCurrentDirectory();
            SetResourceLocatorUri(defaultResourcesPath);
        }

        /// <summary>
        /// Points the resource locator at a directory; a null or empty path leaves the locator as
        /// it is.
        /// </summary>
        private void SetResourceLocatorUri(string path, bool isAbolute = true)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            // A base URI needs a trailing separator, or relative lookups resolve beside the folder
            // instead of inside it. Trailing alternate separators are trimmed first, so on Windows
            // "C:/data/" becomes "C:/data\" and "C:\data" becomes "C:\data\".
            if (path[path.Length - 1] != Path.DirectorySeparatorChar)
            {
                path = path.TrimEnd(Path.AltDirectorySeparatorChar);
                path += Path.DirectorySeparatorChar;
            }

            // Passing isAbolute as false also accepts relative strings. An existing locator is
            // retargeted rather than replaced, so anything holding it sees the new base.
            if (Uri.TryCreate(path, isAbolute ? UriKind.Absolute : UriKind.RelativeOrAbsolute, out Uri baseUri))
            {
                if (ResourceLocator == null)
                {
                    ResourceLocator = new DefaultResourceLocator(baseUri);
                }
                else
                {
                    ResourceLocator.BaseUri = baseUri;
                }

                return;
            }

            // When the path cannot form a URI, an existing locator keeps its old base; a new
            // locator without a base is created only if none exists yet.
            if (ResourceLocator == null)
            {
                ResourceLocator = new DefaultResourceLocator();
            }
        }

        /// <summary>
        /// Raised from the MetricsProvider setter, including when Dispose sets the provider to
        /// null.
        /// </summary>
        internal event Action MetricsProviderChanged
        {
            add { metricsProviderChangedHandler += value; }
            remove { metricsProviderChangedHandler -= value; }
        }

        /// <summary>
        /// Rendering backend service to calculate metrics of text.
        /// </summary>
        internal ITextMetricsProvider MetricsProvider
        {
            get => _metricsProvider;
            private set
            {
                // Every assignment notifies subscribers, even when the same provider is assigned
                // again.
                _metricsProvider = value;
                metricsProviderChangedHandler?.Invoke();
            }
        }

        /// <summary>
        /// Provides access to default printer settings for printing report.
        /// </summary>
        internal PrinterPageSettings PrinterPageSettings { get; set; }

        /// <summary>
        /// Gets or sets the location of the BIN folder, in which are stored the libraries required for scripts to work.
        /// </summary>
        /// <remarks>
        /// This property is used to resolve assembly references - external assemblies that are used in scripts and custom fonts.
        /// The property stores the path to the BIN folder set by the developer. Note that the path to this folder must be set separately in each application.
        /// If this property is set to null or empty string, the corresponding directory is used. The default value is null.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)]
        public string BinPath { get; set; }

        /// <summary>
        /// CrossSectionControls hands out this same list, so a caller that adds to it changes this
        /// report's state.
        /// </summary>
        private readonly List<Internal.CrossSectionControl> _crossSectionControls = new List<Internal.CrossSectionControl>();
        internal IList<Internal.CrossSectionControl> CrossSectionControls => _crossSectionControls;

        private readonly List<Assembly> _externalAssemblyList = new List<Assembly>();

        /// <summary>
        /// Returns a DeviceInfo structure which is updated according to changes in report.
        /// </summary>
        protected internal DeviceInfo DeviceInfo { get; private set; } = DeviceInfo.Default;

        /// <summary>
        /// Returns the docuemnt text layout providers.
        /// </summary>
        protected internal ITextLayoutService TextLayout => Document.TextLayoutService;

        /// <summary>
        /// Returns Color Converter
        /// </summary>
        protected internal IImageConverterService ImageConverterService => Document.ImageConverterService;

        internal IPrinterService PrinterService { get; private set; }

        internal static DDCssLib.StyleSheet GlobalStyleSheet
        {
            get
            {
                // Created on first read and then shared by every report, since the property is
                // static.
                if (globalStyleSheet == null)
                {
                    globalStyleSheet = new DDCssLib.StyleSheet(true);
                }

                return globalStyleSheet;
            }
        }

        /// <summary>
        /// Master report queue
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)]
        public static Queue<bool> CurrentMasterReportQueue
        {
            get
            {
                // Setting the queue to null does not leave it null for readers, because the next
                // get creates a fresh empty queue.
                return _masterReportQueue ?? (_masterReportQueue = new Queue<bool>());
            }
            set { _masterReportQueue = value; }
        }
        /// <summary>
        /// Returns count of delayed pages with periodic changes for keep in reserve.
        /// </summary>
        internal int DelayedPagesCount => delayedPages?.PageCount ?? 0;

        private string m_script = string.Empty;

        /// <summary>
        /// Gets or sets the isSerializing object.
        /// </summary>
        /// <value></value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsSerializing
        {
            get { return isSerializing; }
            set
            {
                if (isSerializing != value)
                {
                    isSerializing = value;
                }

            }
        }

        /// <summary>
        /// Returns false when another component in the same design container already uses the name.
        /// A report with no site, or whose site has no container, accepts any name. Because comp
        /// itself is skipped, a component may keep its own name.
        /// </summary>
        internal bool ValidateSiteName(IComponent comp, string value)
        {
            if (site != null && site.Container != null)
            {
                foreach (IComponent component in site.Container.Components)
                {
                    if (component != comp && component.Site != null && component.Site.Name == value)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        ISite IComponent.Site
        {
            get { return site; }
            set { site = value; }
        }

        /// <summary>
        /// When the report is sited, the site's name wins and is copied into the local field, so
        /// the field follows renames made through the site.
        /// </summary>
        private string GetName()
        {
            var currentSite = site;
            if (currentSite != null)
            {
                name = currentSite.Name;
            }

            return name;
        }

        /// <summary>
        /// The identifier check runs only for a sited report and only when the name actually
        /// changes, so an unsited report stores any string. On an invalid name the exception is
        /// thrown before either the site or the field is touched.
        /// </summary>
        private void SetName(string value)
        {
            var currentSite = site;
            if (currentSite != null)
            {
                if (name != value)
                {
                    if (!IdentifierValidator.IsValidLanguageIndependentIdentifier(value))
                    {
                        throw new Exception(string.Format(Resources.SectionReportNameIsNotValidFormat, value));
                    }

                    // The site name is set first, and the local field is then brought in line
                    // below.
                    site.Name = value;
                }
            }

            if (name != value)
            {
                name = value;
            }
        }

        /// <summary>
        /// Gets or sets the ReportServerUri object.
        /// </summary>
        /// <value></value>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Server reports are no longer supported")]
        public string ReportServerUri { get; set; }

        /// <summary>
        /// Gets or sets the event handler when the data reader set their data
        /// </summary>
        /// <value></value>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public event LocateCredentialsEventHandler LocateDataSourceCredentials
        {
            add { dataLocateCredentialsHandler += value; }
            remove { dataLocateCredentialsHandler -= value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter)), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        DDCssLib.StyleSheet IStyleSheetProvider.StyleSheet
        {
            get
            {
                return _styleSheet;
            }
        }

        /// <summary>
        /// Pushes the styles of styleSheet into the controls of each section and does nothing when
        /// styleSheet is null. This reads styleSheet, not the _styleSheet field that
        /// IStyleSheetProvider returns.
        /// </summary>
        public void InvalidateStyles()
        {
            if (styleSheet != null)
            {
                foreach (Section section in Sections)
                {
                    section.Controls.SetStyleSheet(styleSheet.Styles);
                }
            }
        }

        /// <summary>
        /// Gets the data layer object.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ReportDataLayer DataLayer()
        {
            return m_dataLayer;
        }

        /// <summary>
        /// Opens the data layer object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OpenDataLayer()
        {
            // Passes null credentials to the internal overload.
            OpenDataLayer(null, null);
        }

        /// <summary>
        /// Opens the data layer object.
        /// </summary>
        /// <param name="userid">The userid.</param>
        /// <param name="password">The password.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void OpenDataLayer(string userid, string password)
        {
            // Only DataSetLayerException is translated; any other exception from Open passes
            // through unchanged.
            try
            {
                m_dataLayer.Open(userid, password);
            }
            catch (ReportDataLayer.DataSetLayerException ex)
            {
                // The message names the failing data member and the report as Name[type], for
                // example "Report1[SalesReport]", and the error code marks it as invalid data.
                throw new ReportDataException(string.Format(Resources.DataLayerException1, ex.DataMember, Name + "[" + GetType().Name + "]"))
                {
                    ErrorCode = ReportProcessingError.InvalidData
                };
            }
        }

        /// <summary>
        /// Closes the data layer object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void CloseDataLayer()
        {
            m_dataLayer.Close();
        }

        /// <summary>
        /// A section has been added.
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_SectionAdded")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event SectionEventHandler SectionAdded
        {
            add { sectionAddedHandler += value; }
            remove { sectionAddedHandler -= value; }
        }

        /// <summary>
        /// A section has been removed.
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_SectionRemoved")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event SectionEventHandler SectionRemoved
        {
            add { sectionRemovedHandler += value; }
            remove { sectionRemovedHandler -= value; }
        }

        /// <summary>
        ///  A section is about to be removed.
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_SectionRemoving")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event SectionEventHandler SectionRemoving
        {
            add { sectionRemovingHandler += value; }
            remove { sectionRemovingHandler -= value; }
        }
        /// <summary>
        /// These three methods raise the public section events, and each does nothing when no
        /// handler is attached.
        /// </summary>
        internal void OnSectionAdded(SectionEventArgs sectionEventArgs)
        {
            sectionAddedHandler?.Invoke(this, sectionEventArgs);
        }

        internal void OnSectionRemoved(SectionEventArgs sectionEventArgs)
        {
            sectionRemovedHandler?.Invoke(this, sectionEventArgs);
        }

        internal void OnSectionRemoving(SectionEventArgs sectionEventArgs)
        {
            sectionRemovingHandler?.Invoke(this, sectionEventArgs);
        }

        /// <summary>
        /// Indicate whether the sectionreport has script event
        /// </summary>
        /// <value></value>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasScript => !string.IsNullOrWhiteSpace(m_script) || !string.IsNullOrWhiteSpace(m_scriptGlobalCode);

        /// <summary>
        /// The bytes come from the document, which must be a DocumentBase&lt;Page&gt;; any other
        /// document type makes the cast throw InvalidCastException.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public byte[] PrinterSettings => ((DocumentBase<Page>)Document).PrinterSettings;

        /// <summary>
        /// Gets an object that has been disposed.
        /// </summary>
        /// <value>
        ///   <c>True</c> if the object is disposed, <c>False</c> otherwise.
        /// </value>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDisposed => _disposed;

        /// <summary>
        /// Cancelled rendering by external cancel source
        /// </summary>
        [LocalizedDescription("Desc_Event_OnCancel")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event Action OnCancel
        {
            add { cancelCallback += value; }
            remove { cancelCallback -= value; }
        }

        /// <summary>
        /// Disposes of the resources (other than memory) used by the <see cref="T:System.MarshalByRefObject"/>.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Owned services are released only on the first call made with disposing true. A call
            // with disposing false still marks the object disposed, so any later call releases
            // nothing.
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_license != null)
                    {
                        _license.Dispose();
                        _license = null;
                    }

                    if (m_sections != null)
                    {
                        // Control change handlers are detached from each section before the
                        // collection is disposed, so the sections no longer hold references to
                        // this report's handlers.
                        foreach (Section section in m_sections)
                        {
                            section.Controls.Changed -= OnControlsChanged;
                        }

                        m_sections.Changed -= OnSectionsChanged;
                        m_sections.Dispose();
                        m_sections = null;
                    }

                    if (m_dataLayer != null)
                    {
                        ((IDisposable)m_dataLayer).Dispose();
                        m_dataLayer = null;
                    }

                    if (m_bindingLayer != null)
                    {
                        m_bindingLayer.Dispose();
                        m_bindingLayer = null;
                    }

                    if (delayedPages != null)
                    {
                        delayedPages.Dispose();
                        delayedPages = null;
                    }

                    if (calculatedFields != null)
                    {
                        calculatedFields.Dispose();
                        calculatedFields = null;
                    }

                    if (_styleSheet != null)
                    {
                        _styleSheet.Dispose();
                        _styleSheet = null;
                    }

                    if (m_pageSettings != null)
                    {
                        m_pageSettings.Dispose();
                        m_pageSettings = null;
                    }

                    if (reportComponents != null)
                    {
                        reportComponents.Dispose();
                        reportComponents = null;
                    }

                    // A subreport does not dispose its process object here.
                    if (m_process != null && !IsSubReport())
                    {
                        m_process.Dispose();
                        m_process = null;
                    }

                    m_script = null;
                    m_scriptGlobalCode = null;

                    if (m_scriptEngine != null)
                    {
                        // The script engine is cleared before the reference is dropped.
                        m_scriptEngine.Clear();
                        m_scriptEngine = null;
                    }

                    m_scriptReferences = null;
                    _scriptReferences = null;

                    if (m_parameters != null)
                    {
                        // Unsubscribes before dropping the reference, so the parameter collection
                        // no longer calls back into this report.
                        m_parameters.Cleared -= OnParametersCleared;
                        m_parameters = null;
                    }

                    // Disposed subscribers run after the services above are released but before
                    // the metrics provider is.
                    if (disposedHandler != null)
                    {
                        disposedHandler(this, EventArgs.Empty);
                    }

                    (MetricsProvider as IDisposable)?.Dispose();
                    // Assigning null raises MetricsProviderChanged, so listeners see the provider
                    // go away.
                    MetricsProvider = null;
                }
            }

            // Set outside the check, so the flag holds even after a call with disposing false.
            _disposed = true;
        }

        /// <summary>
        /// Event raised when this object is disposed.
        /// </summary>
        [Browsable(false),LocalizedDescription("Desc_ActiveReport_Disposed"), EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler Disposed
        {
            add { disposedHandler += value; }
            remove { disposedHandler -= value; }
        }

        private PictureAlignment m_watermarkAlignment = PictureAlignment.Center;
        internal byte m_layoutAction = 7;
        private bool m_bShowParamUI = true;

        /// <summary>
        /// Run and save document.
        /// </summary>
        /// <param name="stream">The stream to save on</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void RunAndSaveDocument(Stream stream)
        {
            // A stored license error is thrown only when the calling assembly's public key token
            // differs from this assembly's. Callers whose token matches go on to run and save.
            if (_licenseError != null && GetPublicKeyToken(Assembly.GetCallingAssembly()) != GetPublicKeyToken(Assembly.GetExecutingAssembly()))
            {
                throw _licenseError;
            }

            // Runs the report first, then saves the resulting document to the stream in the Rdf
            // format with the Keys save option.
            RunImpl(true);
            ((DocumentBase<Page>)Document).Save(stream, RdfFormat.Rdf, SaveOptions.Keys);
        }

        /// <summary>
        /// Disposes the old provider before building its replacement, so only one provider is live
        /// at a time.
        /// </summary>
        private void InitMetricsProvider()
        {
            (MetricsProvider as IDisposable)?.Dispose();
            // The nested conditional gives null on non-Windows platforms and on Windows outside
            // GDI compatibility mode; a null factory falls through to the resolver-based factory
            // below.
            IMetricsProvider metricsProviderFactory = (PlatformHelper.IsWindows) ? CompatibilityMode == CompatibilityModes.GDI ?
                WinCoreTools.GetRTextMetricsFactory() : null : null;

            try
            {
                // The lambda reads Document.FontResolver only when the factory needs it, rather
                // than capturing the resolver's value now.
                MetricsProvider = (metricsProviderFactory ?? new FontResolverMetricsFactory(() => Document.FontResolver)).CreateMetricsProvider();
            }
            catch
            {
                // If creating the provider throws, the fallback measures text with the global
                // fonts when the document has no font resolver, and otherwise with the resolver's
                // fonts, using the configured line breaking.
                IFontsFactory fonts = Document.FontResolver is null ? GlobalFonts.Fonts : new FontResolverFontsFactory(Document.FontResolver);
                MetricsProvider = new TextMetricsProvider(
                    fonts, new TextMetricsProvider.TextSettings { LineBreaking = SettingsExtensions.LineBreaking });
            }
        }
    }
}
