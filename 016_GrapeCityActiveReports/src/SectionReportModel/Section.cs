using System;
using System.Linq;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Globalization;
using GrapeCity.ActiveReports.Core.Document.Drawing;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.Design;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.Layout;
using GrapeCity.ActiveReports.Rendering;
using GrapeCity.ActiveReports.Rdl;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Internal.Scripting;

namespace GrapeCity.ActiveReports.SectionReportModel
    {
    /// <summary>
    /// Design-time metadata: the section is kept off the toolbox, shows Name as its default
    /// property and Format as its default event, and is edited through a separate section designer
    /// type that is resolved by its assembly-qualified name.
    /// </summary>
    [
    ToolboxItem(false),
    DefaultProperty("Name"),
    DefaultEvent("Format"),
    Designer("GrapeCity.ActiveReports.Design.ArDesigner.Designers.ReportSectionDesigner, VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff",typeof(System.ComponentModel.Design.IDesigner)),
    LocalizedDescription("Desc_Section")
    ]
    public class Section : IComponent, IDisposable, IPersistSection
    {
        /// <summary>
        /// A section built without an explicit type is a Detail band; the other band types go
        /// through the internal constructor.
        /// </summary>
        public Section() : this(SectionType.Detail){}

		/// <summary>
		/// Sets up the fixed band type and the three control collections, each created with this
		/// section as owner, and takes a process-wide unique identity that is later used to tag
		/// draw contexts.
		/// </summary>
		internal Section(SectionType type)
		{
			// Rejects integers cast to SectionType that are not defined members, so m_type only
			// ever holds a real band type.
			if (!Enum.IsDefined(typeof(SectionType), type))
				throw new InvalidEnumArgumentException("type", (int)type, typeof(SectionType));
			m_type = type;
			m_bUpdateTotalsDelayed = false;
			m_totalsInfo = null;
			m_savedGroupValue = null;
			// These two tables map a subreport proxy Id to its report and to its control.
			// SaveSubReportProxies fills them and LoadSubReportProxies reads them, because the
			// binary stream only carries the Id.
			m_proxyHash = new Hashtable();
			m_proxyHash2 = new Hashtable();
			m_controls = new ControlCollection(this);
			// Virtual controls sit beside the designer controls but are not part of Controls;
			// EngineControls merges both into _cachedControlCollection.
			_virtualControls = new ControlCollection(this);
			_cachedControlCollection = new ControlCollection(this);
			// Interlocked.Increment makes the counter update atomic, so sections created on
			// different threads still get distinct identities; the first section created gets 1.
			_identity = Interlocked.Increment(ref _controlsCount);
		}

		/// <summary>
		/// The band type is fixed at construction and has no setter; it decides paging rules in
		/// CalcSplitPoint, growth rules for subreports and the Type attribute written to XML.
		/// </summary>
		private readonly SectionType m_type;
		private bool _disposed = false;
        /// <summary>
        /// True until FillControlsWithEmptyData has queued the controls' original values.
        /// PreserveValue only queues while it is true, so repeated blanking does not queue the same
        /// values twice, and RestoreDataAfterRepeatDetails sets it back to true.
        /// </summary>
        private bool _isEmptyForTheFirstTime = true;
        /// <summary>
        /// Reset to true at the start of each SR_QueryLayout and cleared there when any subreport
        /// is deferred with MarkNotReady; read through SubReportReadyExecuted.
        /// </summary>
        private bool _subReportReadyExecuted = true;
        /// <summary>
        /// the visible property
        /// </summary>
		private bool m_bVisible = true;
		/// <summary>
		/// Written to XML as ColumnLayout only for group headers and footers, and only when false;
		/// reading any ColumnLayout attribute sets it to false.
		/// </summary>
		internal bool m_bColumnLayout = true;
		/// <summary>
		/// the height of the section
		/// </summary>
		protected internal float m_height = float.Parse(Resources.DefaultSectionHeight, CultureInfo.InvariantCulture);
		/// <summary>
		/// Column settings are read from and written to XML only for Detail sections; 1 is also
		/// DEFAULT_COLUMNCOUNT.
		/// </summary>
		internal int m_columnCount = 1;
        /// <summary>
        /// the background color
        /// </summary>
        private Color m_backColor = Color.Transparent;
        /// <summary>
        /// whether the section can grow beyond the designed size
        /// </summary>
        private bool m_bCanGrow = true;
        /// <summary>
        /// Lowest position reached by the subreports laid out in SR_QueryLayout on the current
        /// pass; -1 means no subreport has set it yet.
        /// </summary>
        internal float m_subReportSplitPos = -1;
        /// <summary>
        /// Tells whether m_subReportSplitPos sits at the top of a subreport (true) or at the bottom
        /// of a grown or rendered subreport (false).
        /// </summary>
        internal bool m_subReportSplitTopOfReport = true;
        /// <summary>
        /// Copied into and out of the backup data together with the other layout state, so a
        /// restored section gets back the value it had when the snapshot was taken.
        /// </summary>
        internal byte m_layoutAction = 7;
        /// <summary>
        /// set this indicator if the spanlist needs to be updated
        /// </summary>
        internal bool SpanListDirty = true;

        internal SectionReport _report;
        /// <summary>
        /// Control collection versions seen when _cachedControlCollection was last rebuilt; a
        /// mismatch with either live collection triggers a rebuild in EngineControls.
        /// </summary>
        private int _virtualControlsVersion;
        private int _controlsVersion;
        /// <summary>
        /// Shared by all sections and only changed through Interlocked.Increment in the
        /// constructor.
        /// </summary>
        private static int _controlsCount;

        /// <summary>
        /// Upper bound for Height while no report is running; at run time the setter only clamps
        /// negatives to zero.
        /// </summary>
        internal const float MAX_HEIGHT = 10000f;
        /// <summary>
        /// The DEFAULT_ constants serve two purposes: XMLReadAttributes resets each field to its
        /// default before reading the attribute, and WriteXml writes an attribute only when the
        /// value differs from its default.
        /// </summary>
        internal const int DEFAULT_COLUMNCOUNT = 1;
        internal const ColumnDirection DEFAULT_COLUMNDIRECTION = ColumnDirection.DownAcross;
        internal const float DEFAULT_COLUMNSPACING = 0f;
        internal const GroupKeepTogether DEFAULT_GRPKEEPTOGETHER = GroupKeepTogether.None;
        internal const bool DEFAULT_COLUMNGRPKEEPTOGETHER = false;
        internal const RepeatStyle DEFAULT_REPEATSTYLE = RepeatStyle.None;
        internal const NewPage DEFAULT_NEWPAGE = NewPage.None;
        internal const NewColumn DEFAULT_NEWCOLUMN = NewColumn.None;
        internal const bool DEFAULT_KEEPTOGETHER = false;
        internal const bool DEFAULT_CANSHRINK = false;
        internal const bool DEFAULT_CANGROW = true;

        internal bool _bShapeLocked;
        internal bool m_bPrintAtBottom;
        internal bool m_bUnderlayNext;
        internal RepeatStyle m_repeatStyle;
        internal ColumnDirection m_colDirection;
        internal float m_columnSpacing;
        protected bool _repeatToFill;
        internal string m_dataField;
        internal GroupKeepTogether m_grpKeepTogether;
        internal bool m_columnGrpKeepTogether;
        internal NewPage m_newPage;
        internal NewColumn m_newColumn;
        internal bool m_bKeepTogether;
        private bool m_bCanShrink;
        private bool m_fDirty;
        internal bool _bFormatCompleted;
        /// <summary>
        /// Position of this section in its group sequence, used by grouping code that is not part
        /// of this class.
        /// </summary>
        internal int m_groupIndex;
        internal bool m_bNeedsFixUp;
        /// <summary>
        /// Group value saved with the backup data and restored with it, so grouping comparisons
        /// resume from the same value.
        /// </summary>
        internal object m_savedGroupValue;
        internal bool _isRepeated;
        internal bool m_bIsRepeating;
        /// <summary>
        /// Ranges of vertical extent that must stay together, built by PrepareSpanList in the order
        /// its backward walk produces them.
        /// </summary>
        internal ArrayList m_spanList;
        /// <summary>
        /// Y positions of enabled page breaks in ascending order, rebuilt by PrepareBreakList.
        /// </summary>
        internal List<float> m_breakList;
        internal bool m_bUpdateTotalsDelayed;
        /// <summary>
        /// Current capacity of the three scratch arrays below. SubReportProcessCanGrow only
        /// reallocates them when a pass needs more entries, so smaller passes reuse the larger
        /// arrays.
        /// </summary>
        private int m_optSize1;
        private SizeF[] m_pSizeArray;
        private bool[] m_bChangedArray;
        private float[] m_pShiftAmount;
        /// <summary>
        /// ThreadStatic gives every thread its own counter starting at 0, so proxy Ids are unique
        /// within a thread and can be used as keys in m_proxyHash and m_proxyHash2.
        /// </summary>
        [ThreadStatic]
        private static int m_proxyInstanceCounter;
        private readonly Hashtable m_proxyHash;
        private readonly Hashtable m_proxyHash2;
        /// <summary>
        /// Tolerance for treating a control's top as touching the previous band's bottom, and extra
        /// room added at the bottom of the first subreport render.
        /// </summary>
        private const float EPSILON = 1e-06f;
        /// <summary>
        /// Height used by SR_QueryLayout as a floor when the section cannot shrink and the
        /// subreports need less room than this.
        /// </summary>
        internal float m_cachedHeight;
        /// <summary>
        /// Bookmarks queued with offsets relative to the section top; ProcessPendingBookmarks turns
        /// them into page bookmarks once the section's page position is known.
        /// </summary>
        private ArrayList m_pendingBookmarks;
        internal bool m_bGlobalNeedsFixUp;
        internal PageLayout.SectionBackupData m_backupData;
        internal bool m_bBackup;
        internal ArrayList m_totalsInfo;
        /// <summary>
        /// Compiled expression that yields the section's group value; built by
        /// InitializeScriptEngine and executed by RunGroupValueScript.
        /// </summary>
        private ScriptExpression m_groupValueScriptExpression;
        /// <summary>
        /// Parallel lists: entry i of m_controlScriptExpression is evaluated and its result is
        /// pushed into entry i of m_controlScriptTarget.
        /// </summary>
        private ArrayList m_controlScriptExpression;
        private ArrayList m_controlScriptTarget;
        /// <summary>
        /// First in, first out: values are queued in control order by FillControlsWithEmptyData and
        /// must be dequeued in the same order and count by RestoreDataAfterRepeatDetails.
        /// </summary>
        private readonly Queue _controlsValues = new Queue();

		#region Site

		/// <summary>
		/// Set by the design surface when the section is sited; when present, its Name takes
		/// precedence over _name.
		/// </summary>
		ISite _site;
		/// <summary>
		/// Gets or sets the ISite associated with the IComponent.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISite Site
		{
			get
			{
				return _site;
			}
			set
			{
				_site = value;
			}
		}
		#endregion Site

		#region IDisposable Members

        /// <summary>
        /// This userControl is being disposed
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler Disposed;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		public void Dispose()
		{
			// Runs the managed cleanup and tells the garbage collector no finalization is needed
			// for this instance.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only the managed path does work; the _disposed flag makes repeated Dispose calls do
			// nothing, so the collections are disposed and Disposed is raised once.
			if(disposing)
			{
				if(!_disposed)
				{
					// If you need thread safety, use a lock around these  
					// operations, as well as in your methods that use the resource.
					m_controls.Dispose();
					// All three collections are disposed, including the merged cache that
					// EngineControls returns.
					_virtualControls.Dispose();
					_cachedControlCollection.Dispose();

					_disposed = true;
					if (Disposed != null)
						Disposed(this, EventArgs.Empty);
				}
			}
		}
		#endregion IDisposable Members

		#region Events/Delegates

        /// <summary>
        /// raise when the Section is about to format. 
        /// </summary>
        [LocalizedDescription("Desc_Section_Format")]
        public event EventHandler Format;

        /// <summary>
        /// Raised before the Section is printed 
        /// </summary>
        [LocalizedDescription("Desc_Section_BeforePrint")]
        public event EventHandler BeforePrint;

        /// <summary>
        /// Raised after the Section has been printed 
        /// </summary>
        [LocalizedDescription("Desc_Section_AfterPrint")]
        public event EventHandler AfterPrint;

        /// <summary>
        /// raised when a control is being added to the Section
        /// </summary>
        [Browsable(false)]
        [LocalizedDescription("Desc_Section_ControlAdded")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event ARControlEventHandler ControlAdded;

        /// <summary>
        /// raised when a control is being removed from the section
        /// </summary>
        [Browsable(false)]
        [LocalizedDescription("Desc_Section_ControlRemoved")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event ARControlEventHandler ControlRemoved;

        /// <summary>
        /// While true, ControlAdded and ControlRemoved are not raised, so bulk loading does not
        /// notify listeners for each control.
        /// </summary>
        internal bool Loading { get; set; }

        /// <summary>
        /// raises the ControlAdded event
        /// </summary>
        /// <param name="controlEventArgs"></param>
        internal void OnControlAdded(ARControlEventArgs controlEventArgs)
        {
            // Raised only when not loading and at least one handler is attached.
            if (!Loading && ControlAdded != null)
                ControlAdded(this, controlEventArgs);
        }
        /// <summary>
        /// raises the ControlRemoved event
        /// </summary>
        /// <param name="controlEventArgs"></param>
        internal void OnControlRemoved(ARControlEventArgs controlEventArgs)
        {
            // Same suppression rule as OnControlAdded.
            if (!Loading && ControlRemoved != null)
                ControlRemoved(this, controlEventArgs);
        }
		#endregion Events

        #region Members

        /// <summary>
        /// Write-only: the style sheet is not kept here but handed to the control collection, which
        /// applies it to its controls.
        /// </summary>
        internal DDCssLib.StyleSheet StyleSheet
        {
            set
            {
                m_controls.SetStyleSheet(value);
            }
        }

        /// <summary>
        /// Execution state for each embedded subreport, kept ordered by the control's Y position
        /// after PrepareSubReportProxies.
        /// </summary>
        private List<SubReportProxy> m_subReports = new List<SubReportProxy>();
        #endregion Members
        /// <summary>
        /// raise the Format event
        /// </summary>
        [Browsable(false)]
        internal void RaiseFormat()
        {
            // Handlers receive null instead of EventArgs.Empty for this event.
            if(Format != null)
                Format(this,null);
        }

        /// <summary>
        /// Maps a section type name as stored in XML to the enum. Any unrecognized name, including
        /// null, falls to Detail, so "Footer" yields SectionType.Detail.
        /// </summary>
        internal static SectionType TypeNameToType(string typeName)
        {
            switch (typeName)
            {
                case "PageHeader":
                    return SectionType.PageHeader;
                case "PageFooter":
                    return SectionType.PageFooter;
                case "ReportHeader":
                    return SectionType.ReportHeader;
                case "ReportFooter":
                    return SectionType.ReportFooter;
                case "GroupHeader":
                    return SectionType.GroupHeader;
                case "GroupFooter":
                    return SectionType.GroupFooter;
                case "Detail":
                default:
                    return SectionType.Detail;
            }
        }

        #region Properties

        /// <summary>
        /// Copy of the section name for serialization purposes
        /// </summary>
		string _name;

		/// <summary>
		/// Get/Set the name of this Section.
		/// </summary>
		[Browsable(false)]
        public string Name
		{
			get 
			{
                // A sited section reports the site's name and copies it into _name, so
                // serialization sees the same value the designer shows.
                if (_site != null)
                    _name = _site.Name;
                return _name;
			}
            set
            {
                // Assigning the current name is a no-op and skips validation.
                if (_name != value)
                {
                    // Syntax validation runs only for an unsited section attached to a report; the
                    // uniqueness check below runs whenever a report is attached. Both failures
                    // throw ReportException with the InvalidReport error code.
                    if (_report != null && _site == null && !_report.ValidateControlName(value))
                        throw new ReportException("Invalid Section Name: " + value) { ErrorCode = ReportProcessingError.InvalidReport };
                    if (_report != null && !_report.ValidateSiteName(this, value))
                    {
                        throw new ReportException("Invalid Section Name: " + value + ".  Report component already exists with that name.") { ErrorCode = ReportProcessingError.InvalidReport };
                    }
                    _name = value;

                    // Keeps the site's name in step with the new value; the comparison avoids a
                    // redundant rename on the site.
                    if (_site != null && _site.Name != _name)
                        _site.Name = _name;
                }
            }
		}

        /// <summary>
        /// Gets an indicator whether the section is repeated.
        /// </summary>
        [Browsable(false)]
        public bool IsRepeated
        {
            get
            {
                return _isRepeated;
            }
        }

		/// <summary>
		/// Gets the type of Section.
		/// </summary>
        [LocalizedDescription("Desc_Section_Type")]
        [Category("Behavior")]
		public SectionType Type
		{
			get 
			{
				return m_type;
			}
		}
		
		/// <summary>
        /// Set/Get if the section is visible
		/// </summary>
        [LocalizedDescription("Desc_Section_Visible")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool Visible
        {
            get
            {
                return m_bVisible;
            }
            set
            {
                m_bVisible = value;
            }
        }

		/// <summary>
		/// Set/Get the height of the report section.  The value can range from 0 to MaxHeight.
		/// </summary>
		/// <value>
		/// </value>
        [LocalizedDescription("Desc_Section_Height")]
        [DefaultValueResource("DefaultSectionHeight", typeof(float))]
        [Category("Layout")]
        public float Height
        {
            get	{ return m_height; }
            // The range check applies only while the report is not running. During a run any value
            // is accepted and negatives become 0, so -3 is stored as 0, while 12000 outside a run
            // throws ArgumentOutOfRangeException.
            set 
            {
                if (!SectionReport.IsRunning(_report) && (value < 0 || value > MAX_HEIGHT))
                    throw new ArgumentOutOfRangeException("Height", string.Format(Resources.SectionHeightException, "Height", 0, MAX_HEIGHT));
                m_height = Math.Max(value, 0);
            }
        }

        /// <summary>
        /// Null until FireFormat assigns the location for the current format pass;
        /// ResetCurrentLocation clears it again.
        /// </summary>
        private PointF? _currentLocation;

        /// <summary>
        /// Gets current position of the section on the page.
        /// </summary>
        [LocalizedDescription("Desc_Section_CurrentLocation")]
        [Browsable(false)]
        [Category("Layout")]
        public PointF CurrentLocation
        {
            get
            {
                // Reading the location outside a running report before any location was assigned
                // throws InvalidOperationException with a localized message.
                if (_report.State != SectionReport.ReportState.InProgress && !_currentLocation.HasValue)
                    throw new InvalidOperationException(Resources.Desc_Section_CurrentLocation_ErrorMessage);
                return _currentLocation.Value;
            }
            internal set
            {
                _currentLocation = value;
            }
        }

        /// <summary>
        /// Clears the location so a later read outside a run throws again instead of returning a
        /// stale position.
        /// </summary>
        internal void ResetCurrentLocation()
        {
            _currentLocation = null;
        }

        /// <summary>
        /// Set/Get the back color of the report section
        /// </summary>
        [LocalizedDescription("Desc_Section_BackColor")]
        [TypeConverter(typeof(ColorWithTransparentConverter))]
        [Editor("GrapeCity.ActiveReports.Design.DdrDesigner.Editors.ColorEditor.ColorTypeEditorWithTransparent, VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DefaultValue(typeof(Color), "Transparent")]
        [Category("Appearance")]
        public Color BackColor
        {
            get { return m_backColor; }
            set 
            { 
                // Equal colors leave the field untouched.
                if (m_backColor != value)
                {
                    m_backColor = value;
                }
            }
        }

        #region Behavior

		/// <summary>
        /// Set/Get whether this report section can grow beyond its designed size
		/// </summary>
        /// <value>
        /// True if the section can grow more than its designed size to fit records.
        /// False if the section's size is fixed.
        /// </value>
        [LocalizedDescription("Desc_Section_CanGrow")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool CanGrow
        {
            get { return m_bCanGrow; }
            set { m_bCanGrow = value; }
        }

        /// <summary>
        /// Set/Get whether this report section can shrink to fit its content
        /// </summary>
        /// <value>
        /// True if the section can be shrunk to fit its content.
        /// False if the section's size is fixed.
        /// </value>
        [LocalizedDescription("Desc_Section_CanShrink")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool CanShrink
        {
            get { return m_bCanShrink; }
            set { m_bCanShrink = value; }
        }

		#endregion Behavior
		/// <summary>
		/// the collection of the controls in the section
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("Desc_Section_Controls")]
		[Browsable(false)]
        public ControlCollection Controls { get { return m_controls; } }

        #endregion Properties

        /// <summary>
        /// Merged view used by the engine: designer controls first, then virtual controls. It is
        /// rebuilt only when either source collection's Version differs from the one seen at the
        /// last rebuild, and callers always get the same collection instance.
        /// </summary>
        internal ControlCollection EngineControls
        {
            get
            {
                if (_controlsVersion != Controls.Version || _virtualControlsVersion != _virtualControls.Version)
                {
                    // The cache is emptied and refilled completely, so removals from either source
                    // also show up.
                    _cachedControlCollection.Clear();
                    foreach (ARControl control in Controls)
                        _cachedControlCollection.AddWithoutNameCheck(control);
                    foreach (ARControl control in _virtualControls)
                        _cachedControlCollection.AddWithoutNameCheck(control);
                    // Recording both versions after the refill means the next call returns the
                    // cache until one of the sources changes again.
                    _controlsVersion = Controls.Version;
                    _virtualControlsVersion = _virtualControls.Version;
                }
                return _cachedControlCollection;
            }
        }

        /// <summary>
        /// The control goes only into the virtual collection; EngineControls merges it on its next
        /// rebuild.
        /// </summary>
        internal void AddVirtualControl(ARControl control)
        {
            _virtualControls.Add(control);
        }

        /// <summary>
        /// Records whether the section has unsaved changes.
        /// </summary>
        internal void SetDirty(bool flag)
        {
            m_fDirty = flag;
        }

        private readonly ControlCollection m_controls;
        private readonly ControlCollection _virtualControls;
        private readonly ControlCollection _cachedControlCollection;

        /// <summary>
        /// sizes the section to fit its content.
        /// </summary>
        public void SizeToFit()
        {
            // Convenience overload that lets the section shrink as well as grow.
            SizeToFit(true);
        }

        /// <summary>
        /// sizes the section to fit its content.
        /// </summary>
        public void SizeToFit(bool bAllowShrink)
        {
            // Computes the lowest point any content needs and applies it as Height. Lines add half
            // their weight below the lower endpoint (LineWeight / 144, i.e. half of a point value
            // converted at 72 per inch), so a line at Y 1 with weight 2 needs 1 + 2/144 ≈ 1.014.
            // Page breaks add 0.05 below their Y, and other controls use their bounds' bottom.
            float newHeight = 0;

            foreach (ARControl c in Controls)
            {
                if (c is Line)
                {
                    Line l = c as Line;
                    float bottom = Math.Max(l.Y1, l.Y2);
                    if (bottom > newHeight)
                        newHeight = (float)bottom + (float)l.LineWeight / 144;
                }
                else if (c is PageBreak)
                {
                    PageBreak p = (PageBreak)c;
                    if (p.Location.Y > newHeight)
                        newHeight = p.Location.Y + 0.05F;
                }
                else if (c is CrossSectionControl)
                {
                    // A cross-section control starting here pins the section: shrinking is turned
                    // off and only the start point plus half the line weight counts.
                    bAllowShrink = false;
                    CrossSectionControl cscs = (CrossSectionControl)c;
                    if (cscs.Start.Y > newHeight)
                        newHeight = cscs.Start.Y + cscs.LineWeight / 144 / 2;
                }
                else
                {
                    RectangleF r = c.GetBounds();
                    if (r.Bottom > newHeight)
                        newHeight = r.Bottom;
                }
            }

            // Cross-section controls end in the mirror section counted from the other end of the
            // section list. With 5 sections, the section at index 1 pairs with index 5 - 1 - 1 =
            // 3, and the end points of that section's cross-section controls also set a minimum
            // height here.
            int index = _report.Sections.IndexOf(this);
            int nIndex = (_report.Sections.Count - index) - 1;

            foreach (ARControl c in _report.Sections[nIndex].Controls)
            {
                if (c is CrossSectionControl)
                {
                    CrossSectionControl cscs = (CrossSectionControl)c;
                    if (cscs.End.Y > newHeight)
                        newHeight = cscs.End.Y + cscs.LineWeight / 144 / 2;
                }
            }

            // An empty section still must not shrink if any section before it (up to the nearer of
            // index and nIndex) starts a cross-section control, since that control may pass
            // through this section.
            if (this.Controls.Count == 0)
            {
                index = Math.Min(index, nIndex);
                for (int i = 0; i < index; i++)
                {
                    if (!bAllowShrink)
                        break;
                    foreach (var c in _report.Sections[i].Controls)
                    {
                        if (c is CrossSectionControl)
                        {
                            bAllowShrink = false;
                            break;
                        }
                    }
                }

            }

            // The height changes when shrinking is allowed or when content needs more room; a
            // non-shrinking section never loses height here.
            if (bAllowShrink || newHeight > Height)
            {
                // A sited section changes Height through its property descriptor so the design
                // environment sees the change as a property edit; the descriptor is only invoked
                // when the value actually differs.
                if (_site != null)
                {
                    PropertyDescriptor descriptor = TypeDescriptor.GetProperties(typeof(Section))["Height"];
                    if (descriptor != null)
                    {
                        if (newHeight != m_height)
                            descriptor.SetValue(this, newHeight);
                    }
                }
                else
                    Height = newHeight;
            }
        }

        internal void PrepareBreakList()
        {
            // A section without controls keeps whatever break list it had, which may be null.
            if (m_controls.Count == 0)
                return;
            if (m_breakList != null)
                m_breakList.Clear();
            else
                m_breakList = new List<float>();
            // Only enabled page breaks count; the list is sorted so CalcSplitPoint can take the
            // first break that fits.
            foreach (ARControl control in m_controls)
            {
                PageBreak pb = control as PageBreak;
                if (pb != null && pb.Enabled)
                    m_breakList.Add(pb.Location.Y);
            }
            m_breakList.Sort();
        }

        /// <summary>
        /// Returns the control bounds grown by half of each border's line width on every side. The
        /// width comes from the border style at the current page scale, is truncated to an int and
        /// converted with /2/72, so a width of 2 adds 2/2/72 ≈ 0.014 inch per side.
        /// </summary>
        private RectangleF GetBorderBounds(ARControl control)
        {
            var r = control.GetBounds();
            // Each side can use a different line style, so each side gets its own inset.
            Converter<BorderLineStyle, float> getBorder = style =>
                (int)Border.GetBorderLineWidth(style, _report.DeviceInfo.PageScale) / 2f / 72f;
            var left = getBorder(control.Border.LeftStyle);
            var right = getBorder(control.Border.RightStyle);
            var top = getBorder(control.Border.TopStyle);
            var bottom = getBorder(control.Border.BottomStyle);
            RectangleF borderRect = r;
            borderRect.Offset(-left, -top);
            borderRect.Width += left + right;
            borderRect.Height += top + bottom;
            return borderRect;
        }

        /// <summary>
        /// Groups overlapping controls into spans that a page cut must not pass through. Invisible
        /// controls and subreports are left out; each remaining control stores its border-grown
        /// bounds in SpanRect for the walk below.
        /// </summary>
        private void PrepareSpanList()
        {
            var tempControls = new List<ARControl>(m_controls.Count);
            if (m_spanList != null)
                m_spanList.Clear();
            else
                m_spanList = new System.Collections.ArrayList();

            foreach (ARControl control in m_controls)
            {
                if (!control.Visible || control is SubReport)
                    continue;
                var borderRect = GetBorderBounds(control);
                control.SpanRect = borderRect;
                tempControls.Add(control);
            }

            // The walk below starts from the last control in this order and extends the current
            // span over every earlier control that overlaps it.
            tempControls.Sort(ReportProcess.ControlTopComparer);

            float spanTop = 0;
            int current = tempControls.Count - 1;
            float spanBottom = 0;
            // Example with the sorted list A (0–1), B (0.5–2), C (3–4): starting at C gives span
            // 3–4; B's bottom 2 is at or above 3, so (3,4) is added and the walk restarts at B. B
            // and A merge into 0–2, the inner loop ends without a split and the final add after
            // the loop stores (0,2), giving [(3,4), (0,2)].
            while (current >= 0)
            {
                ARControl cc = tempControls[current];
                spanTop = cc.SpanRect.Top;
                spanBottom = cc.SpanRect.Bottom;
                bool split = false;
                for (int i = current; i >= 0; --i)
                {
                    ARControl control = tempControls[i];
                    if (spanBottom < control.SpanRect.Bottom)
                        spanBottom = control.SpanRect.Bottom;
                    if (control.SpanRect.Bottom <= spanTop)
                    {
                        var sps = new SpanRange(spanTop, spanBottom);
                        // Zero-height spans are not added inside the loop.
                        if (sps.Top != sps.Bottom)
                            m_spanList.Add(sps);
                        // A control with no height is skipped as the start of the next span;
                        // otherwise the walk restarts at the control that ended the span.
                        if (control.SpanRect.Bottom <= control.SpanRect.Top)
                            current = i - 1;
                        else
                            current = i;
                        split = true;
                        break;
                    }
                    // An earlier control that starts higher pulls the span top up and moves the
                    // restart point past itself, since it is now inside this span.
                    if (control.SpanRect.Top < spanTop)
                    {
                        spanTop = control.SpanRect.Top;
                        current = i - 1;
                    }
                }
                // No control ended the span, so everything left belongs to it and the loop stops.
                if (!split)
                    break;
            }
            // The last open span is always stored when there are controls, even if it has no
            // height.
            if (tempControls.Count > 0)
            {
                var sps = new SpanRange(spanTop, spanBottom);
                m_spanList.Add(sps);
            }
            SpanListDirty = false;
        }

        /// <summary>
        /// Chooses where to cut this section when only availSpace of it, from offset start, fits on
        /// the page. It returns a position in section coordinates, or -2 when nothing could be
        /// placed, and sets bPageBreak when an explicit page break chose the position.
        /// </summary>
        internal float CalcSplitPoint(float start, float availSpace, ref bool bPageBreak)
        {
            if (SpanListDirty)
                PrepareSpanList();

            bPageBreak = false;

            // Explicit breaks are ignored in page headers and footers and in group headers that
            // repeat on every page or in another mode other than OnColumn.
            if (m_type != SectionType.PageHeader && m_type != SectionType.PageFooter &&
                (m_type != SectionType.GroupHeader || m_repeatStyle == RepeatStyle.None || m_repeatStyle == RepeatStyle.OnColumn))
            {
                int pagebreakcount = m_breakList == null ? 0 : m_breakList.Count;
                for (int i = 0; i < pagebreakcount; ++i)
                {
                    float pb = m_breakList[i];
                    // A break counts if it lies below start, or if both are 0 so a break at the
                    // very top is not skipped. The list is ascending, so the first break within
                    // start + availSpace wins, and a break past the section height stops the
                    // search.
                    if (pb > start || (start == 0 && pb == 0))
                    {
                        if (pb <= start + availSpace)
                        {
                            //the height of the section.
                            //breaks that are located past the height of the section are
                            //useless.
                            if (pb > m_height)
                                break;
                            bPageBreak = true;
                            return pb;
                        }
                    }
                }
            }

            // Without a break, the spans decide. Using the list [(3,4),(0,2)] with height 4, start
            // 0 and availSpace 5 gives end 5; the first span fits and end is returned because the
            // whole remainder fits.
            int count = m_spanList.Count;
            float end = start + availSpace;
            float height = m_height;
            float pagebreakonbottom = 0;
            

            // With start 0 and availSpace 2.5: span (3,4) does not fit, so pagebreakonbottom
            // becomes 3; span (0,2) fits, 3 is not below 2.5, and 2 < 3, so 2.5 is returned and
            // the cut falls in the gap. With start 2.5 and availSpace 1, span (0,2) ends before
            // start and -2 is returned.
            for (int i = 0; i < count; ++i)
			{
                float bottom = ((SpanRange)m_spanList[i]).Bottom;
                if (bottom <= height && bottom <= end)
                {
                    if (start >= bottom)
                        return -2;
                    if (i == 0)
                        return end;
                    if (pagebreakonbottom < end)
                        return pagebreakonbottom;
                    if (bottom < pagebreakonbottom)
                        return end;
                    return bottom;
                }
                // Remembers the top of the span that did not fit, which is the lowest safe cut
                // above it.
                pagebreakonbottom = ((SpanRange)m_spanList[i]).Top;
			}
            // A section with no spans can be cut anywhere, so the full available end is returned.
            if (count == 0)
                return end;
            return -2;
        }

        /// <summary>
        /// Refines a cut position so it does not slice through content. It collects visible
        /// flexible-size controls placed directly in the section (not nested) whose border bounds
        /// contain cutpos, and returns -1 when there are none or when any of them refuses the cut.
        /// </summary>
        internal float SmartCut(float cutpos)
        {
            var list = new System.Collections.ArrayList();
            for (int i = 0; i < m_controls.Count; ++i)
            {
                ARControl c = m_controls[i];
                if (!c.Visible)
                    continue;
                if (c.SupportsFlexSize())
                {
                    if (c.Parent is Section || c.Parent == null)
                    {
                        var bounds = GetBorderBounds(c);
                        if (cutpos >= bounds.Top && cutpos <= bounds.Bottom)
                            list.Add(c);
                    }
                }
            }
            int count = list.Count;
            if (count == 0)
                return -1;
            // Only the first candidate can move the cut. Its position is passed relative to the
            // control top: with top 1.0 and cutpos 2.3 it gets 1.3, and if CalcCut moves that to
            // 1.25, the method returns 2.25.
            ARControl first = (ARControl)list[0];
            var rectangleF = first.GetBounds();
            float yOffset = rectangleF.Top;
            float locOnFirstCut = cutpos - yOffset;
            if (!first.CalcCut(ref locOnFirstCut))
                return -1;
            locOnFirstCut += yOffset;
            // Every other candidate must accept a cut at the original cutpos, not the adjusted
            // one, or the whole smart cut fails with -1.
            for (int i = 1; i < count; ++i)
            {
                ARControl nth = (ARControl)list[i];
                rectangleF = nth.GetBounds();
                yOffset = rectangleF.Top;
                float locOnCut = cutpos - yOffset;
                if (!nth.CanCut(locOnCut))
                    return -1;

            }
            return locOnFirstCut;
        }

        /// <summary>
        /// Snapshot of the layout state that formatting can change, plus a new memory stream
        /// holding control, bookmark and subreport proxy data, so RestoreData can roll the section
        /// back.
        /// </summary>
        internal PageLayout.SectionBackupData BackupData()
        {
            var bd = new PageLayout.SectionBackupData()
            {
               bFormatCompleted = _bFormatCompleted,
               m_backColor = m_backColor,
               m_bIsRepeating = m_bIsRepeating,
               m_bNeedsFixUp = m_bNeedsFixUp,
               m_bPrintAtBottom = m_bPrintAtBottom,
               m_bVisible = m_bVisible,
               m_Height = m_height,
               m_layoutAction = m_layoutAction,
               m_newPage = m_newPage,
               m_savedGroupValue = m_savedGroupValue
            };
            // The stream stays open inside the backup data; RestoreData and ResaveData rewind and
            // reuse it.
            bd.m_stream = new System.IO.MemoryStream();
            SaveControlData(bd.m_stream);
            return bd;
        }

        /// <summary>
        /// Reverses BackupData: the fields are copied back and the stream is rewound to its start
        /// before the control data is read again.
        /// </summary>
        internal void RestoreData(PageLayout.SectionBackupData data)
        {
            _bFormatCompleted = data.bFormatCompleted;
            m_backColor = data.m_backColor;
            m_bIsRepeating = data.m_bIsRepeating;
            m_bNeedsFixUp = data.m_bNeedsFixUp;
            m_bPrintAtBottom = data.m_bPrintAtBottom;
            m_bVisible = data.m_bVisible;
            m_height = data.m_Height;
            m_layoutAction = data.m_layoutAction;
            m_newPage = data.m_newPage;
            m_savedGroupValue = data.m_savedGroupValue;

            // The control data must be read from offset 0 because the stream position is left at
            // its end after writing.
            data.m_stream.Seek(0L, System.IO.SeekOrigin.Begin);
            LoadControlData(data.m_stream);
        }

        /// <summary>
        /// Refreshes an existing snapshot in place: the same state fields except the new-page
        /// setting are copied, and the control data is rewritten from the start of the same stream.
        /// </summary>
        internal PageLayout.SectionBackupData ResaveData(PageLayout.SectionBackupData data)
        {
            data.bFormatCompleted = _bFormatCompleted;
            data.m_backColor = m_backColor;
            data.m_bIsRepeating = m_bIsRepeating;
            data.m_bNeedsFixUp = m_bNeedsFixUp;
            data.m_bPrintAtBottom = m_bPrintAtBottom;
            data.m_bVisible = m_bVisible;
            data.m_Height = m_height;
            data.m_layoutAction = m_layoutAction;
            data.m_savedGroupValue = m_savedGroupValue;

            data.m_stream.Seek(0L, System.IO.SeekOrigin.Begin);
            SaveControlData(data.m_stream);
            return data;
        }

        /// <summary>
        /// Binary layout: the engine control count, each control's QuickSave data, the pending
        /// bookmarks, then the subreport proxies. Every engine control is cast to WatermarkImage,
        /// so each must be that type or derive from it. The writer is not disposed, so the caller's
        /// stream remains usable.
        /// </summary>
        internal void SaveControlData(System.IO.Stream stream)
        {
            System.IO.BinaryWriter binWriter = new System.IO.BinaryWriter(stream, Encoding.Unicode);
            int n = EngineControls.Count;
            binWriter.Write(n);
            for (int i = 0; i < n; ++i)
                ((WatermarkImage)EngineControls[i]).QuickSave(binWriter);
            SavePendingBookmarks(binWriter);
            SaveSubReportProxies(binWriter);
        }

        internal void LoadControlData(System.IO.Stream stream)
        {
            // The reader is created with leaveOpen true so the stream survives the read. The count
            // and order of EngineControls must match those at save time, because each record is
            // applied to the control at the same index.
            System.IO.BinaryReader binReader = new System.IO.BinaryReader(stream, System.Text.Encoding.Unicode, true);
            int n = binReader.ReadInt32();
            for (int i = 0; i < n; ++i)
                ((WatermarkImage)EngineControls[i]).QuickLoad(binReader);
            LoadPendingBookmarks(binReader);
            LoadSubReportProxies(binReader);
        }

        /// <summary>
        /// Gives every engine control a new identity. Once a RichTextBox is seen in a GroupFooter,
        /// keepID becomes -1 and stays -1 for that control and every control after it in the
        /// collection.
        /// </summary>
        internal void NewIdentity()
        {
            int n = EngineControls.Count;
            if (n == 0)
                return;

            bool fIsGroupFooter = (this is GroupFooter);

            int keepID = 0;
            for (int i = 0; i < n; ++i)
            {
                if (EngineControls[i] is RichTextBox && fIsGroupFooter)
                    keepID = -1;
                ((WatermarkImage)EngineControls[i]).NewIdentity(keepID);
            }
        }

        /// <summary>
        /// Rebuilds the proxy list from the subreport controls that have a report. It first tries
        /// to load reports named by ReportName, then gives each subreport the parent's font
        /// resolver, a resource locator forked under the control name, the compatibility mode and
        /// the credentials handler.
        /// </summary>
        internal void PrepareSubReportProxies(bool cleanup = false)
        {
            if (cleanup)
                CleanupSubReportProxies();
            LoadSubReports();
            foreach (var subreportControl in EngineControls.OfType<SubReport>().Where(c => c.Report != null))
            {
                // Ids come from the per-thread counter, so each new proxy gets a fresh Id even
                // when it replaces an older proxy for the same control.
                var proxy = new SubReportProxy(m_proxyInstanceCounter++);
                if(_report != null)
                {
                    subreportControl.Report.FontResolver = _report.FontResolver;
                    subreportControl.Report.ResourceLocator = _report.ResourceLocator.Fork(subreportControl.Name);
                    subreportControl.Report.CompatibilityMode = _report.CompatibilityMode;
                    subreportControl.Report.LocateCredentials += _report.OnSubreportLocateCredentials;
                }
                proxy.ExecReport = subreportControl.Report.GetIExecReport();
                proxy.Control = subreportControl;
                // A control that already has a proxy gets it replaced in place, so the list holds
                // at most one proxy per control.
                var existingProxy = m_subReports.FirstOrDefault(p => p.Control == subreportControl);
                var existingProxyIndex = existingProxy == null ? -1 : m_subReports.IndexOf(existingProxy);
                if (existingProxyIndex < 0)
                    m_subReports.Add(proxy);
                else
                    m_subReports[existingProxyIndex] = proxy;
            }
            // Sorting by the control's Y puts proxies in top-to-bottom order, which SR_QueryLayout
            // relies on when it compares each subreport with the previous one.
            m_subReports.Sort(new SubReportProxyComparer());
        }

        private void CleanupSubReportProxies()
        {
            m_subReports.Clear();
        }

        internal bool HasActivePageBreak()
        {
            // The result is the Enabled value of the last PageBreak in collection order; an
            // earlier enabled break followed by a disabled one gives false, and no breaks gives
            // false.
            bool flag = false;
            foreach (ARControl control in m_controls)
            {
                PageBreak pageBreak = control as PageBreak;
                flag = pageBreak != null ? pageBreak.Enabled : flag;
            }
            return flag;
        }

        internal bool HasSubReports()
        {
            // Counts prepared proxies only, so it stays false until PrepareSubReportProxies or
            // LoadSubReportProxies has filled the list.
            return m_subReports.Count > 0;
        }

        /// <summary>
        /// Writes each proxy's Id, status, flags, positions and per-pass pieces. Live objects
        /// cannot go into the stream, so each Id is recorded in the two hash tables; the report
        /// falls back to the one held by the executing ReportProcess when the control has none.
        /// </summary>
        private void SaveSubReportProxies(BinaryWriter binWriter)
        {
            binWriter.Write(m_subReports.Count);
            for (int n = 0; n < m_subReports.Count; ++n)
            {
                SubReportProxy p = m_subReports[n];
                binWriter.Write(p.Id);
                binWriter.Write((uint)p.Status);
                binWriter.Write(p.CanGrow);
                binWriter.Write(p.CanShrink);
                binWriter.Write(p.Finished);
                binWriter.Write(p.Started);
                binWriter.Write(p.BindingComplete);
                binWriter.Write(p.ExecPos);
                binWriter.Write(p.TotalRendered);
                int pieceCount = p.GetPieceCount();
                binWriter.Write(pieceCount);
                for (int i = 0; i < pieceCount; ++i)
                {
                    SubReportProxy.ProxyPiece piece = p.GetProxyPiece(i);
                    binWriter.Write(piece.m_execID2);
                    binWriter.Write(piece.m_QLlength);
                }
                m_proxyHash[p.Id] = p.Control.Report;
                if (m_proxyHash[p.Id] == null && p.ExecReport is ReportProcess)
                    m_proxyHash[p.Id] = ((ReportProcess)p.ExecReport).m_report;
                m_proxyHash2[p.Id] = p.Control;
            }
        }

        /// <summary>
        /// Reads the records written by SaveSubReportProxies and rebuilds the proxy list,
        /// reattaching the control and report stored under each Id. A control whose report is
        /// missing gets its Report cleared, and the proxy then has no executing report.
        /// </summary>
        private void LoadSubReportProxies(BinaryReader binReader)
        {
            int num = binReader.ReadInt32();
            m_subReports.Clear();
            for (int n = 0; n < num; ++n)
            {
                int key = binReader.ReadInt32();
                var pi = new SubReportProxy(key);
                SectionReport report = (SectionReport)m_proxyHash[key];
                pi.Control = (SubReport)m_proxyHash2[key];
                if (pi.Control != null)
                {
                    if (report != null)
                    {
                        pi.Control.Report = report;
                        pi.ExecReport = report.GetIExecReport();
                    }
                    else
                        pi.Control.Report = null;
                    pi.Status = (ExecStatus)binReader.ReadUInt32();
                    pi.CanGrow = binReader.ReadBoolean();
                    pi.CanShrink = binReader.ReadBoolean();
                    pi.Finished = binReader.ReadBoolean();
                    pi.Started = binReader.ReadBoolean();
                    pi.BindingComplete = binReader.ReadBoolean();
                    pi.ExecPos = binReader.ReadSingle();
                    pi.TotalRendered = binReader.ReadSingle();
                    int count = binReader.ReadInt32();
                    for (int i = 0; i < count; ++i)
                    {
                        uint execID2 = binReader.ReadUInt32();
                        float len = binReader.ReadSingle();
                        pi.AddPiece(execID2, len);
                    }
                    m_subReports.Add(pi);
                }
            }
        }

        /// <summary>
        /// Resets every subreport to a clean start for the next format pass. Each proxy is replaced
        /// with a new one in Init state with nothing rendered, the parent's run time and printer
        /// page settings are copied into the subreport, and its executing report is fetched again.
        /// </summary>
        internal void RestartSubReports(SectionReport report)
        {
            PrepareSubReportProxies();
            for (int i = 0; i < m_subReports.Count; ++i)
            {
                SubReport control = m_subReports[i].Control;
                var pi = new SubReportProxy(m_proxyInstanceCounter++);
                if (control.Report != null)
                {
                    if (report != null)
                    {
                        control.Report.RunDateTime = report.RunDateTime;
                        control.Report.PrinterPageSettings = report.PrinterPageSettings;
                    }
                    pi.ExecReport = control.Report.GetIExecReport();
                }
                pi.Control = control;
                pi.Status = ExecStatus.Init;
                pi.Started = false;
                pi.BindingComplete = false;
                pi.TotalRendered = 0;
                m_subReports[i] = pi;
            }
        }

        /// <summary>
        /// True when some unfinished, uncancelled subreport has a visible control; a proxy without
        /// a control counts as not visible.
        /// </summary>
        internal bool SubReportsNeedLayout()
        {
            for (int i = 0; i < m_subReports.Count; ++i)
            {
                SubReportProxy proxy = m_subReports[i];
                if (proxy.Finished == false)
                {
                    ExecStatus status = proxy.Status;
                    if (status != ExecStatus.Cancelled)
                    {
                        if (proxy.Control?.Visible ?? false)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Assigns the same fixed pair of execution IDs to every subreport process before
        /// formatting.
        /// </summary>
        internal void SR_EnsureExecEnvironmentSave()
        {
            for (int i = 0; i < m_subReports.Count; ++i)
            {
                LayoutProcess gn = this.m_subReports[i].ExecReport;
                if (gn != null)
                    gn.SE_SetExecID(16777215U, 0U);
            }
        }

        /// <summary>
        /// Finalizes one page for each subreport. A subreport whose control starts at or below
        /// cmBottom had nothing on this page, so its piece for execID2 is set to zero; otherwise a
        /// started, unfinished subreport runs a Commit pass and the page's piece lengths are added
        /// to TotalRendered and cleared.
        /// </summary>
        internal void SR_Commit(uint execID, uint execID2, float cmTop, float cmBottom, GrapeCity.ActiveReports.Document.Section.Page page)
        {
            for (int i = 0; i < m_subReports.Count; ++i)
            {
                SubReportProxy pi = m_subReports[i];
                LayoutProcess gn = pi.ExecReport;
                if (gn != null)
                    gn.SE_SetExecID(execID, execID2);
                if (pi.Control.GetBounds().Top >= cmBottom)
                {
                    pi.SetPieceQLLength(execID2, 0.0f);
                }
                else
                {
                    if (gn != null && pi.Started && !pi.Finished)
                    {
                        ExecStatus status = ExecStatus.Init;
                        gn.RenderPage(page, 0.0f, 0.0f, 0.0f, 0.0f, ExecMode.Commit, ref status);
                    }
                    pi.CommitPieces();
                }
            }
        }

        /// <summary>
        /// Draws the subreports for one piece of the section. Unstarted proxies are skipped unless
        /// called from a fix-up, and so are proxies without a process.
        /// </summary>
        internal void SR_Render(PageLayout.SubReportRenderArgs rData)
        {
            for (int i = 0; i < m_subReports.Count; ++i)
            {
                SubReportProxy pi = m_subReports[i];
                if (!pi.Started && !rData.m_fromFixUp)
                    continue;
                LayoutProcess gn = pi.ExecReport;
                if (gn == null)
                    continue;
                gn.SE_SetExecID(rData.m_execID, rData.m_execID2);
                RectangleF bounds2 = pi.Control.GetBounds();
                float left = bounds2.X;
                float num1 = bounds2.Y;
                // A control that starts at or below the bottom of the target area (measured from
                // the split) is not drawn on this page; if it is incomplete or may grow, its
                // process is marked not ready instead.
                if (bounds2.Top - rData.m_splitPos >= rData.m_targetRect.Bottom - rData.m_targetRect.Top && (pi.Status != GrapeCity.ActiveReports.Layout.ExecStatus.Completed || pi.CanGrow))
                {
                    GrapeCity.ActiveReports.Layout.ExecStatus status = GrapeCity.ActiveReports.Layout.ExecStatus.Init;
                    gn.RenderPage(rData.m_page, 0.0f, 0.0f, 0.0f, 0.0f, GrapeCity.ActiveReports.Layout.ExecMode.MarkNotReady, ref status);
                }
                else
                {
                    // The target is narrowed to the control's column; if the split lies above the
                    // control, the area is pushed down by the gap. With target Y 2 and height 5,
                    // split 1 and control Y 1.5, the area starts at 2.5 with height 4.5.
                    RectangleF targetRect = rData.m_targetRect;
                    targetRect.X += left;
                    targetRect.Width = bounds2.Width;
                    if (rData.m_splitPos < num1)
                    {
                        float num2 = num1 - rData.m_splitPos;
                        targetRect.Y += num2;
                        targetRect.Height -= num2;
                    }
                    Page page = rData.m_page;
                    GrapeCity.ActiveReports.Document.Section.DrawCanvas dest = new GrapeCity.ActiveReports.Document.Section.DrawCanvas(_report.DeviceInfo, _report.TextLayout, _report.ImageConverterService, page);
                    dest.SaveClip();
                    // A growing subreport is clipped to the remaining target area; a fixed one is
                    // clipped to its own designed height.
                    if (pi.CanGrow)
                        dest.IntersectClip(targetRect.X, targetRect.Y, targetRect.Width, targetRect.Bottom);
                    else
                        dest.IntersectClip(targetRect.X, targetRect.Y, targetRect.Width, bounds2.Height);
                    ExecStatus status = pi.Status;
                    GrapeCity.ActiveReports.Layout.ExecMode mode = GrapeCity.ActiveReports.Layout.ExecMode.Render;
                    // Page footers render with ParentDoesntWrap, and a section at the top of the
                    // page passes IsStartOfPage.
                    if (m_type == SectionType.PageFooter)
                        mode |= GrapeCity.ActiveReports.Layout.ExecMode.ParentDoesntWrap;
                    if (rData.m_bParentAtStartOfPage)
                        mode |= GrapeCity.ActiveReports.Layout.ExecMode.IsStartOfPage;
                    float height = gn.SE_QueryPos();
                    // A process that reports position 0 has nothing to draw on this page, so
                    // RenderPage and the border are skipped.
                    if ((double)height != 0.0)
                    {
                        gn.RenderPage(rData.m_page, targetRect.X, targetRect.Y, targetRect.Right, targetRect.Top + height, mode, ref pi.Status);
                        SR_RenderCrossSectionControls(gn, rData.m_page);
                    }
                    // A fixed-size subreport that was already complete stays complete; completion
                    // or cancellation marks the proxy finished.
                    if (status == GrapeCity.ActiveReports.Layout.ExecStatus.Completed && !pi.CanGrow)
                        pi.Status = GrapeCity.ActiveReports.Layout.ExecStatus.Completed;
                    if (pi.Status == GrapeCity.ActiveReports.Layout.ExecStatus.Completed || pi.Status == GrapeCity.ActiveReports.Layout.ExecStatus.Cancelled)
                        pi.Finished = true;
                    dest.RestoreClip();
                    if ((double)height != 0.0)
                    {
                        RectangleF rect = targetRect;
                        // The border height is clamped to the designed height: if the original is
                        // 1, a fixed-size subreport rendering 1.4 gets a border of 1, and a
                        // non-shrinking one rendering 0.6 also gets 1.
                        if (!pi.CanGrow && (double)height > (double)pi.Control.GetOrigHeight())
                        {
                            height = pi.Control.GetOrigHeight();
                            rect.Height = pi.Control.GetOrigHeight();
                        }
                        if (!pi.CanShrink && (double)height < (double)pi.Control.GetOrigHeight())
                            height = pi.Control.GetOrigHeight();
                        rect.Height = height;
                        // The border is drawn only when the split falls within the subreport's
                        // rendered extent and the control reaches the split.
                        if ((double)rData.m_splitPos <= (double)num1 + (double)pi.TotalRendered + (double)height && (double)bounds2.Bottom >= (double)rData.m_splitPos)
                        {
                            var control = pi.Control;
                            var sr = pi.Control;
                            var top = (double)rData.m_splitPos <= (double)num1;
                            var bottom = pi.Finished;
                            var b = control.Border.Clone();
                            // Unless CloseBorder is set, a split subreport draws its top border
                            // only on the piece where it starts and its bottom border only on the
                            // piece where it finishes.
                            if (!sr.CloseBorder)
                            {
                                b.BottomStyle = BorderLineStyle.None;
                                b.TopStyle = BorderLineStyle.None;
                                if (top)
                                {
                                    b.TopStyle = control.Border.TopStyle;
                                }
                                if (bottom)
                                {
                                    b.BottomStyle = control.Border.BottomStyle;
                                }
                            }
                            dest.DrawBorder(b, rect.Left, rect.Top, rect.Width, height);
                        }
                    }
                    float execPos = pi.ExecPos;
                    pi.ExecPos = gn.SE_QueryPos();
                    // A position falling from non-zero to zero means the subreport ran out of
                    // content, so it is marked finished and an Init or InProgress status becomes
                    // Completed.
                    if ((double)execPos != 0.0 && (double)pi.ExecPos == 0.0)
                    {
                        pi.Finished = true;
                        if (pi.Status == GrapeCity.ActiveReports.Layout.ExecStatus.InProgress || pi.Status == GrapeCity.ActiveReports.Layout.ExecStatus.Init)
                            pi.Status = GrapeCity.ActiveReports.Layout.ExecStatus.Completed;
                    }
                }
            }
        }

        /// <summary>
        /// Runs a ResetCommit pass for each started, unfinished subreport using the given execution
        /// IDs.
        /// </summary>
        internal void SR_ResetCommit(uint execID, uint execID2, GrapeCity.ActiveReports.Document.Section.Page page)
        {
            for (int i = 0; i < m_subReports.Count; ++i)
            {
                SubReportProxy pi = m_subReports[i];
                LayoutProcess gn = pi.ExecReport;
                if (gn != null && pi.Started && pi.Finished == false)
                {
                    gn.SE_SetExecID(execID, execID2);
                    ExecStatus status = GrapeCity.ActiveReports.Layout.ExecStatus.Init;
                    gn.RenderPage(page, 0.0f, 0.0f, 0.0f, 0.0f, GrapeCity.ActiveReports.Layout.ExecMode.ResetCommit, ref status);
                }
            }
        }

        /// <summary>
        /// Cross-section controls are drawn for a subreport only when it is a ReportProcess whose
        /// drawing log has contexts for this page.
        /// </summary>
        private static void SR_RenderCrossSectionControls(LayoutProcess execReport, GrapeCity.ActiveReports.Document.Section.Page page)
        {
            ReportProcess go = execReport as ReportProcess;
            if (go != null && go.m_pageLayout.DrawingLog.GetDrawContexts(page).Count != 0)
                go.m_pageLayout.RenderCrossSectionControls(page);
        }

        /// <summary>
        /// Passes the instance ID to the cleanup of each started, unfinished subreport process.
        /// </summary>
        internal void SR_Cleanup(uint instanceID)
        {
            for (int i = 0; i < m_subReports.Count; ++i)
            {
                SubReportProxy pi = m_subReports[i];
                LayoutProcess gn = pi.ExecReport;
                if (gn != null && pi.Started && !pi.Finished)
                    gn.SE_Cleanup(instanceID);
            }
        }

        /// <summary>
        /// Measures each subreport for the current page, records the length each uses in its piece
        /// for execID2, resizes the controls and moves the others, tracks m_subReportSplitPos, then
        /// adjusts the section height. num1 is the height a subreport needs in total, num2 is the
        /// last used position on the section, and flag records whether any control was resized.
        /// </summary>
        internal void SR_QueryLayout(SectionReport parentReport, PageLayout.QueryLayoutData rData)
        {
            RectangleF rectangleF = new RectangleF(0.0f, 0.0f, 0.0f, 0.0f);
            float num1 = 0.0f;
            bool flag = false;
            _subReportReadyExecuted = true;
            // Without subreports the method returns before touching the split fields, so their
            // earlier values remain.
            if (m_subReports.Count == 0)
                return;
            bool section = false;
            float num2 = 0.0f;
            m_subReportSplitPos = -1f;
            m_subReportSplitTopOfReport = true;
            SubReportProxy piPrevious = null;
            for (int i = 0; i < m_subReports.Count; ++i)
            {
                SubReportProxy proxy = m_subReports[i];
                // The previous proxy's bounds let a subreport wait while the one above it is still
                // in progress.
                if (i != 0)
                {
                    piPrevious = m_subReports[i - 1];
                    if (piPrevious != null && piPrevious.Control != null)
                        rectangleF = piPrevious.Control.GetBounds();
                }
                var execReport = proxy.ExecReport;
                // A proxy with no process has nothing to lay out and is finished at once.
                if (execReport == null)
                {
                    proxy.Finished = true;
                }
                else
                {
                    execReport.SE_SetExecID(rData.m_execID, rData.m_execID2);
                    RectangleF bounds = proxy.Control.GetBounds();
                    // Parameters are bound once per proxy: each subreport parameter whose Key
                    // matches a parent field takes that field's value as a string, null becomes an
                    // empty string, and unmatched parameters keep their values.
                    if (!proxy.BindingComplete)
                    {
                        proxy.BindingComplete = true;
                        ParameterCollection parameterCollection = execReport.SE_GetParams() as ParameterCollection;
                        if (parameterCollection?.Count > 0)
                        {
                            var fields = parentReport.m_dataLayer.GetFields(null, null);
                            var num3 = parameterCollection.Count;
                            for (var index = 0; index < num3; index++)
                            {
                                Parameter parameter = parameterCollection[index];
                                int index1 = fields.IndexOf(parameter.Key);
                                if (index1 != -1)
                                {
                                    if (fields[index1].Value != null)
                                        parameter.Value = fields[index1].Value.ToString();
                                    else
                                        parameter.Value = "";
                                }
                            }
                        }
                    }
                    // The subreport is deferred when it starts at or below the bottom of the
                    // available area, or when the previous subreport is still in progress and this
                    // one starts below it.
                    if (bounds.Y - rData.m_splitPos >= rData.m_targetRect.Height || piPrevious != null && piPrevious.Status == ExecStatus.InProgress && bounds.Y > rectangleF.Bottom)
                    {
                        ExecStatus status = ExecStatus.Init;
                        execReport.RenderPage(rData.m_page, 0.0f, 0.0f, 0.0f, 0.0f, ExecMode.MarkNotReady, ref status);
                        _subReportReadyExecuted = false;
                    }
                    else
                    {
                        // A visible, started subreport at or below the current split raises the
                        // split to its top.
                        if (proxy.Control.Visible && bounds.Top >= (double)m_subReportSplitPos && proxy.Started)
                        {
                            m_subReportSplitPos = bounds.Top;
                            m_subReportSplitTopOfReport = true;
                        }
                        float num3 = 0.0f;
                        bool checkHeight = true;
                        // First visit: a zero-length piece is created for this pass and the grow
                        // and shrink flags are copied from the control. Page headers and footers
                        // cannot change size, so both flags are cleared for them.
                        if (!proxy.Started)
                        {
                            proxy.Started = true;
                            proxy.Finished = false;
                            proxy.SetPieceQLLength(rData.m_execID2, 0.0f);
                            SubReport control = proxy.Control;
                            proxy.CanGrow = control.CanGrow;
                            proxy.CanShrink = control.CanShrink;
                            if (m_type == SectionType.PageHeader || m_type == SectionType.PageFooter)
                            {
                                proxy.CanGrow = false;
                                proxy.CanShrink = false;
                            }
                            // An invisible subreport is finished without running. If it can
                            // shrink, num1 stays 0 so the resize step collapses it: a shrinkable
                            // control 1 tall moves by -1 and pulls later controls up.
                            if (!proxy.Control.Visible)
                            {
                                proxy.Finished = true;
                                if (!proxy.CanShrink)
                                    continue;
                                checkHeight = false;
                            }
                            else
                            {
                                proxy.Status = ExecStatus.Init;
                                proxy.ExecPos = 0.0f;
                                RectangleF destinationRect = rData.m_targetRect;
                                destinationRect.X += bounds.Left;
                                destinationRect.Width = bounds.Width;
                                // The first run buffers its output; page footers add
                                // ParentDoesntWrap and the top of a page adds IsStartOfPage.
                                ExecMode mode = GrapeCity.ActiveReports.Layout.ExecMode.Startup | GrapeCity.ActiveReports.Layout.ExecMode.Buffer;
                                if (m_type == SectionType.PageFooter)
                                    mode |= GrapeCity.ActiveReports.Layout.ExecMode.ParentDoesntWrap;
                                if (rData.m_splitPos < bounds.Top)
                                {
                                    float num4 = bounds.Top - rData.m_splitPos;
                                    destinationRect.Y += num4;
                                    destinationRect.Height -= num4;
                                }
                                if (rData.m_bParentAtStartOfPage)
                                    mode |= GrapeCity.ActiveReports.Layout.ExecMode.IsStartOfPage;
                                string securityInfo = null;
                                string credentials = null;
                                if (proxy.Control.Report != null)
                                {
                                    // Credentials are looked up by the control's ReportName, or
                                    // else the parent report's name, or else "Report" when that is
                                    // empty too.
                                    string reportName = !string.IsNullOrEmpty(proxy.Control.ReportName) ? proxy.Control.ReportName : (string.IsNullOrEmpty(_report.Name) ? "Report" : _report.Name);
                                    parentReport.TryGetCredentials(proxy.Control.Report?.DataSource, reportName, out securityInfo, out credentials);
                                }
                                // A process that fails to initialize is treated like an invisible
                                // subreport: finished, and collapsed only if it can shrink.
                                if (!execReport.SE_Initialize(parentReport, securityInfo, credentials, destinationRect.Left, destinationRect.Top, destinationRect.Right, destinationRect.Bottom))
                                {
                                    proxy.Finished = true;
                                    if (!proxy.CanShrink)
                                        continue;
                                    num1 = 0.0f;
                                    checkHeight = false;
                                }
                                else
                                {
                                    // EPSILON extra room at the bottom keeps content that ends
                                    // exactly at the area edge from being pushed to the next page.
                                    execReport.RenderPage(rData.m_page, destinationRect.Left, destinationRect.Top, destinationRect.Right, destinationRect.Bottom + EPSILON, mode, ref proxy.Status);
                                    proxy.ExecPos = execReport.SE_QueryPos();
                                    if ((double)proxy.ExecPos > 0.0)
                                        rData.m_bParentAtStartOfPage = false;
                                    // Position 0 after the first run means no content was placed
                                    // yet; an unfinished subreport then sets the split at its top
                                    // and, if in progress, claims the whole remaining area.
                                    if ((double)proxy.ExecPos == 0.0)
                                    {
                                        if (proxy.Status != ExecStatus.Completed && proxy.Status != ExecStatus.CompletedInBuffer && proxy.Status != ExecStatus.Cancelled)
                                        {
                                            if ((double)bounds.Y >= (double)m_subReportSplitPos)
                                            {
                                                m_subReportSplitPos = bounds.Y;
                                                m_subReportSplitTopOfReport = true;
                                                num2 = bounds.Bottom;
                                            }
                                            if (proxy.Status == ExecStatus.InProgress)
                                            {
                                                float num4 = 0.0f;
                                                if (rData.m_splitPos < bounds.Top && (double)proxy.TotalRendered == 0.0)
                                                {
                                                    float num5 = bounds.Top - rData.m_splitPos;
                                                    destinationRect.Y += num5;
                                                    destinationRect.Height -= num5;
                                                    num4 = bounds.Top - rData.m_splitPos;
                                                }
                                                // The piece is the target area height minus the gap
                                                // above the control: target 0–6, split 0, control
                                                // top 1 and nothing rendered gives 6 - 1 = 5, so
                                                // num1 = TotalRendered + 5.
                                                num3 = rData.m_targetRect.Bottom - rData.m_targetRect.Top - num4;
                                                proxy.SetPieceQLLength(rData.m_execID2, num3);
                                                num1 = proxy.TotalRendered + num3;
                                                var growControl = proxy.Control;
                                                RectangleF bounds2 = growControl.GetBounds();
                                                float len = num1 - bounds2.Height;
                                                if ((double)len > 0.0)
                                                    SubReportProcessCanGrow(growControl, len, ref num2);
                                            }
                                            // Outside a Detail section with KeepTogether, the loop
                                            // stops here and later subreports wait for the next
                                            // page.
                                            var dc = this as Detail;
                                            if (dc == null || !dc.KeepTogether)
                                                break;
                                        }
                                        if (proxy.Status == ExecStatus.Cancelled)
                                        {
                                            num1 = 0.0f;
                                            checkHeight = false;
                                        }
                                        else if (proxy.Status == ExecStatus.InProgress || bounds.Height == 0.0)
                                            continue;
                                        else
                                        {
                                            num1 = 0.0f;
                                            checkHeight = false;
                                        }
                                    }
                                    else
                                    {
                                        if (proxy.Status == ExecStatus.Cancelled)
                                        {
                                            proxy.Finished = true;
                                            continue;
                                        }
                                        else
                                        {
                                            // An in-progress subreport fills the rest of the area;
                                            // a completed one takes only the position it reached.
                                            if (proxy.Status == ExecStatus.InProgress)
                                            {
                                                float num4 = 0.0f;
                                                if (rData.m_splitPos < bounds.Top && proxy.TotalRendered == 0.0f)
                                                {
                                                    float num5 = bounds.Top - rData.m_splitPos;
                                                    destinationRect.Y += num5;
                                                    destinationRect.Height -= num5;
                                                    num4 = bounds.Top - rData.m_splitPos;
                                                }
                                                num3 = rData.m_targetRect.Bottom - rData.m_targetRect.Top - num4;
                                                proxy.SetPieceQLLength(rData.m_execID2, num3);
                                                num1 = (float)(proxy.TotalRendered + num3);
                                            }
                                            else
                                            {
                                                num3 = proxy.ExecPos;
                                                proxy.SetPieceQLLength(rData.m_execID2, proxy.ExecPos);
                                                num1 = proxy.ExecPos;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Later visits skip finished proxies and ones never started, and a
                            // completed fixed-size subreport that ends above the split is marked
                            // finished.
                            if (proxy.Finished || proxy.Status == ExecStatus.Init)
                                continue;
                            else if (rData.m_splitPos > bounds.Bottom && proxy.Status == ExecStatus.Completed && !proxy.CanGrow)
                            {
                                proxy.Finished = true;
                                continue;
                            }
                            else
                            {
                                RectangleF destinationRect = rData.m_targetRect;
                                destinationRect.X += bounds.X;
                                float num4 = 0.0f;
                                if (rData.m_splitPos < bounds.Top && proxy.TotalRendered == 0.0f)
                                {
                                    float num5 = bounds.Top - rData.m_splitPos;
                                    destinationRect.Y += num5;
                                    destinationRect.Height -= num5;
                                    num4 = bounds.Top - rData.m_splitPos;
                                    rData.m_bParentAtStartOfPage = false;
                                }
                                // CompletedInBuffer is kept across this buffered render so a
                                // finished buffered subreport is not reported as merely Completed.
                                bool flag2 = proxy.Status == ExecStatus.CompletedInBuffer;
                                ExecMode mode = GrapeCity.ActiveReports.Layout.ExecMode.Buffer;
                                if (m_type == SectionType.PageFooter)
                                    mode |= GrapeCity.ActiveReports.Layout.ExecMode.ParentDoesntWrap;
                                if (rData.m_bParentAtStartOfPage)
                                    mode |= GrapeCity.ActiveReports.Layout.ExecMode.IsStartOfPage;
                                execReport.RenderPage(rData.m_page, destinationRect.Left, destinationRect.Top, destinationRect.Right, destinationRect.Bottom, mode, ref proxy.Status);
                                proxy.ExecPos = execReport.SE_QueryPos();
                                if (flag2)
                                    proxy.Status = GrapeCity.ActiveReports.Layout.ExecStatus.CompletedInBuffer;
                                if ((double)proxy.ExecPos > 0.0)
                                    rData.m_bParentAtStartOfPage = false;
                                if ((double)proxy.ExecPos == 0.0)
                                {
                                    if (proxy.Status != ExecStatus.Completed && proxy.Status != ExecStatus.CompletedInBuffer && proxy.Status != ExecStatus.Cancelled)
                                    {
                                        // An unfinished subreport that placed nothing moves the
                                        // split to the current split position unless the split is
                                        // already lower, and stops the loop.
                                        if ((double)m_subReportSplitPos > (double)rData.m_splitPos)
                                            break;
                                        m_subReportSplitPos = rData.m_splitPos;
                                        m_subReportSplitTopOfReport = true;
                                        break;
                                    }
                                    else if (proxy.Status == ExecStatus.Cancelled)
                                    {
                                        num1 = 0.0f;
                                        checkHeight = false;
                                    }
                                    else if (!proxy.Started || proxy.Status != ExecStatus.Completed || (double)proxy.TotalRendered != 0.0)
                                    {
                                        continue;
                                    }
                                }
                                if (checkHeight)
                                {
                                    if (proxy.Status == ExecStatus.InProgress)
                                        num3 = rData.m_targetRect.Bottom - rData.m_targetRect.Top - num4;
                                    else
                                        num3 = proxy.ExecPos;
                                    if ((double)num3 < 0.0)
                                        num3 = 0.0f;
                                    proxy.SetPieceQLLength(rData.m_execID2, num3);
                                    // The needed height is what earlier pages committed plus every
                                    // piece recorded for this page; a negative piece is raised to
                                    // 0 first.
                                    num1 = (float)(proxy.TotalRendered + (double)proxy.GetTotalPieceLengthOnPage());
                                    if ((double)proxy.ExecPos > 0.0)
                                        rData.m_bParentAtStartOfPage = false;
                                }
                            }
                        }
                        if (checkHeight)
                        {
                            float origHeight = proxy.Control.GetOrigHeight();
                            // A fixed-size subreport that reaches its designed height is cut to
                            // that height, shut down and marked complete.
                            if (!proxy.CanGrow && num3 >= origHeight)
                            {
                                num1 = origHeight;
                                proxy.SetPieceQLLength(rData.m_execID2, num1);
                                proxy.ExecReport.SE_Shutdown();
                                proxy.Status = ExecStatus.Completed;
                            }
                            else if (!m_bCanGrow && bounds.Y + (double)proxy.ExecPos >= m_height)
                            {
                                float len;
                                if (proxy.CanShrink && (double)num3 < origHeight)
                                    len = num3;
                                else
                                    len = Math.Min(num3, m_height);
                                proxy.SetPieceQLLength(rData.m_execID2, len);
                                num1 = len;
                                section = true;
                                proxy.Status = ExecStatus.Completed;
                            }
                        }
                        // The control is resized by the difference between needed and designed
                        // height and the other controls are shifted; a visible subreport pushes
                        // the split to its new bottom.
                        if (proxy.CanShrink && num1 < bounds.Height || proxy.CanGrow && num1 > bounds.Height || section)
                        {
                            SubReport control = proxy.Control;
                            RectangleF bounds2 = control.GetBounds();
                            float len = num1 - bounds2.Height;
                            SubReportProcessCanGrow(control, len, ref num2);
                            flag = true;
                            if (proxy.Control.Visible)
                            {
                                float num4 = bounds.Y + num1;
                                if (num4 > m_subReportSplitPos)
                                {
                                    m_subReportSplitPos = num4;
                                    m_subReportSplitTopOfReport = false;
                                }
                            }
                            // A bottom border or shadow pulls the split and last position up by
                            // the border's inflated height in points (divided by 72), with a fixed
                            // extra allowance when shadowed.
                            if (proxy.Control.Border != null && (proxy.Control.Border.BottomStyle != BorderLineStyle.None || proxy.Control.Border.Shadow))
                            {
                                var infs = proxy.Control.Border.Inflate(1f, new Rectangle(0, 0, 0, 0));
                                var dh = -1*(infs.Height + infs.Top)/72f;
                                if (proxy.Control.Border.Shadow)
                                {
                                   dh += 0.027777778f;
                                }
                                m_subReportSplitPos += dh;
                                num2 += dh;
                            }
                        }
                        if (proxy.Control.Visible)
                        {
                            RectangleF bounds2 = proxy.Control.GetBounds();
                            if ((double)bounds2.Bottom > (double)m_subReportSplitPos)
                            {
                                m_subReportSplitPos = bounds2.Bottom;
                                m_subReportSplitTopOfReport = false;
                            }
                        }
                        // A fixed-size subreport whose position reached its height is complete.
                        if (!proxy.CanGrow && (double)proxy.ExecPos >= (double)bounds.Height)
                            proxy.Status = ExecStatus.Completed;
                    }
                }
            }
            // Controls may have moved, so the span list is rebuilt before the height is adjusted.
            PrepareSpanList();
            if (!flag)
                return;
            // The section grows only if CanGrow; otherwise it may shrink if CanShrink, and if it
            // may not shrink it keeps at least m_cachedHeight. With cached height 1.5 and a needed
            // 1.2, the height becomes 1.5; with 1.8 it becomes 1.8.
            if ((double)num2 > (double)m_height)
            {
                if (!m_bCanGrow)
                    return;
                Height = num2;
            }
            else
            {
                if (m_bCanShrink)
                {
                    Height = num2;
                }
                else
                {
                    if ((double)num2 < (double)m_cachedHeight)
                        Height = m_cachedHeight;
                    else
                        Height = num2;
                }
            }
        }

        /// <summary>
        /// Resizes pSubReportControl by subReportShiftAmount and shifts every control below it by
        /// the same cumulative amount, returning the lowest content position through
        /// pLastPosOnSection. If there are no engine controls, that value stays at the current
        /// section height.
        /// </summary>
        private void SubReportProcessCanGrow(SubReport pSubReportControl, float subReportShiftAmount, ref float pLastPosOnSection)
        {
            float lastPos = 0;
            pLastPosOnSection = m_height;
            int engineControlCount = EngineControls.Count;
            if (engineControlCount == 0)
                return;
            var tempControls = new List<ARControl>(engineControlCount);
            float maxBottomOfTempControls = 0;
            int count = 0;
            for (int i = 0; i < engineControlCount; ++i)
            {
                ARControl c = EngineControls[i];
                // Invisible controls other than page breaks are dropped, and page breaks only take
                // part when enabled.
                if (!c.Visible && !(c is PageBreak))
                    continue;
                if (c.Visible || c is SubReport || (c is PageBreak && ((PageBreak)c).Enabled))
                {
                    tempControls.Add(c);
                    ++count;
                    RectangleF cr = c.GetBounds();
                    if (cr.Bottom > maxBottomOfTempControls)
                        maxBottomOfTempControls = cr.Bottom;
                }
            }
            tempControls.Sort(ReportProcess.ControlTopComparer);

            engineControlCount = count;
            ArrayList yValueChangePoints = new ArrayList();
            float lastTopValue = -1;
            float lastBottomValue = -1;
            int n;
            // Splits the sorted controls into horizontal bands, recording the index where each new
            // band starts. With A 0–1, B 0.5–1.5 and C 1.5–2, B extends A's band to 1.5 and C
            // starts a new band because its top equals that bottom within EPSILON, giving change
            // points [2, 3].
            for (n = 0; n < engineControlCount; ++n)
            {
                ARControl control = tempControls[n];
                RectangleF b = control.GetBounds();
                if (control is SubReport && b.Bottom < b.Top)
                    b.Height = 0;
                if (lastTopValue == -1)
                {
                    lastTopValue = b.Top;
                    lastBottomValue = b.Bottom;
                }
                else if (Math.Abs(b.Top - lastBottomValue) < EPSILON || b.Top > lastBottomValue)
                {
                    yValueChangePoints.Add(n);
                    lastTopValue = b.Top;
                    lastBottomValue = b.Bottom;
                }
                else if (b.Bottom > lastBottomValue)
                    lastBottomValue = b.Bottom;
            }
            yValueChangePoints.Add(n);

            if (engineControlCount == 0)
                return;
            // The scratch arrays are reallocated only when this pass needs more entries than their
            // current capacity.
            if (engineControlCount > m_optSize1)
            {
                m_pSizeArray = new SizeF[engineControlCount];
                m_bChangedArray = new bool[engineControlCount];
                m_pShiftAmount = new float[engineControlCount];
                if (m_pSizeArray == null || m_bChangedArray == null || m_pShiftAmount == null)
                    return;
                m_optSize1 = engineControlCount;
            }

            // Only the subreport gets a new height in the scratch array; every other control keeps
            // its size.
            bool reportFound = false;
            for (int i = 0; i < engineControlCount; ++i)
            {
                ARControl pCurControl = tempControls[i];
                m_pShiftAmount[i] = 0;
                RectangleF r = pCurControl.GetBounds();
                if (pCurControl == pSubReportControl)
                {
                    reportFound = true;
                    m_bChangedArray[i] = true;
                    m_pSizeArray[i].Height = r.Height + subReportShiftAmount;
                    m_pSizeArray[i].Width = r.Width;
                }
                else
                {
                    m_bChangedArray[i] = false;
                }
            }

            // When the subreport is not among the controls and the section can neither grow nor
            // shrink, nothing moves.
            if (!(reportFound || m_bCanGrow || m_bCanShrink))
                return;

            if (reportFound)
            {
                int previousPoint = 0;
                int yValuePoint;
                // For each band, orig is the lowest bottom as designed and top is the lowest
                // bottom using the new heights; the difference is added to every control in later
                // bands. A subreport ending at 1 that grows by 0.5 moves every later band down
                // 0.5, and a shrink gives a negative shift.
                for (int i = 0, count3 = yValueChangePoints.Count; i < count3; ++i)
                {
                    yValuePoint = previousPoint;
                    previousPoint = (int)yValueChangePoints[i];
                    float orig = 0;
                    float top = 0;
                    for (int j = yValuePoint; j < previousPoint; ++j)
                    {
                        ARControl pCurControl = tempControls[j];
                        RectangleF r = pCurControl.GetBounds();
                        if (r.Bottom > orig)
                            orig = r.Bottom;

                        if (m_bChangedArray[j])
                        {
                            r.Height = m_pSizeArray[j].Height;
                            // A changed control with no height does not raise the band bottom,
                            // unless it is the subreport being resized.
                            if (r.Bottom > top && (r.Height != 0 || pCurControl == pSubReportControl))
                                top = r.Bottom;
                        }
                        else if (r.Bottom > top)
                            top = r.Bottom;
                    }
                    if (orig != top)
                    {
                        for (int j = previousPoint; j < engineControlCount; ++j)
                            m_pShiftAmount[j] += top - orig;
                    }
                }
            }

            // Applies the new size and the accumulated shift, then tracks the lowest content,
            // using the line's own bottom for lines.
            for (int i = 0; i < engineControlCount; ++i)
            {
                ARControl pCurControl = tempControls[i];
                if (m_bChangedArray[i])
                {
                    var curControlBounds = pCurControl.GetBounds();
                    pCurControl.Size = new SizeF(pCurControl.Size.Width,
                        curControlBounds.Height + subReportShiftAmount);
                }
                RectangleF r = pCurControl.GetBounds();
                if (m_pShiftAmount[i] != 0)
                {
                    r.Offset(0, m_pShiftAmount[i]);
                    pCurControl.SetBounds(r);
                }

                if (pCurControl is Line)
                    lastPos = Math.Max(lastPos, ReportProcess.GetLineBottom((Line)pCurControl));
                else if (r.Bottom > lastPos)
                    lastPos = r.Bottom;
            }
            pLastPosOnSection = lastPos;

            // Bottom-anchored lines are stretched to the new last position, and page-break
            // positions are recomputed because breaks may have moved.
            AnchorLines(pLastPosOnSection);
            PrepareBreakList();
        }

        /// <summary>
        /// Moves the lower endpoint of each bottom-anchored line to height. A line that is
        /// horizontal within 0.001 has both ends moved to half a device pixel above height, e.g.
        /// 0.5/96 ≈ 0.0052 inch at 96 DPI, so it stays visible inside the section.
        /// </summary>
        private void AnchorLines(float height)
        {
            foreach (ARControl c in EngineControls)
            {
                Line line = c as Line;

                if (line != null)
                {
                    // The do/while(false) lets continue jump straight to the end of this line's
                    // handling.
                    do
                    {
                        if (!line.AnchorBottom)
                            continue;
                        int c1 = CompareCoordinate(line.Y1, line.Y2);
                        if (c1 > 0)
                        {
                            line.Y1 = height;
                            continue;
                        }
                        if (c1 < 0)
                        {
                            line.Y2 = height;
                            continue;
                        }
                        float offset = (0.5F / (float)_report.DeviceInfo.DpiY);
                        line.Y1 = line.Y2 = height - offset;
                    } while (false);
                }
            }
        }

        /// <summary>
        /// Returns 0 for coordinates within CoordCompareSensitivity, so 1.0005 and 1.0 compare as
        /// equal; otherwise the normal float order applies.
        /// </summary>
        private static int CompareCoordinate(float v1, float v2)
        {
            if (Math.Abs(v1 - v2) <= CoordCompareSensitivity)
                return 0;
            return v1.CompareTo(v2);
        }
        private const float CoordCompareSensitivity = 0.001f;

        /// <summary>
        /// Anchors lines to the current section height.
        /// </summary>
        internal void AnchorLines()
        {
            AnchorLines(Height);
        }

        /// <summary>
        /// Determines whether any Subreport is running (in progress)
        /// </summary>
        /// <returns>True if subreport is in progress, otherwise - false</returns>
        internal bool SubReportsInProgress()
        {
            // True when some proxy is unfinished, neither Completed nor Cancelled, and its control
            // is visible.
            for (var i = 0; i < m_subReports.Count; ++i)
            {
                var proxy = m_subReports[i];
                if (proxy.Finished == false)
                {
                    if (proxy.Status == ExecStatus.Completed)
                        continue;
                    if (proxy.Status == ExecStatus.Cancelled)
                        continue;
                    if (proxy.Control.Visible)
                        return true;
                }
            }
            return false;
        }

        internal void FireBeforePrint(SectionReport report)
        {
           // The .NET event runs before the script method, which is named after the section, e.g.
           // Detail_BeforePrint for a section named Detail.
           if(BeforePrint != null)
				BeforePrint(this, EventArgs.Empty);

			if(report.m_scriptEngine != null)
				report.m_scriptEngine.ExecuteMethod(String.Format("{0}_BeforePrint",Name));
		}

        internal void FireAfterPrint(SectionReport report)
        {
			// Same order as FireBeforePrint, with the script method named <Name>_AfterPrint.
			if(AfterPrint != null)
				AfterPrint(this, EventArgs.Empty);
			
			if(report.m_scriptEngine != null)
				report.m_scriptEngine.ExecuteMethod(String.Format("{0}_AfterPrint",Name));
		}

        /// <summary>
        /// Store object (string) in queue before clearing Text property of controls.
        /// The value will be replaced later
        /// </summary>
        /// <typeparam name="TP"></typeparam>
        /// <param name="propValue"></param>
        private void PreserveValue<TP>(TP propValue)
        {
            // Values are queued only during the first blanking, so a section blanked again does
            // not push the same values a second time.
            if (_isEmptyForTheFirstTime)
                _controlsValues.Enqueue(propValue);
        }

        /// <summary>
        /// Retrieve queued object (string) t replace by empty string
        /// </summary>
        /// <typeparam name="TR"></typeparam>
        /// <returns></returns>
        private TR RetrieveValue<TR>()
        {
            // The cast must match what was queued at the same position, or it throws
            // InvalidCastException.
            return (TR)_controlsValues.Dequeue();
        }

        /// <summary>
        /// Restore data in repeated section from queue
        /// </summary>
        internal void RestoreDataAfterRepeatDetails()
        {
            // Puts back the values saved by FillControlsWithEmptyData, visiting controls in the
            // same order and taking the same number of values per type. A barcode takes two
            // strings, a check box takes a bool then a string, and the loop stops as soon as the
            // queue is empty. Resetting the flag lets the next blanking queue values again.
            _isEmptyForTheFirstTime = true;
            foreach (ARControl control in Controls)
            {
                if (_controlsValues.Count == 0) return;
                if (control is TextBox) (control as TextBox).Text = RetrieveValue<string>();
                else if (control is Label) (control as Label).Text = RetrieveValue<string>();
                else if (control is RichTextBox) (control as RichTextBox).Text = RetrieveValue<string>();
                else if (control is Barcode)
                {
                    (control as Barcode).Text = RetrieveValue<string>();
                    (control as Barcode).SupplementText = RetrieveValue<string>();
                }
                else if (control is CheckBox)
                {
                    CheckBox chkBox = (control as CheckBox);
                    chkBox.Checked = RetrieveValue<bool>();
                    chkBox.Text = RetrieveValue<string>();
                }
                else if (control is Picture)
                    (control as Picture).Image = RetrieveValue<GrapeCity.ActiveReports.Document.Drawing.Image>();
            }
        }

        /// <summary>
        /// Fill controls with empty data if Detail section is repeated
        /// </summary>
        private void FillControlsWithEmptyData()
        {
            // Blanks the data-showing controls of a repeated section so the repeat prints empty.
            // Texts become empty strings, check boxes are cleared and pictures lose their image,
            // while the originals are queued on the first pass so they can be restored later.
            foreach (ARControl control in Controls)
            {
                if (control is TextBox)
                {
                    TextBox textBox = control as TextBox;
                    PreserveValue(textBox.Text);
                    textBox.Text = "";
                }
                else if (control is Label)
                {
                    Label label = control as Label;
                    PreserveValue(label.Text);
                    label.Text = "";
                }
                else if (control is RichTextBox)
                {
                    RichTextBox richTextBox = control as RichTextBox;
                    PreserveValue(richTextBox.Text);
                    richTextBox.Text = "";
                }
                else if (control is Barcode)
                {
                    Barcode barcode = control as Barcode;
                    PreserveValue(barcode.Text);
                    PreserveValue(barcode.SupplementText);
                    barcode.Text = "";
                    barcode.SupplementText = "";
                }
                else if (control is CheckBox)
                {
                    CheckBox chkBox = control as CheckBox;
                    PreserveValue(chkBox.Checked);
                    PreserveValue(chkBox.Text);
                    chkBox.Checked = false;
                    chkBox.Text = "";
                }
                else if (control is Picture)
                {
                    Picture picture = control as Picture;
                    PreserveValue(picture.Image);
                    picture.Image = null;
                }
            }
            // After this, PreserveValue stops queuing until RestoreDataAfterRepeatDetails resets
            // the flag.
            _isEmptyForTheFirstTime = false;
        }

        internal void FireFormat(SectionReport report, System.Drawing.PointF location)
        {
            // Steps run in this order: record the location, set the subreport execution IDs,
            // evaluate control expressions (except in group footers and repeating group headers),
            // blank a repeated section, raise Format and run the <Name>_Format script, then
            // restart the subreports.
            CurrentLocation = location;
            SR_EnsureExecEnvironmentSave();
            if(Type != SectionType.GroupFooter && !(Type == SectionType.GroupHeader && m_bIsRepeating))
                RunControlScripts(report);
            if (IsRepeated)
                FillControlsWithEmptyData();
            this.RaiseFormat();
			if(report.m_scriptEngine != null)
				report.m_scriptEngine.ExecuteMethod(String.Format("{0}_Format",Name));
			this.RestartSubReports(report);
		}

        /// <summary>
        /// Ignores null or empty text; otherwise the bookmark is queued at offset 0 from the
        /// section top.
        /// </summary>
        [LocalizedDescription("Desc_Section_AddBookmark")]
        public void AddBookmark(string text) 
        {
            if (!string.IsNullOrEmpty(text))
                AddBookmark(text, 0);
        }

        internal void GetBookmarkCount(out int ctr)
        {
            // Reports how many bookmarks are pending, creating the empty list as a side effect
            // when none exists.
            ctr = 0;
            if (m_pendingBookmarks == null)
                m_pendingBookmarks = new System.Collections.ArrayList();
            ctr = m_pendingBookmarks.Count;
            return;
        }

        internal void AddBookmark(string text, float sectionPosition) 
        {
            // The offset is relative to the section top and is resolved against the page when
            // ProcessPendingBookmarks runs.
            var bookmark = new PendingBookmark();
            if (m_pendingBookmarks == null)
                m_pendingBookmarks = new System.Collections.ArrayList();
            bookmark.Text = text;
            bookmark.RelativeOffset = sectionPosition;
            m_pendingBookmarks.Add(bookmark);
        }

        private void SavePendingBookmarks(BinaryWriter binWriter)
        {
            // Writes the count followed by text and offset pairs; a missing list is written as a
            // count of 0, which LoadPendingBookmarks reads back as no list.
            if (m_pendingBookmarks != null)
            {
                int count = m_pendingBookmarks.Count;
                binWriter.Write(count);
                for (int i = 0; i < count; i++)
                {
                    var bookmark = (PendingBookmark)m_pendingBookmarks[i];
                    binWriter.Write(bookmark.Text);
                    binWriter.Write(bookmark.RelativeOffset);
                }
            }
            else
                binWriter.Write(0);
        }

        private void LoadPendingBookmarks(BinaryReader binReader)
        {
            // A count of 0 leaves no list at all, matching a section that never had bookmarks.
            int count = binReader.ReadInt32();
            if (count == 0)
            {
                m_pendingBookmarks = null;
                return;
            }
            if (m_pendingBookmarks != null)
                m_pendingBookmarks.Clear();
            else
                m_pendingBookmarks = new ArrayList();
            for (int i = 0; i < count; i++)
            {
                var bookmark = new PendingBookmark();
                bookmark.Text = binReader.ReadString();
                bookmark.RelativeOffset = binReader.ReadSingle();
                m_pendingBookmarks.Add(bookmark);
            }
        }

        /// <summary>
        /// Adds each pending bookmark to the page at ypos plus its offset (ypos 3 and offset 0.25
        /// give 3.25) and then drops the list so the bookmarks are not added again.
        /// </summary>
        internal void ProcessPendingBookmarks(Document.Section.Page page, float ypos)
        {
            if (m_pendingBookmarks != null)
            {
                int count = m_pendingBookmarks.Count;
                for (int i = 0; i < count; i++)
                {
                    var bookmark = (PendingBookmark)m_pendingBookmarks[i];
                    page.AddBookmark(bookmark.Text, ypos + bookmark.RelativeOffset);
                }
            }
            this.CleanupPendingBookmarks();
        }

        internal void CleanupPendingBookmarks()
        {
            m_pendingBookmarks = null;
        }

        /// <summary>
        /// Flags each engine control whose top lies strictly below the section height; a control
        /// starting exactly at the height is not flagged.
        /// </summary>
        internal void MarkControlsForBelowSectionHeight()
        {
            float height = Height;
            for (int i = 0; i < EngineControls.Count; ++i)
            {
                var ec = (ARControl)EngineControls[i];
                ec.m_bBelowSectionHeight = ec.GetBounds().Top > height;
            }
        }

        /// <summary>
        /// Internal mirror of Visible for engine code.
        /// </summary>
        internal bool IsVisible()
        {
            return m_bVisible;
        }

        /// <summary>
        /// Identity assigned in the constructor, used to tag this section's draw contexts.
        /// </summary>
        internal int Identity => _identity;
        private readonly int _identity;

        /// <summary>
        /// Unpacks a render region into the page, output location, width and drawing range.
        /// </summary>
        internal void Render(PageLayout.RenderRegion rData, DrawContextStore drawingLog)
        {
            Render(rData.m_page, drawingLog, rData.outRect.Location, rData.outRect.Width, rData.drawStartPos, rData.drawEndPos);
        }

        /// <summary>
        /// Records the parameters needed to reproduce this section's drawing later, plus the
        /// position and identity of every positioned engine control.
        /// </summary>
        private SectionDrawContext GetDrawContext(Page page, PointF pageOffset, float pageWidth, float drawStartPos, float drawEndPos)
        {
            var clipInfo = new SectionLayoutParameters(pageOffset, pageWidth, drawStartPos, drawEndPos, Height, m_bIsRepeating);
            var sectionCtx = new SectionDrawContext(page.Identifier, Type, Identity, clipInfo);
            foreach (var bookmark in EngineControls.OfType<IPositionedControl>())
            {
                var point = new PointF(bookmark.Location.X, bookmark.Location.Y);
                var cp = new ControlPosition(bookmark.ControlIdentity, point);
                sectionCtx.ControlPositions.Add(cp);
            }
            return sectionCtx;
        }

        /// <summary>
        /// Clamps each component to zero independently: (-1, 2, 3, -4) becomes (0, 2, 3, 0), and
        /// the width is not reduced when X moves.
        /// </summary>
        private static RectangleF CreateNonNegativeRectangleF(RectangleF original)
        {
            return new RectangleF(
                original.X < 0 ? 0 : original.X,
                original.Y < 0 ? 0 : original.Y,
                original.Width < 0 ? 0 : original.Width,
                original.Height < 0 ? 0 : original.Height);
        }

        /// <summary>
        /// Draws the band slice between drawStartPos and drawEndPos at pageOffset. A drawEndPos of
        /// -1 means no end, and the slice then runs to the section height; pInfinitHeight is true
        /// when an end was given. The section's draw context is logged and the page is told where
        /// the section starts and ends.
        /// </summary>
        internal void Render(Page page, DrawContextStore drawingLog, PointF pageOffset, float pageWidth, float drawStartPos, float drawEndPos)
        {
            
            var ctx = GetDrawContext(page, pageOffset, pageWidth, drawStartPos, drawEndPos);
            drawingLog.AddSectionDrawContext(ctx);
            page.SectionInfoBegin(Type, Name);
            float paintHeight = drawEndPos - drawStartPos;

            bool ignoringHeight = drawEndPos == -1;
            bool pInfinitHeight = !ignoringHeight;
            if (ignoringHeight)
                paintHeight = Height - drawStartPos;

            Document.Section.DrawCanvas cs =
                new Document.Section.DrawCanvas(
                    _report.DeviceInfo, _report.TextLayout, _report.ImageConverterService, page);

            bool bClipping = false;
            // Only a partial slice needs a clip. At the top edge both ends get 0.1 extra, and at
            // the bottom edge only the end does: for height 3, the range 0–2 clips from Y - 0.1
            // with height 2.1, and 1–3 clips from Y with height 2.1.
            if (drawStartPos != 0 || (pInfinitHeight && drawEndPos != Height))
            {
                cs.SaveClip();
                bool startFix = false;
                bool endFix = false;

                if (drawStartPos <= float.Epsilon)
                {
                    startFix = true;
                    endFix = true;
                }
                if (drawEndPos == Height)
                    endFix = true;

                var rect = new RectangleF(
                    0,
                    pageOffset.Y - (startFix ? 0.1f : 0f),
                    page.Width,
                    paintHeight + (endFix ? 0.1f : 0f));
                cs.IntersectClip(CreateNonNegativeRectangleF(rect));
                bClipping = true;
            }
            RenderBackground(pageOffset, pageWidth, cs, paintHeight);
            foreach (ARControl c in EngineControls)
            {
                var bounds = c.GetBounds();
                // Controls are skipped when they end above the slice, start right of the page
                // width, start below an explicit end, or start below the section; a control
                // starting exactly at the section height is drawn only if it is a line.
                if (bounds.Bottom < drawStartPos || bounds.Left > pageWidth || 
                    (bounds.Top > drawEndPos && pInfinitHeight) || 
                    bounds.Top > m_height ||
                    bounds.Top == m_height && !(c is Line))
                    continue;
                // Without an earlier clip, the first control that overflows the width or height
                // (with a 0.00001 tolerance) starts a clip to the section area, and that clip then
                // covers the rest of the controls.
                if (!bClipping && (bounds.Right > pageWidth ||
                    bounds.Bottom - 0.00001 > m_height))
                {
                    cs.SaveClip();
                    cs.IntersectClip(pageOffset.X, pageOffset.Y, pageWidth, paintHeight);
                    bClipping = true;
                }
                // Each control draws only its part inside the slice. A control 1–2 drawn for the
                // range 1.5–3 gets heightStart 0.5 and keeps heightPaint 1, and the page offset
                // moves up 1.5 so its visible part lines up with the slice top.
                float heightStart = 0;
                float heightPaint = bounds.Height;
                if (drawStartPos > bounds.Top)
                    heightStart = drawStartPos - bounds.Top;
                if (bounds.Bottom > drawEndPos && pInfinitHeight)
                    heightPaint = drawEndPos - bounds.Top;
                var renderOffset = pageOffset;
                if (0 < drawStartPos)
                    renderOffset.Y -= drawStartPos;
                // Pictures are drawn only when some of them is inside the slice and they have
                // width.
                if (!(c is Picture) || (heightStart != heightPaint && bounds.Width != 0))
                {
                    c.Render(page, renderOffset, heightStart, heightPaint, _report.DeviceInfo, _report.TextLayout, _report.ImageConverterService);
                }
            }
            if (bClipping)
                cs.RestoreClip();
            page.SectionInfoEnd();
        }

        private void RenderBackground(PointF pageOffset, float pageWidth, Document.Section.DrawCanvas page, float paintHeight)
        {
            // An empty or transparent color, or a zero-height slice, leaves the background
            // unpainted.
            if (BackColor != Color.Empty && BackColor != Color.Transparent && paintHeight != 0)
            {
                page.BackColor = BackColor;
                page.FillRect(pageOffset.X, pageOffset.Y, pageWidth, paintHeight);
            }
        }

        /// <summary>
        /// Compiles the expressions that must be evaluated at format time. For controls these are
        /// DataField values starting with "=" or naming a calculated field; bound fields are
        /// skipped, "param:" prefixes are removed, and parse errors are ignored so the control
        /// still gets its expression.
        /// </summary>
        internal void InitializeScriptEngine(SectionReport report)
        {
            m_controlScriptExpression = null;

            int controlCount = m_controls.Count;
            for (int i = 0; i < controlCount; ++i)
            {
                ARControl c = this.Controls[i];

                if (c != null)
                {
                    var properties = GetExpressions(c);
                    foreach (var property in properties)
                    {
                        var pExpr = property;
                        if (pExpr != null && (pExpr.StartsWith("=") || report.CalculatedFields[pExpr] != null))
                        {
                            if (pExpr.StartsWith("="))
                                pExpr = pExpr.Substring(1).Trim();
                            pExpr = GetDataFieldExpressionString(report, pExpr, out var pBoundField);

                            if (pBoundField)
                                continue;
                            if (pExpr != null)
                                pExpr = pExpr.Replace("param:", "");
                            if (pExpr == null)
                                continue;
                            if (m_controlScriptExpression == null)
                            {
                                m_controlScriptExpression = new ArrayList();
                                m_controlScriptTarget = new ArrayList();
                            }

                            var script = new ScriptExpression(pExpr);
                            script.SetThisObject(report);
                            script.AddNamedItem("rpt", report);
                            // The report resolves names used by the expression and supplies their
                            // values through these handlers.
                            script.CheckNamedItem += report.OnCheckNamedItem;
                            script.GetNamedValue += report.OnGetNamedValue;
                            try
                            {
                                script.Parse();
                            }
                            catch (Exception)
                            {
                            }
                            m_controlScriptExpression.Add(script);
                            m_controlScriptTarget.Add(c);
                        }
                    }
                }
            }

            // The group value needs an expression only when DataField starts with "=" or names a
            // calculated field, parameter or data field; other text clears it.
            if (m_dataField != null)
            {
                string pBindingString = m_dataField;
                if (!pBindingString.StartsWith("=") && report.CalculatedFields[pBindingString] == null
                    && report.Parameters[pBindingString] == null && report.DataLayer().Fields[pBindingString] == null)
                {

                    m_groupValueScriptExpression = null;
                    return;
                }

                if (pBindingString.StartsWith("="))
                    pBindingString = pBindingString.Substring(1).Trim();

                pBindingString = GetDataFieldExpressionString(report, pBindingString, out var pBoundField);
                if (pBindingString != null)
                    pBindingString = pBindingString.Replace("param:", "");

                if (pBindingString == null)
                {
                    m_groupValueScriptExpression = null;
                    return;
                }

                if (pBoundField)
                    return;
                var script = new ScriptExpression(pBindingString);
                script.SetThisObject(report);
                script.AddNamedItem("rpt", report);
                script.CheckNamedItem += report.OnCheckNamedItem;
                script.GetNamedValue += report.OnGetNamedValue;
                // A failed parse throws ReportScriptException with the ScriptError code, unless
                // the report already holds an expression error message.
                try
                {
                    if (!script.Parse() && string.IsNullOrEmpty(report.ExpressionErrorMessage))
                        throw new ReportScriptException(string.Format(Resources.SectionException3, _name, m_dataField) ) { ErrorCode = ReportProcessingError.ScriptError };
                }
                catch (Exception ex)
                {
                    if(string.IsNullOrEmpty(report.ExpressionErrorMessage))
                        throw new ReportScriptException(string.Format(Resources.SectionException3, _name, m_dataField), ex) { ErrorCode = ReportProcessingError.ScriptError };
                }
                m_groupValueScriptExpression = script;
                return;
            }
            m_groupValueScriptExpression = null;
            return;
        }

        /// <summary>
        /// Yields the DataField of every control, and for barcodes also the supplement field;
        /// either value may be null.
        /// </summary>
        private static IEnumerable<string> GetExpressions(ARControl control)
        {
            yield return control.DataField;

            if (control is Barcode)
                yield return ((Barcode)control).SupplementDataField;
        }

        /// <summary>
        /// Check to see if the dataField represents an expression
        /// </summary>
        /// <param name="report"></param>
        /// <param name="dataField"></param>
        /// <param name="isBoundField"></param>
        /// <returns>return false if this is not an expression</returns>
        internal static string GetDataFieldExpressionString(SectionReport report, string dataField, out bool isBoundField)
        {
            // Resolves a field name or expression into the text to compile. Internal fields are
            // bound and returned as they are, list fields return their name, and unbound fields
            // return their cached expression, the name of an internal field they alias, or their
            // formula. Text that is not a field is treated as an expression.
            isBoundField = false;
            ScriptExpression pScript;
            FieldCollection argFieldsColl = report.AllFieldsInternal();
            StringCollection pReplaceNames = new StringCollection();

            Field currentField = argFieldsColl[dataField];
            string pExpression = null;

            if (currentField != null)
            {
                if (currentField.type == Field.Type.Internal)
                {
                    isBoundField = true;
                    return dataField; // bound to a datafield
                }
                if (currentField.type == Field.Type.List)
                {
                    return dataField;
                }
                else if (currentField.type == Field.Type.Unbound)
                {
                    if (currentField.expressionString != null)
                        return currentField.expressionString;

                    Field formulaField = argFieldsColl[currentField.Formula];
                    if (formulaField != null)
                    {
                        if (formulaField.type == Field.Type.Internal)
                        {
                            isBoundField = true;
                            return formulaField.Name;  // This is an alias for something bound
                                                       // don't check page number etc.. they have same name
                        }
                        pExpression = currentField.Formula;
                        if (pExpression == null)
                            return dataField; // bound to a datafield
                    }
                    else
                    {
                        pExpression = currentField.Formula;
                        if (pExpression == null)
                            return dataField; // bound to a datafield
                    }
                }
            }
            else
                pExpression = dataField;

            // Unbound fields used inside the expression are expanded into their formulas, and each
            // expansion restarts the parse. If A has formula =B*2 and B has formula =C, A resolves
            // to C*2 and that text is cached on A.
            pExpression = pExpression.Trim();
            if (pExpression.StartsWith("="))
                pExpression = pExpression.Substring(1).Trim();
            while (true)
            {
                pScript = new ScriptExpression(pExpression);
                pScript.DontThrowExceptionInResolveIDStack = true;
                pScript.SetThisObject(report);
                pScript.AddNamedItem("rpt", report);
                pScript.CheckNamedItem += report.OnCheckNamedItem;
                pScript.GetNamedValue += report.OnGetNamedValue;
                try
                {
                    pScript.Parse();
                }
                catch (Exception)
                {
                    // An expression that cannot be parsed resets an unbound field to its default
                    // value and yields null, which callers treat as nothing to compile.
                    if (currentField != null && currentField.type == Field.Type.Unbound)
                        currentField.Value = currentField.DefaultValue;
                    return null;
                }

                int nArgs = pScript.Params.Count;

                ArrayList parsedArgs = new ArrayList();
                for (int i = 0; i < nArgs; ++i)
                {
                    string pArgs = pScript.Params[i] as string;
                    // Duplicate identifiers are collapsed so each field is considered once per
                    // pass.
                    if (pArgs != null && !parsedArgs.Contains(pArgs))
                        parsedArgs.Add(pArgs);
                }

                nArgs = parsedArgs.Count;

                bool restart = false;
                for (int i = 0; i < nArgs; ++i)
                {
                    string sArgument = parsedArgs[i] as string;
                    if (sArgument != null)
                    {
                        Field field = argFieldsColl[sArgument];
                        if (field != null &&
                            (field.type != Field.Type.Internal) &&
                            (field.type != Field.Type.List) &&
                            (field.type == Field.Type.Unbound))
                        {
                            // pReplaceNames records fields already expanded; meeting one again
                            // when it has a formula throws a circular reference exception.
                            if (!pReplaceNames.Contains(sArgument))
                            {
                                pReplaceNames.Add(sArgument);
                                string lastString = pExpression;
                                if (field.Formula != null)
                                {
                                    string s = field.Formula.TrimStart();
                                    if (s.StartsWith("="))
                                        s = s.Substring(1);
                                    pExpression = pExpression.Replace(sArgument,
                                    s);
                                }
                                // A formula that leaves the text unchanged does not restart the
                                // parse.
                                if (lastString == pExpression)
                                    continue;
                                pScript.CheckNamedItem -= report.OnCheckNamedItem;
                                pScript.GetNamedValue -= report.OnGetNamedValue;
                                pScript = null;
                                restart = true;
                                break;
                            }
                            else if (field.Formula != null)
                                throw new Exception("Evaluation of field " + dataField + " led to circular field Reference");

                        }
                    }
                }
                if (restart)
                    continue;
                break;
            }//while loop

            // The fully expanded text is cached on the unbound field so later lookups return it
            // directly.
            if (currentField != null && currentField.type == Field.Type.Unbound)
                currentField.expressionString = pExpression;
            // finished evaluating this...
            pReplaceNames.Clear();
            pReplaceNames = null;
            pScript.CheckNamedItem -= report.OnCheckNamedItem;
            pScript.GetNamedValue -= report.OnGetNamedValue;
            return pExpression;
        }

        internal bool HasControlScripts()
        {
            // Only expressions starting with "=" count here; calculated field names alone do not.
            for (int i = 0; i < Controls.Count; i++)
            {
                var properties = GetExpressions(Controls[i]);
                var exprs = properties.Where(expr => expr != null);
                if (exprs.Any(expr => expr.StartsWith("=")))
                    return true;
            }

            return false;
        }

        internal object RunGroupValueScript()
        {
            // Returns null when no group expression was compiled; a NullReferenceException during
            // evaluation is wrapped in ReportScriptException naming the expression.
            if (m_groupValueScriptExpression == null)
                return null;
            else
            {
                try
                {
                    return m_groupValueScriptExpression.Execute();
                }
                catch (NullReferenceException e)
                {
                    throw new ReportScriptException(string.Format(Resources.DataFieldExecutionError, m_groupValueScriptExpression.Expr), e) {ErrorCode = ReportProcessingError.ScriptError };
                }
            }
        }

        /// <summary>
        /// Evaluates each compiled control expression and pushes the result into its control. A
        /// barcode expression is treated as the supplement binding when it equals
        /// SupplementDataField with or without its first character, and the result goes to the
        /// secondary value. The method returns true in all cases.
        /// </summary>
        internal bool RunControlScripts(SectionReport report)
        {
            if (m_controlScriptExpression == null)
                return true;
            else
            {
                int count = m_controlScriptExpression.Count;
                for (int i = 0; i < count; ++i)
                {
                    var c = m_controlScriptTarget[i] as WatermarkImage;
                    if (c != null)
                    {
                        var pcs = (ScriptExpression)m_controlScriptExpression[i];
                        string bindingField = string.Empty;
                        try
                        {
                            var secondary = false;
                            if (c is Barcode b)
                            {
                                var bcBinding = b.SupplementDataField;
                                var expr = pcs.Expr;
                                secondary = !string.IsNullOrEmpty(bcBinding) && (expr.Equals(bcBinding) || expr.Equals(bcBinding.Substring(1).Trim()));
                            }
                            object res = pcs.Execute();
                            var argFieldsColl = report.AllFieldsInternal();
                            bindingField = secondary ? ((Barcode)c).SupplementDataField : ((ARControl)c).DataField;
                            var field = argFieldsColl[bindingField];
                            // Page totals in page footers and grand or page totals in report
                            // footers are not pushed here, although an unbound field still stores
                            // the new value.
                            bool dblpass = !(this is PageFooter && c is TextBox && ((TextBox)c).SummaryType == SummaryType.PageTotal);
                            if (this is ReportFooter && c is TextBox)
                                if (((TextBox)c).SummaryType == SummaryType.GrandTotal || ((TextBox)c).SummaryType == SummaryType.PageTotal)
                                    dblpass = false;
                            Action<object> callback;
                            if (secondary)
                                callback = c.SetSecondaryBoundValue;
                            else
                                callback = c.SetDefaultBoundValue;
                            // An unbound field keeps the result, or its default when the result is
                            // null, and the control gets the field's value.
                            if (field != null && field.type == Field.Type.Unbound)
                            {
                                field.Value = res ?? field.DefaultValue;
                                if (dblpass)
                                    callback(field.Value);
                            }
                            else if(dblpass)
                                callback(res);
                        }
                        catch (Exception)
                        {
                            // A failing expression shows an error text in the control: the
                            // report's message if it has one, otherwise a localized text naming
                            // the control and its binding.
                            if (string.IsNullOrEmpty(report.ExpressionErrorMessage))
                                c.SetDefaultBoundValue(string.Format(Resources.SectionException2, ((c as ARControl).Name), bindingField));
                            else
                                c.SetDefaultBoundValue(report.ExpressionErrorMessage);
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Vertical range from Top to Bottom in section coordinates that a cut must not fall
        /// inside.
        /// </summary>
        private class SpanRange
        {
            public readonly float Top;
            public readonly float Bottom;

            internal SpanRange(float top, float bottom)
            {
                Top = top;
                Bottom = bottom;
            }
        }

        /// <summary>
        /// Per-subreport execution state. Pieces record the length laid out for each pass ID
        /// (execID2), and CommitPieces adds them to TotalRendered and clears them once a page is
        /// final.
        /// </summary>
        private class SubReportProxy
        {
            public bool BindingComplete;
            public bool Started;
            public bool Finished;
            public ExecStatus Status;
            public float ExecPos;
            public float TotalRendered;
            public bool CanGrow;
            public bool CanShrink;
            private System.Collections.ArrayList m_pieces;
            public readonly int Id;
            public SubReport Control;
            public LayoutProcess ExecReport;

            public SubReportProxy(int id)
            {
                Status = ExecStatus.Init;
                Started = false;
                BindingComplete = false;
                Finished = false;
                TotalRendered = 0;
                Id = id;
            }

            public int GetPieceCount()
            {
                return m_pieces == null ? 0 : m_pieces.Count;
            }

            public ProxyPiece GetProxyPiece(int index)
            {
                return (ProxyPiece)m_pieces[index];
            }

            public void AddPiece(uint id, float len)
            {
                ProxyPiece piece = new ProxyPiece() {m_execID2 = id, m_QLlength = len};
                if (m_pieces == null)
                    m_pieces = new System.Collections.ArrayList();
                m_pieces.Add(piece);
            }

            public ProxyPiece GetPiece(uint execid2, bool create)
            {
                // Finds the piece for a pass ID; when create is true, a missing piece is added
                // with length 0.
                ProxyPiece piece = m_pieces == null ? null : m_pieces.OfType<ProxyPiece>().FirstOrDefault(p => p.m_execID2 == execid2);
                if (piece != null || !create)
                    return piece;
                piece = new ProxyPiece() {m_execID2 = execid2};
                if (m_pieces == null)
                    m_pieces = new System.Collections.ArrayList();
                m_pieces.Add(piece);
                return piece;
            }

            public void SetPieceQLLength(uint execid2, float length)
            {
                var piece = GetPiece(execid2, true);
                if (piece != null)
                    piece.m_QLlength = length;
            }

            /// <summary>
            /// Sums every piece held, whatever its pass ID.
            /// </summary>
            public float GetTotalPieceLengthOnPage()
            {
                var pieces = m_pieces;
                if (pieces == null)
                    return 0;
                return pieces.OfType<ProxyPiece>().Sum(p => p.m_QLlength);
            }

            /// <summary>
            /// Moving the lengths into TotalRendered and clearing the list keeps each page's length
            /// from being counted twice.
            /// </summary>
            public void CommitPieces()
            {
                if (m_pieces == null)
                    return;
                TotalRendered += GetTotalPieceLengthOnPage();
                m_pieces.Clear();
            }

            public class ProxyPiece
            {
                public uint m_execID2;
                public float m_QLlength;
            }
        }

        /// <summary>
        /// Orders proxies by the control's Y; equal Y compare as 0, and List.Sort is unstable, so
        /// their relative order may change.
        /// </summary>
        private class SubReportProxyComparer : IComparer<SubReportProxy>
        {
            public int Compare(SubReportProxy obj1, SubReportProxy obj2)
            {
                var p1 = obj1.Control.Location;
                var p2 = obj2.Control.Location;
                float num = p1.Y - p2.Y;
                if (num < 0)
                    return -1;
                if (num > 0)
                    return 1;
                return 0;
            }
        }

        /// <summary>
        /// Bookmark waiting for its section's page position; RelativeOffset is measured from the
        /// section top.
        /// </summary>
        private class PendingBookmark
        {
            public float RelativeOffset;
            public string Text = "";
        }

        /// <summary>
        /// False when the last SR_QueryLayout deferred at least one subreport to a later page.
        /// </summary>
        internal bool SubReportReadyExecuted => _subReportReadyExecuted;

        /// <summary>
        /// Builds the exception reported when a subreport is not specified, putting the subreport
        /// name and error code in its Data.
        /// </summary>
        internal static DataBuilderException SubreportNotSpecified(string subreport)
        {
            return new DataBuilderException { Data = { ["Subreport"] = subreport, ["ErrorCode"] = DataBuilderException.ErrorCodes.SubReportNotSpecified } };
        }

        /// <summary>
        /// Loads reports named by ReportName for subreport controls that have none, through the
        /// report's resource locator. Controls that already have a report or have no name are
        /// skipped, a resource with no content ends the scan, and a layout that loads with errors
        /// leaves the control without a report.
        /// </summary>
        private void LoadSubReports()
        {
            if (_report.ResourceLocator == null)
            {
                return;
            }
            foreach (var subReport in EngineControls.OfType<SubReport>())
            {
                if (subReport.Report != null)
                    continue;
                if (string.IsNullOrEmpty(subReport.ReportName))
                    continue;
                var resource = _report.ResourceLocator.GetResource(
                    new ResourceInfo(subReport.ReportName, ResourceType.Document));
                if(resource.Value == null)
                    return;
                var sectionReport = new SectionReport();
                ArrayList errors;
                using (var xmlReader = XmlReader.Create(resource.Value))
                {
                    sectionReport.LoadLayout(xmlReader, out errors);
                }
                if(errors == null || errors.Count > 0)
                    continue;
                subReport.Report = sectionReport;
            }
        }

        [DefaultValue(null), TypeConverter(typeof(StringConverter)), LocalizedDescription("Desc_ARControl_Tag"), Category("Data")]
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        private object _tag;

        /// <summary>
        /// Applies a section's XML attributes. Each setting is first reset to its default, then set
        /// through its property descriptor when the attribute is present, so missing attributes
        /// mean defaults. Lengths are twips, so Height="720" becomes 0.5.
        /// </summary>
        internal void XMLReadAttributes(XmlNode node)
        {
            var allProperties = TypeDescriptor.GetProperties(this);
            PropertyDescriptor prop;
            XmlNode attrib;
            bool temp = false;

            attrib = node.Attributes.GetNamedItem("Name");
            if (attrib != null)
            {
                // An unsited section takes the name directly; a sited one renames through the
                // property and then forces the site name to match.
                if (_site == null)
                    _name = attrib.Value;
                else if (_site.Name.CompareTo(attrib.Value) != 0)
                {
                    PropertyDescriptor prop1 = allProperties["Name"];
                    if (prop1 != null)
                    {
                        prop1.SetValue(this, attrib.Value);
                    }
                    if (_site.Name.CompareTo(attrib.Value) != 0)
                    {
                        _site.Name = attrib.Value;
                    }
                }
            }

            Visible = true;
            if (ReportAttributes.ReadBool(node, "Visible", ref temp))
            {
                prop = allProperties["Visible"];
                if (prop != null)
                {
                    prop.SetValue(this, temp);
                }
            }

            _repeatToFill = false;
            if (ReportAttributes.ReadBool(node, "RepeatToFill", ref temp))
            {
                _repeatToFill = temp;
            }

            m_bPrintAtBottom = false;
            if (ReportAttributes.ReadBool(node, "PrintAtBottom", ref temp))
            {
                prop = allProperties["PrintAtBottom"];
                if (prop != null)
                {
                    prop.SetValue(this, temp);
                }
            }

            m_height = float.Parse(Resources.DefaultSectionHeight, CultureInfo.InvariantCulture);
            attrib = node.Attributes.GetNamedItem("Height");
            if (attrib != null)
            {
                prop = allProperties["Height"];
                if (prop != null)
                {
                    prop.SetValue(this, float.Parse(attrib.Value, System.Globalization.CultureInfo.InvariantCulture) / 1440);
                }
            }
            // Column settings apply only to Detail sections.
            if (this.Type == SectionType.Detail)
            {
                //these need to be here because they're specified in the
                //detail section but don't get fixed up unless we set them.
                m_columnCount = DEFAULT_COLUMNCOUNT;
                attrib = node.Attributes.GetNamedItem("ColumnCount");
                if (attrib != null)
                {
                    prop = allProperties["ColumnCount"];
                    if (prop != null)
                    {
                        prop.SetValue(this, int.Parse(attrib.Value));
                    }
                }

                m_colDirection = ColumnDirection.DownAcross;
                attrib = node.Attributes.GetNamedItem("ColumnDirection");
                if (attrib != null)
                {
                    prop = allProperties["ColumnDirection"];
                    if (prop != null)
                    {
                        prop.SetValue(this, (ColumnDirection)int.Parse(attrib.Value));
                    }
                }

                m_columnSpacing = DEFAULT_COLUMNSPACING;
                attrib = node.Attributes.GetNamedItem("ColumnSpacing");
                if (attrib != null)
                {
                    prop = allProperties["ColumnSpacing"];
                    if (prop != null)
                    {
                        prop.SetValue(this, float.Parse(attrib.Value, System.Globalization.CultureInfo.InvariantCulture) / 1440);
                    }
                }
            }
            m_bUnderlayNext = false;
            if (ReportAttributes.ReadBool(node, "UnderlayNext", ref temp))
            {
                prop = allProperties["UnderlayNext"];
                if (prop != null)
                {
                    prop.SetValue(this, temp);
                }
            }

            if (this.Type == SectionType.GroupHeader)
            {
                m_dataField = null;
                attrib = node.Attributes.GetNamedItem("DataField");
                if (attrib != null)
                {
                    prop = allProperties["DataField"];
                    if (prop != null)
                    {
                        prop.SetValue(this, attrib.Value);
                    }
                }

                m_grpKeepTogether = DEFAULT_GRPKEEPTOGETHER;
                attrib = node.Attributes.GetNamedItem("GroupKeepTogether");
                if (attrib != null)
                {
                    prop = allProperties["GroupKeepTogether"];
                    if (prop != null)
                    {
                        prop.SetValue(this, (GroupKeepTogether)int.Parse(attrib.Value));
                    }
                }

                m_columnGrpKeepTogether = DEFAULT_COLUMNGRPKEEPTOGETHER;
                attrib = node.Attributes.GetNamedItem("ColKeepTogether");
                if (attrib != null)
                {
                    // The presence of ColKeepTogether alone turns the setting on; its value is not
                    // read.
                    prop = allProperties["ColumnGroupKeepTogether"];
                    if (prop != null)
                    {
                        prop.SetValue(this, true);
                    }
                }

                m_repeatStyle = DEFAULT_REPEATSTYLE;
                attrib = node.Attributes.GetNamedItem("RepeatStyle");
                if (attrib != null)
                {
                    prop = allProperties["RepeatStyle"];
                    if (prop != null)
                    {
                        prop.SetValue(this, (RepeatStyle)int.Parse(attrib.Value));
                    }
                }
            }

            m_bColumnLayout = true;
            attrib = node.Attributes.GetNamedItem("ColumnLayout");
            if (attrib != null)
            {
                // The presence of ColumnLayout alone turns column layout off; its value is not
                // read.
                prop = allProperties["ColumnLayout"];
                if (prop != null)
                {
                    prop.SetValue(this, false);
                }
            }

            int backstyle = 0;
            attrib = node.Attributes.GetNamedItem("BackStyle");
            if (attrib != null)
            {
                backstyle = int.Parse(attrib.Value);
            }
            prop = allProperties["BackColor"];
            // BackStyle 0 or a missing BackStyle gives a transparent background; otherwise
            // BackColor is read as an RGB integer, defaulting to white.
            if (backstyle == 0)
            {
                prop.SetValue(this, Color.Transparent);
            }
            else
            {
                int color = PlatformHelper.ColorToRGBInt(Color.White);
                if (ReportAttributes.ReadInt32(node, "BackColor", ref color))
                {
                    prop.SetValue(this, PlatformHelper.RGBIntToColor(color));
                }
                else
                {
                    prop.SetValue(this, Color.White);
                }
            }

            m_newPage = DEFAULT_NEWPAGE;
            attrib = node.Attributes.GetNamedItem("NewPage");
            if (attrib != null)
            {
                prop = allProperties["NewPage"];
                if (prop != null)
                {
                    prop.SetValue(this, (NewPage)int.Parse(attrib.Value));
                }
            }

            m_newColumn = DEFAULT_NEWCOLUMN;
            attrib = node.Attributes.GetNamedItem("NewColumn");
            if (attrib != null)
            {
                prop = allProperties["NewColumn"];
                if (prop != null)
                {
                    prop.SetValue(this, (NewColumn)int.Parse(attrib.Value));
                }
            }

            m_bKeepTogether = DEFAULT_KEEPTOGETHER;
            if (ReportAttributes.ReadBool(node, "KeepTogether", ref temp))
            {
                prop = allProperties["KeepTogether"];
                if (prop != null)
                {
                    prop.SetValue(this, temp);
                }
            }

            CanShrink = DEFAULT_CANSHRINK;
            if (ReportAttributes.ReadBool(node, "CanShrink", ref temp))
            {
                prop = allProperties["CanShrink"];
                if (prop != null)
                {
                    prop.SetValue(this, temp);
                }
            }

            CanGrow = DEFAULT_CANGROW;
            if (ReportAttributes.ReadBool(node, "CanGrow", ref temp))
            {
                prop = allProperties["CanGrow"];
                if (prop != null)
                {
                    prop.SetValue(this, temp);
                }
            }

            string sTag = null;
            ReportAttributes.ReadString(node, "Tag", ref sTag);
            // Tag goes through its property descriptor when one exists, otherwise straight into
            // the field; a missing attribute sets it to null.
            prop = allProperties["Tag"];
            if (prop != null)
            {
                prop.SetValue(this, sTag);
            }
            else
                _tag = sTag;
        }

        /// <summary>
        /// Writes the section as XML attributes followed by its controls. Most settings are written
        /// only when they differ from their defaults, and lengths are converted to twips, so a
        /// height of 0.25 is written as 360.
        /// </summary>
        internal void WriteXml(XmlElement sectionNode)
        {
            XmlAttribute xmlAttr = sectionNode.OwnerDocument.CreateAttribute("Type");

            switch (this.Type)
            {
                case SectionType.Detail:
                    xmlAttr.Value = "Detail";
                    break;
                case SectionType.GroupFooter:
                    xmlAttr.Value = "GroupFooter";
                    break;
                case SectionType.GroupHeader:
                    xmlAttr.Value = "GroupHeader";
                    break;
                case SectionType.PageFooter:
                    xmlAttr.Value = "PageFooter";
                    break;
                case SectionType.PageHeader:
                    xmlAttr.Value = "PageHeader";
                    break;
                case SectionType.ReportFooter:
                    xmlAttr.Value = "ReportFooter";
                    break;
                case SectionType.ReportHeader:
                    xmlAttr.Value = "ReportHeader";
                    break;
            }

            sectionNode.Attributes.Append(xmlAttr);

            // Now output the other node attributes...
            PlatformHelper.WriteStringAttr(sectionNode, "Name", this.Name);

			if (!this.m_bVisible)
				PlatformHelper.WriteBoolAttr(sectionNode, "Visible", this.m_bVisible);

			if (this.m_bPrintAtBottom)
				PlatformHelper.WriteBoolAttr(sectionNode, "PrintAtBottom", this.m_bPrintAtBottom);

			PlatformHelper.WriteStringAttr(sectionNode, "Height", (this.Height * 1440).ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (this.Type == SectionType.Detail)
            {
                if (m_columnCount != DEFAULT_COLUMNCOUNT)
                    PlatformHelper.WriteI4Attr(sectionNode, "ColumnCount", this.m_columnCount);

                if (m_colDirection != DEFAULT_COLUMNDIRECTION)
                    PlatformHelper.WriteI4Attr(sectionNode, "ColumnDirection", (int)this.m_colDirection);

                // Column spacing is written as whole twips, dropping any fraction.
                if (m_columnSpacing != DEFAULT_COLUMNSPACING)
                    PlatformHelper.WriteI4Attr(sectionNode, "ColumnSpacing", (int)(m_columnSpacing * 1440));

                if (_repeatToFill)
                    PlatformHelper.WriteBoolAttr(sectionNode, "RepeatToFill", _repeatToFill);
            }

            if (this.m_bUnderlayNext)
				PlatformHelper.WriteBoolAttr(sectionNode, "UnderlayNext", this.m_bUnderlayNext);

			if (this.Type == SectionType.GroupHeader)
			{
                if (m_dataField != null)
                    PlatformHelper.WriteStringAttr(sectionNode, "DataField", this.m_dataField);

                if (m_grpKeepTogether != DEFAULT_GRPKEEPTOGETHER)
                    PlatformHelper.WriteI4Attr(sectionNode, "GroupKeepTogether", (int)this.m_grpKeepTogether);

                if (m_columnGrpKeepTogether != DEFAULT_COLUMNGRPKEEPTOGETHER)
                    PlatformHelper.WriteBoolAttr(sectionNode, "ColKeepTogether", true);

                if (m_repeatStyle != DEFAULT_REPEATSTYLE)
                    PlatformHelper.WriteI4Attr(sectionNode, "RepeatStyle", (int)this.m_repeatStyle);
            }

            if (this.Type == SectionType.GroupHeader || this.Type == SectionType.GroupFooter)
            {
                if (!m_bColumnLayout)
                    PlatformHelper.WriteBoolAttr(sectionNode, "ColumnLayout", this.m_bColumnLayout);
            }

            // BackStyle 1 marks a visible background, and BackColor is written whenever the color
            // is not white; reading ignores BackColor unless BackStyle is non-zero.
            if (this.BackColor != System.Drawing.Color.Transparent)
            {
                PlatformHelper.WriteI4Attr(sectionNode, "BackStyle", 1);
            }
            if (this.BackColor != System.Drawing.Color.White)
                PlatformHelper.WriteI4Attr(sectionNode, "BackColor", PlatformHelper.ColorToRGBInt(this.BackColor));

            if (m_newPage != DEFAULT_NEWPAGE)
                PlatformHelper.WriteI4Attr(sectionNode, "NewPage", (int)this.m_newPage);

            if (this.m_newColumn != DEFAULT_NEWCOLUMN)
                PlatformHelper.WriteI4Attr(sectionNode, "NewColumn", (int)this.m_newColumn);

            if (this.m_bKeepTogether != DEFAULT_KEEPTOGETHER)
                PlatformHelper.WriteBoolAttr(sectionNode, "KeepTogether", this.m_bKeepTogether);

			if(this.CanGrow != DEFAULT_CANGROW)
				PlatformHelper.WriteBoolAttr(sectionNode, "CanGrow", this.CanGrow);

			if(this.CanShrink != DEFAULT_CANSHRINK)
				PlatformHelper.WriteBoolAttr(sectionNode, "CanShrink", this.CanShrink);

            if (_tag != null)
                PlatformHelper.WriteObjectAttr(sectionNode, "Tag", _tag);

            // Controls are written after the section's own attributes.
            m_controls.WriteXml(sectionNode);
        }

        /// <summary>
        /// Persistence interface entry that writes the section and reports success in every case.
        /// </summary>
        bool IPersistSection.WriteXml(XmlElement sectionNode)
        {
            WriteXml(sectionNode);
            return true;
        }

        /// <summary>
        /// Reads the attributes before the controls, so section settings are in place when controls
        /// are loaded against the report.
        /// </summary>
        bool IPersistSection.ReadXml(XmlNode sectionNode)
        {
            XMLReadAttributes(sectionNode);
            m_controls.ReadXml(sectionNode, _report);
            return true;
        }
	}
}
