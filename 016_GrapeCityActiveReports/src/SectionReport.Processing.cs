/*
 * Drives section report generation one page at a time and connects the report to its scripting and
 * parameter support. CalcBoundaries turns printer paper and margins into the full-paper rectangle,
 * margin rectangle and canvas size that ProcessPage later reads. ProcessPage uses them to size
 * each page, draw the watermark and have the layout process render the content area. It then
 * either keeps the page, finishes the run, or falls through to close-and-abort cleanup. The Raise
 * methods call the .NET handler first and then the matching script method. Parameters are built
 * lazily from the data source's parameter query and reparsed only when that query text changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.Layout;

namespace GrapeCity.ActiveReports
{
    public partial class SectionReport
    {
        /// <summary>
        /// Builds one page per call. A null page from the document ends the run as completed. Each
        /// failure path (cancel flag set, margins unreadable, or render status Cancelled) reaches
        /// the cleanup at the end, which clears InProgress, closes the data layer, unlocks section
        /// shapes and aborts. Normal paths return before that cleanup.
        /// </summary>
        private void ProcessPage()
        {
            ExecStatus status = default(ExecStatus);
            if (m_process == null)
                return;

            Page page = ((GrapeCity.ActiveReports.Core.Document.DocumentBase<Page>)Document).CreatePage();
            m_currentPage = page;
            if (page == null)
            {
                m_state = ReportState.Completed;
                return;
            }

            // Tri-state value: 1 means landscape, 0 portrait, and -1 means the printer settings
            // threw, in which case the page orientation is left unchanged.
            int landscape;
            try
            {
                landscape = PrinterPageSettings.IsLandscape ? 1 : 0;
            }
            catch (Exception)
            {
                landscape = -1;
            }
            if (landscape == 1)
                page.Orientation = PageOrientation.Landscape;
            else if (landscape == 0)
                page.Orientation = PageOrientation.Portrait;

            // The canvas width can exceed the paper width when the print width plus margins is
            // wider than the paper, so pages take the canvas size, not the paper size.
            page.Width = m_canvasSize.Width;
            page.Height = m_canvasSize.Height;

            if (!m_bCancelFlag)
            {
                Margins margins = null;
                try
                {
                    margins = GetCurrentPageMargins();
                    page.Margins.Left = margins.Left;
                    page.Margins.Top = margins.Top;
                    page.Margins.Right = margins.Right;
                    page.Margins.Bottom = margins.Bottom;
                }
                catch (Exception)
                {
                    // A null margins value is the failure marker checked below; it routes the
                    // method to the abort cleanup.
                    margins = null;
                }

                if (margins != null)
                {
                    // Passes the larger of the document and delayed page counts, which is the
                    // zero-based index of the page being built. With 2 pages already out, index 2
                    // is checked against page number 3 in the watermark list.
                    if (CanRenderWatermark(Math.Max(Document.Pages.Count, delayedPages.PageCount)) && m_watermark != null)
                    {
                        // m_margRect stores the four margins, so Left + Right is the sum of both
                        // side margins. An 8.5-wide canvas with 1-inch side margins gives a
                        // 6.5-wide watermark.
                        float width = m_canvasSize.Width - (m_margRect.Left + m_margRect.Right);
                        float height = m_canvasSize.Height - (m_margRect.Bottom + m_margRect.Top);
                        m_watermark.Size = new SizeF(width, height);
                        m_watermark.PictureAlignment = m_watermarkAlignment;
                        m_watermark.SizeMode = m_watermarkSizeMode;
                        DrawCanvas canvas = new DrawCanvas(DeviceInfo, TextLayout, ImageConverterService, (GrapeCity.ActiveReports.Core.Document.Page)page);
                        ((WatermarkImage)m_watermark).Render(canvas, new PointF(m_margRect.Left, m_margRect.Top), 0f, height);
                    }

                    _ = PrintWidth;
                    // Starts from the full paper rectangle and shrinks it by the margins. For
                    // example, 8.5 x 11 paper with 1-inch margins gives X=1, Y=1, Width=6.5,
                    // Height=9.
                    RectangleF bounds = m_pageOrigRect;
                    try
                    {
                        margins = GetCurrentPageMargins();
                        bounds.X += margins.Left;
                        bounds.Y += margins.Top;
                        bounds.Width -= margins.Left + margins.Right;
                        bounds.Height -= margins.Top + margins.Bottom;
                    }
                    catch (Exception)
                    {
                        margins = null;
                    }

                    // The right edge is at least Left plus BaseWidth, which CalcBoundaries sets to
                    // PrintWidth, so the render area is never narrower than the report's print
                    // width.
                    if (margins != null)
                    {
                        ((LayoutProcess)m_process).RenderPage(page, bounds.Left, bounds.Top, Math.Max(bounds.Right, bounds.Left + m_process.BaseWidth), bounds.Bottom, ExecMode.IsStartOfPage, ref status);
                        if ((m_nCurPage == 0 || m_process.m_bAnyOutputAtAll) && !IsLicensed)
                            page.PutCopyright(false);

                        // m_process is checked again after rendering. If it is null, the method
                        // returns without the abort cleanup.
                        if (m_process == null)
                            return;

                        if (status != ExecStatus.Cancelled)
                        {
                            // A page is kept only if it is the first one or the process produced
                            // output. Otherwise it is dropped and the page counter does not
                            // advance.
                            if (m_nCurPage == 0 || m_process.m_bAnyOutputAtAll)
                            {
                                delayedPages.OutputPage(page);
                                ApplyUnboundTOCEntries();
                                m_nCurPage++;
                                // The processed count follows m_nCurPage only when it was exactly
                                // one behind. If both were 3, m_nCurPage becomes 4 and the
                                // processed count becomes 4. A count that was already ahead stays
                                // as it is.
                                if (m_nProcessedPageCount == m_nCurPage - 1)
                                    m_nProcessedPageCount++;
                            }

                            // The run ends either on Completed status or when a nonzero page cap
                            // is reached. With m_maxPages 10 and 10 pages in either store, the
                            // report stops even if data remains.
                            if (status == ExecStatus.Completed || m_maxPages != 0L && (Document.Pages.Count >= m_maxPages || DelayedPagesCount >= m_maxPages))
                            {
                                // Group page counts are fixed up only when the run stopped at the
                                // page cap. Grand totals are fixed up in both cases before the
                                // delayed pages are flushed.
                                if (status != ExecStatus.Completed)
                                    m_process.FixupGroupPageCounts(0x70000000u, -1, false);
                                m_process.FixUpGrandTotals();
                                delayedPages.Flush();
                                m_state = ReportState.Completed;
                                ((GrapeCity.ActiveReports.Core.Document.DocumentBase<Page>)Document).InProgress = false;
                                m_nCurPage--;
                                RaiseReportEnd();
                            }
                            return;
                        }
                    }
                }
            }

            ((GrapeCity.ActiveReports.Core.Document.DocumentBase<Page>)Document).InProgress = false;
            m_dataLayer.Close();
            LockShape(false);
            Abort();
        }

        internal void SetTOCActiveSection(GrapeCity.ActiveReports.SectionReportModel.Section section)
        {
        }

        internal void SetTOCInfo(int pageNum)
        {
        }

        internal void SetCurrentPage(Page page)
        {
            m_page = page;
        }

        /// <summary>
        /// Close path without Abort: unlocks section shapes, closes the data layer, drops the
        /// detail section reference and marks the document as no longer in progress.
        /// </summary>
        private void ProcessClose()
        {
            LockShape(false);
            m_dataLayer.Close();
            m_detailSection = null;
            ((GrapeCity.ActiveReports.Core.Document.DocumentBase<Page>)Document).InProgress = false;
        }

        /// <summary>
        /// Computes the page geometry that ProcessPage uses. If reading printer settings throws, it
        /// falls back to 8.5 x 11. Margin retrieval is outside the try, so an exception there
        /// propagates to the caller.
        /// </summary>
        internal void CalcBoundaries()
        {
            float height, width;
            try
            {
                // For landscape, paper width and height are swapped so that width is always the
                // horizontal extent.
                if (PrinterPageSettings.IsLandscape)
                {
                    height = PrinterPageSettings.PaperWidth;
                    width = PrinterPageSettings.PaperHeight;
                }
                else
                {
                    width = PrinterPageSettings.PaperWidth;
                    height = PrinterPageSettings.PaperHeight;
                }
            }
            catch (Exception)
            {
                width = 8.5f;
                height = 11f;
            }

            m_pageRect = new RectangleF(0f, 0f, width, height);
            m_margRect = RectangleF.Empty;
            Margins margins = GetCurrentPageMargins();
            // The margins are packed so that the rectangle's Left, Top, Right and Bottom
            // properties return the four margins: Right equals X + Width, which equals
            // margins.Right. Margins of 1 left and 0.5 right give X=1, Width=-0.5, Right=0.5.
            m_margRect.X = margins.Left;
            m_margRect.Y = margins.Top;
            m_margRect.Width = margins.Right - margins.Left;
            m_margRect.Height = margins.Bottom - margins.Top;
            // RectangleF is a struct, so this keeps an unshrunk copy of the full paper rectangle
            // before m_pageRect is reduced to the printable area.
            m_pageOrigRect = m_pageRect;
            // Printable area: 8.5 x 11 paper with 1-inch margins becomes 6.5 x 9, offset to (1,1).
            m_pageRect.Width -= m_margRect.Left + m_margRect.Right;
            m_pageRect.Height -= m_margRect.Top + m_margRect.Bottom;
            m_pageRect.Offset(m_margRect.Left, m_margRect.Top);

            float printWidth = PrintWidth;
            if (m_process != null)
                m_process.BaseWidth = printWidth;

            // The canvas widens beyond the paper when needed. A print width of 7 with 1-inch side
            // margins needs 9, which is more than 8.5, so the canvas is 9 wide. Height is always
            // the paper height.
            if (printWidth + m_margRect.Left + m_margRect.Right > width)
                m_canvasSize.Width = printWidth + m_margRect.Left + m_margRect.Right;
            else
                m_canvasSize.Width = width;
            m_canvasSize.Height = height;
        }

        private void ApplyUnboundTOCEntries()
        {
        }

        /// <summary>
        /// pageNumber is zero-based. A null or empty page list allows every page, and a list that
        /// fails to parse allows none. With a list containing 1 and 3, index 2 checks page 3 and
        /// returns true.
        /// </summary>
        private bool CanRenderWatermark(int pageNumber)
        {
            if (Watermark == null)
                return false;
            if (WatermarkPrintOnPages == null || WatermarkPrintOnPages.Length == 0)
                return true;

            ArrayList pages = new ArrayList();
            if (!PlatformHelper.ParseCommaDelimitedPageList(WatermarkPrintOnPages, pages))
                return false;
            return pages.Contains(pageNumber + 1);
        }

        private void FormatSection(GrapeCity.ActiveReports.SectionReportModel.Section section)
        {
            section.FireFormat(this, new PointF(0f, 0f));
        }

        internal event EventHandler InitializationStarted
        {
            add { initializationStartedHandler += value; }
            remove { initializationStartedHandler -= value; }
        }

        internal event EventHandler<InitializationArgs> InitializationCompleted
        {
            add { initializationCompletedHandler += value; }
            remove { initializationCompletedHandler -= value; }
        }

        /// <summary>
        /// The .NET handler can change EOF first. The script's ActiveReport_FetchData then receives
        /// that value and overrides it only if the script ran and returned a bool.
        /// </summary>
        internal bool OnFetchData(bool eof)
        {
            FetchEventArgs args = new FetchEventArgs(eof);
            if (fetchDataHandler != null)
                fetchDataHandler(this, args);
            eof = args.EOF;

            if (m_scriptEngine != null)
            {
                bool executed = false;
                object result = m_scriptEngine.ExecuteMethod("ActiveReport_FetchData", new object[] { eof }, out executed);
                if (result is bool && executed)
                    eof = (bool)result;
            }
            return eof;
        }

        /// <summary>
        /// Always clears any existing engine, but a new one is created only when the report has
        /// script. Without script the method returns before registering names. The global code
        /// module is added before the report script. Any ScriptLanguage other than a
        /// case-insensitive "VB.NET" selects C#.
        /// </summary>
        internal void InitializeScriptEngine()
        {
            m_scriptEngine?.Clear();
            bool initialized = false;

            if (HasScript)
            {
                m_scriptEngine = new ScriptEngine(ScriptEngineHost.Instance);
                List<string> modules = new List<string>();
                if (m_scriptGlobalCode != null)
                    modules.Add(m_scriptGlobalCode);
                if (m_script != null)
                    modules.Add(m_script);

                m_scriptEngine.Language = ScriptLanguage.Equals("VB.NET", StringComparison.InvariantCultureIgnoreCase)
                    ? GrapeCity.ActiveReports.Core.Scripting.Language.VB
                    : GrapeCity.ActiveReports.Core.Scripting.Language.CSharp;
                foreach (string module in modules)
                    m_scriptEngine.AddModule(module);
                if (ScriptReferences != null)
                    m_scriptEngine.AddReferences(m_scriptReferences);
                m_scriptEngine.SetEnableDebug(EnableScriptDebugging);
                m_scriptEngine.SetRootComponent(this);
                initialized = true;
            }

            if (m_scriptEngine == null || !initialized)
                return;

            // The first registration of a name wins: "rpt" first, then the named items, then
            // sections and their controls. A section with an empty or already-used name is skipped
            // together with all of its controls.
            IList<string> names = new List<string>();
            m_scriptEngine.AddNamedItem("rpt", GetType(), this);
            names.Add("rpt");

            if (_namesItems != null)
            {
                foreach (KeyValuePair<string, object> item in _namesItems)
                {
                    m_scriptEngine.AddNamedItem(item.Key, item.Value.GetType(), item.Value);
                    names.Add(item.Key);
                }
            }

            foreach (GrapeCity.ActiveReports.SectionReportModel.Section section in Sections)
            {
                string sectionName = section.Name;
                if (string.IsNullOrEmpty(sectionName) || names.Contains(sectionName))
                    continue;

                m_scriptEngine.AddNamedItem(sectionName, section.GetType(), section);
                names.Add(sectionName);
                foreach (GrapeCity.ActiveReports.SectionReportModel.ARControl control in section.Controls)
                {
                    string controlName = control.Name;
                    if (!string.IsNullOrEmpty(controlName) && !names.Contains(controlName))
                    {
                        m_scriptEngine.AddNamedItem(controlName, control.GetType(), control);
                        names.Add(controlName);
                    }
                }
            }
        }

        /// <summary>
        /// Each section sets up its own script engine against this report, in collection order.
        /// </summary>
        internal void InitializeSectionScripts()
        {
            int count = m_sections.Count;
            for (int i = 0; i < count; i++)
                m_sections[i].InitializeScriptEngine(this);
        }

        /// <summary>
        /// Only the .NET handler runs here. The script counterpart is RaiseReportStartScript, so
        /// callers control when each one fires.
        /// </summary>
        internal void RaiseReportStart()
        {
            if (reportStartHandler != null)
                reportStartHandler(this, new EventArgs());
        }

        internal void RaiseReportStartScript()
        {
            if (m_scriptEngine != null)
                m_scriptEngine.ExecuteMethod("ActiveReport_ReportStart");
        }

        /// <summary>
        /// Handler first, then the script's ReportEnd, then the engine is cleared. ProcessPage
        /// calls this when a run finishes.
        /// </summary>
        internal void RaiseReportEnd()
        {
            if (reportEndHandler != null)
                reportEndHandler(this, new EventArgs());
            if (m_scriptEngine != null)
            {
                m_scriptEngine.ExecuteMethod("ActiveReport_ReportEnd");
                m_scriptEngine.Clear();
            }
        }

        /// <summary>
        /// Same as RaiseReportEnd but keeps the script engine. For a subreport it also resets the
        /// data-initialize flag on the process.
        /// </summary>
        internal void RaiseReportEnd2()
        {
            if (reportEndHandler != null)
                reportEndHandler(this, new EventArgs());
            if (m_scriptEngine != null)
                m_scriptEngine.ExecuteMethod("ActiveReport_ReportEnd");
            if (m_process != null && IsSubReport())
                m_process.m_bDataInitializeFired = false;
        }

        /// <summary>
        /// As with the other Raise methods, the .NET handler runs before the script method.
        /// </summary>
        internal void RaisePageStart()
        {
            if (pageStartHandler != null)
                pageStartHandler(this, new EventArgs());
            if (m_scriptEngine != null)
                m_scriptEngine.ExecuteMethod("ActiveReport_PageStart");
        }

        internal void RaisePageEnd()
        {
            if (pageEndHandler != null)
                pageEndHandler(this, new EventArgs());
            if (m_scriptEngine != null)
                m_scriptEngine.ExecuteMethod("ActiveReport_PageEnd");
        }

        internal void RaiseDataInitialize()
        {
            if (dataInitializeHandler != null)
                dataInitializeHandler(this, new EventArgs());
            if (m_scriptEngine != null)
                m_scriptEngine.ExecuteMethod("ActiveReport_DataInitialize");
        }

        /// <summary>
        /// Re-raises with the report as sender and empty args; the incoming sender and args are not
        /// passed on.
        /// </summary>
        protected void PrintProgressEventHandler(object sender, EventArgs e)
        {
            if (printProgressHandler != null)
                printProgressHandler(this, EventArgs.Empty);
        }

        protected void PrintAbortedEventHandler(object sender, EventArgs e)
        {
            if (printAbortedHandler != null)
                printAbortedHandler(this, EventArgs.Empty);
        }

        [Browsable(false)]
        [LocalizedDescription("Desc_ActiveReport_Changed")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler Changed
        {
            add { dirtyChangedHandler += value; }
            remove { dirtyChangedHandler -= value; }
        }

        /// <summary>
        /// Any result or run status from the NoData script is ignored.
        /// </summary>
        internal void RaiseNoData()
        {
            if (noDataHandler != null)
                noDataHandler(this, new EventArgs());
            if (m_scriptEngine != null)
            {
                bool executed = false;
                m_scriptEngine.ExecuteMethod("ActiveReport_NoData", new object[0], out executed);
            }
        }

        /// <summary>
        /// Each call subscribes OnControlsChanged on every current section, including sections
        /// subscribed earlier. Because that handler only sets IsDirty to true, repeated
        /// notifications leave the same state.
        /// </summary>
        private void OnSectionsChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            int count = m_sections.Count;
            for (int i = 0; i < count; i++)
                m_sections[i].Controls.Changed += new EventHandler(OnControlsChanged);
        }

        private void OnControlsChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Reparses only when the data source is a QueryDataSource whose ParamQuery differs from
        /// the cached text. For any other data source, paramQuery equals the cache, so at most an
        /// empty collection is created. ClearQueryCreated drops entries from the previous parse
        /// before the new one.
        /// </summary>
        private GrapeCity.ActiveReports.SectionReportModel.ParameterCollection GetParameters()
        {
            QueryDataSource queryDataSource = DataSource as QueryDataSource;
            string paramQuery = queryDataSource != null ? queryDataSource.ParamQuery : cachedParamQuery;

            if (m_parameters == null || paramQuery != cachedParamQuery)
            {
                if (m_parameters == null)
                    m_parameters = CreateParameterCollection();
                if (queryDataSource != null)
                {
                    m_parameters.ClearQueryCreated();
                    m_parameters.Parse(paramQuery);
                    cachedParamQuery = paramQuery;
                }
            }
            return m_parameters;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal string SaveParametersAsXml()
        {
            // The version is formatted with the invariant culture so its decimal separator does
            // not vary with the current locale.
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateElement("ActiveReportsLayout"));
            PlatformHelper.WriteStringAttr(document.DocumentElement, "Version", 3.6m.ToString(CultureInfo.InvariantCulture));
            Parameters.WriteXml(document);
            StringBuilder builder = new StringBuilder();
            document.Save(new StringWriter(builder));
            return builder.ToString();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal string SavePageSettingsAsXml()
        {
            // Uses the same root element and version attribute as SaveParametersAsXml, with page
            // settings as the content.
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateElement("ActiveReportsLayout"));
            PlatformHelper.WriteStringAttr(document.DocumentElement, "Version", 3.6m.ToString(CultureInfo.InvariantCulture));
            PageSettings.XMLWrite(document);
            StringBuilder builder = new StringBuilder();
            document.Save(new StringWriter(builder));
            return builder.ToString();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void SetParameter(string key, string value)
        {
            // Looks the parameter up by key through the Parameters indexer and assigns the string
            // value.
            Parameters[key].Value = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void SetResourceLocatorBaseUri(string path)
        {
            // Passes true so the path is applied as the base URI of the resource locator.
            SetResourceLocatorUri(path, true);
        }

        private GrapeCity.ActiveReports.SectionReportModel.ParameterCollection CreateParameterCollection()
        {
            GrapeCity.ActiveReports.SectionReportModel.ParameterCollection parameters = new GrapeCity.ActiveReports.SectionReportModel.ParameterCollection(this);
            // Clearing the collection resets cachedParamQuery, so the next GetParameters call with
            // a non-null query reparses it.
            parameters.Cleared += new EventHandler(OnParametersCleared);
            return parameters;
        }

        private void OnParametersCleared(object sender, EventArgs args)
        {
            cachedParamQuery = null;
        }

        internal void LockShape(bool bLock)
        {
            // Does nothing when there are no sections.
            if (m_sections != null)
                m_sections.LockShape = bLock;
        }

        internal DateTime RunDateTime
        {
            get { return runDateTime; }
            set { runDateTime = value; }
        }

        internal IEnumerable<System.Reflection.Assembly> ExternalAssemblyList
        {
            get { return _externalAssemblyList; }
        }

        /// <summary>
        /// Rejects null or empty names, and any name equal (case-sensitive) to a section or control
        /// name, before the syntax check. Scanning backwards does not change the result.
        /// </summary>
        internal bool ValidateControlName(string baseName)
        {
            if (baseName == null)
                return false;
            if (string.Empty == baseName)
                return false;

            for (int i = Sections.Count - 1; i >= 0; i--)
            {
                GrapeCity.ActiveReports.SectionReportModel.Section section = Sections[i];
                if (section.Name == baseName)
                    return false;
                for (int j = section.Controls.Count - 1; j >= 0; j--)
                {
                    GrapeCity.ActiveReports.SectionReportModel.ARControl control = section.Controls[j];
                    if (control.Name != null && control.Name == baseName)
                        return false;
                }
            }
            return ValidateNameSyntax(baseName);
        }
    }
}
