/*
 * Lays out a banded report one physical page at a time, driven by a phase counter. SE_Initialize
 * binds the first record and resets section state; RenderPage is then called once per page with
 * ExecMode flags and either lays out, commits, aborts or writes out the page. ProcessPageTillFull
 * moves m_phase from 1 (page bindings) through 2 (report header), 3 (group headers, detail and
 * group footers, walked by the sectionPrintIndex cursor), 4 (report footer) and 5 (final totals)
 * to 6 (finished), or to 99 on cancellation. ProcessFlexSize grows and shrinks controls and
 * sections. Totals and page counts unknown at format time become PageFixup records that are
 * rendered once their group, page or report ends. SE_SetExecID swaps per-instance state in and out
 * of ExecEnvironment and ExecPiece records.
 */
using GrapeCity.ActiveReports.Document.Section;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GrapeCity.ActiveReports.SectionReportModel;
using GrapeCity.ActiveReports.Layout;
using GrapeCity.ActiveReports;

namespace GrapeCity.ActiveReports.Internal
{
	internal class ReportProcess : LayoutProcess
	{
		/// <summary>
		/// Tolerance used in two places: when deciding whether a control's top starts a new row in
		/// ProcessFlexSize, and when deciding whether RepeatDetailToFill still consumed any space.
		/// </summary>
		private const float Epsilon = 0.000001f;

		/// <summary>
		/// Our report back-pointer.
		/// </summary>
		internal SectionReport m_report;

		/// <summary>
		/// The shared totals aggregator.
		/// </summary>
		internal TotalsAggregator m_aggregator;

		/// <summary>
		/// Whether delayed initialization was completed.
		/// </summary>
		public bool m_bDelayedInit; // delayed Initialization completed

		/// <summary>
		/// If we supplied any output at all.
		/// </summary>
		public bool m_bAnyOutputAtAll = false;			// if we supplied any output at all

		/// <summary>
		/// Initial execution id.
		/// </summary>
		public uint m_execID2 = 0;						// initial exec id

		/// <summary>
		/// Second-level execution id.
		/// </summary>
		public uint m_execID;							// second level exec id

		/// <summary>
		/// Whether we are in page start.
		/// </summary>
		public bool m_bInPageStart = false;			// are we in page Start

		/// <summary>
		/// Starts at -1 cast to the enum, a value equal to neither Portrait nor Landscape, so the
		/// first CheckForOrientationAndMarginsChange on a top-level report always recalculates the
		/// page.
		/// </summary>
		private GrapeCity.ActiveReports.Document.Section.PageOrientation m_curOrientation = unchecked((GrapeCity.ActiveReports.Document.Section.PageOrientation)(-1));

		private readonly bool m_bInitializeFailed;

		/// <summary>
		/// Whether we fired the data initialize event already.
		/// </summary>
		internal bool m_bDataInitializeFired = false;

		/// <summary>
		/// Whether the on-demand record was fetched.
		/// </summary>
		internal bool m_bOnDemandRecFetched = false;

		/// <summary>
		/// On-demand fetch result.
		/// </summary>
		internal bool m_bOnDemandFetchResult = false;

		/// <summary>
		/// Re-entrancy guard.
		/// </summary>
		internal int reentry;

		/// <summary>
		/// The sections collection.
		/// </summary>
		internal SectionCollection m_sections;

		/// <summary>
		/// Execution descriptors.
		/// </summary>
		private readonly ArrayList m_execInfo = new ArrayList();

		/// <summary>
		/// Print width passed to the page layout through the BaseWidth setter.
		/// CheckForOrientationAndMarginsChange writes the field directly, bypassing the setter, and
		/// ExchangePerInstance saves and restores it per execution environment.
		/// </summary>
		private float _baseWidth = 0f;
		/// <summary>
		/// Designed section heights and control rectangles, captured by BackupRects at
		/// initialization. RestoreRects copies them back before each format, so a section that grew
		/// for one record starts the next record at its designed size.
		/// </summary>
		private readonly Dictionary<Section, float> _sectionHeightsBackup = new Dictionary<Section, float>();
		private readonly Dictionary<ARControl, RectangleF> _controlRectsBackup = new Dictionary<ARControl, RectangleF>();
		/// <summary>
		/// Section positions in m_sections, set by SetupSectionPointers; -1 means the report has no
		/// such section.
		/// </summary>
		private int pageHeaderIndex, pageFooterIndex;
		private int reportHeaderIndex, reportFooterIndex;
		/// <summary>
		/// sectionPrintIndex is the phase-3 cursor into m_sections. It starts at the first group
		/// header, or at the detail when there are no groups, and moves between headers, detail and
		/// footers.
		/// </summary>
		private int detailPos, sectionPrintIndex = 0;
		/// <summary>
		/// The group code assumes this layout: group headers sit contiguously from
		/// groupHeadersStartPos, then the detail, then the group footers, innermost first. With two
		/// groups at positions 2 and 3, the detail is at 4 and the footers are at 5 (inner) and 6
		/// (outer).
		/// </summary>
		internal int groupHeadersStartPos, groupCount = 0;
		internal int groupFootersStartPos;
		internal int nColumns;
		internal Section pPageHeaderSection;
		internal Section pPageFooterSection;
		internal Section pReportHeaderSection;
		internal Section pReportFooterSection;
		/// <summary>
		/// One slot per group level. CommitPageCounts subtracts a slot from the running page number
		/// to get the page count within that group.
		/// </summary>
		internal int[] groupPageCounters = null;
		internal float colSpacing;
		internal ColumnDirection colDir;
		/// <summary>
		/// Per-section scratch arrays for flex sizing, indexed by section position.
		/// PrepareShiftArray allocates them and later calls reuse them.
		/// </summary>
		private ShiftInfo[] m_shiftArrays = null;
		/// <summary>
		/// Pending fix-ups for rendered pieces that still wait on totals or page counts. AddFixUp
		/// creates the list on first use; each FixUp method removes the entries it completes.
		/// </summary>
		private IList<PageFixup> m_fixups;
		private SectionCollection _sections = null;

		/// <summary>
		/// Parent report.
		/// </summary>
		public object m_parentReport;

		/// <summary>
		/// Whether fired NoData event already.
		/// </summary>
		internal bool m_bDidFireNoData = false;

		/// <summary>
		/// Whether fired the subreport end event already.
		/// </summary>
		private bool m_bSubReportEndFired = false;

		/// <summary>
		/// The report instance ID.
		/// </summary>
		internal uint m_instanceID;

		/// <summary>
		/// Current rendering phase.
		/// </summary>
		private int m_phase = 0;

		/// <summary>
		/// The page layout manager.
		/// </summary>
		internal PageLayout m_pageLayout;

		/// <summary>
		/// Initial instance ID.
		/// </summary>
		private readonly uint m_startInstanceID;

		/// <summary>
		/// Global instance counter.
		/// </summary>
		private static uint g_instanceCounter = 0;

		/// <summary>
		/// Whether we're using buffered processing.
		/// </summary>
		internal bool m_bBufferedProcessing = false;

		/// <summary>
		/// Binding caches for the page header and footer. They are built in phase 1 and refreshed
		/// after each detail, so page bands can show values from the current record.
		/// </summary>
		private ControlFieldCache pageHeaderBindingCache = null, pageFooterBindingCache = null;

		#region Public Methods

		/// <summary>
		/// Each instance takes the next value of the static counter. m_startInstanceID keeps that
		/// first value, so SE_Initialize can tell a rerun from the first run, because SE_Initialize
		/// takes a new id each time.
		/// </summary>
		public ReportProcess(SectionReport report)
		{
			m_instanceID = g_instanceCounter++;
			m_startInstanceID = m_instanceID;
			m_report = report;
			m_pageLayout = new PageLayout(this);
			m_aggregator = new TotalsAggregator(m_report, this);

			reentry = 0;
			m_bDataInitializeFired = false;

			m_bOnDemandRecFetched = false;
			m_bOnDemandFetchResult = false;
		}

		/// <summary>
		/// Disposes the layout and the totals aggregator and drops both references. Any later call
		/// that reaches m_pageLayout or m_aggregator will fail.
		/// </summary>
		public void Dispose()
		{
			if (m_pageLayout != null)
			{
				m_pageLayout.Dispose();
			}
			if (m_aggregator != null)
			{
				m_aggregator.Dispose();
			}
			m_pageLayout = null;
			m_aggregator = null;
		}

		/// <summary>
		/// The setter also pushes the width into the page layout, which is why SE_Initialize
		/// assigns the property rather than the field.
		/// </summary>
		public float BaseWidth
		{
			get { return _baseWidth; }
			set
			{
				_baseWidth = value;
				m_pageLayout.SetBaseWidth(_baseWidth);
			}
		}
		#endregion

		#region Internal SE members
		/// <summary>
		/// Clears the document's pages and rebinds the sections, so it has to run before any page
		/// of this run is produced.
		/// </summary>
		internal void InitStep1()
		{
			m_report.Document.Pages.Clear();
			m_sections = m_report.Sections;
			SetupSectionPointers();
		}

		/// <summary>
		/// One pass over the sections. For the singleton section types it records the last matching
		/// index; for group headers and footers it records the first index, and it counts group
		/// headers. Example: [ReportHeader, PageHeader, GH, GH, Detail, GF, GF, PageFooter,
		/// ReportFooter] gives groupHeadersStartPos 2, groupCount 2, detailPos 4,
		/// groupFootersStartPos 5 and sectionPrintIndex 2. It returns false when there is no detail
		/// section.
		/// </summary>
		private bool SetupSectionPointers()
		{
			pageHeaderIndex = pageFooterIndex = -1;
			reportHeaderIndex = reportFooterIndex = -1;
			detailPos = groupHeadersStartPos = groupFootersStartPos = -1;
			groupCount = 0;

			// Pos info
			//
			_sections = m_report.Sections;
			for (int i = 0; i < m_sections.Count; i++)
			{
				Section sectionInTask = m_sections[i];
				switch (sectionInTask.Type)
				{
					case SectionType.ReportHeader:
						reportHeaderIndex = i;
						break;

					case SectionType.ReportFooter:
						reportFooterIndex = i;
						break;

					case SectionType.PageHeader:
						pageHeaderIndex = i;
						break;

					case SectionType.PageFooter:
						pageFooterIndex = i;
						break;

					case SectionType.GroupHeader:
						if (groupHeadersStartPos == -1)
						{
							groupHeadersStartPos = i;
						}
						groupCount++;
						break;

					case SectionType.GroupFooter:
						if (groupFootersStartPos == -1)
						{
							groupFootersStartPos = i;
						}
						break;

					case SectionType.Detail:
						detailPos = i;
						break;

					default:
						break;
				}
			}

			pPageHeaderSection = (pageHeaderIndex == -1) ? null : m_sections[pageHeaderIndex];
			pPageFooterSection = (pageFooterIndex == -1) ? null : m_sections[pageFooterIndex];
			pReportHeaderSection = (reportHeaderIndex == -1) ? null : m_sections[reportHeaderIndex];
			pReportFooterSection = (reportFooterIndex == -1) ? null : m_sections[reportFooterIndex];

			if (detailPos == -1)
			{
				// section can't live without detail section !!!!
				return false;
			}

			if (groupCount != 0)
			{
				// allocate group page counters
				groupPageCounters = new int[groupCount];
				for (int i = 0; i < groupCount; i++)
				{
					groupPageCounters[0] = 0;
				}
			}

			// init column vars
			//
			Section section = m_sections[detailPos];
			// Column count, direction and spacing come from the detail section only.
			nColumns = section.m_columnCount;
			colDir = section.m_colDirection;
			colSpacing = section.m_columnSpacing;

			if (groupHeadersStartPos != -1)
			{
				sectionPrintIndex = groupHeadersStartPos;
			}
			else
			{
				sectionPrintIndex = detailPos;
			}

			return true;
		}

		/// <summary>
		/// Reads the report's cancel flag, which code outside this class can set between steps;
		/// that is why almost every step below checks it again and switches to phase 99.
		/// </summary>
		private bool IsCancelled
		{
			get { return m_report.m_bCancelFlag; }
		}

		private void ResetCancel()
		{
			m_report.m_bCancelFlag = false;
		}

		/// <summary>
		/// Advances the data layer by one record and returns false when there is none. A data-set
		/// layer failure is rethrown as a ReportDataException with the InvalidData code; its
		/// message names the data member and the report's name and type.
		/// </summary>
		private bool GetNextRecord(string userid, string password)
		{
			try
			{
				return m_report.m_dataLayer.GetNextRecord(userid, password);
			}
			catch (ReportDataLayer.DataSetLayerException e)
			{
				throw new ReportDataException(
					string.Format(Resources.DataLayerException1, e.DataMember,
						m_report.Name + "[" + m_report.GetType().Name + "]"))
				{ ErrorCode = ReportProcessingError.InvalidData };
			}
		}

		/// <summary>
		/// Prepares the report for a new processing run.
		/// </summary>
		bool LayoutProcess.SE_Initialize(object parentReport, string userId, string password, float left,
			float top, float right, float bottom)
		{
			// Resets per-run state before the first page. If this is a subreport it runs the
			// subreport start-up, then rebinds sections, sets the base width, snapshots the
			// geometry and fetches the first record. It raises NoData when there are no records,
			// sets up bindings and group values, and enters phase 1. It returns false when
			// cancelled or when subreport start-up fails.
			m_sections.m_bPrintDetailFlag = false;

			// True when SE_Initialize has already run on this object, since each run replaces
			// m_instanceID. A rerun subreport restores its designed rectangles instead of
			// rebuilding its cross-section control list.
			bool wasExecutedBefore = m_instanceID != m_startInstanceID;
			m_parentReport = parentReport;

			m_bDidFireNoData = false;
			m_instanceID = g_instanceCounter++;
			groupPageCounters = null;
			m_pageLayout.m_bCommitState = false;
			m_pageLayout.ResetIncrementalLayout();
			m_bSubReportEndFired = false;

			if (m_report.IsSubReport())
			{
				if (!InitializeSubreport(wasExecutedBefore))
				{
					return false;
				}
			}
			SetupSectionPointers();

			BaseWidth = m_report.PrintWidth;
			ResetCancel();

			// Takes the geometry snapshot before any Format event can change sizes; RestoreRects
			// relies on it for the rest of the run.
			BackupRects();

			m_aggregator.PrepareTotalsArray();
			// When a record was already fetched on demand, its stored result is reused, so the
			// cursor does not move a second time.
			bool hasRecords = !m_bOnDemandRecFetched ? GetNextRecord(userId, password) : m_bOnDemandFetchResult;
			if (!hasRecords)
			{
				m_report.RaiseNoData();
				m_bDidFireNoData = true;

				if (this.IsCancelled)
				{
					return false;
				}

				// With no records, the layout is still marked as having produced output, so phase
				// 5 does not stop the run as empty. m_bDidFireNoData keeps NoData from firing
				// again there.
				m_pageLayout.SetDidOutput(true);
			}

			if (IsCancelled)
			{
				return false;
			}

			PrepareSubReportProxies();
			SetupBindings();

			int i;
			Section section;

			// Clears the formatted marker on every section, so each one is formatted afresh in
			// this run.
			for (i = 0; i < _sections.Count; i++)
			{
				section = _sections[i];
				section._bFormatCompleted = false;
			}

			// Gives group headers 0-based group indexes and evaluates and caches each group value
			// from the first record. HasGroupValueChanged later compares new records against these
			// cached values.
			for (i = 0; i < groupCount; i++)
			{
				section = _sections[groupHeadersStartPos + i];
				section.m_groupIndex = (int)i;

				m_report.m_bindingLayer.UpdateGroupValue(groupHeadersStartPos + i);
				m_report.m_bindingLayer.CacheGroupValue(groupHeadersStartPos + i);
				m_report.m_bindingLayer.UpdateBoundFields(section);
			}

			// Numbers the group footers from the inside out. With groupCount 2 and headers
			// starting at 2, i = 3 sets position 5 to group 1 and i = 4 sets position 6 to group
			// 0, so each footer matches its header.
			for (i = groupCount + 1; i <= groupCount * 2; i++)
			{
				_sections[groupHeadersStartPos + i].m_groupIndex = (groupCount + (groupCount - i));
			}

			section = _sections[detailPos];
			m_report.m_bindingLayer.UpdateBoundFields(section);

			for (i = 0; i < _sections.Count; i++)
			{
				section = _sections[i];
				m_report.Parameters.UpdateBoundFields(section);
			}

			// Phase 1 tells the next ProcessPageTillFull call to set up page header and footer
			// bindings before anything else.
			m_phase = 1;

			m_pageLayout.Clear();

			return true;
		}

		/// <summary>
		/// Subreport start-up, in this order: mark the report in progress, reset its pages and
		/// sections, clear cancellation, start scripts and raise the ReportStart events, check
		/// integrity, then restore or record geometry. DataInitialize fires only once for the life
		/// of this object, because the flag is never reset.
		/// </summary>
		private bool InitializeSubreport(bool wasExecutedBefore)
		{
			m_bOnDemandFetchResult = false;
			m_bOnDemandRecFetched = false;

			m_report.m_state = SectionReport.ReportState.InProgress;

			InitStep1();

			ResetCancel();

			m_report.InitializeScriptEngine();
			m_report.RaiseReportStart();
			m_report.RaiseReportStartScript();

			m_report.VerifyReportIntegrity();

			if (wasExecutedBefore)
			{
				RestoreRects();
			}
			else
			{
				m_report.FillCrossSectionControlList(m_report.Sections, true);
			}

			if (IsCancelled)
			{
				return false;
			}

			if (!m_bDataInitializeFired)
			{
				m_bDataInitializeFired = true;
				m_report.RaiseDataInitialize();
			}

			if (IsCancelled)
			{
				return false;
			}

			m_report.LockShape(true); // we don't need to Unlock it since we close it right after first Initialize

			m_report.InitializeSectionScripts();
			groupPageCounters = null;

			return true;
		}

		/// <summary>
		/// Returns the amount of space used on the physical page.
		/// </summary>
		float LayoutProcess.SE_QueryPos()
		{
			// Space already used on the current physical page, as measured by the page layout.
			return m_pageLayout.SpaceUsed();
		}

		/// <summary>
		/// The core is done with the drawing cycle.
		/// </summary>
		void LayoutProcess.SE_Shutdown()
		{
			// Drops the group page counters, closes the data layer and unlocks the report shape
			// that InitializeSubreport locked.
			groupPageCounters = null;
			m_report.m_dataLayer.Close();

			m_report.LockShape(false);
		}

		/// <summary>
		/// Sets the execution ID for this instance.
		/// </summary>
		/// <param name="execID"> </param>
		/// <param name="execID2"> </param>
		void LayoutProcess.SE_SetExecID(uint execID, uint execID2)
		{
			// With uint.MaxValue as the current id, the given ids are simply adopted. The same
			// outer id with a different piece id saves the current piece and loads the other one.
			// A different outer id saves the whole environment and its piece, then loads the
			// target environment, or starts with an empty layout when none has been saved.
			if (m_execID == uint.MaxValue)
			{
				m_execID = execID;
				m_execID2 = execID2;
				return;
			}

			if (m_execID == execID)
			{
				if (m_execID2 == execID2)
					return;

				SaveExec2Info(m_execID, m_execID2);
				LoadExec2Info(m_execID, execID2);

				m_execID2 = execID2;
				return;
			}

			ExecEnvironment pOldEnv = GetExecEnv(m_execID, true);
			ExchangePerInstance(pOldEnv, true);

			SaveExec2Info(m_execID, m_execID2);

			// An outer id of 0xFFFFFF only saves the current state and loads nothing; m_execID
			// keeps its old value.
			if (execID == 0xFFFFFF)
			{
				return;
			}

			pOldEnv = GetExecEnv(execID, false);
			if (pOldEnv != null)
			{
				ExchangePerInstance(pOldEnv, false);
			}
			else
			{
				m_pageLayout.ResetIncrementalLayout();
				m_pageLayout.ClearLayout();
			}

			// Ensures an environment entry exists for execID, so the next switch away from it can
			// save into it.
			pOldEnv = GetExecEnv(execID, true);
			LoadExec2Info(execID, execID2);
			m_execID2 = execID2;

			m_execID = execID;
		}

		void LayoutProcess.SE_Cleanup(uint execid)
		{
		}

		void LayoutProcess.SE_SetRecordSource(object rs)
		{
		}

		object LayoutProcess.SE_GetParams()
		{
			return m_report.Parameters;
		}

		#endregion

		#region Methods and Helpers

		/// <summary>
		/// Restores the visual state for the sections on this report.
		/// </summary>
		private void RestoreRects()
		{
			// go through our sections and make sure their layouts are 'original'.
			foreach (Section section in _sections)
			{
				// Each call restores only the matching section; passing null to the overload would
				// restore every section.
				RestoreRects(section);
			}
		}

		/// <summary>
		/// Backups the visual state for the sections on this report.
		/// </summary>
		private void BackupRects()
		{
			// Cleared first so a rerun does not keep entries for sections or controls from an
			// earlier run. m_cachedHeight is given the designed height at the same time.
			_sectionHeightsBackup.Clear();
			_controlRectsBackup.Clear();

			foreach (Section section in _sections)
			{
				_sectionHeightsBackup[section] = section.Height;
				section.m_cachedHeight = section.Height;

				foreach (ARControl control in section.EngineControls)
				{
					BackupControlRect(control);
				}
			}
		}

		/// <summary>
		/// Restores the visual state for the given section on this report.
		/// </summary>
		/// <param name="section"> The section. </param>
		private void RestoreRects(Section section)
		{
			// go through our sections and make sure their layouts are 'original'.
			foreach (Section sect in _sections)
			{
				// A null section means every section; otherwise only the matching one is restored.
				if (section != null && sect != section)
				{
					continue;
				}

				// Sections that BackupRects never saw keep their current height and controls.
				if (!_sectionHeightsBackup.ContainsKey(sect))
				{
					continue;
				}

				sect.Height = _sectionHeightsBackup[sect];

				foreach (ARControl control in sect.EngineControls)
				{
					RestoreControlRect(control);
				}
			}
		}

		/// <summary>
		/// Backups the visual state for the given control.
		/// </summary>
		/// <param name="control"> The control. </param>
		private void BackupControlRect(ARControl control)
		{
			// A line's endpoints are packed into the rectangle's X, Y, Width and Height slots;
			// RestoreControlRect reads them back from the same slots. Subreports also cache their
			// own bounds.
			Line line = control as Line;
			if (line != null)
			{
				_controlRectsBackup[control] = new RectangleF(line.X1, line.Y1, line.X2, line.Y2);
				return;
			}

			_controlRectsBackup[control] = control.GetBounds();

			var subReport = control as SubReport;
			if (subReport != null)
			{
				subReport.CacheBounds();
			}
		}

		/// <summary>
		/// Restores the visual state for the given control.
		/// </summary>
		/// <param name="control"> The control. </param>
		private void RestoreControlRect(ARControl control)
		{
			// Every control reached here must have been backed up by BackupRects; otherwise the
			// Dictionary indexer throws KeyNotFoundException.
			RectangleF rectf = _controlRectsBackup[control];
			if (control is Line line)
			{
				line.X1 = rectf.Left;
				line.Y1 = rectf.Top;
				line.X2 = rectf.Width;
				line.Y2 = rectf.Height;
				return;
			}

			control.SetBounds(rectf);
		}

		/// <summary>
		/// Called form the Flex-size routine to make sure our temp areas are ready
		/// for the controls data.
		/// </summary>
		/// <param name="sectionIndex"> </param>
		/// <param name="amount"> </param>
		private void PrepareShiftArray(int sectionIndex, int amount)
		{
			// The outer array is reallocated when the section count outgrows it, which drops the
			// earlier ShiftInfo entries. The per-section arrays only ever grow: asking for 5 when
			// 8 exist keeps the 8-slot arrays, so callers read only the first count entries.
			if (m_shiftArrays == null || m_shiftArrays.Length < _sections.Count)
			{
				m_shiftArrays = new ShiftInfo[_sections.Count];
			}

			ShiftInfo shiftrec = m_shiftArrays[sectionIndex];
			if (shiftrec == null)
			{
				shiftrec = new ShiftInfo();
				m_shiftArrays[sectionIndex] = shiftrec;
			}
			if (shiftrec.m_SizeArray != null && amount <= shiftrec.m_SizeArray.Length)
			{
				return;
			}
			shiftrec.m_SizeArray = new SizeF[amount];
			shiftrec.m_bChangedArray = new bool[amount];
			shiftrec.m_ShiftAmount = new float[amount];
		}

		// Engine attempts to grow and shrink the controls via ApplyFlexSize as far as
		// it can, it then sends the control back to us to do the section grow-shrink.
		private void ProcessFlexSize(int sectionIndex)
		{
			// Flexes one section in four steps. It collects the visible controls and their
			// designed maximum bottom. It sorts them by top and splits them into rows. It lets
			// each control flex its own size, turns size changes into downward or upward shifts of
			// later rows and applies them. Finally it sets the section height from the new maximum
			// bottom.
			Section section = _sections[sectionIndex];

			ControlCollection sReportControls = section.EngineControls;

			// we may have to resort if any controls on a section changes its size
			// retrieve back so array must have enough space for control[s]
			int nCount = sReportControls.Count;
			if (nCount == 0)
			{
				return;
			}

			float maxBottom = 0;

			// Sort the child according to the Y
			//
			var controlsY = new List<ARControl>(sReportControls.Count);

			// step 1. we create sorted list of controls, evaluating bottom border
			foreach (ARControl control in sReportControls)
			{
				// we can't have processed a visual control with the wrong parent
				while (control.Parent == section || control.Parent == null)
				{
					// no invisible controls!
					if (control.Visible == false)
					{
						break;
					}

					// PageBreak is invisible but for BottomSectionArea case we need to take him into account
					PageBreak pb = control as PageBreak;
					// Disabled page breaks are left out of both the row split and the bottom
					// calculation.
					if (pb != null && !pb.Enabled)
					{
						break;
					}

					controlsY.Add(control);

					RectangleF rect = control.GetBounds();

					Line line = control as Line;
					// Non-vertical lines may have negative width or height when drawn
					// right-to-left or upward; normalizing them gives a real bottom edge. This
					// while is another single-pass block.
					while (line != null && (!IsVerticalLine(line)))
					{
						if (rect.Width < 0)
						{
							rect.X += rect.Width;
							rect.Width = -rect.Width;
						}
						if (rect.Height < 0)
						{
							rect.Y += rect.Height;
							rect.Height = -rect.Height;
						}
						break;
					}

					if (rect.Bottom > maxBottom)
					{
						maxBottom = rect.Bottom;
					}
					break;
				}
			}

			// Ordered by top. List.Sort is not stable, so the order of controls with equal tops is
			// not fixed.
			controlsY.Sort(ControlTopComparer);

			// step 2.  Spans should be calculated on controls sorted by their top
			// so, here we have to resort controls
			int i;
			int count = controlsY.Count;

			// fill array with obtained data
			var rowStartsY = new List<int>();
			// Splits the sorted controls into rows. A control starts a new row when its top
			// reaches the current row's bottom, or equals the bottom of a row with non-zero
			// height; otherwise it joins the row and may extend the row's bottom. Example: (top,
			// bottom) = (0,10), (5,12), (12,20). The second control joins the first row, whose
			// bottom becomes 12, and the third starts a row at index 2, so rowStartsY becomes [2,
			// 3].
			float nPrev = -1;
			float nPrevBottom = -1;

			for (i = 0; i < count; i++)
			{
				ARControl sReportControl = controlsY[i];
				RectangleF rect = sReportControl.GetBounds();

				if (sReportControl is Line)
				{
					if (rect.Width < 0)
					{
						rect.X += rect.Width;
						rect.Width = -rect.Width;
					}
					if (rect.Height < 0)
					{
						rect.Y += rect.Height;
						rect.Height = -rect.Height;
					}
				}

				if (i == 0)
				{
					nPrev = rect.Top;
					nPrevBottom = rect.Bottom;
				}
				else if ((rect.Top + Epsilon > nPrevBottom) ||
						(rect.Top == nPrevBottom && nPrevBottom != nPrev))
				{
					rowStartsY.Add((int)i);
					nPrev = rect.Top;
					nPrevBottom = rect.Bottom;
				}
				else
				{
					if (rect.Bottom > nPrevBottom)
					{
						nPrevBottom = rect.Bottom;
					}
				}
			}
			// Closes the last row. Each entry is an end-exclusive boundary, and
			// ProcessControlSpans uses the previous entry as the start.
			rowStartsY.Add(i);

			float maxBottom2 = 0.0f;

			if (count != 0)
			{
				// Now we can calculate spans
				// Have to make sure enough space is allocated first
				PrepareShiftArray(sectionIndex, count);

				bool bCtlChanged = false;
				ShiftInfo shiftInfo = m_shiftArrays[sectionIndex];

				// Let every control flex its size; the cache holds the new sizes
				// of the controls in the order of their Y position.
				//
				for (int j = 0; j < count; j++)
				{
					ARControl sReportControl = controlsY[j];

					shiftInfo.m_ShiftAmount[j] = 0;
					RectangleF controlRect = sReportControl.GetBounds();
					shiftInfo.m_bChangedArray[j] = false;

					if (sReportControl.SupportsFlexSize())
					{
						SizeF newSize = controlRect.Size; // Create a local  changed size
						if (sReportControl.FlexSize(ref newSize))
						{
							shiftInfo.m_bChangedArray[j] = true;
							bCtlChanged = true;
							shiftInfo.m_SizeArray[j] = newSize;
						}
					}
				}

				// AR2-247: We don't need to re-align if we haven't changed any size at all!
				if (bCtlChanged == true)
				{
					ProcessControlSpans(controlsY, rowStartsY, shiftInfo);
				}

				// fix of AR2-154: If we have section canGrow.
				// we have to do the resizings, even if the engine didn't change
				// any dimensions!
				if (bCtlChanged ||
					(section.CanGrow || section.CanShrink))
				{
					CommitControlsLocation(section, controlsY, shiftInfo, out maxBottom2);
				}
			}

			// Now adjust the section heights if any of the report items
			// return configured FlexSize
			ProcessSectionFlexSize(section, maxBottom, maxBottom2);

			section.AnchorLines();
		}

		/// <summary>
		/// For each row, maxBottom1 is the original bottom and maxBottom2 the bottom with the
		/// flexed heights. Controls that flexed to zero height do not count toward maxBottom2,
		/// except lines. When the two differ, every control in later rows is shifted by the
		/// difference, so shifts add up: row 1 growing by 5 and row 2 shrinking by 2 moves row 3
		/// down by 3.
		/// </summary>
		private static void ProcessControlSpans(IList<ARControl> sortedControls, IList<int> spanLoc, ShiftInfo shiftInfo)
		{
			int prev = 0;
			foreach (int spanEnd in spanLoc)
			{
				int start = prev;
				int end = spanEnd;
				prev = end;

				// Now set off calcing the spans whilst we have ordered by Y the sorted controls array
				float maxBottom1 = 0;
				float maxBottom2 = 0;
				float minTop = -1;

				// calc spans on each control and find the bottoms of the controls
				for (int j = start; j < end; j++)
				{
					ARControl control = sortedControls[j];
					RectangleF rect = control.GetBounds();
					if (control is Line)
					{
						if (rect.Width < 0)
						{
							rect.X += rect.Width;
							rect.Width = -rect.Width;
						}
						if (rect.Height < 0)
						{
							rect.Y += rect.Height;
							rect.Height = -rect.Height;
						}
					}

					if (rect.Bottom > maxBottom1)
					{
						maxBottom1 = rect.Bottom;
					}

					// minTop starts at -1 as a marker for the first control of the row, whose top
					// is taken as is.
					if (minTop == -1)
					{
						minTop = rect.Top;
					}
					else
					{
						if (rect.Top < minTop)
						{
							minTop = rect.Top;
						}
					}

					if (shiftInfo.m_bChangedArray[j])
					{
						rect.Height = (shiftInfo.m_SizeArray[j]).Height;
						float r = rect.Bottom - rect.Top;
						if (rect.Bottom > maxBottom2)
						{
							if (r != 0 || control is Line)
							{
								maxBottom2 = rect.Bottom;
							}
						}
					}
					else
					{
						if (rect.Bottom > maxBottom2)
						{
							maxBottom2 = rect.Bottom;
						}
					}
				}

				// Now set the offset from the shiftInfo array, each span may be a different amount
				if (maxBottom1 != maxBottom2)
				{
					if (maxBottom1 != 0 && maxBottom2 == 0)
					{
						for (int j = start; j < end; j++)
						{
							ARControl control = sortedControls[j];
							RectangleF rect = control.GetBounds();
							if (control is Line)
							{
								if (rect.Width < 0)
								{
									rect.X += rect.Width;
									rect.Width = -rect.Width;
								}
								if (rect.Height < 0)
								{
									rect.Y += rect.Height;
									rect.Height = -rect.Height;
								}
							}

							shiftInfo.m_ShiftAmount[j] += rect.Top - minTop;
						}
						maxBottom2 = minTop;
					}
					for (int j = end; j < sortedControls.Count; j++)
					{
						shiftInfo.m_ShiftAmount[j] += maxBottom2 - maxBottom1;
					}
				}
			}
		}

		/// <summary>
		/// Orders by the vertical location only; horizontal position plays no part.
		/// </summary>
		internal static int ControlTopComparer(ARControl obj1, ARControl obj2)
		{
			return obj1.Location.Y.CompareTo(obj2.Location.Y);
		}

		/// <summary>
		/// Applies the stored sizes and shifts in sorted order. Lines move both endpoints because
		/// their geometry is not set through SetBounds. maxBottom is reported only for sections
		/// that can grow or shrink. It ignores controls marked as below the section height, and
		/// zero-height non-line controls.
		/// </summary>
		private static void CommitControlsLocation(Section section, IList<ARControl> ysortedList, ShiftInfo shiftInfo, out float maxBottom)
		{
			maxBottom = 0.0f;

			int nCount = ysortedList.Count;

			int j = 0;
			while (j < nCount)
			{
				ARControl control = ysortedList[j];

				// has applyflexsize changed this control
				if (shiftInfo.m_bChangedArray[j])
				{
					control.Size = shiftInfo.m_SizeArray[j];
				}

				// first Calc the current bottom
				RectangleF newbounds = control.GetBounds();
				if (control is Line)
				{
					if (newbounds.Width < 0)
					{
						newbounds.X += newbounds.Width;
						newbounds.Width = -newbounds.Width;
					}
					if (newbounds.Height < 0)
					{
						newbounds.Y += newbounds.Height;
						newbounds.Height = -newbounds.Height;
					}
				}

				// Then adjust by the calc amount
				float nShiftOnThisSpan = shiftInfo.m_ShiftAmount[j];
				if (nShiftOnThisSpan != 0)
				{
					if (control is Line line)
					{
						line.Y1 += nShiftOnThisSpan;
						line.Y2 += nShiftOnThisSpan;
					}
					else
					{
						newbounds.Offset(0, nShiftOnThisSpan);
						control.SetBounds(newbounds);
					}
				}

				// AR2-202 Grow down fix
				if ((section.CanGrow || section.CanShrink) && !control.m_bBelowSectionHeight)
				{
					Line line = control as Line;
					if (line != null)
					{
						maxBottom = Math.Max(maxBottom, GetLineBottom(line));
					}
					else if (newbounds.Top != newbounds.Bottom)
					{
						float bottom = newbounds.Bottom;
						if (bottom > maxBottom)
						{
							maxBottom = bottom;
						}
					}
				}

				j++;
			}
		}

		/// <summary>
		/// Bottom of the lower endpoint. For a non-vertical line it adds LineWeight / 288, so a
		/// weight of 3 adds about 0.0104.
		/// </summary>
		internal static float GetLineBottom(Line lineControl)
		{
			float result = Math.Max(lineControl.Y1, lineControl.Y2);
			while (!IsVerticalLine(lineControl))
			{
				result += lineControl.LineWeight / 288f;
				break;
			}

			return result;
		}

		/// <summary>
		/// Endpoints whose X values differ by less than 0.01 count as vertical.
		/// </summary>
		internal static bool IsVerticalLine(Line lineControl)
		{
			return Math.Abs(lineControl.X1 - lineControl.X2) < 0.01;
		}

		/// <summary>
		/// A growing section takes the new bottom as its height. A grow-only section also keeps the
		/// designed space below its controls: height 2, designed bottom 1.5 and flexed bottom 3
		/// give 3 + 0.5 = 3.5. A shrinking section takes the bottom directly. An unchanged bottom
		/// leaves the height alone.
		/// </summary>
		private static void ProcessSectionFlexSize(Section section, float initialMaxBottom, float maxBottom)
		{
			if (!section.CanGrow && !section.CanShrink)
			{
				return;
			}

			float nOldHeight = section.Height;
			if (section.CanGrow && maxBottom > nOldHeight)
			{
				float initHeight = maxBottom;
				// part in explanation of fix AR2-154
				if (!section.CanShrink)
				{
					// allow for grow only sections to increase from SubReports and FlexedControls
					// if body heights were increased
					// because we already allow for sizing of visible items as part of the grow
					if (nOldHeight > initialMaxBottom)
					{
						initHeight += nOldHeight - initialMaxBottom;
						if (initHeight < 0)
						{
							initHeight = 0;
						}
					}
				}

				// Allowed to increase in size beyond space left on physical page, since
				// we can span it onto next page if it's not enough
				if (initHeight != nOldHeight)
				{
					section.Height = initHeight;
				}
				return;
			}

			if (section.CanShrink && maxBottom < nOldHeight)
			{
				section.Height = maxBottom;
			}
		}

		#endregion

		#region Rendering methods

		/// <summary>
		/// Tells us that we are actually a sub-report.
		/// </summary>
		internal bool IsSubReport
		{
			get { return m_report.IsSubReport(); }
		}

		/// <summary>
		/// Rendering of a new page.
		/// </summary>
		void LayoutProcess.RenderPage(GrapeCity.ActiveReports.Document.Section.Page newPage, float left, float top,
			float right, float bottom, GrapeCity.ActiveReports.Layout.ExecMode flags,
			ref GrapeCity.ActiveReports.Layout.ExecStatus status)
		{
			// AbortCommit, Restart and Commit must arrive as the exact flag value, while Render is
			// tested as a bit. Render only writes out the already computed layout; every other
			// call goes on to lay out.
			if (flags == ExecMode.AbortCommit)
			{
				m_pageLayout.m_bCommitState = false;
				m_pageLayout.ResetCommit();
				return;
			}

			if (flags == ExecMode.Restart)
			{
				// Marking the items as not ready intentionally does not reset
				// their execids. This keeps e.g. Report Header sections with
				// subreports from disappearing when the subreport fails to layout. AR2-529.
				m_pageLayout.MarkNotReady(m_execID2);
				return;
			}

			if (flags == ExecMode.Commit)
			{
				if (!m_pageLayout.m_bCommitState)
				{
					m_pageLayout.CommitLayout();
				}
				return;
			}

			// Render path: commit if needed, bind the page surface without relayout, output, and,
			// for a finished subreport whose layout list is empty, raise the end event once.
			if ((flags & ExecMode.Render) != 0)
			{
				if (!m_pageLayout.m_bCommitState)
				{
					m_pageLayout.CommitLayout();
				}
				m_pageLayout.SetSurfaceNoLayout(newPage, left, top, right, bottom);

				POutputLayout();

				if ((m_phase == 6) && IsSubReport && !m_bSubReportEndFired)
				{
					if (m_pageLayout.LayoutListIsEmpty())
					{
						m_report.RaiseReportEnd2 ();
						m_bSubReportEndFired = true;
					}
				}

				return;
			}

			// we're actually going to do layout, but first check for sub report initialization
			if (m_bInitializeFailed)
			{
				throw new ReportException(Resources.ProcessReportException1);
			}

			// Remember which page, since fetching totals can change it.
			m_report.SetCurrentPage(newPage);

			// A layout that is already committed only gets its new surface; otherwise the page is
			// filled from scratch with progressive output locked until the report header is
			// formatted.
			if (!m_pageLayout.m_bCommitState)
			{
				// Set Surface sets the dest pos before we start defer-lock any progressive output
				m_pageLayout.LockProgressiveOutput(true);

				m_pageLayout.SetSurfaceNoLayout(newPage, left, top, right, bottom);

				m_bBufferedProcessing = ((flags & ExecMode.Buffer) != 0);

				if ((flags & ExecMode.IsStartOfPage) != 0)
				{
					m_pageLayout.m_bStartsAtNewPage = true;
				}
				else
				{
					m_pageLayout.m_bStartsAtNewPage = false;
				}

				m_pageLayout.m_bParentDoesntWrap = ((flags & ExecMode.ParentDoesntWrap) != 0);

				ProcessPageTillFull();

				// Items that did not become ready for output on this page get their piece id
				// overwritten.
				for (int j = m_pageLayout.GetListCount(), i = 0; i < j; i++)
				{
					if (!m_pageLayout.GetItem(i).m_bReadyForOutput)
					{
						m_pageLayout.GetItem(i).m_execID2 = 0xFFFFFFFF;
					}
				}
			}
			else
			{
				m_pageLayout.SetSurface(newPage, left, top, right, bottom);
			}

			// Without the Buffer flag the page is committed and written out right away, rather
			// than on a later Render call.
			if ((flags & ExecMode.Buffer) == 0)
			{
				if (!m_pageLayout.m_bCommitState)
				{
					m_pageLayout.CommitLayout();
				}
				POutputLayout();
			}

			// Phase 6 reports Completed only when nothing is left in the layout list and the page
			// is not full; phase 99 reports Cancelled; every other phase reports InProgress, so
			// the caller asks for another page.
			switch (m_phase)
			{

				case 6:
					{
						if (!m_pageLayout.LayoutListIsEmpty() || m_pageLayout.IsPageFull())
						{
							status = ExecStatus.InProgress;
						}
						else
						{
							status = ExecStatus.Completed;
							if ((m_phase == 6) && (IsSubReport && !m_bSubReportEndFired)
								&& (flags & ExecMode.Render) == 0)
							{
								if (m_pageLayout.LayoutListIsEmpty())
								{
									m_report.RaiseReportEnd2 ();
									m_bSubReportEndFired = true;
								}
							}
						}
						break;
					}

				case 99:
					{
						status = ExecStatus.Cancelled;
						break;
					}

				default:
					{
						status = ExecStatus.InProgress;
						break;
					}
			}
		}

		/// <summary>
		/// An empty layout on a page that produced nothing clears the commit state and reports no
		/// output. After the layout is written, data changed by the detail repeat is restored, and
		/// PageEnd is raised in both cases.
		/// </summary>
		private void POutputLayout()
		{
			// Output the layout list to the surface provided
			if (m_pageLayout.IsEmpty() && !m_pageLayout.DidWeOutputAnything())
			{
				m_pageLayout.m_bCommitState = false;
				m_bAnyOutputAtAll = false;
			}
			else
			{
				m_bAnyOutputAtAll = m_pageLayout.OutputLayout();
			}

			if (IsRepeatDetailToFill())
			{
				RestoreControlsDataOnDetail();
			}
			m_report.RaisePageEnd();
		}

		internal bool IsMultiColumn
		{
			get { return nColumns > 1; }
		}

		/// <summary>
		/// Every section prepares its subreport proxies before any binding happens.
		/// </summary>
		private void PrepareSubReportProxies()
		{
			foreach (Section section in m_report.Sections)
			{
				section.PrepareSubReportProxies(true);
			}
		}

		private void SetupBindings()
		{
			this.m_report.m_bindingLayer.SetupBindings();
		}

		/// <summary>
		/// Bookmarks are placed at the section's output top before BeforePrint is raised. The
		/// event, and the location it sees, are only set while the report is in progress.
		/// </summary>
		internal void BeforePrintSection(Section section, PageLayout.RenderRegion data)
		{
			section.AnchorLines();
			m_report.SetTOCActiveSection(section);
			m_report.SetTOCInfo(m_report.GetRunningPageNo());
			section.ProcessPendingBookmarks(data.m_page, data.outRect.Top);
			if (m_report.State == SectionReport.ReportState.InProgress)
			{
				section.CurrentLocation = new PointF(data.outRect.X, data.outRect.Y);
				section.FireBeforePrint(m_report);
			}
		}

		/// <summary>
		/// Reversed order from BeforePrintSection: AfterPrint fires first, then pending bookmarks
		/// are placed and the location is cleared.
		/// </summary>
		internal void AfterPrintSection(Section section, PageLayout.RenderRegion data)
		{
			m_report.SetTOCActiveSection(section);
			m_report.SetTOCInfo(m_report.GetRunningPageNo());
			if (m_report.State != SectionReport.ReportState.InProgress)
			{
				return;
			}
			section.FireAfterPrint(m_report);
			section.ProcessPendingBookmarks(data.m_page, data.outRect.Top);
			section.ResetCurrentLocation();
		}

		/// <summary>
		/// Sets the report's layout action to 7 before the Format event so handlers can change it,
		/// then stores the result on the section. ProcessDetailPhase3 tests bit 4 and OutputFixup
		/// tests bit 1. Sections other than the page footer are restored to their designed geometry
		/// first.
		/// </summary>
		internal void FormatSection(Section section)
		{
			m_report.m_layoutAction = 7;
			section.m_bNeedsFixUp = section.m_bGlobalNeedsFixUp;
			if (!section.m_bIsRepeating)
			{
				section.CleanupPendingBookmarks();
			}

			m_report.SetTOCActiveSection(section);
			m_report.SetTOCInfo(m_report.GetRunningPageNo());
			if (section.Type != SectionType.PageFooter)
			{
				RestoreRects(section);
			}
			if (m_report.State != SectionReport.ReportState.InProgress)
			{
				return;
			}

			section.FireFormat(m_report, GetCurrentLocation(section));
			section.MarkControlsForBelowSectionHeight();
			section.m_layoutAction = m_report.m_layoutAction;
			if (section.IsVisible())
			{
				// The page footer can flex its controls but keeps its height, so the reserved
				// footer space on the page stays fixed.
				if (section.Type == SectionType.PageFooter)
				{
					float nHeight = section.Height;
					ProcessFlexSize(m_sections.IndexOf(section));
					section.Height = nHeight;
				}
				else
				{
					ProcessFlexSize(m_sections.IndexOf(section));
				}
			}

			if (section.IsVisible())
			{
				section.SpanListDirty = true;
				section.PrepareBreakList();
			}
		}

		/// <summary>
		/// Calculate the current running position of a section.
		/// </summary>
		/// <param name="section"> </param>
		/// <returns> </returns>
		private PointF GetCurrentLocation(Section section)
		{
			// The page footer is placed at the page bottom minus its height. The page header is
			// placed at the top once the document has pages. Everything else uses the layout's
			// current Y. The result is offset by the destination rectangle origin.
			RectangleF pageRect = m_pageLayout.DestRect;
			float x = GetCurrentLocationX(this);

			float y;

			if ((section is PageFooter))
			{
				y = pageRect.Height - section.Height;
			}
			else if ((section is PageHeader) && m_report.Document.Pages.Count != 0)
			{
				y = 0;
			}
			else
			{
				y = m_pageLayout.GetLayoutDataYPos();
			}

			return new PointF(x + pageRect.X, y + pageRect.Y);
		}

		/// <summary>
		/// Adds the X offsets of all parent reports, recursing through each parent's process. The
		/// while returns on its first pass, so it acts as an if. Example: 0.5 inside a parent at 1
		/// gives 1.5.
		/// </summary>
		private float GetCurrentLocationX(ReportProcess process)
		{
			// Offset within the destination rectangle, plus the offsets of the parent reports
			float xOffset = process.m_pageLayout.GetLocationX(process);
			while (process.m_parentReport is SectionReport parent)
			{
				return xOffset + GetCurrentLocationX(parent.Process);
			}

			return xOffset;
		}

		/// <summary>
		/// Formats as many sections as will fit on the physical page.
		/// </summary>
		private void ProcessPageTillFull()
		{
			// PHASE 1 just started - just print the header/footer on top of the list
			if (m_phase == 1)
			{
				m_phase = 2;
				if (pPageHeaderSection != null)
				{

					m_report.m_bindingLayer.UpdateBoundFields(pPageHeaderSection);
					m_report.m_bindingLayer.UpdateBoundFields(pPageFooterSection);

					pageHeaderBindingCache = new ControlFieldCache();
					pageHeaderBindingCache.PrepareCache(pPageHeaderSection);
					pageHeaderBindingCache.Update(m_report);
				}
				if (pPageFooterSection != null)
				{
					pageFooterBindingCache = new ControlFieldCache();
					pageFooterBindingCache.PrepareCache(pPageFooterSection);
					pageFooterBindingCache.Update(m_report);
				}
			}
			else
			{
				if (pPageFooterSection != null && m_report.m_bindingLayer != null)
				{
					m_report.m_bindingLayer.UpdateBoundFields(pPageFooterSection, pageFooterBindingCache);
				}
			}

			// Band heights are captured around PageStart. A height changed by the event handler
			// becomes the new backup height; otherwise RestoreRects would undo it on the next
			// format.
			float nOldPageHeaderHeight = 0;
			float nOldPageFooterHeight = 0;
			if (pPageHeaderSection != null)
			{
				nOldPageHeaderHeight = pPageHeaderSection.Height;
			}
			if (pPageFooterSection != null)
			{
				nOldPageFooterHeight = pPageFooterSection.Height;
			}

			m_report.RaisePageStart();

			if (pPageHeaderSection != null && nOldPageHeaderHeight != pPageHeaderSection.Height)
			{
				_sectionHeightsBackup[pPageHeaderSection] = pPageHeaderSection.Height;
			}
			if (pPageFooterSection != null && nOldPageFooterHeight != pPageFooterSection.Height)
			{
				_sectionHeightsBackup[pPageFooterSection] = pPageFooterSection.Height;
			}

			if (IsCancelled)
			{
				m_phase = 99;
				return;
			}

			// check for orientation and margins change by user in page start
			CheckForOrientationAndMarginsChange();

			// Group header scripts run on every page, and hidden headers that repeat still raise
			// Format, so repeat logic tied to them keeps up to date.
			for (int i = 0; i < groupCount; i++)
			{
				Section group_sect = m_sections[groupHeadersStartPos + i];
				group_sect.RunControlScripts(m_report);
				if (!group_sect.IsVisible() && group_sect.m_repeatStyle != RepeatStyle.None)
				{
					group_sect.FireFormat(m_report, GetCurrentLocation(group_sect));
				}
			}

			m_pageLayout.ResetRunningNewColumnValues();
			m_pageLayout.ReLayout();

			// A page already full after relayout, for example from carried-over pieces, only gets
			// its page bands and ends without formatting new sections.
			if (m_pageLayout.IsPageFull())
			{
				// process page headers and footers to unbalance reserved space
				if (PageAllowsPageHeaderFooter)
				{
					ProcessPageHeaderFooter(false);
				}

				if (m_pageLayout.IsReportHeaderCompleted())
				{
					// process page headers and footers to unbalance reserved space
					if (PageAllowsPageHeaderFooter)
					{
						this.ProcessPageFooter(false);
					}
				}
				m_pageLayout.ReLayout();
				if (IsCancelled)
				{
					m_phase = 99;
					return;
				}
				return;
			}

			// PHASE 2 - Report header
			if (m_phase == 2)
			{
				if (pReportHeaderSection == null)
				{
					m_phase = 3;
				}
				else
				{
					pReportHeaderSection.NewIdentity();
					m_report.m_bindingLayer.UpdateBoundFields(pReportHeaderSection);
					FormatSection(pReportHeaderSection);

					pReportHeaderSection._bFormatCompleted = true;
					if (IsCancelled)
					{
						m_phase = 99;
						return;
					}

					m_pageLayout.AddSection(pReportHeaderSection);

					pReportHeaderSection._bFormatCompleted = false;
					if (IsCancelled)
					{
						m_phase = 99;
						return;
					}

					m_phase = 3;

					if (m_pageLayout.IsPageFull())
					{
						return;
					}
				}
			}

			// The page header is added after the report header, so on the first page it follows
			// the report header.
			if (PageAllowsPageHeaderFooter)
			{
				this.ProcessPageHeaderFooter(true);
				if (pPageHeaderSection != null)
				{
					pageHeaderBindingCache.Update(m_report);
					if (m_report.m_bindingLayer != null)
					{
						m_report.m_bindingLayer.UpdateBoundFields(pPageHeaderSection, pageHeaderBindingCache);
					}
				}
			}

			if (IsCancelled)
			{
				m_phase = 99;
				return;
			}

			if (m_report.State != SectionReport.ReportState.InProgress)
			{
				m_phase = 99;
				return;
			}

			bool bGroupFootersDone = false;
			bool bReportFooterFits = false;

			// Phase 3 loop: ProcessPhase3 returns true to run again after moving the cursor or
			// record, and false when the page fills, final checks are due or the run is cancelled.
			if (m_phase == 3)
			{
				// we want to flush the starts of sections immediately
				this.m_pageLayout.LockProgressiveOutput(false);

				bool bContinue = true;
				bool new_flags = false;
				while (bContinue)
				{
					bContinue = ProcessPhase3(ref bGroupFootersDone, out new_flags);
				}

				// When the loop did not stop for final checks, the sections from the cursor onward
				// get new identities before the next page.
				if (!new_flags && m_sections != null)
				{
					int count = m_sections.Count;
					for (int i = this.sectionPrintIndex; i < count; ++i)
					{
						this.m_sections[i].NewIdentity();
					}
				}

				// Phase 4 starts only at end of data with no detail still pending, and once the
				// group footers are done or there are no groups. The report footer counts as
				// fitting if space is left.
				if ((this.m_report.m_dataLayer.EOF == true) &&
					(this.m_sections.m_bPrintDetailFlag == false))
				{
					if ((bGroupFootersDone == true) || (groupCount == 0))
					{
						m_phase = 4;
						bReportFooterFits = !m_pageLayout.IsPageFull();
					}
				}

				// Phase is completed on this page
				if (!bReportFooterFits && m_pageLayout.IsPageFull())
				{
					this.ProcessPageFooter(false);
					if (IsCancelled)
					{
						m_phase = 99;
					}
					return;
				}
			}

			// Reports without group footers fill the rest of the last page with repeated details
			// here, instead of before a group footer.
			if (!bReportFooterFits && !m_pageLayout.IsPageFull() && m_pageLayout.ContainDetailSections()
				&& !IsGroupFooterExist() && IsRepeatDetailToFill())
			{
				RepeatDetailToFill();
			}

			// Phase 4 adds the report footer with its level-0 totals applied, then moves to phase
			// 5 whether or not a footer exists.
			if (m_phase == 4)
			{
				if (pReportFooterSection != null)
				{
					pReportFooterSection.NewIdentity();
					m_report.m_bindingLayer.UpdateBoundFields(pReportFooterSection);
					m_aggregator.ApplyLevel0TotalFields(this.reportFooterIndex);
					FormatSection(pReportFooterSection);

					if (IsCancelled)
					{
						m_phase = 99;
						return;
					}

					m_pageLayout.AddSection(pReportFooterSection);
					if (IsCancelled)
					{
						m_phase = 99;
						return;
					}
				}
				m_phase = 5;
			}

			// Phase 5 finishes the run. A run that produced nothing raises NoData once and stops.
			// A subreport resolves its page and grand totals and closes its data. Every group
			// level's totals are then fixed up before phase 6.
			if (m_phase == 5)
			{
				if (m_pageLayout.IsDirty())
				{
					m_pageLayout.ReLayout();
				}

				// we didn't output anything. No more pages to go
				while (!m_pageLayout.DidWeOutputAnything())
				{
					if (!m_bDidFireNoData)
					{
						m_report.RaiseNoData();
						m_bDidFireNoData = true;
					}

					m_phase = 99;
					return;
				}

				while (IsCancelled)
				{
					m_phase = 99;
					return;
				}

				if (IsSubReport)
				{
					FixUpPageTotals();
					m_aggregator.ResetPageTotals();
					FixUpGrandTotals();
					m_report.LockShape(false);
				}

				if (this.PageAllowsPageHeaderFooter)
				{
					this.ProcessPageFooter(false);
				}

				if (IsSubReport)
				{
					m_report.m_dataLayer.Close();
					m_report.LockShape(false);
				}

				while (IsCancelled)
				{
					m_phase = 99;
					return;
				}

				for (int i = 0; i < groupCount; i++)
				{
					FixUpGroupTotals(i);
				}
				m_phase = 6;
				return;
			}

			// The page ended mid-phase, so it only needs its page footer.
			if (this.PageAllowsPageHeaderFooter)
			{
				this.ProcessPageFooter(false);
			}

			while (IsCancelled)
			{
				m_phase = 99;
				return;
			}
		}

		/// <summary>
		/// Processes sections at the cursor while the page has room. It returns true when a section
		/// step asks the caller to loop again, and false when the page is full, final checks are
		/// due or the run is cancelled.
		/// </summary>
		private bool ProcessPhase3(
			ref bool groupFootersDone,
			out bool readyForFinalChecks)
		{
			readyForFinalChecks = false;

			while (!m_pageLayout.IsPageFull())
			{
				Section section = m_sections[this.sectionPrintIndex];
				bool done = this.ProcessSectionPhase3(
					section,
					ref groupFootersDone,
					out readyForFinalChecks);
				if (done)
				{
					return true;
				}
				if (readyForFinalChecks)
				{
					return false;
				}
				if (IsCancelled)
				{
					return false;
				}
			}

			return false;
		}

		/// <summary>
		/// Handles the section at the cursor: bind, format, add to the layout, then move the cursor
		/// by section type. It returns true to make ProcessPhase3 run its caller's loop again.
		/// Group footers and the page header are not bound here; their bindings are updated
		/// elsewhere.
		/// </summary>
		private bool ProcessSectionPhase3(
			Section section,
			ref bool groupFootersDone,
			out bool readyForFinalChecks)
		{
			readyForFinalChecks = false;

			// re-init current section
			section.NewIdentity();

			SectionType sectType = section.Type;
			if (!section._bFormatCompleted)
			{
				// binding handles all logic for group headers and footers and detail
				// repeats of Subtotals very cool
				if (sectType != SectionType.GroupFooter &&
					sectType != SectionType.PageHeader)
				{
					m_report.m_bindingLayer.UpdateBoundFields(section);
				}

				if (sectType != SectionType.Detail)
				{
					PreProcessSectionPhase3(section, sectType);
				}
			}

			bool moveNext = false;
			if (sectType == SectionType.Detail)
			{
				if (PreProcessDetailPhase3(section, out readyForFinalChecks,
																	 out moveNext))
				{
					return true;
				}
			}
			// Acts as an if: a detail step that needs final checks or a cursor move ends here,
			// before the section is added.
			while (readyForFinalChecks || moveNext)
			{
				return false;
			}
			if (IsCancelled)
			{
				m_phase = 99;
				return false;
			}

			// Before a group footer, repeated details fill the page while leaving room for that
			// footer's height.
			if ((sectType == SectionType.GroupFooter) && IsRepeatDetailToFill())
			{
				RepeatDetailToFill(section.Height);
			}

			m_pageLayout.AddSection(section);

			section._bFormatCompleted = false;

			if (IsCancelled)
			{
				m_phase = 99;
				return false;
			}

			if (m_report.State != SectionReport.ReportState.InProgress)
			{
				m_phase = 99;
				return false;
			}

			// Headers cache their group value and advance; the detail fetches the next record;
			// footers decide where the cursor goes next.
			switch (sectType)
			{
				case SectionType.GroupHeader:
				{
					m_report.m_bindingLayer.CacheGroupValue(this.sectionPrintIndex);
					this.sectionPrintIndex++;
					break;
				}

				case SectionType.Detail:
				{
					if (this.ProcessDetailPhase3(out readyForFinalChecks))
					{
						return true;
					}

					return false;
				}

				case SectionType.GroupFooter:
				{
					readyForFinalChecks = ProcessGroupFooterPhase3();
					groupFootersDone = groupFootersDone | readyForFinalChecks;
					break;
				}
			}

			return false;
		}

		/// <summary>
		/// Applies level-0 totals at the cursor and formats the section. Subreports are bound both
		/// before and after Format, so changes made by the handler reach them; group footers skip
		/// this.
		/// </summary>
		private void PreProcessSectionPhase3(Section section, SectionType sectType)
		{
			m_aggregator.ApplyLevel0TotalFields(this.sectionPrintIndex);
			section.m_bIsRepeating = false;

			if (sectType != SectionType.GroupFooter)
			{
				m_report.m_bindingLayer.UpdateBoundSubReports(section);
			}

			FormatSection(section);

			if (sectType != SectionType.GroupFooter)
			{
				m_report.m_bindingLayer.UpdateBoundSubReports(section);
			}

			section._bFormatCompleted = true;
		}

		/// <summary>
		/// Before formatting, a group value that changed means the current record starts a new
		/// group: the cursor moves to the footers and the method returns true. After formatting the
		/// check is repeated; a change then undoes the detail's totals and delays them until the
		/// detail is formatted again. At end of data, the group footers are bound for the last
		/// time.
		/// </summary>
		private bool PreProcessDetailPhase3(Section section, out bool readyForFinalChecks,
			out bool continueLoop)
		{
			continueLoop = false;
			readyForFinalChecks = false;

			int j = 0;
			if (!section._bFormatCompleted)
			{
				// calc Detail totals
				for (j = 0; j < groupCount; j++)
				{
					if (m_report.m_bindingLayer.HasGroupValueChanged(groupHeadersStartPos + j))
					{
						if (!IsGroupFooterExist())
						{
							while (IsRepeatDetailToFill())
							{
								RepeatDetailToFill();
								break;
							}
						}
						sectionPrintIndex++;
						return true;
					}
				}

				// Totals are updated only when the data layer has records.
				if (m_report.m_dataLayer.NoRecordsAvail == false)
				{
					m_report.m_bindingLayer.RSUpdateTotals(section, m_aggregator.Totals);
				}

				m_sections.m_bPrintDetailFlag = false;

				PreProcessSectionPhase3(section, SectionType.Detail);

				// Now check for a back trip if there is a GroupHeader we should have printed first
				for (int k = 0; k < groupCount; k++)
				{
					if (m_report.m_bindingLayer.HasGroupValueChanged(groupHeadersStartPos + k))
					{
						if (m_report.m_dataLayer.NoRecordsAvail == false)
						{
							m_report.m_bindingLayer.RSUndoUpdateTotals(section, m_aggregator.Totals);
							section.m_bUpdateTotalsDelayed = true;
						}
						if (j != k)
						{
							m_aggregator.ApplyLevel0TotalFields(this.sectionPrintIndex, k);
						}
						sectionPrintIndex++;
						return true;
					}
				}
			}
			else if (section.m_bUpdateTotalsDelayed)
			{
				section.m_bUpdateTotalsDelayed = false;

				m_report.m_bindingLayer.RSUpdateTotals(section, m_aggregator.Totals);
			}

			// Only the end of data with no detail still pending goes on to the group footers or to
			// final checks.
			if (m_report.m_dataLayer.EOF == false ||
				m_sections.m_bPrintDetailFlag == true)
			{
				return false;
			}

			// special case when we have no data and no group
			if (groupCount == 0)
			{
				readyForFinalChecks = true;
				return false;
			}

			// We are at EndOfFile, Remember for GroupFooters
			for (int i = 0; i < groupCount; i++)
			{
				Section group_footer = m_sections[groupFootersStartPos + i];
				m_report.m_bindingLayer.UpdateBoundFields(group_footer);
				m_report.m_bindingLayer.UpdateBoundSubReports(group_footer);
				group_footer.RunControlScripts(m_report);
			}

			sectionPrintIndex++;
			continueLoop = true;
			return false;
		}

		/// <summary>
		/// Binds the group footers to the current record before the cursor moves, so footers show
		/// the last record of the group, then refreshes the page band caches. When bit 4 of the
		/// layout action is clear, no record is fetched and the same record's detail is formatted
		/// again on the next pass.
		/// </summary>
		private bool ProcessDetailPhase3(out bool readyForFinalChecks)
		{
			readyForFinalChecks = false;

			for (int j = 0; j < groupCount; j++)
			{
				Section group_footer = m_sections[groupFootersStartPos + j];
				m_report.m_bindingLayer.UpdateBoundFields(group_footer);
				m_report.m_bindingLayer.UpdateBoundSubReports(group_footer);
				group_footer.RunControlScripts(m_report);
			}

			if (pageHeaderBindingCache != null)
			{
				pageHeaderBindingCache.Update(m_report);
			}

			if (pageFooterBindingCache != null)
			{
				pageFooterBindingCache.Update(m_report);
			}

			if ((m_report.m_layoutAction & 4) == 0)
			{
				return false;
			}

			// Now fetch next record
			if (true != GetNextRecord(null, null))
			{
				if (this.m_sections.m_bPrintDetailFlag)
				{
					return false;
				}
				if (!IsGroupFooterExist())
				{
					while (IsRepeatDetailToFill())
					{
						RepeatDetailToFill();
						break;
					}
				}
				if (groupCount == 0)
				{
					readyForFinalChecks = true;
					return false;
				}

				sectionPrintIndex++;
				return true;
			}

			// Values are updated but not cached, so HasGroupValueChanged compares the new record
			// with the values cached at the headers.
			for (int j = 0; j < groupCount; j++)
			{
				m_report.m_bindingLayer.UpdateGroupValue(groupHeadersStartPos + j);
			}

			return false;
		}

		/// <summary>
		/// Maps the cursor to a group level: with 2 groups and footers at 5 and 6, position 5 is
		/// group 1 and position 6 is group 0. The outermost footer at end of data enters phase 4.
		/// Otherwise the method checks the outer groups for a changed value and moves on to their
		/// footer. With no change it moves on at end of data, or jumps back to this level's header
		/// (position 3 in the example).
		/// </summary>
		private bool ProcessGroupFooterPhase3()
		{
			int groupIndex = groupCount - (sectionPrintIndex - this.groupFootersStartPos) - 1;

			FixUpGroupTotals(groupIndex);

			if (sectionPrintIndex - this.groupFootersStartPos == groupCount - 1)
			{
				if (m_report.m_dataLayer.EOF && !m_sections.m_bPrintDetailFlag)
				{
					m_phase = 4;
					return true;
				}
			}

			m_aggregator.ResetGroupTotals(groupIndex);

			// Checks only the groups outside this footer's level: at cursor 5 with detailPos 4 and
			// 2 groups, the bound is 2 - 0 - 1 = 1, so only group 0 is checked.
			for (int i = 0; i < this.groupCount - (this.sectionPrintIndex -
				this.detailPos - 1) - 1; i++)
			{
				if (m_report.m_bindingLayer.HasGroupValueChanged(this.groupHeadersStartPos + i))
				{
					this.sectionPrintIndex++;
					return false;
				}
			}

			if (m_report.m_dataLayer.EOF && !m_sections.m_bPrintDetailFlag)
			{
				this.sectionPrintIndex++;
			}
			else
			{
				this.sectionPrintIndex = this.groupHeadersStartPos + groupIndex;
			}

			return false;
		}

		/// <summary>
		/// Top-level reports only. Orientation comes from the printer service, or from the page
		/// settings if the service throws. When orientation or margins differ from the current
		/// page, the print width, boundaries and surface are recalculated and the page gets the new
		/// orientation, size and margins.
		/// </summary>
		private void CheckForOrientationAndMarginsChange()
		{
			if (IsSubReport)
			{
				return;
			}

			bool isLandscape;
			try
			{
				isLandscape = m_report.PrinterService.IsLandscape(m_report.PageSettings);
			}
			catch
			{
				isLandscape = m_report.PageSettings.Orientation == GrapeCity.ActiveReports.Document.Section.PageOrientation.Landscape;
			}

			m_report.PrinterPageSettings = new PrinterPageSettings(isLandscape, m_report.PrinterPageSettings.PaperWidth, m_report.PrinterPageSettings.PaperHeight);
			GrapeCity.ActiveReports.Document.Section.PageOrientation nOrientation = m_report.PrinterPageSettings.IsLandscape
				? GrapeCity.ActiveReports.Document.Section.PageOrientation.Landscape
				: GrapeCity.ActiveReports.Document.Section.PageOrientation.Portrait;
			GrapeCity.ActiveReports.Document.Section.Margins pPageMargins = m_report.GetCurrentPageMargins();
			if (m_curOrientation == nOrientation && pPageMargins.Equals(m_report.m_page.Margins))
			{
				return;
			}

			_baseWidth = m_report.PrintWidth; // recalc page Width
			m_report.CalcBoundaries(); // recalc DestRect
			RectangleF docrect = m_report.PageRect;
			// The surface is at least as wide as the base width: a page rect from 1 to 7.5 with a
			// base width of 8 gives a width of max(7.5, 9) - 1 = 8.
			docrect.Width = Math.Max(m_report.PageRect.Right, m_report.PageRect.Left + _baseWidth) - docrect.Left;
			m_pageLayout.SetSurface(m_report.m_page,
				docrect.Left, docrect.Top, docrect.Right, docrect.Bottom);

			m_report.m_page.Orientation = nOrientation;
			m_report.m_page.Width = m_report.CanvasSize.Width;
			m_report.m_page.Height = m_report.CanvasSize.Height;
			m_report.m_page.Margins.Left = pPageMargins.Left;
			m_report.m_page.Margins.Right = pPageMargins.Right;
			m_report.m_page.Margins.Top = pPageMargins.Top;
			m_report.m_page.Margins.Bottom = pPageMargins.Bottom;
			m_curOrientation = nOrientation;
		}

		/// <summary>
		/// Always true, so every branch guarded by this property runs.
		/// </summary>
		private bool PageAllowsPageHeaderFooter
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the last Detail-type section, or null when there is none or it is not a Detail
		/// object.
		/// </summary>
		private Detail GetDetailSection()
		{
			Section detailSection = null;
			foreach (Section sect in m_sections)
			{
				if (sect.Type == SectionType.Detail)
				{
					detailSection = sect;
				}
			}

			return detailSection as Detail;
		}

		private bool IsGroupFooterExist()
		{
			foreach (Section sect in m_sections)
			{
				if (sect.Type == SectionType.GroupFooter)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// When RepeatToFill is on, the detail may not have an active page break, subreports,
		/// NewPage or NewColumn; each combination throws.
		/// </summary>
		private bool IsRepeatDetailToFill()
		{
			Detail detailSection = GetDetailSection();

			if (detailSection != null)
			{
				if (detailSection.RepeatToFill)
				{
					if (detailSection.HasActivePageBreak())
					{
						throw new Exception(Resources.RepeatToFill_EnabledPageBreak);
					}

					if (detailSection.HasSubReports())
					{
						throw new Exception(Resources.RepeatToFill_SubReport);
					}

					if (detailSection.NewPage != 0)
					{
						throw new Exception(Resources.RepeatToFill_Newpage);
					}

					if (detailSection.NewColumn != 0)
					{
						throw new Exception(Resources.RepeatToFill_NewColumn);
					}
				}
			}

			return detailSection.RepeatToFill;
		}

		private void RepeatDetailToFill()
		{
			RepeatDetailToFill(0.0f);
		}

		private void RestoreControlsDataOnDetail()
		{
			GetDetailSection().RestoreDataAfterRepeatDetails();
		}

		/// <summary>
		/// Repeats the detail as filler until a copy no longer fits in the space left minus
		/// GFHeight, the space kept for a following group footer. It also stops after 1000 copies,
		/// or when adding a copy did not reduce the space. Example: 3 left, GFHeight 0.5 and a
		/// detail of 0.4 add copies while 2.5, 2.1, 1.7, 1.3, 0.9 and 0.5 remain, so six copies,
		/// then stop at 0.1.
		/// </summary>
		private void RepeatDetailToFill(float GFHeight)
		{
			Detail detailSection = GetDetailSection();
			if (detailSection == null)
			{
				return;
			}

			m_pageLayout.m_repeatDetailFilled = false;

			detailSection._isRepeated = true;
			int count = 0;
			bool format = true;
			while (format && IsRepeatDetailToFill())
			{
				count++;

				detailSection.NewIdentity();
				FormatSection(detailSection);

				float spaceLeft = m_pageLayout.SpaceLeft() - GFHeight;
				format = (detailSection.Height < spaceLeft) && (count < 1000);
				if (format)
				{
					detailSection._bFormatCompleted = true;
					m_pageLayout.AddSection(detailSection);
					detailSection._bFormatCompleted = false;
				}

				float oldspace = m_pageLayout.SpaceLeft() - GFHeight;
				if (spaceLeft - oldspace < Epsilon)
				{
					break;
				}
			}

			detailSection._isRepeated = false;
			m_pageLayout.m_repeatDetailFilled = true;
		}

		/// <summary>
		/// Top-level reports only. It reserves the visible footer and header heights and throws
		/// when they fill the whole page: 1 + 1.5 on a page of 2.5 fails. It adds the header only
		/// after the report header is completed and when it is not squeezed out by a pending report
		/// header, then sets the footer reserve.
		/// </summary>
		private void ProcessPageHeaderFooter(bool bAllowGrowth)
		{
			if (IsSubReport)
			{
				return;
			}

			float ReservedSpace = 0.0f;
			if (pPageFooterSection != null)
			{
				if (pPageFooterSection.IsVisible())
				{
					RestoreRects(pPageFooterSection);
					if (bAllowGrowth)
					{
						ProcessFlexSize(pageFooterIndex);
					}

					ReservedSpace += pPageFooterSection.Height;
				}
			}

			if ((pPageHeaderSection != null) && pPageHeaderSection.IsVisible())
			{
				ProcessFlexSize(this.pageHeaderIndex);
				ReservedSpace += pPageHeaderSection.Height;
			}

			RectangleF destRect = m_pageLayout.GetDestinationRect();
			if (ReservedSpace >= destRect.Height)
			{
				throw new ReportException(Resources.ProcessReportException2)
				{ ErrorCode = ReportProcessingError.InvalidReport };
			}

			if (!m_pageLayout.IsReportHeaderCompleted() ||
				(pReportHeaderSection != null && m_phase <= 2 && !(m_pageLayout.SpaceLeft() > ReservedSpace)) ||
				pPageHeaderSection == null)
			{
				return;
			}

			pPageHeaderSection.NewIdentity();
			if (!m_report.m_dataLayer.EOF)
			{
				m_report.m_bindingLayer.UpdateBoundFields(pPageHeaderSection);
			}
			m_aggregator.ApplyLevel0TotalFields(this.pageHeaderIndex);
			FormatSection(pPageHeaderSection);
			if (bAllowGrowth)
			{
				ProcessFlexSize(pageHeaderIndex);
			}

			pPageHeaderSection._bFormatCompleted = true;
			if (IsCancelled)
			{
				m_pageLayout.SetPageFooterReserve(0);
				return;
			}

			m_pageLayout.ResetIncrementalLayout();
			m_pageLayout.AddSection(pPageHeaderSection);
			pPageHeaderSection._bFormatCompleted = false;
			if (IsCancelled)
			{
				m_pageLayout.SetPageFooterReserve(0);
				return;
			}

			if (pPageFooterSection != null)
			{
				m_pageLayout.SetPageFooterReserve(pPageFooterSection.IsVisible() ? pPageFooterSection.Height : 0);
			}
		}

		private void ProcessPageFooter(bool bAllowGrowth)
		{
			if (pPageFooterSection == null)
			{
				return;
			}

			if (IsSubReport)
			{
				return;
			}

			// the page footer is already in the layout list
			for (int findex = m_pageLayout.GetListCount() - 1; findex >= 0; findex--)
			{
				if (m_pageLayout.GetItem(findex).m_sectType == SectionType.PageFooter)
				{
					return;
				}
			}

			pPageFooterSection.NewIdentity();

			// Unressurrect totals that will be used to display aggregates on this page footer, incremented
			// while doing detail rows
			m_aggregator.UnQueuePageTotals(m_pageLayout.GetDetailCountForTotals());

			m_aggregator.ApplyLevel0TotalFields(pageFooterIndex);
			FormatSection(pPageFooterSection);
			// The footer may flex its controls, but its height is kept unless growth is allowed.
			float saveph = pPageFooterSection.Height;
			ProcessFlexSize(pageFooterIndex);
			if (!bAllowGrowth)
			{
				pPageFooterSection.Height = saveph;
			}

			if (IsCancelled)
			{
				return;
			}

			m_pageLayout.AddSection(pPageFooterSection);

			if (pPageFooterSection.IsVisible())
			{
				m_pageLayout.SetPageFooterReserve(pPageFooterSection.Height);
			}
		}
		#endregion

		#region SubReport/Fix-up support methods

		/// <summary>
		/// Tracks what a rendered piece still waits for. The group fields hold one bit per group
		/// level: level 0 is bit 1 and level 2 is bit 4. The byte fields are 0 or 1.
		/// </summary>
		internal class PageFixup
		{
			public uint groupIncomplete;
			public uint pageCountIncomplete;
			public byte reportIncomplete;
			public byte pageIncomplete;
			public byte pageCountRunningIncomplete;
			public PageLayout.RenderRegion region;
			public int sectionIndex;
			public PageLayout.LayoutItem m_item;
			public bool m_bTemp;

			public PageFixup()
			{
				m_item = null;
				m_bTemp = false;
			}

			/// <summary>
			/// Complete only when all five pending markers are zero.
			/// </summary>
			public bool IsComplete
			{
				get
				{
					if (pageCountIncomplete == 0)
					{
						while (pageCountRunningIncomplete == 0)
						{
							if (groupIncomplete == 0)
							{
								while (reportIncomplete == 0)
								{
									return this.pageIncomplete == 0;
								}
							}
							return false;
						}
					}
					return false;
				}
			}
		}

		/// <summary>
		/// Records what kinds of totals a piece still waits for and registers its page as delayed,
		/// on the parent report when this is a subreport. A non-temporary call for an item already
		/// tracked reuses that entry with the new region. The section's data is saved once per
		/// item. Example: a SubTotal at group 2 plus a PageTotal gives groupIncomplete 4 and
		/// pageIncomplete 1.
		/// </summary>
		internal ReportProcess.PageFixup AddFixUp(
			bool bTemp,
			PageLayout.LayoutItem pItem,
			PageLayout.RenderRegion pRegion)
		{
			if (m_fixups == null)
			{
				m_fixups = new List<PageFixup>();
			}

			// A non-temporary item replaces an existing fix-up for the same item.
			if (!bTemp)
			{
				int nExisting = m_fixups.Count;
				int i;
				for (i = 0; i < nExisting; i++)
				{
					PageLayout.LayoutItem t2 = m_fixups[i].m_item;
					if (pItem == t2)
					{
						break;
					}
				}

				if (i != nExisting)
				{
					PageFixup p = m_fixups[i];
					p.m_bTemp = false;
					p.region = pRegion;
					if (IsSubReport)
					{
						((SectionReport)m_parentReport).delayedPages.AddFixUp(pRegion.m_page);
					}
					else
					{
						m_report.delayedPages.AddFixUp(pRegion.m_page);
					}

					return p;
				}
			}

			int si = m_sections.IndexOf(pItem.pSection);

			// Note: pRegion.m_page IS NOT ALLOWED TO CHANGE! If this changes, we have to have a way to let the new
			// page know about it, since ref-counting allows us only ONE pointer per page. (DelayedPages class)
			PageFixup fixup = new PageFixup();
			fixup.m_bTemp = bTemp;
			fixup.groupIncomplete = 0;
			fixup.pageCountIncomplete = 0;
			fixup.pageCountRunningIncomplete = 0;
			fixup.pageIncomplete = 0;
			fixup.reportIncomplete = 0;
			fixup.m_item = pItem;
			fixup.region = pRegion;
			fixup.sectionIndex = (int)si;

			Section section = pItem.pSection;

			if (!pItem.m_bSaved)
			{
				pItem.m_SectionData = section.BackupData();
				pItem.m_bSaved = true;
			}

			if (section.m_totalsInfo == null)
			{
				section.m_totalsInfo = new ArrayList(); //first time this Section is being run
			}

			int nTotal = section.m_totalsInfo.Count;
			for (int j = 0; j < nTotal; j++)
			{
				// Collect which kinds of totals this section is still waiting for.
				TotalsAggregator.SummaryTotal pSn = (TotalsAggregator.SummaryTotal)section.m_totalsInfo[j];
				SummaryType SMType = pSn.GetSMType();
				if (SMType == SummaryType.GrandTotal)
				{
					fixup.reportIncomplete = 1;
				}
				else if (SMType == SummaryType.SubTotal)
				{
					if (pSn.groupIndex > 0)
					{
						fixup.groupIncomplete |= (1u << pSn.groupIndex);
					}
					else
					{
						fixup.groupIncomplete |= 1;
					}
				}
				else if (SMType == SummaryType.PageTotal)
				{
					fixup.pageIncomplete = 1;
				}
				else if (SMType == SummaryType.PageCount)
				{
					// A running page count is marked only for the first piece of a split section,
					// where the split start is 0 or -1.
					if (pSn.GetSMRunning() != 0)
					{
						if (pItem.m_splitStart == 0.0f || pItem.m_splitStart == -1.0)
						{
							fixup.pageCountRunningIncomplete = 1;
						}
					}
					else if (pSn.groupIndex != -1)
					{
						if (pSn.groupIndex > 0)
						{
							fixup.pageCountIncomplete = (1u << pSn.groupIndex);
						}
						else
						{
							fixup.pageCountIncomplete |= 1;
						}
					}
					else
					{
						fixup.reportIncomplete = 1; // report level is the lowest possible one
					}
				}
			}

			if (!bTemp)
			{
				if (IsSubReport)
				{
					((SectionReport)m_parentReport).delayedPages.AddFixUp(pRegion.m_page);
				}
				else
				{
					m_report.delayedPages.AddFixUp(pRegion.m_page);
				}
			}

			m_fixups.Add(fixup);
			return fixup;
		}

		/// <summary>
		/// Fixups group-related page counts.
		/// </summary>
		/// <param name="instanceID"> </param>
		/// <param name="groupIndex"> </param>
		/// <param name="bRunning"> </param>
		public void FixupGroupPageCounts(uint instanceID, int groupIndex, bool bRunning)
		{
			// Commits page counts either for running counts or for one group level. Each entry
			// follows the same pattern: save the live section data, load the piece's saved data,
			// commit, then render the piece if it is complete or resave its data, and finally
			// restore the live data. Removing an entry steps i back, so no entry is skipped.
			if (m_fixups == null)
			{
				// nothing to do
				return;
			}

			int nTotal = m_fixups.Count;
			for (int i = 0; i < nTotal; i++)
			{
				// AR2-337: Don't perform any fix-ups at all in cases where the source item
				// isn't currently READY to be output. This general policy should prevent
				// us from touching items with controls that are destroyed
				ReportProcess.PageFixup p = (m_fixups[i]);
				// Items neither ready nor already output are left alone.
				if (!p.m_item.m_bReadyForOutput && !p.m_item.m_bOutputCompleted)
				{
					continue;
				}

				Section section = m_sections[p.sectionIndex];
				PageLayout.SectionBackupData backup;
				PageLayout.SectionBackupData m_SectionData;

				if (p.pageCountRunningIncomplete != 0 & bRunning)
				{
					// Running page counts are registered against the first and later pieces,
					// page footers being the exception.
					if (p.m_item.m_instanceID <= instanceID || p.m_item.m_sectType == SectionType.PageFooter)
					{
						m_SectionData = section.BackupData();
						section.RestoreData(p.m_item.m_SectionData);

						if (section.m_bNeedsFixUp && p.pageCountRunningIncomplete != 0)
						{
							CommitPageCounts(section.m_totalsInfo, true);
						}

						p.pageCountRunningIncomplete = 0;

						if (p.IsComplete)
						{
							if (p.m_bTemp)
							{
								section.m_bNeedsFixUp = false;
								p.m_item.m_SectionData = section.ResaveData(p.m_item.m_SectionData);
							}
							else
							{
								OutputFixup(p);
							}

							m_fixups.RemoveAt(i);
							nTotal--;
							i--;
						}
						else
						{
							p.m_item.m_SectionData = section.ResaveData(p.m_item.m_SectionData);
						}

						section.RestoreData(m_SectionData);
					}
				}

				if (bRunning)
				{
					continue;
				}

				uint bit = 1;

				if (groupIndex > 0)
				{
					bit <<= groupIndex;
				}

				// Entries not waiting on this group level, or from a later instance that is not a
				// page footer, are skipped.
				if ((p.pageCountIncomplete & bit) == 0 ||
					(p.m_item.m_instanceID > instanceID && p.m_item.m_sectType != SectionType.PageFooter))
				{
					continue;
				}

				backup = section.BackupData();
				section.RestoreData(p.m_item.m_SectionData);

				if (section.m_bNeedsFixUp && ((p.pageCountIncomplete & bit) != 0))
				{
					CommitPageCounts(section.m_totalsInfo, false);
				}

				p.pageCountIncomplete &= (uint)~bit;
				if (p.IsComplete)
				{
					if (p.m_bTemp)
					{
						section.m_bNeedsFixUp = false;
						p.m_item.m_SectionData = section.ResaveData(p.m_item.m_SectionData);
					}
					else
					{
						OutputFixup(p);
					}

					m_fixups.RemoveAt(i);
					nTotal--;
					i--;
				}
				else
				{
					p.m_item.m_SectionData = section.ResaveData(p.m_item.m_SectionData);
				}

				section.RestoreData(backup);
			}
		}

		/// <summary>
		/// Fixups group-specific totals for a given group level.
		/// </summary>
		/// <param name="groupIndex"> The group id >= 0. </param>
		public void FixUpGroupTotals(int groupIndex)
		{
			if (m_fixups == null)
			{
				//nothing to do
				return;
			}

			uint bit = 1;
			if (groupIndex > 0)
			{
				bit <<= groupIndex;
			}

			int nFixups = m_fixups.Count;
			for (int i = 0; i < nFixups; i++)
			{
				ReportProcess.PageFixup pFixup = m_fixups[i];
				if ((pFixup.groupIncomplete & bit) == 0)
				{
					continue;
				}

				Section section = m_sections[pFixup.sectionIndex];
				PageLayout.SectionBackupData backup = section.BackupData();
				section.RestoreData(pFixup.m_item.m_SectionData);

				bool skipFinalFixup = false;

				// A repeated OnPageIncludeNoDetail piece does not get its subtotal when a
				// different header of the same group level is on the current page; its bit is
				// still cleared.
				if (pFixup.m_item.bRepeatPiece
				 && pFixup.m_item.m_repStyle == RepeatStyle.OnPageIncludeNoDetail)
				{
					int nListCount = m_pageLayout.GetListCount();
					int k;
					for (k = 0; k < nListCount; k++)
					{
						if (m_pageLayout.GetItem(k).m_sectType == SectionType.GroupHeader &&
							m_pageLayout.GetItem(k).m_instanceID != pFixup.m_item.m_instanceID &&
							m_pageLayout.GetItem(k).pSection.m_groupIndex == pFixup.m_item.pSection.m_groupIndex)
						{
							break;
						}
					}
					if (k != nListCount)
					{
						skipFinalFixup = true;
					}
				}
				if (skipFinalFixup == false)
				{
					CommitTotalArray(
						section.m_totalsInfo,
						SummaryType.SubTotal,
						groupIndex);
				}
				pFixup.groupIncomplete &= ~bit;
				if (pFixup.IsComplete)
				{
					if (pFixup.m_bTemp)
					{
						section.m_bNeedsFixUp = false;
						pFixup.m_item.m_SectionData = section.ResaveData(pFixup.m_item.m_SectionData);
					}
					else
					{
						OutputFixup(pFixup);
						// A rendered piece that is not the last piece of its section keeps its
						// updated data for the pieces that follow.
						if (!pFixup.m_item.m_bLastPiece)
						{
							pFixup.m_item.m_SectionData = section.ResaveData(pFixup.m_item.m_SectionData);
						}
					}

					m_fixups.RemoveAt(i);
					nFixups--;
					i--;
				}
				else
				{
					pFixup.m_item.m_SectionData = section.ResaveData(pFixup.m_item.m_SectionData);
				}

				section.RestoreData(backup);
			}
		}

		/// <summary>
		/// Fixup the grand-total page count sections
		/// </summary>
		public void FixUpGrandTotals()
		{
			// Fixup the grand-total page count sections
			while (m_fixups != null)
			{
				int nFixups = m_fixups.Count;
				for (int i = 0; i < nFixups; i++)
				{
					PageFixup p = (m_fixups[i]);
					Section section = m_sections[p.sectionIndex];
					while (true)
					{
						// The saved data is loaded only when it exists; afterwards the live data
						// is not put back.
						while (p.m_item.m_SectionData != null)
						{
							section.RestoreData(p.m_item.m_SectionData);
							break;
						}
						CommitTotalArray(
							section.m_totalsInfo,
							SummaryType.PageCount);
						// finally, set the remaining reports as complete
						CommitTotalArray(
							section.m_totalsInfo,
							SummaryType.GrandTotal);
						if (p.m_bTemp)
						{
							section.m_bNeedsFixUp = false;
							p.m_item.m_SectionData = section.ResaveData(p.m_item.m_SectionData);
						}
						else
						{
							OutputFixup(p);
						}

						m_fixups.RemoveAt(i);
						nFixups--;
						i--;
						break;
					}
				}
				break;
			}
		}

		/// <summary>
		/// Renders a deferred piece on its original page. It does nothing for temporary entries or
		/// when bit 1 of the piece's layout action is clear. BeforePrint fires for the first piece
		/// or sections with subreports, AfterPrint for the last piece, and the page is then
		/// released from the delayed list.
		/// </summary>
		private void OutputFixup(ReportProcess.PageFixup ptr)
		{
			PageLayout.LayoutItem pItem = ptr.m_item;
			if ((pItem.m_la & 1) == 0)
			{
				return;
			}
			if (ptr.m_bTemp)
			{
				return;
			}

			Section section = pItem.pSection;
			m_report.SetTOCActiveSection(section);

			// BEFORE PRINT EVENT!
			if (pItem.m_splitStart == 0.0f ||
				section.HasSubReports())
			{
				BeforePrintSection(section, ptr.region);
			}

			section.Render(ptr.region, m_pageLayout.DrawingLog);
			ptr.region.m_page.RefreshPageInTheCache();

			if (section.HasSubReports())
			{
				// The subreport target keeps the destination's vertical origin, is moved down by
				// the piece's render Y, takes the region's X and width, and is as tall as the
				// split range.
				PageLayout.SubReportRenderArgs exec;
				exec = default(PageLayout.SubReportRenderArgs);
				exec.m_execID = pItem.m_instanceID;
				exec.m_execID2 = pItem.m_uniqueID;
				exec.m_page = ptr.region.m_page;
				exec.m_splitPos = pItem.m_splitStart;
				exec.m_targetRect = m_pageLayout.GetDestinationRect();
				exec.m_targetRect.X = ptr.region.outRect.X;
				exec.m_targetRect.Width = ptr.region.outRect.Width;
				// don't take out pitem->m_la.. set the height to splitRange
				exec.m_targetRect.Y += pItem.m_renderRect.Y;
				exec.m_targetRect.Height = pItem.m_splitRange;
				exec.m_bParentAtStartOfPage = true;
				exec.m_fromFixUp = true;
				section.SR_Render(exec);
			}

			if (pItem.m_bLastPiece)
			{
				// AFTER PRINT EVENT!
				if (section.HasSubReports())
				{
					section.SR_Cleanup(pItem.m_instanceID);
				}
				AfterPrintSection(section, ptr.region);
			}

			if (IsSubReport)
			{
				((SectionReport)m_parentReport).delayedPages.RemoveFixUp(ptr.region.m_page);
				return;
			}

			m_report.delayedPages.RemoveFixUp(ptr.region.m_page);
		}

		/// <summary>
		/// Fixup the page-total page count sections
		/// </summary>
		public void FixUpPageTotals()
		{
			// Fixup the page-total page count sections
			while (m_fixups != null)
			{
				int nFixups = m_fixups.Count;
				for (int i = 0; i < nFixups; i++)
				{
					PageFixup p = m_fixups[i];
					while (p.pageIncomplete != 0)
					{
						Section section = m_sections[p.sectionIndex];
						PageLayout.SectionBackupData backup = section.BackupData();
						section.RestoreData(p.m_item.m_SectionData);

						CommitTotalArray(section.m_totalsInfo, SummaryType.PageTotal);

						p.pageIncomplete = 0;
						if (p.IsComplete)
						{
							if (p.m_bTemp)
							{
								section.m_bNeedsFixUp = false;
								p.m_item.m_SectionData = section.ResaveData(p.m_item.m_SectionData);
							}
							else
							{
								OutputFixup(p);
							}

							m_fixups.RemoveAt(i);
							nFixups--;
							i--;
						}
						else
						{
							p.m_item.m_SectionData = section.ResaveData(p.m_item.m_SectionData);
						}

						section.RestoreData(backup);
						break;
					}
				}
				break;
			}
		}

		/// <summary>
		/// A group page count equals the running page minus the group's starting page plus 1, so
		/// running page 7 in a group that began at 5 gives 3. The report count is the running page
		/// plus 1. Running and regular group counts are committed in separate passes. The control
		/// must be a ReportInfo or a WatermarkImage, or the cast throws InvalidCastException.
		/// </summary>
		private void CommitPageCounts(IList totalArray, bool bRunning)
		{
			while (totalArray == null)
			{
				return;
			}

			int nCount = totalArray.Count;

			for (int i = 0; i < nCount; i++)
			{
				TotalsAggregator.SummaryTotal pGCtotal = (TotalsAggregator.SummaryTotal)totalArray[i];

				switch (pGCtotal.GetSMType())
				{
					case SummaryType.PageCount:
						double pageValue;
						if (pGCtotal.groupIndex != -1)
						{   // group
							if (bRunning && pGCtotal.GetSMRunning() != 0)
							{
								// commit running pageCount
								pageValue = m_report.GetRunningPageNo() - groupPageCounters[pGCtotal.groupIndex] + 1;
								((WatermarkImage)(pGCtotal.Control)).SetDefaultBoundValue(pageValue);
							}
							else if (!bRunning && pGCtotal.GetSMRunning() == 0)
							{
								// commit regular group page count
								pageValue = m_report.GetRunningPageNo() - groupPageCounters[pGCtotal.groupIndex] + 1;
								if (pGCtotal.Control is ReportInfo ri)
								{
									ri.SetPageMValue(pageValue);
								}
								else
								{
									((WatermarkImage)(pGCtotal.Control)).SetDefaultBoundValue(pageValue);
								}
							}
						}
						else
						{   // regular
							double v = m_report.GetRunningPageNo() + 1;
							if (pGCtotal.Control is ReportInfo info)
							{
								info.SetPageNValue(v);
							}
							else
							{
								((WatermarkImage)pGCtotal.Control).SetDefaultBoundValue(v);
							}
						}
						break;
				}
			}
		}
		
		private void CommitTotalArray(IList totalArray, SummaryType type)
		{
			CommitTotalArray(totalArray, type, -1);
		}
		
		/// <summary>
		/// Only totals with the given group index, -1 for non-group totals, and of the given type
		/// are committed; a GrandTotal pass also commits report-level page counts. The function
		/// comes from the bound field, then from the ReportInfo, then defaults to Sum.
		/// </summary>
		private void CommitTotalArray(IList totalArray, SummaryType type, int gIndex)
		{
			while (totalArray == null)
			{
				return;
			}

			int nCount = totalArray.Count;

			for (int i = 0; i < nCount; i++)
			{
				TotalsAggregator.SummaryTotal pGCtotal = (TotalsAggregator.SummaryTotal)totalArray[i];

				if (gIndex != pGCtotal.groupIndex)
				{
					continue;
				}
				if (pGCtotal.GetSMType() != type
					&& (pGCtotal.GetSMType() != SummaryType.PageCount || type != SummaryType.GrandTotal))
				{
					continue;
				}

				double d = 0.0;

				if (pGCtotal.GetSMType() == SummaryType.PageCount)
				{
					if (pGCtotal.groupIndex != -1)
					{
						continue;
					}
					d = m_report.GetRunningPageNo();
				}
				else
				{
					SummaryFunc func;
					if (pGCtotal.m_pField != null)
					{
						func = pGCtotal.m_pField.SummaryFunc;
					}
					else if (pGCtotal.m_reportInfo != null)
					{
						func = pGCtotal.m_reportInfo.SummaryFunc;
					}
					else
					{
						func = SummaryFunc.Sum;
					}
					switch (func)
					{
						case SummaryFunc.Sum:
						{
							d = pGCtotal.total;
							break;
						}
						case SummaryFunc.Avg:
						{
							d = pGCtotal.total / pGCtotal.count; //AR2-60
							break;
						}
						case SummaryFunc.Count:
						{
							d = pGCtotal.count;
							break;
						}
						case SummaryFunc.Min:
						{
							d = pGCtotal.min;
							break;
						}
						case SummaryFunc.Max:
						{
							d = pGCtotal.max;
							break;
						}
						// Sample variance from running sums: values 2 and 4 give count 2, total 6
						// and sqTotal 20, so (2·20 − 36) / (2·1) = 2. One value or fewer gives 0.
						case SummaryFunc.Var:
						{
							if (pGCtotal.count <= 1)
							{
								d = 0;
							}
							else
							{
								d = (pGCtotal.count * pGCtotal.sqTotal -
									 (pGCtotal.total * pGCtotal.total)) /
									(pGCtotal.count * (pGCtotal.count - 1));
							}
							break;
						}
						// Population variance: the same values give (40 − 36) / 4 = 1.
						case SummaryFunc.VarP:
						{
							if (pGCtotal.count <= 0)
							{
								d = 0;
							}
							else
							{
								d = (pGCtotal.count * pGCtotal.sqTotal -
									 (pGCtotal.total * pGCtotal.total)) /
									(pGCtotal.count * pGCtotal.count);
							}
							break;
						}
						// Square root of the sample variance; for values 2 and 4 that is √2.
						case SummaryFunc.StdDev:
						{
							if (pGCtotal.count <= 1)
							{
								d = 0;
							}
							else
							{
								d = Math.Sqrt((pGCtotal.count * pGCtotal.sqTotal -
									(pGCtotal.total * pGCtotal.total)) /
									(pGCtotal.count * (pGCtotal.count - 1)));
							}
							break;
						}
						case SummaryFunc.StdDevP:
						{
							if (pGCtotal.count <= 0)
							{
								d = 0;
							}
							else
							{
								d = Math.Sqrt((pGCtotal.count * pGCtotal.sqTotal -
									 (pGCtotal.total * pGCtotal.total)) /
									(pGCtotal.count * pGCtotal.count));
							}
							break;
						}
						// The D-prefixed functions use the separate dtotal, dcount and dsqTotal
						// sums with the same formulas.
						case SummaryFunc.DSum:
						{
							d = pGCtotal.dtotal;
							break;
						}
						case SummaryFunc.DAvg:
						{
							d = pGCtotal.dtotal / pGCtotal.dcount;
							break;
						}
						case SummaryFunc.DCount:
						{
							d = pGCtotal.dcount;
							break;
						}
						case SummaryFunc.DVar:
						{
							if (pGCtotal.dcount <= 1)
							{
								d = 0;
							}
							else
							{
								d = (pGCtotal.dcount * pGCtotal.dsqTotal -
									(pGCtotal.dtotal * pGCtotal.dtotal)) /
									(pGCtotal.dcount * (pGCtotal.dcount - 1));
							}
							break;
						}
						case SummaryFunc.DVarP:
						{
							if (pGCtotal.dcount <= 0)
							{
								d = 0;
							}
							else
							{
								d = (pGCtotal.dcount * pGCtotal.dsqTotal -
									(pGCtotal.dtotal * pGCtotal.dtotal)) /
									(pGCtotal.dcount * pGCtotal.dcount);
							}
							break;
						}
						case SummaryFunc.DStdDev:
						{
							if (pGCtotal.dcount <= 1)
							{
								d = 0;
							}
							else
							{
								d = Math.Sqrt((pGCtotal.dcount * pGCtotal.dsqTotal -
									(pGCtotal.dtotal * pGCtotal.dtotal)) /
									(pGCtotal.dcount * (pGCtotal.dcount - 1)));
							}
							break;
						}
						case SummaryFunc.DStdDevP:
						{
							if (pGCtotal.dcount <= 0)
							{
								d = 0;
							}
							else
							{
								d = Math.Sqrt((pGCtotal.dcount * pGCtotal.dsqTotal -
									(pGCtotal.dtotal * pGCtotal.dtotal)) /
									(pGCtotal.dcount * pGCtotal.dcount));
							}
							break;
						}
					}
				}
				if (pGCtotal.Control is ReportInfo info)
				{
					info.SetPageMValue(d);
					continue;
				}

				// Date totals are kept as OLE Automation date numbers and converted back with
				// DateTime.FromOADate before display.
				if (pGCtotal.isDate)
				{
					DateTime dd = DateTime.FromOADate(d);
					((WatermarkImage)(pGCtotal.Control)).SetDefaultBoundValue(dd);
				}
				else
				{
					((WatermarkImage)(pGCtotal.Control)).SetDefaultBoundValue(d);
				}
			}
		}

		#endregion  SubReport support methods
		#region private methods

		/// <summary>
		/// Writes one piece into a fresh MemoryStream in a fixed order: layout pieces first, then
		/// the section count, then each section's control data and totals. LoadExec2Info must read
		/// in the same order. The current totals are recorded as an inclusive index range into
		/// TotalsForGlobalStored.
		/// </summary>
		private void SaveExec2Info(uint execid, uint execid2)
		{
			ExecEnvironment pEnv = GetExecEnv(execid, true);
			if (pEnv == null)
			{
				return;
			}

			ExecPiece pPiece = pEnv.GetExecPiece(execid2, true);
			pPiece.ClearContent();

			// Save the itemarray
			pPiece.pStream = new MemoryStream();
			m_pageLayout.ExchangePerPiece(pPiece.pStream, pPiece.m_itemArray,
				pPiece.m_commitArray, true);

			// Save the report target information (output hooks)
			int nSections = m_sections.Count;

			BinaryWriter Storage = new BinaryWriter(pPiece.pStream);
			Storage.Write(nSections);
			for (int i = 0; i < nSections; i++)
			{
				Section section = m_sections[i];

				section.SaveControlData(pPiece.pStream);   // don't care who our target is
				m_aggregator.SaveTotalsData(Storage, i);
			}

			if (m_aggregator.Totals != null)
			{
				nSections = m_aggregator.Totals.Count;
				// Save our m_startTotalIndex, m_endTotalIndex as the start of
				// everything added between this instance and the next time
				// around.
				if (nSections > 0)
				{
					pPiece.StartTotalIndex =
						m_aggregator.TotalsForGlobalStored.IndexOf(
							m_aggregator.Totals[0]);
					pPiece.EndTotalIndex =
						m_aggregator.TotalsForGlobalStored.IndexOf(
							m_aggregator.Totals[nSections - 1]);
				}
			}
		}

		/// <summary>
		/// Reads a piece back in the order SaveExec2Info wrote it. A missing piece only marks the
		/// layout dirty. The stream is dropped after loading, so a saved piece loads once. The
		/// totals list is rebuilt from the stored range: start 3 and end 5 add 3 totals.
		/// </summary>
		private void LoadExec2Info(uint execID, uint execID2)
		{
			ExecEnvironment pEnv = GetExecEnv(execID, false);
			if (pEnv == null)
			{
				return;
			}

			ExecPiece pPiece = pEnv.GetExecPiece(execID2, false);
			if (pPiece == null)
			{
				m_pageLayout.SetDirty(true);
				return;
			}

			if (pPiece.pStream == null)
			{
				return;
			}

			pPiece.pStream.Seek(0, SeekOrigin.Begin);
			BinaryReader archive = new BinaryReader(pPiece.pStream);
			m_pageLayout.ExchangePerPiece(pPiece.pStream, pPiece.m_itemArray, pPiece.m_commitArray,
				false);
			archive.ReadInt32();
			int nSections = m_sections.Count;
			for (int i = 0; i < nSections; i++)
			{
				m_sections[i].LoadControlData(pPiece.pStream);

				// Total calculations are committed from Format. We shouldn't need to restore
				// them from the Subsequent and Preceding passes. But we do.
				m_aggregator.LoadTotalsData(archive, i);
			}

			// Clean up our stream seek info for next time..
			pPiece.pStream = null;

			// Reset our running log, and load our start and end ptrs
			m_aggregator.Clear();

			int nStart = pPiece.StartTotalIndex;
			int nEnd = pPiece.EndTotalIndex;

			// Insert the stored values back into the list
			if (nStart != -1 && nEnd != -1)
			{
				for (int i = nStart; i <= nEnd; i++)
				{
					TotalsAggregator.SummaryTotal pTotal = m_aggregator.TotalsForGlobalStored[i];
					m_aggregator.Totals.Add(pTotal);
				}
			}
		}

		// Called by SetExecID to swap info between sessions
		// if 'save = true' (save mode), backup the current execution environment pEnv into our
		// execution lexical db.
		// else      (load mode), load pEnv into our layout mech.

		private void ExchangePerInstance(ExecEnvironment pEnv, bool save)
		{
			try
			{
				// only copy the report-level info, save our siblings for last.
				if (save)
				{
					pEnv.phase = m_phase;
					pEnv.baseWidth = _baseWidth;
					pEnv.bAnyOutputAtAll = m_bAnyOutputAtAll;
					pEnv.instanceID = m_instanceID;
					pEnv.sectionPrintIndex = sectionPrintIndex;
					pEnv.bSubReportEndFired = m_bSubReportEndFired;
					pEnv.dataLayer = m_report.m_dataLayer;
				}
				else
				{
					m_phase = pEnv.phase;
					_baseWidth = pEnv.baseWidth;
					m_bAnyOutputAtAll = pEnv.bAnyOutputAtAll;
					m_instanceID = pEnv.instanceID;
					sectionPrintIndex = pEnv.sectionPrintIndex;
					m_bSubReportEndFired = pEnv.bSubReportEndFired;
					m_report.m_dataLayer = pEnv.dataLayer;
				}

				if (!save)
				{
					m_pageLayout.ClearLayout();
				}
				else
				{
					pEnv.ClearLayoutList();
				}

				int nStored = save ? m_pageLayout.GetListCount() : pEnv.m_layoutList.Count;

				for (int i = 0; i < nStored; i++)
				{
					PageLayout.LayoutItem t;

					if (save)
					{
						t = m_pageLayout.GetItem(i);
						pEnv.m_layoutList.Add(t);
					}
					else
					{
						t = (PageLayout.LayoutItem)pEnv.m_layoutList[i];
						// sizes of other items may be changed,
						// because of the change of Page Width
						m_pageLayout.AddPiece(t);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		// aftermath : on non-existing one and bCreate==true, a new item will
		// be inserted

		private ExecEnvironment GetExecEnv(uint execid1, bool bCreate)
		{
			int nCnt = m_execInfo.Count;
			for (int i = 0; i < nCnt; i++)
			{
				ExecEnvironment pEnv = (ExecEnvironment)m_execInfo[i];
				if (pEnv.Id == execid1)
				{
					return pEnv;
				}
			}

			if (!bCreate)
			{
				return null;
			}

			ExecEnvironment newEnv = new ExecEnvironment();
			newEnv.Id = execid1;
			m_execInfo.Add(newEnv);

			return newEnv;
		}

		/// <summary>
		/// Snapshot of one outer execution: report-level phase and cursor, its data layer, its
		/// layout items, and its saved pieces keyed by inner id.
		/// </summary>
		private class ExecEnvironment
		{
			public uint Id;

			public int phase;
			public float baseWidth;
			public bool bAnyOutputAtAll;
			public uint instanceID;
			public int sectionPrintIndex;
			public bool bSubReportEndFired;
			public ReportDataLayer dataLayer;

			public readonly ArrayList m_layoutList;

			private readonly ArrayList m_execPieces;

			public ExecEnvironment()
			{
				m_layoutList = new ArrayList();
				m_execPieces = new ArrayList();
			}

			/// <summary>
			/// Linear search by inner id; with bCreate, a missing id gets a new empty piece
			/// appended.
			/// </summary>
			public ExecPiece GetExecPiece(uint execid2, bool bCreate)
			{
				int nCnt = m_execPieces.Count;
				for (int i = 0; i < nCnt; i++)
				{
					ExecPiece pPiece = (ExecPiece)m_execPieces[i];
					if (pPiece.m_pid == execid2)
					{
						return pPiece;
					}
				}

				if (!bCreate)
				{
					return null;
				}

				ExecPiece newPiece = ExecPiece.Create();
				newPiece.m_pid = execid2;
				m_execPieces.Add(newPiece);

				return newPiece;
			}

			// This method simply clears out the layout list.
			public void ClearLayoutList()
			{
				m_layoutList.Clear();
			}
		}

		/// <summary>
		/// One saved piece: the stream SaveExec2Info writes, the layout arrays, and the totals
		/// index range, where -1 means no range was stored.
		/// </summary>
		private class ExecPiece
		{
			private int _startTotalIndex = -1;
			private int _endTotalIndex = -1;

			public uint m_pid;
			public Stream pStream = null;
			public readonly ArrayList m_itemArray = new ArrayList();
			public readonly ArrayList m_commitArray = new ArrayList();

			public static ExecPiece Create()
			{
				return new ExecPiece();
			}

			/// <summary>
			/// Disposes any previous stream and resets the arrays and the range before the piece is
			/// saved again.
			/// </summary>
			public void ClearContent()
			{
				if (pStream != null)
				{
					pStream.Dispose();
				}
				m_itemArray.Clear();
				m_commitArray.Clear();
				StartTotalIndex = -1;
				EndTotalIndex = -1;
			}

			public int StartTotalIndex
			{
				get { return _startTotalIndex; }
				set { _startTotalIndex = value; }
			}

			public int EndTotalIndex
			{
				get { return _endTotalIndex; }
				set { _endTotalIndex = value; }
			}
		}
		#endregion
		#region private data structs

		/// <summary>
		/// Temporary storage for controls that may get resized in the vertical direction.
		/// </summary>
		private class ShiftInfo
		{
			/// <summary>
			/// An array of new sizes.
			/// </summary>
			public SizeF[] m_SizeArray;
			/// <summary>
			/// An array of change-indicators
			/// </summary>
			public bool[] m_bChangedArray;
			/// <summary>
			/// An array of control vertical movements
			/// </summary>
			public float[] m_ShiftAmount;
			/// <summary>
			/// Ignored.
			/// </summary>
			public ArrayList m_spans;
		}
		#endregion

		public void ClearDrawingLog()
		{
			m_pageLayout.ClearDrawingLog();
		}
	}
}
