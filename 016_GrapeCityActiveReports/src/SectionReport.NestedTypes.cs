/*
 * Defines the nested types and helper members of the section report class, along with the report
 * exception types. Initialization follows the ISupportInitialize pair: BeginInit clears the style
 * sheet and sets the initializing flag, setters such as MasterReport then take values as given,
 * and EndInit puts the master-report flag onto a shared queue whose single entry decides the value
 * passed to the completed handler. Cloning saves the layout to a memory stream, loads it into the
 * new report, and then copies script code, references, named items and data binding. Smaller
 * helpers check identifier syntax, find names already used by sections or controls, obtain the
 * license, and supply default printer, text-metrics and script-compilation services.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Core.Scripting;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.Printing;
using GrapeCity.ActiveReports.SectionReportModel;
using PageOrientation = GrapeCity.ActiveReports.Document.Section.PageOrientation;
using SectionDocument = GrapeCity.ActiveReports.Document.SectionDocument;

namespace GrapeCity.ActiveReports
{
        /// <summary>
        /// Base class for section reports.
        /// </summary>
        [Designer("GrapeCity.ActiveReports.Design.ArDesigner.ReportDesigner.ReportDesigner, VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", typeof(System.ComponentModel.Design.IRootDesigner))]
        [DesignerSerializer("GrapeCity.ActiveReports.Serializer.ReportCodeDomSerializer, VELROVEX.ActiveReports.Serializer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
        [RootDesignerSerializer("GrapeCity.ActiveReports.Serializer.ReportRootCodeDomSerializer, VELROVEX.ActiveReports.Serializer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design", true)]

        public partial class SectionReport : MarshalByRefObject, IComponent, IDisposable, IStyleSheetProvider, ISupportInitialize, ICloneable
        {
            #region Events
            /// <summary>
            /// Delegate for the FetchData event.
            /// </summary>
            public delegate void FetchEventHandler(object sender, FetchEventArgs eArgs);

            /// <summary>
            /// Delegate for the ParameterUIClosed event.
            /// </summary>
            public delegate void ParameterUIClosedHandler(object sender, bool cancelled);
            #endregion

            #region Properties
            /// <summary>
            /// Returns the assigned culture if there is one; otherwise returns a clone of the
            /// thread's current culture, so a caller can change the result without touching the
            /// thread's culture.
            /// </summary>
            internal System.Globalization.CultureInfo GetCurrentCulture()
            {
                return _cultureInfo ?? (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
            }

            /// <summary>
            /// A null report counts as not running, and only the InProgress state counts as
            /// running; Idle and Completed both return false.
            /// </summary>
            internal static bool IsRunning(SectionReport report)
            {
                return report != null && ReportState.InProgress == report.m_state;
            }
            #endregion

            /// <summary>
            /// The event arguments used by the FetchData event..
            /// </summary>
            public class FetchEventArgs : EventArgs
            {
                /// <summary>
                /// Set by the constructor; the public setter below lets a handler change it later.
                /// </summary>
                private bool eof;

                /// <summary>
                /// Initializes a new instance of the SectionReport.FetchEventArgs class.
                /// </summary>
                /// <param name="eof">Indicates whether the end of the data has been reached.</param>
                public FetchEventArgs(bool eof)
                {
                    this.eof = eof;
                }

                /// <summary>
                /// Indicates whether the end of the data has been reached.
                /// </summary>
                public bool EOF
                {
                    get { return eof; }
                    set { eof = value; }
                }
            }

            /// <summary>
            /// Indicates the progress of report generation.
            /// </summary>
            public enum ReportState
            {
                /// <summary>
                /// Report has not yet been run.
                /// </summary>
                Idle,

                /// <summary>
                /// Report is running.
                /// </summary>
                InProgress,

                /// <summary>
                /// Report has completed.
                /// </summary>
                Completed
            }

            /// <summary>
            /// Specifies the report formats supported by ActiveReports.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "type from version 4.*")]
            public enum RpxFormat
            {
                /// <summary>
                /// The Arnet report layout format.
                /// </summary>
                Arnet,

                /// <summary>
                /// The Arnet3 report layout format.
                /// </summary>
                Arnet3
            }

            /// <summary>
            /// The argument must not be null, because reading Length on null throws. For example,
            /// "_a1" passes, while "1a" fails on its first character and "a b" fails on the space.
            /// An empty string returns false before the loop runs.
            /// </summary>
            internal static bool ValidateNameSyntax(string baseName)
            {
                // string must be fully qualified (no leading or trailing spaces, tabs, etc.)
                if (baseName.Length == 0)
                    return false;

                for (int i = 0; i < baseName.Length; i++)
                {
                    char currentChar = baseName[i];
                    // The category is computed once per character because both branches test it
                    // several times.
                    var currentCategory = char.GetUnicodeCategory(currentChar);

                    if (i == 0)
                    {
                        // first character must be a letter, a letter number or an underscore
                        if (char.IsLetter(currentChar) || currentCategory == UnicodeCategory.LetterNumber || currentChar == '_')
                            continue;
                    }
                    else
                    {
                        // remaining characters must be letters, digits, underscores, connectors, combining marks or format characters.
                        if (char.IsLetterOrDigit(currentChar) || currentChar == '_' || currentCategory == UnicodeCategory.ConnectorPunctuation || currentCategory == UnicodeCategory.LetterNumber || currentCategory == UnicodeCategory.SpacingCombiningMark || currentCategory == UnicodeCategory.NonSpacingMark || currentCategory == UnicodeCategory.DecimalDigitNumber || currentCategory == UnicodeCategory.Format)
                            continue;
                    }

                    // the character is not allowed in a name
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Indicates whether the control is initializing at report design time and should not be evaluated.
            /// </summary>
            [Browsable(false)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public bool Initializing => initializing;

            /// <summary>
            /// The master-report queue is cleared only on the first BeginInit of a report that has
            /// no sections yet. A repeated BeginInit while already initializing leaves the queue
            /// alone.
            /// </summary>
            void ISupportInitialize.BeginInit()
            {
                if (!initializing)
                {
                    var s = Sections;
                    if (s != null && s.Count == 0)
                        CurrentMasterReportQueue.Clear();
                }
                // The handler stored in initializationStartedHandler is raised here, before the style
                // sheet is cleared and before Initializing becomes true.
                EventHandler beginInit = initializationStartedHandler;
                beginInit?.Invoke(this, EventArgs.Empty);
                // The style sheet is emptied on each BeginInit, so styles are rebuilt by whatever
                // runs between BeginInit and EndInit.
                StyleSheet.Clear();
                initializing = true;
            }

            /// <summary>
            /// Does nothing unless BeginInit ran first. The flag is cleared before validation, so
            /// the completed handler already sees Initializing as false.
            /// </summary>
            void ISupportInitialize.EndInit()
            {
                if (initializing)
                {
                    initializing = false;

                    // Raises a ReportException when _masterReportQueue is null, before anything is
                    // enqueued.
                    if (_masterReportQueue == null)
                        throw new ReportException(Resources.MasterReportException);

                    // This report's flag is added after any entries already in the queue;
                    // ValidateInheritance then requires that it is the only entry.
                    CurrentMasterReportQueue.Enqueue(masterReport);

                    bool useLocalDetail = ValidateInheritance();

                    EventHandler<InitializationArgs> endInit = initializationCompletedHandler;
                    endInit?.Invoke(this, new InitializationArgs(useLocalDetail));
                }
            }

            /// <summary>
            /// Indicates whether to use local version of a shared detail
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            [LocalizedDescription("Desc_ActiveReport_MasterReport")]
            public bool MasterReport
            {
                get
                {
                    return masterReport;
                }
                set
                {
                    // While initializing, the value is stored exactly as given. Outside
                    // initialization, the value is forced to false when there is no site or when
                    // the site's ToString matches the fixed designer-site string; any other site
                    // keeps the value.
                    if (initializing)
                    {
                        masterReport = value;
                    }
                    else
                    {
                        if (((IComponent)this).Site == null)
                        {
                            masterReport = false;
                        }
                        else if (!(((IComponent)this).Site.ToString() == "GrapeCity.ActiveReports.Design.DesignerHost.DesignSite"))
                        {
                            masterReport = value;
                        }
                        else
                        {
                            masterReport = false;
                        }
                    }
                }
            }

            /// <summary>
            /// Suppose the queue holds [true]: Dequeue returns true, the queue is left empty and
            /// the result is false. If it holds [false], false is put back and the result is true.
            /// With two or more entries, the queue is cleared before the exception is thrown, so
            /// the next initialization starts from an empty queue.
            /// </summary>
            private static bool ValidateInheritance()
            {
                int masterReportQueueCount = CurrentMasterReportQueue.Count;
                if (masterReportQueueCount > 1)
                {
                    CurrentMasterReportQueue.Clear();
                    throw new ReportException(Resources.MasterReportException);
                }

                if (CurrentMasterReportQueue.Dequeue())
                    return false;

                CurrentMasterReportQueue.Enqueue(false);
                return true;
            }

            /// <summary>
            /// This property is reserved for future use.
            /// </summary>
            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public Container Components => reportComponents ?? (reportComponents = new Container());

            /// <summary>
            /// Compares names without regard to case by lowercasing both sides with the invariant
            /// culture. An empty component name never counts as a duplicate. The search covers each
            /// section's name and the name of every control in each section, and returns on the
            /// first match.
            /// </summary>
            internal bool IsDuplicateName(IComponent component)
            {
                // find the component's name
                string name = GetComponentName(component).ToLower(CultureInfo.InvariantCulture);
                if (name == string.Empty)
                {
                    return false;
                }

                foreach (Section section in Sections)
                {
                    string testName = section.Name;
                    // A null section or control name stays null after this check, so it can never
                    // equal the lowercased non-empty name.
                    if (testName != null)
                    {
                        testName = testName.ToLower(CultureInfo.InvariantCulture);
                    }
                    if (testName == name)
                    {
                        return true;
                    }
                    foreach (ARControl control in section.Controls)
                    {
                        testName = control.Name;
                        if (testName != null)
                        {
                            testName = testName.ToLower(CultureInfo.InvariantCulture);
                        }
                        if (testName == name)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// A LicenseException is caught and stored rather than rethrown; in that case _license
            /// is not assigned here.
            /// </summary>
            private void ValidateLicense()
            {
                try
                {
                    _license = GetLicense(this);
                }
                catch (LicenseException exception)
                {
                    _licenseError = exception;
                }
            }

            /// <summary>
            /// A trial license does not count as licensed here, even when the provider accepts it.
            /// </summary>
            private bool IsLicensed => GrapeCity.ActiveReports.Internal.ReportLicenseProvider.IsLicensed(_license) && !GrapeCity.ActiveReports.Internal.ReportLicenseProvider.IsTrial(_license);

            private System.ComponentModel.License GetLicense(object obj)
            {
                System.ComponentModel.License license = null;
                // LicenseManager.Validate throws LicenseException when no valid license is found;
                // the lambda captures the result in the local so it can be returned after the
                // assert helper finishes.
                AssertionHelper.ExecuteWithMemberAccessAssert(_ => license = LicenseManager.Validate(typeof(SectionReport), obj));
                return license;
            }

            /// <summary>
            /// Returns an empty list when the report has at least one section. When Sections is
            /// null or empty, it returns a single message.
            /// </summary>
            private ArrayList Validate()
            {
                var errors = new ArrayList();
                if (Sections == null || Sections.Count == 0)
                {
                    errors.Add("Report does not contain sections");
                }
                return errors;
            }

            object ICloneable.Clone()
            {
                // Always creates a plain SectionReport, so cloning an instance of a derived report
                // through this interface still returns the base type.
                var clone = new SectionReport();
                Clone(clone);
                return clone;
            }

            /// <summary>
            /// Copies the layout and settings of this report into the specified report.
            /// </summary>
            /// <param name="clone">The report that receives the copy.</param>
            protected void Clone(SectionReport clone)
            {
                // The copy is made by saving this report's layout to a stream and loading it back,
                // instead of copying objects member by member.
                using (var stream = new MemoryStream())
                {
                    bool isDirty = IsDirty;
                    try
                    {
                        SaveLayout(stream);
                    }
                    finally
                    {
                        // Restored in finally, so saving the layout leaves this report's dirty
                        // flag as it was even if SaveLayout throws.
                        IsDirty = isDirty;
                    }
                    // The stream must be rewound, or LoadLayout would start reading at the end of
                    // the data just written.
                    stream.Position = 0;

                    // The locator, font resolver and credentials handler are assigned before
                    // LoadLayout, so the load runs with the same services as this report.
                    clone.ResourceLocator = ResourceLocator;
                    clone.FontResolver = FontResolver;
                    clone.chartLocateCredentialsHandler = chartLocateCredentialsHandler;
                    clone.LoadLayout(stream);
                    clone._externalAssemblyList.AddRange(_externalAssemblyList);

                    if (_namesItems != null)
                    {
                        foreach (KeyValuePair<string, object> namedItem in _namesItems)
                        {
                            clone.AddNamedItem(namedItem.Key, namedItem.Value);
                        }
                    }

                    if (!string.IsNullOrEmpty(m_scriptGlobalCode))
                    {
                        clone.AddCode(m_scriptGlobalCode);
                    }

                    if (_scriptReferences != null)
                    {
                        foreach (string customNamespace in _scriptReferences.CustomNamespaces)
                        {
                            clone._scriptReferences.CustomNamespaces.Add(customNamespace);
                        }
                    }

                    if (m_scriptReferences != null && m_scriptReferences.Count > 0)
                    {
                        // A new list is built, so later changes to either report's script
                        // references do not affect the other.
                        clone.m_scriptReferences = new List<string>(m_scriptReferences);
                    }

                    clone.Name = Name;
                    clone.DataSource = DataSource;
                    clone.DataMember = DataMember;
                    clone.EnableScriptDebugging = EnableScriptDebugging;
                }
            }

            /// <summary>
            /// NoInlining keeps the serializable document's creation inside its own call, so a
            /// failure there is raised within this try block and leads to the plain SectionDocument
            /// fallback.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private static SectionDocument CreateSectionDocument()
            {
                try
                {
                    return CreateSerializableSectionDocument();
                }
                catch (Exception)
                {
                    // Any exception is swallowed, and the caller gets a non-serializable document
                    // instead.
                    return new SectionDocument();
                }
            }

            [Serializable]
            private class SerializableSectionDocument : SectionDocument, ISerializable
            {
                public SerializableSectionDocument()
                {
                }

                protected SerializableSectionDocument(SerializationInfo info, StreamingContext context)
                    : base(info, context)
                {
                }

                /// <summary>
                /// The explicit interface implementation passes straight to the base class's
                /// GetObjectData, and callers must hold the serialization-formatter permission.
                /// </summary>
                [SecurityCritical]
                [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
                void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
                {
                    GetObjectData(info, context);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private static SectionDocument CreateSerializableSectionDocument()
            {
                return new SerializableSectionDocument();
            }

            /// <summary>
            /// Passes the result of ValidateInheritance to the initialization-completed handler.
            /// </summary>
            internal sealed class InitializationArgs : EventArgs
            {
                private readonly bool useLocalDetail;

                public InitializationArgs(bool useLocalDetail)
                {
                    this.useLocalDetail = useLocalDetail;
                }

                public bool UseLocalDetail => useLocalDetail;
            }

            private sealed class FontResolverMetricsFactory : IMetricsProvider
            {
                private readonly Func<IFontResolver> _fonts;

                public FontResolverMetricsFactory(Func<IFontResolver> fonts)
                {
                    _fonts = fonts;
                }

                /// <summary>
                /// The resolver is fetched through the delegate on each call, so a resolver
                /// assigned after construction is still used. When the delegate returns null, the
                /// global font set is used instead.
                /// </summary>
                public ITextMetricsProvider CreateMetricsProvider()
                {
                    IFontResolver fontResolver = _fonts();
                    IFontsFactory fontsFactory = fontResolver == null
                        ? GlobalFonts.Fonts
                        : new FontResolverFontsFactory(fontResolver);
                    return new TextMetricsProvider(fontsFactory, new TextMetricsProvider.TextSettings { LineBreaking = SettingsExtensions.LineBreaking });
                }
            }

            private sealed class DefaultPrinterService : IPrinterService
            {
                /// <summary>
                /// A single shared instance; the private constructor stops any other instance from
                /// being created.
                /// </summary>
                public static readonly IPrinterService Instance = new DefaultPrinterService();

                private DefaultPrinterService()
                {
                }

                /// <summary>
                /// A Custom paper kind yields an empty size, whose zero width triggers the fallback
                /// below. Any known kind whose calculated width or height is zero also falls back
                /// to the explicit PaperWidth and PaperHeight.
                /// </summary>
                public PrinterPageSettings ApplyPrinterSettings(PageSettings pageSettings)
                {
                    SizeF paperSize = pageSettings.PaperKind == PaperKind.Custom
                        ? SizeF.Empty
                        : PageSettings.CalcKnownPaperSize(pageSettings.PaperKind);
                    if (paperSize.Width == 0f || paperSize.Height == 0f)
                    {
                        paperSize = new SizeF(pageSettings.PaperWidth, pageSettings.PaperHeight);
                    }
                    return new PrinterPageSettings(pageSettings.Orientation == PageOrientation.Landscape, paperSize.Width, paperSize.Height);
                }

                public bool IsLandscape(PageSettings pageSettings)
                {
                    return pageSettings.Orientation == PageOrientation.Landscape;
                }
            }

            private sealed class ScriptEngineHost : ScriptCompilerBase
            {
                public static readonly ScriptCompilerBase Instance = new ScriptEngineHost();

                private ScriptEngineHost()
                {
                }

                /// <summary>
                /// Each compilation gets its own AssemblyLoader, which is disposed when compilation
                /// finishes. The results are copied to the out parameter after the using block
                /// ends.
                /// </summary>
                private static bool TryCompile(Language language, string sourceCode, string[] references, out Assembly assembly, out IEnumerable<CompilationResult> compilationResults, bool enableDebug = false)
                {
                    bool compiled;
                    IEnumerable<CompilationResult> results;
                    using (var assemblyLoader = new AssemblyLoader())
                    {
                        compiled = CodeCompiler.TryCompile(language, sourceCode, references, assemblyLoader, out assembly, out results, enableDebug);
                    }
                    compilationResults = results;
                    return compiled;
                }

                /// <summary>
                /// Forwards to the private static overload unchanged, including the debug flag.
                /// </summary>
                bool ScriptCompilerBase.TryCompile(Language language, string sourceCode, string[] references, out Assembly assembly, out IEnumerable<CompilationResult> compilationResults, bool enableDebug)
                {
                    return TryCompile(language, sourceCode, references, out assembly, out compilationResults, enableDebug);
                }
            }
        }

    public class SectionEventArgs : EventArgs
    {
        private readonly Section _section;
        private readonly int _sectionIndex;

        /// <summary>
        /// When no index is given, SectionIndex is -1.
        /// </summary>
        public SectionEventArgs(Section section) : this(section, -1)
        {
        }

        public SectionEventArgs(Section section, int sectionIndex)
        {
            _section = section;
            _sectionIndex = sectionIndex;
        }

        public Section Section => _section;

        public int SectionIndex => _sectionIndex;
    }

    [Serializable]
    public class ReportException : System.ApplicationException
    {
        public ReportException() : base()
        {
            // Each public constructor records InvalidReport as the default code, stored as the
            // enum's name string in Data.
            Data["ErrorCode"] = ReportProcessingError.InvalidReport.ToString();
        }
        public ReportException(string message) : base(message)
        {
            Data["ErrorCode"] = ReportProcessingError.InvalidReport.ToString();
        }
        public ReportException(string message, Exception innerException) : base(message, innerException)
        {
            Data["ErrorCode"] = ReportProcessingError.InvalidReport.ToString();
        }
        protected ReportException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public ReportProcessingError ErrorCode
        {
            // Parses the stored name string back into the enum, so Data must already hold a valid
            // name under the ErrorCode key.
            get { return (ReportProcessingError)Enum.Parse(typeof(ReportProcessingError), Data["ErrorCode"].ToString()); }
            // Stores the name rather than the enum value, which keeps the form that the getter
            // parses.
            set { Data["ErrorCode"] = value.ToString(); }
        }

        public string[] ErrorData
        {
            // Returns whatever array was stored under ErrorData, cast to string[].
            get { return (string[])Data["ErrorData"]; }
            set { Data["ErrorData"] = value; }
        }
    }

    [Serializable]
    public class ReportDataException : ReportException
    {
        /// <summary>
        /// Calls the base constructor, so this exception also starts with the InvalidReport error
        /// code.
        /// </summary>
        public ReportDataException() : base()
        {
        }
        public ReportDataException(string message) : base(message)
        {
        }
        public ReportDataException(string message, Exception innerException) : base(message, innerException)
        {
        }
        protected ReportDataException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class ReportScriptException : ReportException
    {
        /// <summary>
        /// Calls the base constructor, so script errors also start with the InvalidReport code
        /// until ErrorCode is set.
        /// </summary>
        public ReportScriptException() : base()
        {
        }
        public ReportScriptException(string message) : base(message)
        {
        }
        public ReportScriptException(string message, Exception innerException) : base(message, innerException)
        {
        }
        protected ReportScriptException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
