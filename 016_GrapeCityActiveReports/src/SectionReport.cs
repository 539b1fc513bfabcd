using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// Summary description for SectionReport.
    /// </summary>
    [Designer("GrapeCity.ActiveReports.Design.ArDesigner.ReportDesigner.ReportDesigner, VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", typeof(IRootDesigner))]
    [DesignerSerializer("GrapeCity.ActiveReports.Serializer.ReportCodeDomSerializer, VELROVEX.ActiveReports.Serializer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
    [RootDesignerSerializer("GrapeCity.ActiveReports.Serializer.ReportRootCodeDomSerializer, VELROVEX.ActiveReports.Serializer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design", true)]
    [DefaultEvent("ReportStart")]
    [DefaultProperty("Name")]
    [LicenseProvider(typeof(GrapeCity.ActiveReports.Internal.ReportLicenseProvider))]
    [ToolboxItem(false)]
    [DesignerCategory("Component")]
    public partial class SectionReport : MarshalByRefObject, IComponent, IDisposable, IStyleSheetProvider, ISupportInitialize, ICloneable
    {
        #region Events

        private GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler chartLocateCredentialsHandler;

        /// <summary>
        /// Provides credentials that will be automatically supplied to connection strings if credentials are abscent in them.
        /// </summary>
        public event GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler LocateCredentials
        {
            // Lock-free subscribe: combines the new handler with the current list and publishes it
            // only if no other thread changed the field in between; otherwise it retries with the
            // value that thread stored.
            add
            {
                GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler previous;
                GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler current = this.chartLocateCredentialsHandler;
                do
                {
                    previous = current;
                    GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler combined = (GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler)Delegate.Combine(previous, value);
                    // CompareExchange returns the value that was in the field; if it differs from
                    // the one the combined list was built from, another add or remove happened and
                    // the loop runs again so that change is not lost.
                    current = System.Threading.Interlocked.CompareExchange<GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler>(ref this.chartLocateCredentialsHandler, combined, previous);
                }
                while ((object)current != (object)previous);
            }

            // Lock-free unsubscribe with the same retry loop as add. Removing a handler that was
            // never added leaves the list unchanged, and removing the last one sets the field to
            // null.
            remove
            {
                GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler previous;
                GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler current = this.chartLocateCredentialsHandler;
                do
                {
                    previous = current;
                    GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler combined = (GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<GrapeCity.ActiveReports.Chart.Designer.LocateCredentialsEventHandler>(ref this.chartLocateCredentialsHandler, combined, previous);
                }
                while ((object)current != (object)previous);
            }
        }

        #endregion

        private EventHandler dataSourceChangedHandler;

        private FetchEventHandler fetchDataHandler;

        private EventHandler reportStartHandler;

        private EventHandler reportEndHandler;

        private EventHandler pageStartHandler;

        private EventHandler pageEndHandler;

        private EventHandler dataInitializeHandler;

        private EventHandler printProgressHandler;

        private EventHandler printAbortedHandler;

        private EventHandler noDataHandler;

        private ParameterUIClosedHandler parameterUIClosedHandler;
        /// <summary>
        /// Constant required in the ActiveReports styles string
        /// </summary>
        private const string ACTIVEREPORTSSTYLES = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><ActiveReportsStyles></ActiveReportsStyles>";
        private string name="SectionReport1";

        private static readonly object _lock = new object();
        private static HashSet<Assembly> _assembliesFromConfig;
        /// <summary>
        /// ThreadStatic: each thread has its own copy, and it starts as null on every thread other
        /// than the one that first set it.
        /// </summary>
        [ThreadStatic] private static DDCssLib.StyleSheet globalStyleSheet;
        private bool masterReport;
        private GrapeCity.ActiveReports.Internal.FieldsCache _fieldsCache;

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionReport"/> class.
        /// </summary>
        public SectionReport()
            : this(CreateSectionDocument())
        {
            // Services are set up after the chained constructor has created the document, because
            // InitServices runs against this report's Document.
            InitServices();
            // NoPrinterUpdate is raised while the print handlers are wired and lowered straight
            // after, so attaching them does not go through the document's printer update; the two
            // assignments have to stay paired around the subscriptions.
            this.Document.NoPrinterUpdate = true;
            this.Document.PrintProgress += PrintProgressEventHandler;
            this.Document.PrintAborted += PrintAbortedEventHandler;
            this.Document.NoPrinterUpdate = false;
        }

        #region Members

        // The properties the Normal style sets: a style that sets them all needs no Normal parent.
        private static string[] baseStyles = Array.ConvertAll(DDCssLib.StyleSheet.NormalStyle.Split(';'), d => d.Split(':')[0].Trim());
        private bool initializing;
        internal static readonly IUiService UiService = new UiService();
        internal static readonly IWinFormsService WinFormsService = new WinFormsService();
        internal static readonly IRichTextService RichTextService = new RichTextService();
        internal static readonly IGdiChartRenderer GdiChartRenderer = new GdiChartRenderer();
        internal static readonly IOleObjectRenderer OleRenderer = new OleObject();
        internal static readonly ICustomControlRenderer CustomControlRenderer = new CustomControl();

        /// <summary>
        /// ThreadStatic: each thread has its own queue, which is null until that thread creates
        /// one.
        /// </summary>
        [ThreadStatic]
        private static Queue<bool> _masterReportQueue;
        /// <summary>
        /// The persisted layout version chooses the load path in LoadLayout(XmlReader, out
        /// ArrayList): 4.0 or higher uses LoadLayout2, and lower values use the older LoadXmlLayout
        /// followed by Validate.
        /// </summary>
        private decimal _xmlPersistVersion = 4.0M;
        private bool isSerializing = false;
        private bool _enableScriptDebugging;
        private ScriptReferences _scriptReferences;
        private IDictionary<string, object> _namesItems;
        private IList<string> m_scriptReferences;
        private string m_scriptGlobalCode;
        private string expressionErrorMessage;
        private string m_scriptLang = "VB";
        private CultureInfo _cultureInfo;
        private bool _isDirty = false;
        private bool _scriptUpdated = false;
        private GrapeCity.ActiveReports.Data.Internal.LocateCredentialsEventHandler dataLocateCredentialsHandler;
        private Action metricsProviderChangedHandler;

        private GrapeCity.ActiveReports.Drawing.ITextMetricsProvider _metricsProvider;

        private GrapeCity.ActiveReports.Data.FieldCollection calculatedFields;
        internal GrapeCity.ActiveReports.Internal.DelayedPageList delayedPages = null;

        private Action cancelCallback;

        private bool _disposed = false;

        private EventHandler disposedHandler;

        private ISite site;

        #region StyleSheet
        private GrapeCity.ActiveReports.SectionReportModel.StyleSheet styleSheet;
        internal DDCssLib.StyleSheet _styleSheet;
        #endregion

        #region PrintWidth
        /// <summary>
        /// Default print width in inches; the PrintWidth setter clamps negative values to zero.
        /// </summary>
        private float m_printWidth = 7.315f;
        #endregion

        private SectionCollection m_sections;

        #region Events
        private SectionEventHandler sectionAddedHandler;

        private SectionEventHandler sectionRemovedHandler;
        private SectionEventHandler sectionRemovingHandler;
        #endregion

        /// <summary>
        /// Gets the form's document.
        /// </summary>
        protected readonly GrapeCity.ActiveReports.Document.SectionDocument m_document;

        /// <summary>
        /// Zero means the page count is not limited; the MaxPages setter rejects negative values.
        /// </summary>
        internal long m_maxPages = 0;

        #region PageSettings
        private PageSettings m_pageSettings;
        #endregion

        #region Watermark
        private GrapeCity.ActiveReports.SectionReportModel.Picture m_watermark;
        private GrapeCity.ActiveReports.SectionReportModel.SizeModes m_watermarkSizeMode;
        private string m_watermarkPrintOnPages;
        #endregion

        #region UserData
        private object m_userData;
        #endregion

        #region Events
        private EventHandler layoutLoadedHandler;

        private EventHandler layoutLoadingHandler;
        #endregion

        internal GrapeCity.ActiveReports.Internal.ReportDataLayer m_dataLayer;
        internal GrapeCity.ActiveReports.Internal.BindingLayer m_bindingLayer;
        private bool m_bReportOutputReady = false;
        internal bool m_bCancelFlag = false;
        private GrapeCity.ActiveReports.SectionReportModel.Section m_detailSection = null;
        private GrapeCity.ActiveReports.Internal.ReportProcess m_process = null;
        private bool m_bIsSubReport;
        private System.Drawing.RectangleF m_pageOrigRect;
        private System.Drawing.RectangleF m_pageRect;
        private System.Drawing.RectangleF m_margRect;
        private System.Drawing.SizeF m_canvasSize;
        private int m_nCurPage = 0;
        private int m_nProcessedPageCount = 0;
        internal ReportState m_state = ReportState.Idle;
        internal GrapeCity.ActiveReports.Document.Section.Page m_page;
        private GrapeCity.ActiveReports.Document.Section.Page m_currentPage;

        private EventHandler initializationStartedHandler;

        private EventHandler<InitializationArgs> initializationCompletedHandler;

        internal GrapeCity.ActiveReports.Internal.ScriptEngine m_scriptEngine;

        private EventHandler dirtyChangedHandler;

        #region CachedState
        private string cachedParamQuery;
        #endregion

        #region cachedParams
        private GrapeCity.ActiveReports.SectionReportModel.ParameterCollection m_parameters;

        private DateTime runDateTime;
        #endregion

        private System.ComponentModel.Container reportComponents;
        private volatile License _license;
        private LicenseException _licenseError;

        #endregion

        #region Properties

        [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ResourceLocator ResourceLocator { get; set; }

        /// <summary>
        /// Holds collection of scripting references.
        /// </summary>
        [Browsable(false)]
        public ScriptReferences ScriptReferences { get { return _scriptReferences; } }

        #endregion

        /// <summary>
        /// Converts a value in inches to a value in centimeters.
        /// </summary>
        /// <param name="value">The report measurement unit value to convert (Inch).</param>
        /// <returns>An amount in centimeters.</returns>
        [LocalizedDescription("Desc_ActiveReport_InchToCm")]
        public static float InchToCm(float value)
        {
            // Multiplies by 2.54 centimeters per inch; for example, 8.5 inches becomes 21.59 cm.
            return value * 2.54F;
        }
        
        /// <summary>
        /// Converts a value in centimeters to a value in inches.
        /// </summary>
        /// <param name="value">The report measurement unit value to convert (Cm).</param>
        /// <returns>An amount in inches.</returns>
        [LocalizedDescription("Desc_ActiveReport_CmToInch")]
        public static float CmToInch(float value)
        {
            // Divides by 2.54; for example, 21.59 cm becomes 8.5 inches.
            return value / 2.54F;
        }

        /// <summary>
        /// Releases all resources used by this report.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already released resources, so finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets or sets the report's identifier.
        /// </summary>
        /// <example>
        /// Example of setting this property to override a section property in a generic (untyped) report instance.
        /// 
        /// <code lang="CS">
        /// Sub rpt_ReportStart(ByVal sender As Object,
        ///  ByVal eArgs As System.EventArgs) Handles rpt.ReportStart
        ///
        /// Dim se As GrapeCity.ActiveReports.Section = _
        ///   rpt.Sections("GroupHeader1")
        /// se.ForeColor = System.Drawing.Color.Red
        ///
        ///  End Sub
        /// </code>
        /// </example>
        [Browsable(false)]
        public string Name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        /// <summary>
        /// Gets/sets the style sheet for the report
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("Desc_ActiveReport_StyleSheet")]
        public GrapeCity.ActiveReports.SectionReportModel.StyleSheet StyleSheet
        {
            get
            {
                // Both style sheet objects are created on first access. The inner DDCssLib sheet
                // has to exist before the wrapper, because the wrapper is built from it.
                if (_styleSheet == null)
                {
                    _styleSheet = new DDCssLib.StyleSheet(true);
                }
                if (styleSheet == null)
                    styleSheet = new SectionReportModel.StyleSheet(_styleSheet);

                return styleSheet;
            }
            private set
            {
                styleSheet = value;
                // Any cached style data is dropped so that the next use is worked out from the new
                // sheet.
                InvalidateStyles();
            }
        }

        /// <summary>
        /// Gets the version number of the current instance of AR.
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_Version")]
        public string Version
        {
            get
            {
                return "19.0.1.0";
            }
        }

        [LocalizedDescription("Desc_ActiveReport_PrintWidth")]
        [System.ComponentModel.Category("Behavior")]
        [DefaultValueResource("DefaultSectionReportPrintWidth", typeof(float))]
        public float PrintWidth
        {
            get
            {
                return m_printWidth;
            }
            set
            {
                m_printWidth = value;
                // Negative widths are stored as 0; for example, setting -1.5 leaves PrintWidth at
                // 0.
                if (m_printWidth < 0)
                    m_printWidth = 0;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Returns the <see cref="SectionCollection"/> object containing this report's <see cref="Section"/> objects.
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_Sections")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public SectionCollection Sections
        {
            get
            {
                return m_sections;
            }
        }

        /// <summary>
        /// Gets the paginated <see cref="GrapeCity.ActiveReports.Document.SectionDocument"/> object.
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_Document")]
        [Category("Data")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GrapeCity.ActiveReports.Document.SectionDocument Document
        {
            get
            {
                return m_document;
            }
        }

        [DefaultValue(CompatibilityModes.GDI)]
        [LocalizedDescription("Desc_ActiveReport_CompatibilityMode")]
        [Category("Behavior")]
        public CompatibilityModes CompatibilityMode
        {
            get
            {
                return Document.CompatibilityMode;
            }
            set
            {
                Document.CompatibilityMode = value;
                InitServices();
            }
        }

        /// <summary>
        /// Resolver for custom fonts.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFontResolver FontResolver
        {
            get { return Document.FontResolver; }
            set { Document.FontResolver = value; }
        }
        
        [DefaultValue(0)]
        [LocalizedDescription("Desc_ActiveReport_MaxPages")]
        [Category("Behavior")]
        public long MaxPages
        {
            get
            {
                return m_maxPages;
            }
            set
            {
                // The report is marked dirty before the range check, so a rejected negative value
                // still sets IsDirty while m_maxPages stays unchanged.
                IsDirty = true;
                if (value < 0)
                    throw new ArgumentException(Resources.ARException1, Resources.ARException2);
                m_maxPages = value;
            }
        }

        /// <summary>
        /// Gets an object containing available <see cref="GrapeCity.ActiveReports.Data.Field"/> objects for this report.
        /// </summary>
        [Browsable(false), LocalizedDescription("Desc_ActiveReport_Fields"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GrapeCity.ActiveReports.Data.FieldCollection Fields
        {
            get
            {
                // The credentials looked up for the current DataSource are passed to the data
                // layer, so each read of Fields can query the source again.
                TryGetCredentials(DataSource, "Report", out string login, out string password);
                return m_dataLayer.GetFields(login, password);
            }
        }

        /// <summary>
        /// Gets an object containing custom <see cref="GrapeCity.ActiveReports.Data.Field"/> objects for this report.
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_CalculatedFields")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GrapeCity.ActiveReports.Data.FieldCollection CalculatedFields
        {
            get
            {
                return calculatedFields;
            }
        }

        /// <summary>
        /// Returns a <see cref="GrapeCity.ActiveReports.PageSettings"/> object representing the report's page settings.
        /// </summary>
        [Browsable(false), LocalizedDescription("Desc_ActiveReport_PageSettings")]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PageSettings PageSettings
        {
            get
            {
                return m_pageSettings;
            }
            set
            {
                m_pageSettings = value;
            }
        }

        #region Script
        [Browsable(false), LocalizedDescription("Desc_ActiveReport_Script")]
        [Category("Data")]
        public string Script
        {
            get
            {
                return m_script;
            }
            set
            {
                m_script = value;
                // Changing the script text clears the compiled state so the engine cannot keep
                // running the old code; _scriptUpdated records the change as well.
                if (m_scriptEngine != null)
                {
                    m_scriptEngine.Clear();
                }
                IsDirty = true;
                _scriptUpdated = true;
            }
        }
        #endregion

        #region Script
        /// <summary>
        /// Sets a value that indicates whether scripting allows debugging
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [LocalizedDescription("Desc_ActiveReport_EnableScriptDebugging")]
        public bool EnableScriptDebugging
        {
            get
            {
                return _enableScriptDebugging;
            }
            set
            {
                _enableScriptDebugging = value;
                // The debugging setting affects how scripts are built, so the engine is cleared
                // and rebuilds with the new setting.
                if (m_scriptEngine != null)
                {
                    m_scriptEngine.Clear();
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs the report in synchronous mode using the default printer.
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_Run")]
        public void Run()
        {
            Run(false);
        }

        /// <summary>
        /// Returns all available data fields,including calculated, for this report.
        /// </summary>
        /// <returns>returns the collection of all available <see cref="GrapeCity.ActiveReports.Data.Field"/> objects.</returns>
        /// <example>
        /// This example illustrates how to export data in active report to a csv file,  using the AllFields command.
        /// To run the example, paste the code into the code for the page that has the report in it: <code lang="VB">
        /// Public Sub ExportDataToCSV(ByVal fileName As String)
        ///    Dim counter As Integer
        ///    Dim writer As New IO.StreamWriter(fileName)
        ///    If writer IsNot Nothing Then
        ///        writer.Write("File of data fields for the " & rpt.Name & " report." & vbCrLf)
        ///        ' Add the AllFields.Count to count of data fields exported.
        ///        For Fldnum As Integer = 0 To   (rpt.Fields.Count - 1)
        ///            writer.Write(rpt.Fields(Fldnum).Name & vbTab & _
        ///            Replace(rpt.Fields(Fldnum).Value, vbTab, " ") & vbCrLf)
        ///        Next
        ///        ' Log the number of data fields exported in the Immediate window.
        ///        Debug.Print("Exported " & _
        ///        (rpt.Fields.Count).ToString & "=data fields." & vbCrLf)
        ///        writer.Flush()
        ///        writer.Close()
        ///    End If
        ///
        ///End Function
        /// </code>
        /// </example>
        public GrapeCity.ActiveReports.Data.FieldCollection AllFields()
        {
            // With no calculated fields, the data layer's own collection is returned as it is.
            // Otherwise a clone is filled, so adding calculated fields never changes the
            // collection that Fields returns.
            if (calculatedFields.Count == 0)
                return Fields;

            // Fields is read once for the clone; every read of Fields calls the data layer again.
            var res = Fields.Clone();
            for (int i = 0; i < calculatedFields.Count; i++)
                res.Add(calculatedFields[i]);

            return res;
        }

        #region Watermark
        /// <summary>
        /// Gets or sets the image displayed as the report's watermark.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [TypeConverter(typeof(GrapeCity.ActiveReports.Internal.ImageConverter))]
        [LocalizedDescription("Desc_ActiveReport_Watermark")]
        [Editor("GrapeCity.ActiveReports.Design.ArDesigner.TypeEditors.ImageUIEditor, VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public GrapeCity.ActiveReports.Document.Drawing.Image Watermark
        {
            get
            {
                if (m_watermark != null)
                    return m_watermark.Image;

                return null;
            }
            set
            {
                IsDirty = true;
                // The watermark Picture is created lazily and tied to this report. ResetWatermark
                // sets it back to null, so the getter then returns null.
                if (m_watermark == null)
                    m_watermark = new GrapeCity.ActiveReports.SectionReportModel.Picture() { m_theReport = this };

                m_watermark.Image = value;
            }
        }

        public virtual void ResetWatermark()
        {
            m_watermark = null;
            IsDirty = true;
        }

        /// <summary>
        /// Indicates a region of the report to align a watermark image with.
        /// </summary>
        [System.ComponentModel.DefaultValue(PictureAlignment.Center)]
        [LocalizedDescription("Desc_ActiveReport_WatermarkAlignment")]
        [Category("Appearance")]
        public PictureAlignment WatermarkAlignment
        {
            get
            {
                return m_watermarkAlignment;
            }
            set
            {
                m_watermarkAlignment = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Indicates how an image is to be aligned within a report.
        /// </summary>
        [System.ComponentModel.DefaultValue(SizeModes.Clip)]
        [LocalizedDescription("Desc_ActiveReport_WatermarkSizeMode")]
        [Category("Appearance")]
        public SizeModes WatermarkSizeMode
        {
            get
            {
                return m_watermarkSizeMode;
            }
            set
            {
                m_watermarkSizeMode = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Comma-delimited list of pages on which to print the watermark, ranging from 1 and up. A dash can 
        /// be used for a range of pages (1-5) and a colon can be used to repeat the watermark multiple times per page.
        /// See <see cref="GrapeCity.ActiveReports.Rendering.Graphics.Interfaces.IImage.SizeMode"/> value for image alignment.
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_WatermarkPrintOnPages")]
        [Category("Appearance")]
        public string WatermarkPrintOnPages
        {
            get
            {
                return m_watermarkPrintOnPages;
            }
            set
            {
                m_watermarkPrintOnPages = value;
                IsDirty = true;
            }
        }
        #endregion

        /// <summary>
        /// Gets the report that called this report if it is a sub report.
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_ParentReport")]
        [Category("Data")]
        [Browsable(false)]
        public SectionReport ParentReport
        {
            get
            {
                if (m_process == null)
                    return null;
                return m_process.m_parentReport as SectionReport;
            }
        }

        #region UserData
        /// <summary>
        /// Allows to attach and eventually retrieve custom data from the report
        /// instance.
        /// </summary>
        [DefaultValue(null)]
        [TypeConverter(typeof(StringConverter))]
        [LocalizedDescription("Desc_ActiveReport_UserData")]
        [Category("Data")]
        public object UserData
        {
            get { return m_userData; }
            set { m_userData = value; }
        }
        #endregion

        #region NamedObjects
        /// <summary>
        /// Allow register object with user defined name for the report
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_AddNamedItem")]
        public void AddNamedItem(string objectName, object objectReference)
        {
            // An empty name is rejected with ArgumentNullException, the same exception type as a
            // null name.
            if (string.IsNullOrEmpty(objectName))
            {
                throw new ArgumentNullException("objectName");
            }
            if (objectReference == null)
            {
                throw new ArgumentNullException("objectReference");
            }
            if (_namesItems == null)
                _namesItems = new Dictionary<string, object>();
            // Dictionary.Add throws ArgumentException if the name is already registered, so each
            // name can be added only once until ResetScripts clears the set.
            _namesItems.Add(objectName, objectReference);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resets all scripting data
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_ResetScripts")]
        public void ResetScripts()
        {
            // Clears named items, both reference lists, engine state, global code and the external
            // assembly list. The reference collection is rebuilt for the current script language
            // instead of being set to null, so ScriptReferences never returns null after a reset.
            _namesItems = null;
            _scriptReferences = GrapeCity.ActiveReports.ScriptReferences.Create(m_scriptLang);
            m_scriptReferences = null;

            if (m_scriptEngine != null)
            {
                m_scriptEngine.Clear();
            }

            m_scriptGlobalCode = null;
            _externalAssemblyList.Clear();
        }

        /// <summary>
        /// Adds an additional scripting code. Method is used of extending client functionality with custom code.
        /// </summary>
        /// <example>
        /// For example:
        /// <code>
        /// rpt.AddCode("public class SectTest{private int a = 5;public bool Test(int val){if(val == a)return true;return false}}")
        /// </code>
        /// </example>
        /// <param name="script"></param>
        [LocalizedDescription("Desc_ActiveReport_AddCode")]
        public void AddCode(string script)
        {
            // Each block is appended with a "\n\r" separator. Repeated calls add up until
            // ResetScripts sets the code back to null.
            m_scriptGlobalCode = m_scriptGlobalCode + script + "\n\r";
        }

        /// <summary>
        /// Adds a scripting reference to the colelction.
        /// </summary>
        /// <param name="scriptRef">Reference to add.</param>
        [LocalizedDescription("Desc_ActiveReport_AddScriptReference")]
        public void AddScriptReference(string scriptRef)
        {
            if (m_scriptReferences == null)
                m_scriptReferences = new List<string>();

            m_scriptReferences.Add(scriptRef);
        }

        /// <summary>
        /// Script language
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Design.LanguageConverter))]
        [DefaultValueResource("DefaultSectionReportScriptLanguage", typeof(string))]
        [LocalizedDescription("Desc_ActiveReport_ScriptLanguage")]
        [Category("Behavior")]
        public string ScriptLanguage
        {
            get
            {
                return m_scriptLang;
            }
            set
            {
                SetScriptLanguage(value);
            }
        }

        /// <summary>
        /// Saves the styles from this report instance into a target XML file.
        /// </summary>
        /// <param name="fileName">The filename to save the styles to.</param>
        [LocalizedDescription("Desc_ActiveReport_SaveStyles")]
        public void SaveStyles(string fileName)
        {
            // The file is written as UTF-16 (Encoding.Unicode), and the using block closes the
            // file when saving ends.
            using (XmlTextWriter xmlWriter = new XmlTextWriter(fileName, Encoding.Unicode))
            {
                SaveStyles(xmlWriter);
            }
        }

        /// <summary>
        /// Saves the styles from this report instance into an already open Stream.
        /// </summary>
        /// <param name="outStream">Stream where should be report styles saved.</param>
        [LocalizedDescription("Desc_ActiveReport_SaveStyles")]
        public void SaveStyles(Stream outStream)
        {
            if (outStream == null)
            {
                throw new ReportException(Resources.Desc_ActiveReport_StreamIsNull);
            }

            // Neither the writer nor the StreamWriter is disposed here, so the caller's stream is
            // not closed by this method.
            XmlTextWriter xmlWriter = new XmlTextWriter(new StreamWriter(outStream, Encoding.Unicode));
            SaveStyles(xmlWriter);
        }

        /// <summary>
        /// Loads styles into ActiveReport instance from target XML file.
        /// </summary>
        /// <param name="fileName"></param>
        [LocalizedDescription("Desc_ActiveReport_LoadStyles")]
        public void LoadStyles(string fileName)
        {
            using (XmlTextReader xmlReader = new XmlTextReader(fileName))
            {
                // A null XmlResolver stops the reader from resolving external entities or DTDs
                // referenced by the style file.
                xmlReader.XmlResolver = null;
                LoadStyles(xmlReader);
            }
        }

        /// <summary>
        /// Loads styles into ActiveReport instance from already open stream.
        /// </summary>
        /// <param name="inStream"></param>
        [LocalizedDescription("Desc_ActiveReport_LoadStyles")]
        public void LoadStyles(Stream inStream)
        {
            // The stream is read as UTF-16 unless a byte order mark says otherwise (detection is
            // on). leaveOpen true means disposing the reader does not close the caller's stream.
            using (XmlTextReader xmlReader = new XmlTextReader(new StreamReader(inStream, Encoding.Unicode, true, 4096, true)))
            {
                xmlReader.XmlResolver = null;
                LoadStyles(xmlReader);
            }
        }

        /// <summary>
        /// Saves the report layout to the target XML writer.
        /// </summary>
        /// <param name="writer">XmlWriter object to report layout save to.</param>
        [LocalizedDescription("Desc_ActiveReport_SaveLayout")]
        public void SaveLayout(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ReportException("Can't save report layout. Output writer is null");
            }

            XmlDocument doc = new XmlDocument();
            SaveXmlLayout(doc);

            doc.Save(writer);
        }

        /// <summary>
        /// Loads a report layout with a specified type and a specified resource name.
        /// </summary>
        /// <param name="type">Type of the report object from which layout should be loaded.</param>
        /// <param name="resourceName">Manifest resource name.</param>
        [LocalizedDescription("Desc_ActiveReport_LoadLayout")]
        public void LoadLayout(Type type, string resourceName)
        {
            Stream stream = null;
            // Splitting is used only to count the segments: a name that contains a dot is first
            // tried as a fully qualified manifest resource name.
            string[] strName = resourceName.Split('.');

            #region Determining the assembly name of the specified type, if the name of the assembly have more than two segments
            if (strName.Length >= 2)
            {
                stream = type.Module.Assembly.GetManifestResourceStream(resourceName);
            }
            #endregion

            #region Trying to load stream if the preceding section does not load the appropriate stream
            if (stream == null)
            {
                // If the name starts with the type's namespace, that prefix plus its dot is
                // removed and the rest is looked up relative to the type's namespace. For example,
                // with namespace "A.B", "A.B.R.rpx" is looked up as "R.rpx".
                if (type.Namespace != null && resourceName.StartsWith(type.Namespace))
                {
                    // right type and namespace, wrong assembly name
                    stream = type.Module.Assembly.GetManifestResourceStream(type, resourceName.Substring(type.Namespace.Length + 1));
                }
                else
                {
                    // right type, wrong assembly & namespace name
                    stream = type.Module.Assembly.GetManifestResourceStream(type, resourceName);
                    // As a last step, the first dot-separated segment is dropped and the rest is
                    // looked up relative to the type's namespace. For example, "X.R.rpx" becomes
                    // "R.rpx".
                    if (stream == null)
                    {
                        // namespace & assembly wrong
                        stream = type.Module.Assembly.GetManifestResourceStream(type, resourceName.Substring(resourceName.IndexOf('.') + 1));
                    }
                }
            }
            #endregion

            if (stream == null)
                throw new ReportException(string.Format("Can't load report layout - resource \"{0}\" is not available (check if renamed, moved, or deleted).", resourceName));
            // The resource stream is disposed after loading, whichever lookup found it.
            using (stream)
            {
                LoadLayout(stream);
            }
        }

        /// <summary>
        /// Loads report layout from the target XML reader.
        /// </summary>
        /// <param name="reader">XmlReader object to load report layout from.</param>
        [LocalizedDescription("Desc_ActiveReport_LoadLayout")]
        public void LoadLayout(XmlReader reader)
        {
            LoadLayout(reader, out ArrayList _);
        }

        /// <summary>
        /// Loads report layout from the target XML reader and return an ArrayList of errors.
        /// </summary>
        /// <param name="reader">XmlReader object to load report layout from.</param>
        /// <param name="errors">ArrayList of errors.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LocalizedDescription("Desc_ActiveReport_LoadLayout")]
        public void LoadLayout(XmlReader reader, out ArrayList errors)
        {
            if (reader == null)
            {
                throw new ReportException("Can't load report layout - IO reader is null.");
            }
            
            // LayoutLoading is raised before any XML is read. If loading throws, LayoutLoaded is
            // never raised.
            OnLayoutLoading(EventArgs.Empty);
            XmlDocument doc = LoadXmlDoc(reader);

            // Only a file-scheme base URI sets the resource locator, and it uses the directory of
            // the layout file, so relative resources resolve next to it. Readers with no URI or a
            // non-file URI leave the locator as it is.
            if (!string.IsNullOrEmpty(reader.BaseURI) && Uri.TryCreate(reader.BaseURI, UriKind.RelativeOrAbsolute, out var uri) && uri.Scheme == "file")
            {
                var directory = new FileInfo(uri.LocalPath).Directory?.FullName;
                SetResourceLocatorUri(directory, true);
            }

            // A default locator is created only if none was set by the caller or by the file-path
            // step above.
            if (ResourceLocator == null)
                ResourceLocator = new DefaultResourceLocator();

            if (_xmlPersistVersion >= 4M)
            {
                errors = LoadLayout2(doc);
            }
            else
            {
                LoadXmlLayout(doc, NeedsNameCheck);

                errors = Validate();
            }
            OnLayoutLoaded(EventArgs.Empty);
        }

        #endregion

        #region Properties

        /// <summary>
        /// A DataMember for the report
        /// </summary>
        [LocalizedDescription("Desc_ActiveReport_DataMember")]
        [Category("Data")]
        [Editor("GrapeCity.ActiveReports.Design.ArDesigner.TypeEditors.DataMemberUIEditor, VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public string DataMember
        {
            get { return GetDataMember(); }
            set { SetDataMember(value); }
        }
        #endregion
	}
}
