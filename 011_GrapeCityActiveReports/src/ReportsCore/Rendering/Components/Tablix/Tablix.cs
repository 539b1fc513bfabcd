/*
 * Builds the rendering model of a tablix from its report definition and its evaluated data. The
 * constructor copies layout settings from the definition, then InitializeInternal turns the row
 * and column member trees into hierarchies of TablixMemberItem objects, paired with data members
 * and sized in header levels. Header sizes become level widths in twips, and each member's width
 * becomes a count of those levels. Members whose children are all filtered out and which ended up
 * empty are dropped. The leaf members then set the row and column counts of the body, and frozen
 * rows and columns are clamped to the header depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering;
using GrapeCity.ActiveReports.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Data;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Core.Rendering.Bookmarks;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.Enterprise.Data.DataEngine.DataProcessing;
using GrapeCity.Enterprise.Data.Expressions.Tools;


namespace GrapeCity.ActiveReports.ReportsCore.Rendering.Components.Tablix
{
    internal sealed class Tablix : DataRegion, ITablix
    {
        public new GrapeCity.ActiveReports.PageReportModel.Tablix Definition => (GrapeCity.ActiveReports.PageReportModel.Tablix)ReportItemDefinition;
        public new TablixData Data => (TablixData)DataScope;

        internal IItemCollection<TablixMemberItem> RowLeafs
        {
            get;
            private set;
        }
        internal IItemCollection<TablixMemberItem> ColumnLeafs
        {
            get;
            private set;
        }
        /// <summary>
        /// Settings are copied before InitializeInternal runs, because it reads FrozenRows and
        /// FrozenColumns to clamp them. HideStaticsIfNoRows and CanScroll are always false here,
        /// whatever the definition says.
        /// </summary>
        public Tablix(IReportItemProgram<ReportItem> program, TablixData dataScope)
            : base(program, dataScope)
        {
            var definition = (PageReportModel.Tablix)program.Definition;
            FixedColumnHeaders = definition.FixedColumnHeaders;
            FixedRowHeaders = definition.FixedRowHeaders;
            RepeatColumnHeaders = definition.RepeatColumnHeaders;
            RepeatRowHeaders = definition.RepeatRowHeaders;
            GroupsBeforeRowHeaders = definition.GroupsBeforeRowHeaders;
            LayoutDirection = definition.LayoutDirection;
            OmitBorderOnPageBreak = definition.OmitBorderOnPageBreak;
            FrozenRows = definition.FrozenRows;
            FrozenColumns = definition.FrozenColumns;
            RepeatToFill = definition.RepeatToFill;

            TopMargin = definition.TopMargin;
            LeftMargin = definition.LeftMargin;
            RightMargin = definition.RightMargin;
            BottomMargin = definition.BottomMargin;

            HideStaticsIfNoRows = false;
            CanScroll = false;

            InitializeInternal(dataScope);
        }

        void InitializeInternal(TablixData data)
        {
            // Level widths must exist before CreateMembers, since every member's span count is
            // measured against them.
            var rowSpans = CollectLevelSizes(Definition.TablixRowHierarchy.TablixMembers);
            var colSpans = CollectLevelSizes(Definition.TablixColumnHierarchy.TablixMembers);
            var rowChildrenFilterInfo = CollectChildrenFilterInfo(Definition.TablixRowHierarchy);
            var colChildrenFilterInfo = CollectChildrenFilterInfo(Definition.TablixColumnHierarchy);

            var rowMembers = data.RowMembers;
            var colMembers = data.ColumnMembers;

            var rows = CreateMembers(Definition.TablixRowHierarchy.TablixMembers, rowMembers, false, 0, rowSpans, rowChildrenFilterInfo);
            var cols = CreateMembers(Definition.TablixColumnHierarchy.TablixMembers, colMembers, true, 0, colSpans, colChildrenFilterInfo);

            RowHierarchy = new TablixHierarchyItem(rows, rowSpans);
            ColumnHierarchy = new TablixHierarchyItem(cols, colSpans);

            RowLeafs = CollectLeafs(RowHierarchy.MemberCollection.Cast<TablixMemberItem>(), true).ToLazyItemCollection();
            ColumnLeafs = CollectLeafs(ColumnHierarchy.MemberCollection.Cast<TablixMemberItem>(), false).ToLazyItemCollection();

            // Column headers stack vertically, so the number of column header levels caps the
            // frozen rows. For example, a FrozenRows of 5 with two column levels becomes 2. Row
            // header levels cap FrozenColumns the same way.
            if (FrozenRows > colSpans.Count())
                FrozenRows = colSpans.Count();

            if (FrozenColumns > rowSpans.Count())
                FrozenColumns = rowSpans.Count();

            Body = new TablixBodyItem(this);

            var cornerDef = Definition.TablixCorner;
            Corner = cornerDef.IfNotNull(tc => new TablixCornerItem(RenderingContext, cornerDef, data.Corner));
        }

        /// <summary>
        /// Turns the nested header sizes into the widths of the distinct header levels. The
        /// distinct boundary offsets are sorted, and each width is the gap to the previous offset,
        /// rounded to whole twips. For example, an outer header of 1440 with an inner one of 720
        /// gives offsets {1440, 2160} and widths [1440, 720]. Widths of 1 twip or less are dropped
        /// as rounding noise. Equal offsets from sibling branches merge in the set, so they give
        /// one level.
        /// </summary>
        internal static int[] CollectLevelSizes(IEnumerable<TablixMember> tablixMembers)
        {
            var lengths = new HashSet<float>();
            CollectCellBoundaries(tablixMembers, 0, lengths);
            var offsets = lengths.OrderBy(length => length).ToArray();
            return offsets.Select((o, i) => (int)Math.Round(i > 0 ? o - offsets[i - 1] : o)).Where(w => w > 1).ToArray();
        }

        /// <summary>
        /// Adds the far edge of every header to the set, measured from the hierarchy start.
        /// Extra-total members are skipped. A member without a header, or with a zero size, adds
        /// nothing, and its children start at the same offset.
        /// </summary>
        private static void CollectCellBoundaries(IEnumerable<TablixMember> tablixMembers, float offset, HashSet<float> lengths)
        {
            foreach (var tablixMember in tablixMembers.Where(m => !m.IsExtraTotal))
            {
                float newOffset = offset;
                if (tablixMember.TablixHeader != null)
                {
                    var size = tablixMember.TablixHeader.Size.ToTwips();
                    if (size > 0)
                    {
                        newOffset = offset + size;
                        lengths.Add(offset + size);
                    }
                }

                if (tablixMember.TablixMembers.Count > 0)
                    CollectCellBoundaries(tablixMember.TablixMembers, newOffset, lengths);
            }
        }
 
        /// <summary>
        /// Maps every member definition to true when it has children and every one of those
        /// children is filtered away. A child counts as filtered away when its grouping has
        /// filters, or when it maps true itself.
        /// </summary>
        static Dictionary<TablixMember, bool> CollectChildrenFilterInfo(PageReportModel.TablixHierarchy hierarchyDef)
        {
            var res = new Dictionary<TablixMember, bool>();

            foreach (var memberDef in hierarchyDef.TablixMembers)
            {
                CollectChildrenFilterInfo(memberDef, res);
            }

            return res;
        }

        /// <summary>
        /// Children are handled before their parent, so filterInfo[x] already holds each child when
        /// the parent's value is computed. Leaves always map to false. Dictionary.Add throws if the
        /// same definition is reached twice.
        /// </summary>
        static void CollectChildrenFilterInfo(TablixMember memberDef, Dictionary<TablixMember, bool> filterInfo)
        {
            var childrenDefs = memberDef.TablixMembers;

            foreach (var d in childrenDefs)
            {
                CollectChildrenFilterInfo(d, filterInfo);
            }

            filterInfo.Add(memberDef, childrenDefs.Count > 0 && (childrenDefs.All(x => (x.Grouping != null && x.Grouping.Filters.Any()) || filterInfo[x])));
        }

        /// <summary>
        /// A member counts as non-empty when at least one child is a plain, non-collection member,
        /// or is a collection that itself holds a plain member somewhere below. A member with no
        /// children is empty.
        /// </summary>
        static bool NotEmpty(ITablixMember tablixMember)
        {
            return tablixMember.Children.Any(x => !x.IsCollection || NotEmpty(x));
        }

        /// <summary>
        /// Pairs each definition with its data member through ZipEx and builds one item per pair.
        /// Collection items are always kept. Other items are dropped only when all their child
        /// definitions are filtered and nothing concrete remains under them. The query is deferred,
        /// so items are built anew on each enumeration.
        /// </summary>
        IEnumerable<ITablixMember> CreateMembers(IEnumerable<TablixMember> memberDefs, IEnumerable<TablixDataMember> dataMembers, bool isColumn, int startSpan, int[] spanLengths, Dictionary<TablixMember, bool> childrenFilterInfo)
        {
            var membersWithData = from m in memberDefs.ZipEx(dataMembers, (t, d) => new { def = t, data = d })
                                  let tablixMember = CreateMember(m.def, m.data, isColumn, startSpan, spanLengths, childrenFilterInfo)
                                  let info = new { def = m, member = tablixMember, filterInfo = childrenFilterInfo[m.def] }
                                  where info.member.IsCollection || !info.filterInfo || NotEmpty(info.member)
                                  select info.member;

            return membersWithData;
        }

        /// <summary>
        /// Builds the item for one definition. Children are created lazily and start at startSpan +
        /// spanCount, so nested headers begin at the next level. A group's data member that is a
        /// collection becomes a container with span 0. Each of its instances becomes its own item
        /// carrying the real span count.
        /// </summary>
        ITablixMember CreateMember(PageReportModel.TablixMember definition, TablixDataMember dataMember, bool isColumn, int startSpan, int[] spanLengths, Dictionary<TablixMember, bool> childrenFilterInfo)
        {
            bool isGroup = definition.Grouping != null;

            var flags = new TablixMemberItem.Flags { IsColumn = isColumn, IsStatic = !isGroup, IsCollection = dataMember.IsCollection };

            var childrenDefs = definition.TablixMembers;
            int spanCount = CalculateSpanCount(definition, startSpan, spanLengths);

            Func<IEnumerable<ITablixMember>> children = () => childrenDefs.Count > 0 ? CreateMembers(childrenDefs, dataMember.Members, isColumn, startSpan + spanCount, spanLengths, childrenFilterInfo) : Enumerable.Empty<ITablixMember>();

            if (flags.IsCollection)
            {
                var childFlags = new TablixMemberItem.Flags { IsColumn = isColumn };

                // Each group instance gets plain flags and its own lazily built child members. Its
                // last argument is true only for a recursive hierarchy when the next instance is
                // absent or not deeper than this one. Instances are filtered with the same
                // emptiness rule as in CreateMembers.
                Func<IEnumerable<ITablixMember>> childrenSelector = () => dataMember.Members.SelectWithNext((child, nextChild) =>
                {
                    Func<IEnumerable<ITablixMember>> grandChildrenSelector = () => childrenDefs.Count > 0 ? CreateMembers(childrenDefs, child.Members, isColumn, startSpan + spanCount, spanLengths, childrenFilterInfo) : Enumerable.Empty<ITablixMember>();
                    return (ITablixMember)new TablixMemberItem(RenderingContext, definition, child, childFlags, spanCount, grandChildrenSelector, definition.IsRecursiveHierarchy() && !(nextChild != null && MemberIndexHelper.GetLevel(nextChild) > MemberIndexHelper.GetLevel(child)));
                }).Where(tablixMember => tablixMember.IsCollection || !childrenFilterInfo[definition] || NotEmpty(tablixMember));

                return new TablixMemberItem(RenderingContext, definition, dataMember, flags, 0, childrenSelector, false);
            }

            return new TablixMemberItem(RenderingContext, definition, dataMember, flags, spanCount, children, false);
        }

        /// <summary>
        /// Counts how many level widths, from startSpan onward, the member's size covers.
        /// ExtraTotalSize wins over the header size. Widths are consumed while the remaining size
        /// exceeds spanLengths.Length + 1 twips, which allows for the rounding done in
        /// CollectLevelSizes. With widths [1440, 720] and a size of 2160, the loop leaves 720, then
        /// 0, and returns 2; a size of 1440 returns 1. A member with neither size returns 0.
        /// </summary>
        private static int CalculateSpanCount(TablixMember member, int startSpan, int[] spanLengths)
        {
            if (member.ExtraTotalSize == null && member.TablixHeader == null)
                return 0;
            
            var size = (member.ExtraTotalSize ?? member.TablixHeader.Size).ToTwips();

            var len = spanLengths.Length + 1;
            var i = startSpan;

            while (size > len && i < spanLengths.Length)
            {
                size -= spanLengths[i];
                ++i;
            }

            return i - startSpan;
        }

        /// <summary>
        /// Leaves are plain members with no children; collections are never leaves even when empty.
        /// Rows pass leavesFirst as true and columns as false.
        /// </summary>
        static IEnumerable<TablixMemberItem> CollectLeafs(IEnumerable<TablixMemberItem> members, bool leavesFirst = false)
        {
            return members.CollectLeafNodes(x => !x.IsCollection && x.Children.Count == 0 , x => x.Children.Cast<TablixMemberItem>(), leavesFirst);
        }
        
        public IBandLayoutOptions BandLayoutOptions { get; private set; }

        public TablixLayoutDirection LayoutDirection { get; private set; }

        /// <summary>
        /// The body has one column per column leaf and one row per row leaf.
        /// </summary>
        public int Columns => ColumnLeafs.Count;

        public int Rows => RowLeafs.Count;

        public ITablixCorner Corner { get; private set; }

        public ITablixHierarchy ColumnHierarchy { get; private set; }

        public ITablixHierarchy RowHierarchy { get; private set; }

        public ITablixBody Body { get; private set; }
        public GrapeCity.ActiveReports.PageReportModel.Length BottomMargin { get; private set; }

        public GrapeCity.ActiveReports.PageReportModel.Length LeftMargin { get; private set; }

        public GrapeCity.ActiveReports.PageReportModel.Length RightMargin { get; private set; }

        public GrapeCity.ActiveReports.PageReportModel.Length TopMargin { get; private set; }

        public bool FixedColumnHeaders { get; private set; }

        public bool FixedRowHeaders { get; private set; }

        public int GroupsBeforeRowHeaders { get; private set; }

        public bool CanScroll { get; private set; }

        public bool HideStaticsIfNoRows { get; private set; }

        public bool OmitBorderOnPageBreak { get; private set; }

        public bool RepeatColumnHeaders { get; private set; }

        public bool RepeatRowHeaders { get; private set; }

        public bool RepeatToFill { get; private set; }
        public int FrozenRows { get; private set; }

        public int FrozenColumns { get; private set; }

        /// <summary>
        /// Without a Visibility element the tablix is shown. With a ToggleItem whose state has
        /// changed, the program's hidden result is inverted. Otherwise it is used as is.
        /// </summary>
        public override bool Hidden
        {
            get
            {
                var visibility = ((ReportItem)Definition).Visibility;
                if (visibility == null)
                    return false;

                if (!string.IsNullOrEmpty(visibility.ToggleItem))
                {
                    return ToggleStateHelper.IsToggleStateChanged(DataScope, RenderingContext, Definition, visibility.ToggleItem) ? !Program.Hidden(DataScope) : Program.Hidden(DataScope);
                }
                return Program.Hidden(DataScope);
            }
        }
    }
}
