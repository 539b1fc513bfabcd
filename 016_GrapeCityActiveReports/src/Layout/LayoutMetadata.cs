using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering.Bookmarks;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// The metadata of a laid-out report (<see cref="ILayoutTree.MetadataDictionary"/>), and each of
    /// its entries. Under ".TOC" stands the document map: one entry per placed item whose label is
    /// not empty, in page order and, on a page, top to bottom then left to right; the entries of
    /// items inside a labelled item (a rectangle's items, the rows of a labelled table, tablix or
    /// list, the rows of a tablix group with a label) are nested in its entry. The document map
    /// entries are keyed by the anchors of a <see cref="TocBookmarkRegistry"/>, so equal labels
    /// stay apart. Beside ".TOC", each bookmark
    /// stands under its own name, at the first place it was laid out.
    /// </summary>
    internal sealed class LayoutMetadata : IMetadataDictionary, IMetadataDictionaryEntry
    {
        private readonly List<IMetadataDictionaryEntry> _entries = new List<IMetadataDictionaryEntry>();
        private readonly Dictionary<string, LayoutMetadata> _byKey = new Dictionary<string, LayoutMetadata>(StringComparer.Ordinal);

        private LayoutMetadata(string name, IReportItem reportItem, ILayoutArea layoutArea)
        {
            Name = name;
            ReportItem = reportItem;
            LayoutArea = layoutArea;
        }

        public string Name { get; }

        public IReportItem ReportItem { get; }

        public ILayoutArea LayoutArea { get; }

        public IMetadataDictionaryEntry this[string name] => _byKey.TryGetValue(name, out var entry) ? entry : null;

        public IEnumerator<IMetadataDictionaryEntry> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        // The entry under this key: the one already there, else the given one, added last.
        private LayoutMetadata Add(string key, LayoutMetadata entry)
        {
            if (_byKey.TryGetValue(key, out var existing))
                return existing;
            _byKey.Add(key, entry);
            _entries.Add(entry);
            return entry;
        }

        public static LayoutMetadata Build(IEnumerable<LayoutPage> pages, Report report)
        {
            var root = new LayoutMetadata(null, null, null);
            var toc = root.Add(".TOC", new LayoutMetadata(".TOC", null, null));
            var owners = new Dictionary<ReportItem, RowOwner>();
            foreach (var body in report.ReportSections.Select(s => s.Body).Concat(new[] { report.Body }))
                foreach (var region in body.ReportItems.OfType<DataRegion>())
                    foreach (var row in Rows(region))
                        foreach (var item in row.Value)
                            owners[item] = new RowOwner(region, row.Key);
            var registry = new TocBookmarkRegistry();
            foreach (var page in pages)
                AddAreas(page.BodyArea, toc, root, registry, owners);
            return root;
        }

        // What a table, tablix or list places once per row (the first item of each cell), with
        // the tablix members (outermost first) that each row stands under.
        private static IEnumerable<KeyValuePair<IList<TablixMember>, IEnumerable<ReportItem>>> Rows(DataRegion region)
        {
            var none = new TablixMember[0];
            switch (region)
            {
                case PageReportModel.List list:
                    return new[] { Row(none, list.ReportItems) };
                case PageReportModel.Table table:
                    return table.Header.TableRows.Concat(table.Details.TableRows).Concat(table.Footer.TableRows).Select(r => Row(none, CellItems(r)));
                case Tablix tablix:
                    var leaves = new List<IList<TablixMember>>();
                    Leaves(tablix.TablixRowHierarchy.TablixMembers, none, leaves);
                    return tablix.TablixBody.TablixRows.Select((r, i) => Row(i < leaves.Count ? leaves[i] : none, CellItems(r)));
                default:
                    return Enumerable.Empty<KeyValuePair<IList<TablixMember>, IEnumerable<ReportItem>>>();
            }
        }

        private static KeyValuePair<IList<TablixMember>, IEnumerable<ReportItem>> Row(IList<TablixMember> members, IEnumerable<ReportItem> items) =>
            new KeyValuePair<IList<TablixMember>, IEnumerable<ReportItem>>(members, items);

        // The path of members to each leaf member, in the order of the body rows.
        private static void Leaves(IEnumerable<TablixMember> members, IList<TablixMember> path, List<IList<TablixMember>> leaves)
        {
            foreach (var member in members)
            {
                var memberPath = path.Concat(new[] { member }).ToArray();
                if (member.TablixMembers.Count == 0)
                    leaves.Add(memberPath);
                else
                    Leaves(member.TablixMembers, memberPath, leaves);
            }
        }

        private static IEnumerable<ReportItem> CellItems(TableRow row) => row.TableCells.Where(c => c.ReportItems.Count > 0).Select(c => c.ReportItems[0]);

        private static void AddAreas(ILayoutArea parent, LayoutMetadata toc, LayoutMetadata root, TocBookmarkRegistry registry, IDictionary<ReportItem, RowOwner> owners)
        {
            foreach (var area in parent.Children.OrderBy(a => a.Top).ThenBy(a => a.Left))
            {
                var item = (RuntimeItem)area.ReportItem;
                var entryParent = toc;
                if (owners.TryGetValue(item.Definition, out var owner))
                {
                    // The region's entry stands where its first row was placed.
                    var regionLabel = Text(owner.Region.Label, item.Scope);
                    if (!string.IsNullOrEmpty(regionLabel))
                        entryParent = toc.Add(registry.GetOrCreateBookmark(owner.Region), new LayoutMetadata(regionLabel, null, area));
                    // A group's entry per instance (known by the first row of the instance), nested in the
                    // entries of the groups around it.
                    foreach (var member in owner.Members)
                    {
                        var groupLabel = Text(member.Label, item.Scope);
                        if (!string.IsNullOrEmpty(groupLabel))
                            entryParent = entryParent.Add(registry.GetOrCreateBookmark(Tuple.Create(member, item.Scope.GetRows(member.Grouping?.Name).FirstOrDefault())), new LayoutMetadata(groupLabel, null, area));
                    }
                }
                var label = Text(item.Definition.Label, item.Scope);
                var childParent = string.IsNullOrEmpty(label)
                    ? entryParent
                    : entryParent.Add(registry.GetOrCreateBookmark(area), new LayoutMetadata(label, item, area));
                var bookmark = item.Bookmark;
                if (!string.IsNullOrEmpty(bookmark))
                    root.Add(bookmark, new LayoutMetadata(bookmark, item, area));
                AddAreas(area, childParent, root, registry, owners);
            }
        }

        private sealed class RowOwner
        {
            public RowOwner(DataRegion region, IList<TablixMember> members)
            {
                Region = region;
                Members = members;
            }

            public DataRegion Region { get; }

            public IList<TablixMember> Members { get; }
        }

        private static string Text(ExpressionInfo value, DataScope scope) =>
            value == null ? null : Convert.ToString(value.Evaluate(scope), CultureInfo.CurrentCulture);
    }
}
