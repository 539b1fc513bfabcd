using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// Lays the sections of a section report out on its pages. The report's process adds each formatted
    /// section; the layout keeps a snapshot of the section's data with it and places it below the ones before,
    /// in the destination rectangle of the page less the space kept for the page footer (the page header goes
    /// first, after the report header on the first page). A section that does
    /// not fit is cut where the section says (see Cut): the piece above fills the page, and the rest, or the whole
    /// section, waits with its snapshot for the next page. A multi-column detail goes in its columns (see InColumns): down
    /// across, a section that waits goes on in the next column first; across, the records fill each row of columns. When the page is done, the
    /// placed sections are drawn on it in order (the page footer at its bottom) and leave the list.
    /// </summary>
    internal class PageLayout : IDisposable
    {
        private const float Epsilon = 1e-4f;

        private readonly ReportProcess _process;
        private readonly List<LayoutItem> _items = new List<LayoutItem>();
        private Page _page;
        private RectangleF _destRect;
        private float _baseWidth;
        private float _footerReserve;
        private float _used;
        private float _outputUsed;
        private bool _pageFull;
        private bool _didOutput;
        private bool _dirty;
        private bool _progressiveOutputLocked;
        private uint _nextUniqueID;
        // The column of a multi-column detail that sections go in, the top of its columns (of its row, across), and the lowest bottom.
        private int _column;
        private float _columnTop, _columnBottom;
        // The group headers whose footers are not laid out yet, with the item of each that was placed last.
        private readonly Dictionary<Section, LayoutItem> _openGroups = new Dictionary<Section, LayoutItem>();

        internal bool m_bCommitState;
        internal bool m_bStartsAtNewPage;
        internal bool m_bParentDoesntWrap;
        internal bool m_repeatDetailFilled;

        public PageLayout(ReportProcess process)
        {
            _process = process;
        }

        /// <summary>The drawing contexts of the sections drawn on each page, for the cross-section controls.</summary>
        internal DrawContextStore DrawingLog { get; } = new DrawContextStore();

        /// <summary>The area of the page the report's sections go in, in inches.</summary>
        public RectangleF DestRect => _destRect;

        private float BodyHeight => _destRect.Height - _footerReserve;

        private float SectionWidth => _baseWidth > 0 ? _baseWidth : _destRect.Width;

        // The detail, and the group headers and footers with ColumnLayout, go in the columns of a multi-column detail
        // (the process keeps the detail's ColumnCount, ColumnDirection and ColumnSpacing); the others take the whole width.
        private bool InColumns(Section section) => _process.nColumns > 1 && (section.Type == SectionType.Detail
            || (section.Type == SectionType.GroupHeader || section.Type == SectionType.GroupFooter) && section.m_bColumnLayout);

        private float ColumnWidth => (SectionWidth - (_process.nColumns - 1) * _process.colSpacing) / _process.nColumns;

        private float Width(Section section) => InColumns(section) ? ColumnWidth : SectionWidth;

        public void SetBaseWidth(float width) => _baseWidth = width;

        /// <summary>Draws on the page in the rectangle given, and places the waiting sections on it.</summary>
        public void SetSurface(Page page, float left, float top, float right, float bottom)
        {
            SetSurfaceNoLayout(page, left, top, right, bottom);
            ReLayout();
        }

        public void SetSurfaceNoLayout(Page page, float left, float top, float right, float bottom)
        {
            _page = page;
            _destRect = RectangleF.FromLTRB(left, top, right, bottom);
        }

        public RectangleF GetDestinationRect() => _destRect;

        /// <summary>Keeps the height of the page footer free at the bottom of the page.</summary>
        public void SetPageFooterReserve(float height)
        {
            _footerReserve = height;
            ReLayout();
        }

        /// <summary>
        /// Adds the formatted section, with a snapshot of its data. A page header goes first on the page and a
        /// page footer at its bottom; other sections go below those already placed, or wait for the next page.
        /// A section that is hidden, or whose layout action leaves out printing, takes no place.
        /// </summary>
        public void AddSection(Section section)
        {
            if (!section.IsVisible() || (section.m_layoutAction & (byte)LayoutAction.PrintSection) == 0)
                return;
            // Its subreports run into a buffer as high as the page body and grow the section to what they use;
            // OutputLayout draws them where the section lands.
            if (section.HasSubReports())
                section.SR_QueryLayout(_process.m_report, new QueryLayoutData { m_execID = _nextUniqueID, m_execID2 = _nextUniqueID,
                    m_page = _page, m_targetRect = new RectangleF(_destRect.X, _destRect.Y, Width(section), BodyHeight), m_bParentAtStartOfPage = _used == 0 });
            var item = new LayoutItem
            {
                pSection = section,
                m_SectionData = section.BackupData(),
                m_bSaved = true,
                m_sectType = section.Type,
                m_la = section.m_layoutAction,
                m_repStyle = section.m_repeatStyle,
                m_newPage = section.m_newPage,
                m_height = section.Height,
                m_splitRange = section.Height,
                m_instanceID = _nextUniqueID,
                m_uniqueID = _nextUniqueID++,
                m_bLastPiece = true
            };
            var sections = _process.m_report.Sections;
            if (section.Type == SectionType.GroupHeader)
                _openGroups[section] = item;
            else if (section.Type == SectionType.GroupFooter)
                _openGroups.Remove(sections[sections.Count - 1 - sections.IndexOf(section)]);
            AddPiece(item);
        }

        /// <summary>Adds an item that was laid out before (a piece kept for a subreport).</summary>
        public void AddPiece(LayoutItem item)
        {
            switch (item.m_sectType)
            {
                case SectionType.PageFooter:
                    _items.RemoveAll(i => i.m_sectType == SectionType.PageFooter);
                    _items.Add(item);
                    item.m_bReadyForOutput = true;
                    return;
                case SectionType.PageHeader:
                    // The page header goes ahead of the body items, after the report header of the first page.
                    _items.RemoveAll(i => i.m_sectType == SectionType.PageHeader);
                    _items.Insert(_items.TakeWhile(i => i.m_sectType == SectionType.ReportHeader).Count(), item);
                    ReLayout();
                    return;
                default:
                    _items.Add(item);
                    Place(item);
                    return;
            }
        }

        // Places the item below those already placed, or leaves it waiting when the page is full or it does
        // not fit. The first body section of a page is placed even when it is higher than the page.
        private void Place(LayoutItem item)
        {
            item.m_bReadyForOutput = false;
            if (item.m_sectType == SectionType.PageFooter)
            {
                item.m_bReadyForOutput = true;
                return;
            }
            bool firstBody = !_items.Any(i => i != item && i.m_bReadyForOutput && IsBody(i));
            if (_pageFull)
                return;
            if (IsBody(item) && !firstBody && (item.m_newPage == NewPage.Before || item.m_newPage == NewPage.BeforeAfter))
            {
                _pageFull = true;
                return;
            }
            bool columns = InColumns(item.pSection);
            if (!columns)
                _used = Math.Max(_used, _columnBottom);
            bool subReportsGoOn = SubReportsGoOn(item, firstBody);
            float range = item.m_height - item.m_splitStart, cut = Cut(item, firstBody);
            if (cut < 0)
            {
                // Down across, a section that waits goes on in the next column of the page.
                if (columns && NextColumn())
                    Place(item);
                else
                    _pageFull = true;
                return;
            }
            LayoutItem rest = null;
            if (cut < item.m_height - Epsilon || subReportsGoOn)
            {
                // The rest of the section waits for the next page (or column) as the item's last piece.
                rest = item.Clone();
                rest.m_splitStart = cut;
                rest.m_uniqueID = _nextUniqueID++;
                _items.Insert(_items.IndexOf(item) + 1, rest);
                item.m_bLastPiece = false;
                range = cut - item.m_splitStart;
            }
            item.m_renderRect = new RectangleF(columns ? GetLocationX(_process) : 0, _used, Width(item.pSection), range);
            item.m_splitRange = range;
            _used += range;
            _columnBottom = Math.Max(_columnBottom, _used);
            if (columns && _process.colDir == ColumnDirection.AcrossDown) // the next record goes right of this one, or starts a new row
                _used = ++_column < _process.nColumns ? _columnTop : _columnBottom;
            if (!columns || _column == _process.nColumns)
                ResetRunningNewColumnValues();
            item.m_bReadyForOutput = true;
            _didOutput = true;
            if (columns && (rest != null || _used >= BodyHeight - Epsilon) && NextColumn())
            {
                if (rest != null)
                    Place(rest);
            }
            else if (!item.m_bLastPiece || item.m_newPage == NewPage.After || item.m_newPage == NewPage.BeforeAfter || _used >= BodyHeight - Epsilon)
                _pageFull = true;
        }

        // Where the body item is cut to fit the space left: at the end of the section when the rest fits; else, with the
        // item's data, at the first commit's Section.CalcSplitPoint (an enabled PageBreak control, or between controls),
        // or through its flexible controls (SmartCut), or at the page edge at the top of a page. -1 when the item waits
        // whole for the next page: nothing fits, or KeepTogether keeps a section that fits on a page whole.
        private float Cut(LayoutItem item, bool firstBody)
        {
            var section = item.pSection;
            float space = BodyHeight - _used, end = item.m_height;
            if (!IsBody(item) || end - item.m_splitStart <= space + Epsilon && !(section.m_breakList?.Count > 0))
                return end;
            // Its subreports were laid out for a page body, so a section with subreports moves whole too.
            if ((section.m_bKeepTogether && end <= BodyHeight + Epsilon || section.HasSubReports()) && item.m_splitStart == 0 && !firstBody)
                return -1;
            var current = section.BackupData();
            section.RestoreData(item.m_SectionData);
            section.SpanListDirty = true;
            section.PrepareBreakList();
            bool pageBreak = false;
            float start = item.m_splitStart, cut = section.CalcSplitPoint(start, space, ref pageBreak);
            // A PageBreak at the start of the section moves it to a new page once: at the top of a page it is passed.
            if (pageBreak && cut <= start && firstBody)
                cut = section.CalcSplitPoint(start + Epsilon, space - Epsilon, ref pageBreak);
            if (cut <= start && !pageBreak)
                cut = section.SmartCut(start + space);
            section.RestoreData(current);
            section.PrepareBreakList();
            if (cut <= start + Epsilon)
                return firstBody ? start + space : -1;
            return Math.Min(cut, end);
        }

        // Whether the body item's subreports go on past it. A later piece first lays them out on from its split
        // position in the space left (the first commit's Section.SR_QueryLayout), and the section grows with them.
        private bool SubReportsGoOn(LayoutItem item, bool firstBody)
        {
            var section = item.pSection;
            if (!IsBody(item) || !section.HasSubReports())
                return false;
            var current = section.BackupData();
            section.RestoreData(item.m_SectionData);
            if (item.m_splitStart > 0)
            {
                section.SR_QueryLayout(_process.m_report, new QueryLayoutData { m_execID = item.m_instanceID, m_execID2 = item.m_uniqueID, m_page = _page, m_splitPos = item.m_splitStart,
                    m_targetRect = new RectangleF(_destRect.X, _destRect.Y + _used, Width(section), BodyHeight - _used), m_bParentAtStartOfPage = firstBody });
                item.m_height = section.Height;
                item.m_SectionData = section.BackupData();
            }
            bool goOn = section.SubReportsInProgress();
            section.RestoreData(current);
            return goOn;
        }

        // Down across, moves on to the top of the next column of the page, if there is one.
        private bool NextColumn()
        {
            if (_process.colDir != ColumnDirection.DownAcross || _column >= _process.nColumns - 1)
                return false;
            _column++;
            _used = _columnTop;
            return true;
        }

        private static bool IsBody(LayoutItem item) => item.m_sectType != SectionType.PageHeader && item.m_sectType != SectionType.PageFooter;

        /// <summary>Places all items of the list again from the top of the page, in order.</summary>
        public void ReLayout()
        {
            _used = _outputUsed = 0;
            ResetRunningNewColumnValues();
            _pageFull = false;
            // The pieces of a section that are not output yet are joined again, to be cut anew.
            for (int i = _items.Count - 1; i > 0; i--)
            {
                if (!_items[i - 1].m_bLastPiece && _items[i - 1].m_instanceID == _items[i].m_instanceID)
                {
                    _items[i - 1].m_bLastPiece = _items[i].m_bLastPiece;
                    _items.RemoveAt(i);
                }
            }
            foreach (var item in _items)
                item.m_bReadyForOutput = false;
            foreach (var item in _items.ToList())
                Place(item);
            _dirty = false;
        }

        public bool IsPageFull() => _pageFull || SpaceLeft() <= Epsilon;

        public float SpaceLeft() => BodyHeight - _used;

        /// <summary>
        /// The space used on the page; after the page is output, the space it used, until the next layout. A subreport's
        /// position (SE_QueryPos) is this, and the first commit's SR_Render takes one falling to zero at its output as its end.
        /// </summary>
        public float SpaceUsed() => Math.Max(_used, _outputUsed);

        public float GetLayoutDataYPos() => _used;

        /// <summary>The x offset of the current column of a multi-column detail in the destination rectangle.</summary>
        public float GetLocationX(ReportProcess process) => _column * (ColumnWidth + process.colSpacing);

        /// <summary>Whether no section waits for a page (those placed and buffered for a later output count as laid out).</summary>
        public bool LayoutListIsEmpty() => _items.All(i => i.m_bReadyForOutput);

        /// <summary>Whether no section is placed on the page.</summary>
        public bool IsEmpty() => !_items.Any(i => i.m_bReadyForOutput);

        /// <summary>Whether any section has been placed since the report started.</summary>
        public bool DidWeOutputAnything() => _didOutput;

        public void SetDidOutput(bool value) => _didOutput = value;

        /// <summary>Whether the report header is placed whole (it is done, or there is none waiting).</summary>
        public bool IsReportHeaderCompleted() => !_items.Any(i => i.m_sectType == SectionType.ReportHeader && !i.m_bReadyForOutput);

        public bool ContainDetailSections() => _items.Any(i => i.m_sectType == SectionType.Detail);

        /// <summary>The detail sections that start on the page, whose values the page totals hold.</summary>
        public int GetDetailCountForTotals() => _items.Count(i => i.m_sectType == SectionType.Detail && i.m_bReadyForOutput && i.m_splitStart == 0);

        public bool IsDirty() => _dirty;

        public void SetDirty(bool value) => _dirty = value;

        public int GetListCount() => _items.Count;

        public LayoutItem GetItem(int index) => _items[index];

        public void CommitLayout() => m_bCommitState = true;

        public void ResetCommit() => m_bCommitState = false;

        /// <summary>Makes the items of the piece wait again (a subreport that did not fit).</summary>
        public void MarkNotReady(uint execID2)
        {
            foreach (var item in _items)
            {
                if (item.m_execID2 == execID2 || execID2 == 0xFFFFFFFF)
                    item.m_bReadyForOutput = false;
            }
        }

        public void LockProgressiveOutput(bool locked) => _progressiveOutputLocked = locked;

        /// <summary>Starts placing anew: the next section added is placed from where the list starts.</summary>
        public void ResetIncrementalLayout()
        {
        }

        /// <summary>Starts the first column again, below what is placed.</summary>
        public void ResetRunningNewColumnValues()
        {
            _column = 0;
            _columnTop = _columnBottom = _used;
        }

        public void ClearLayout()
        {
            _items.Clear();
            _openGroups.Clear();
            _used = 0;
            ResetRunningNewColumnValues();
            _pageFull = false;
        }

        public void Clear()
        {
            ClearLayout();
            _didOutput = false;
            _dirty = false;
            _footerReserve = 0;
            m_bCommitState = false;
        }

        /// <summary>Writes the layout list into the arrays of a piece, or reads it back from them.</summary>
        public void ExchangePerPiece(Stream stream, ArrayList itemArray, ArrayList commitArray, bool save)
        {
            if (save)
            {
                itemArray.Clear();
                itemArray.AddRange(_items);
                commitArray.Clear();
                commitArray.Add(m_bCommitState);
            }
            else
            {
                _items.Clear();
                _items.AddRange(itemArray.Cast<LayoutItem>());
                m_bCommitState = commitArray.Count > 0 && (bool)commitArray[0];
                ReLayout();
            }
        }

        /// <summary>
        /// Draws the placed sections on the page, in order, each with the data it had when it was laid out,
        /// between its before-print and after-print events; the page footer goes at the bottom. A section whose
        /// totals are not known yet is handed to the process as a fix-up, which draws it once they are.
        /// Placed sections leave the list; those waiting stay for the next page.
        /// </summary>
        public bool OutputLayout()
        {
            bool any = false;
            var output = _process.m_aggregator.ItemsReadyForOutput(this);
            foreach (var item in _items.Where(i => i.m_bReadyForOutput).ToList())
            {
                float y = item.m_sectType == SectionType.PageFooter ? _destRect.Height - item.m_height : item.m_renderRect.Y;
                var region = new RenderRegion
                {
                    m_page = _page,
                    outRect = new RectangleF(_destRect.X + item.m_renderRect.X, _destRect.Y + y, Width(item.pSection), item.m_splitRange),
                    drawStartPos = item.m_splitStart,
                    drawEndPos = item.m_splitStart + item.m_splitRange
                };
                item.m_renderRect = new RectangleF(item.m_renderRect.X, y, Width(item.pSection), item.m_splitRange);
                var section = item.pSection;
                var current = section.BackupData();
                section.RestoreData(item.m_SectionData);
                if (section.m_bNeedsFixUp)
                {
                    _process.AddFixUp(false, item, region);
                }
                else
                {
                    // As the first commit's ReportProcess.OutputFixup: BeforePrint on the first piece, AfterPrint on the last.
                    if (item.m_splitStart == 0 || section.HasSubReports())
                        _process.BeforePrintSection(section, region);
                    section.Render(region, DrawingLog);
                    if (section.HasSubReports())
                    {
                        section.SR_Commit(item.m_instanceID, item.m_uniqueID, item.m_splitStart, item.m_splitStart + item.m_splitRange, _page);
                        var exec = default(SubReportRenderArgs);
                        exec.m_execID = item.m_instanceID;
                        exec.m_execID2 = item.m_uniqueID;
                        exec.m_page = _page;
                        exec.m_splitPos = item.m_splitStart;
                        exec.m_targetRect = new RectangleF(region.outRect.X, region.outRect.Y, region.outRect.Width, item.m_splitRange);
                        exec.m_bParentAtStartOfPage = true;
                        section.SR_Render(exec);
                        if (item.m_bLastPiece)
                            section.SR_Cleanup(item.m_instanceID);
                    }
                    if (item.m_bLastPiece)
                        _process.AfterPrintSection(section, region);
                    else // the later pieces go on from what this one drew (as ReportProcess.FixUpGroupTotals keeps it)
                        item.m_SectionData = section.ResaveData(item.m_SectionData);
                }
                section.RestoreData(current);
                item.m_bOutputCompleted = true;
                _items.Remove(item);
                any = true;
            }
            // A group going on to the next page starts it with its header again, as the header's RepeatStyle asks.
            int at = 0;
            var sectionList = _process.m_report.Sections;
            foreach (var open in _openGroups.OrderBy(g => sectionList.IndexOf(g.Key)).ToList())
            {
                var header = open.Value;
                if (!header.m_bOutputCompleted || header.m_repStyle == RepeatStyle.None || header.m_repStyle == RepeatStyle.OnColumn)
                    continue;
                var repeat = header.Clone();
                repeat.bRepeatPiece = true;
                repeat.m_bOutputCompleted = false;
                repeat.m_uniqueID = _nextUniqueID++;
                _items.Insert(at++, repeat);
                _openGroups[open.Key] = repeat;
            }
            _outputUsed = _used;
            _used = 0;
            ResetRunningNewColumnValues();
            _pageFull = false;
            m_bCommitState = false;
            // The group page counts of what was output (the first commit's FixupGroupPageCounts).
            _process.m_aggregator.FixUpPageCounts(output);
            return any;
        }

        /// <summary>Draws the cross-section controls whose sections were drawn on the page.</summary>
        public void RenderCrossSectionControls(Page page)
        {
            DrawingLog.RenderCrossSectionControls(_process.m_report, page);
        }

        public void ClearDrawingLog() => DrawingLog.Clear();

        public void Dispose()
        {
            _items.Clear();
            DrawingLog.Clear();
        }

        /// <summary>A section laid out on a page, with the snapshot of its data.</summary>
        internal sealed class LayoutItem
        {
            public Section pSection;
            public SectionBackupData m_SectionData;
            public bool m_bSaved;
            public bool m_bReadyForOutput;
            public bool m_bOutputCompleted;
            public bool m_bLastPiece;
            public bool bRepeatPiece;
            public uint m_execID2;
            public uint m_instanceID;
            public uint m_uniqueID;
            public byte m_la;
            public RepeatStyle m_repStyle;
            public NewPage m_newPage;
            public SectionType m_sectType;
            public float m_height;
            public RectangleF m_renderRect;
            public float m_splitRange;
            public float m_splitStart;

            public LayoutItem Clone() => (LayoutItem)MemberwiseClone();
        }

        /// <summary>Where on which page a section is drawn, and which part of it (inches from its top).</summary>
        internal sealed class RenderRegion
        {
            public Page m_page;
            public RectangleF outRect;
            public float drawStartPos;
            public float drawEndPos;
        }

        /// <summary>The state of a section for one record: its settings and the saved data of its controls.</summary>
        internal sealed class SectionBackupData
        {
            public bool bFormatCompleted;
            public Color m_backColor;
            public bool m_bIsRepeating;
            public bool m_bNeedsFixUp;
            public bool m_bPrintAtBottom;
            public bool m_bVisible;
            public float m_Height;
            public byte m_layoutAction;
            public NewPage m_newPage;
            public object m_savedGroupValue;
            public MemoryStream m_stream;
        }

        /// <summary>The slot of a page that the subreports of a section are drawn into.</summary>
        internal struct SubReportRenderArgs
        {
            public uint m_execID;
            public uint m_execID2;
            public Page m_page;
            public float m_splitPos;
            public RectangleF m_targetRect;
            public bool m_bParentAtStartOfPage;
            public bool m_fromFixUp;
        }

        /// <summary>The slot of a page that the subreports of a section are laid out into.</summary>
        internal sealed class QueryLayoutData
        {
            public uint m_execID;
            public uint m_execID2;
            public Page m_page;
            public float m_splitPos;
            public RectangleF m_targetRect;
            public bool m_bParentAtStartOfPage;
        }
    }
}
