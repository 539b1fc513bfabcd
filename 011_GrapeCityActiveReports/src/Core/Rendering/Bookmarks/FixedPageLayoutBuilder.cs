/*
 * Builds lazy layouts for a fixed-page report item as lists of rows of cells, split vertically by
 * available height and horizontally by available width. Each content group's visible pages become
 * PageLayouts. Those groups are stacked vertically, with a page break before every group after the
 * first. PageLayout flattens a page's report items into PlacedItems and an optional node tree, and
 * keeps overflow placeholders apart by name. LayoutPages invokes each entry's layout and collects
 * finished bodies and unfinished tails. Tails either repeat the page or pour into the next defined
 * page's placeholders. A shared one-element bool array tells item layouts whether they are
 * rendering into the final place of their chain.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Layout;
using GrapeCity.ActiveReports.Rendering.Components;
namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks {
    internal static class FixedPageLayoutBuilder {
        /// <summary>
        /// Takes context.SectionSize if set, else the fixed page's bounds, and replaces only a
        /// dimension that is zero or negative. Width comes from the section width less both side
        /// margins, height from the body height less top and bottom margins. Example: bounds (0,
        /// 5000) keep height 5000 and recompute only the width.
        /// </summary>
        public static Size<int> GetSize(RenderContext context, IFixedPage fixedPage) {
            var size = context.SectionSize ?? LayoutUnits.GetBounds(fixedPage).Size;
            if (size.Width <= 0 || size.Height <= 0) {
                int width = size.Width,
                    height = size.Height;
                var reportSection = context.ReportSection;
                var body = reportSection.Body;
                if (width <= 0) {
                    width = LayoutUnits.ToLayoutUnits(reportSection.Width - reportSection.Page.RightMargin - reportSection.Page.LeftMargin);
                }
                if (height <= 0) {
                    height = LayoutUnits.ToLayoutUnits(body.Height - reportSection.Page.TopMargin - reportSection.Page.BottomMargin);
                }
                return new Size<int>(width, height);
            }
            return size;
        }
        /// <summary>
        /// Returned for overflow placeholders; LayoutPages skips entries whose body is zero, so
        /// placeholders render nothing by themselves.
        /// </summary>
        private static readonly LayoutList<LayoutList<LayoutCell>> ZeroLayout = LayoutLists.Zero<LayoutList<LayoutCell>>();
        /// <summary>
        /// Sentinel compared by reference: InternalCreate returns it for a group with no visible
        /// pages, and CreatePlaceSequence yields it once its content is used up.
        /// </summary>
        private static readonly LayoutList<LayoutList<LayoutCell>> EmptyLayout = LayoutLists.Empty<LayoutList<LayoutCell>>(LayoutLists.Empty<LayoutCell>(EmptyLayoutCell.Instance));
        /// <summary>
        /// Arrangement used for every container cell built in this class; BuildLayout uses
        /// Arrangement2.All instead.
        /// </summary>
        private const Arrangement2 ContentArrangement = (Arrangement2)0xF0;

        /// <summary>
        /// Defers building until the returned list is first invoked with a size, then strips each
        /// resulting cell down to its Body.
        /// </summary>
        public static LayoutList<LayoutList<LayoutCell>> FixedPageLayout(this RenderContext context, IFixedPage fixedPage) {
            var memo = null as LayoutList<LayoutList<LayoutCell>>;
            return new LayoutList<LayoutList<LayoutCell>>(size => {
                var x = memo ?? CreateFixedPage(context, fixedPage);
                // The built layout is cached only when the context is not collated; a collated
                // context calls CreateFixedPage again on every invocation.
                if (memo == null) {
                    if (!context.IsCollated) {
                        memo = x;
                    }
                }
                return LayoutLists.Convert<LayoutList<LayoutCell>, LayoutList<LayoutCell>>(x.Invoke(size), _1 => LayoutLists.Convert<LayoutCell, LayoutCell>(_1, _2 => _2.Body));
            });
        }

        /// <summary>
        /// Computes the fallback size once and shares it with every page of every group.
        /// </summary>
        private static LayoutList<LayoutList<LayoutCell>> CreateFixedPage(RenderContext context, IFixedPage fixedPage) {
            var size = GetSize(context, fixedPage);
            var contents = LazyLists.ToLazyList<LayoutList<LayoutList<LayoutCell>>>(fixedPage.Contents
                .Select((content, groupIndex) => CreateContentLayout(context, fixedPage, groupIndex, LazyLists.ToLazyList<IPage>(content.Pages), size))
                .Where(layout => !ReferenceEquals(layout, EmptyLayout)));
            // A null lazy list is the empty list in this file, so with no usable group a single
            // plain page is built from the fixed page's own dimensions.
            if (contents == null) {
                contents = CreatePlainFixedPage(context, fixedPage);
            }
            return GridPartitioner.VerticalStack(
                LazyLists.Select<LayoutList<LayoutList<LayoutCell>>, LayoutList<LayoutList<LayoutCell>>>(contents,
                    (layout, index) => index != 0 ? GridPartitioner.PageBreak<LayoutCell>(layout, BreakLocation.Start, EndSection.PageBreak) : layout),
                fixedPage);
        }
        private static LayoutList<LayoutList<LayoutCell>> CreateContentLayout(RenderContext context, IFixedPage fixedPage, int groupIndex, LazyList<IPage> pages, Size<int> size) {
            var visiblePages = LazyLists.Where<IPage>(pages, page => !page.Hidden);
            // Hidden pages are filtered out before any PageLayout is built for them.
            return InternalCreate(LazyLists.Select<IPage, PageLayout>(visiblePages, page => CreatePageLayout(context, fixedPage, groupIndex, size, page)));
        }
        /// <summary>
        /// A defined page supplies its own content size in twips. If either dimension is undefined,
        /// or the page is not an IDefinedPage, the whole group size is used. Example: width set,
        /// height undefined gives the group size for both dimensions, not just the height.
        /// </summary>
        private static PageLayout CreatePageLayout(RenderContext context, IFixedPage fixedPage, int groupIndex, Size<int> size, IPage page) {
            var contentPage = page as IDefinedPage;
            var range = new ContentRange(fixedPage, groupIndex, contentPage);
            var width = contentPage != null ? PageContentSize.GetContentWidth(contentPage) : Length.Empty;
            var height = contentPage != null ? PageContentSize.GetContentHeight(contentPage) : Length.Empty;
            var pageSize = width.IsUndefined || height.IsUndefined ? size : new Size<int>((int)width.ToTwips(), (int)height.ToTwips());
            return new PageLayout(context, (IReportItemContainer)page, pageSize, range);
        }
        /// <summary>
        /// Recursive core: lays out the head page, splitting rows by height (Top/Height) and then
        /// cells within each row by width (Left/Width). The inner level swaps the position pairs so
        /// each level splits along its own axis. A null page list yields EmptyLayout.
        /// </summary>
        private static LayoutList<LayoutList<LayoutCell>> InternalCreate(LazyList<PageLayout> pages) {
            if (pages == null) {
                return EmptyLayout;
            }
            var current = pages.Head;
            return CreateSplitLayout<LayoutList<LayoutCell>, LayoutList<LayoutCell>>(
                current.Size.Height,
                current.Items.Select(_ => CreateEntry(_.Layout, _.Filler, _.Bounds.Top, _.Bounds.Height, _.Bounds.Left, _.Bounds.Width, _.OverflowName, _.Id, _.IsRepeatable)),
                (height, items) => CreateSplitLayout<LayoutCell, LayoutCell>(
                    current.Size.Width,
                    items.Select(_ => CreateEntry(_.Body, _.Filler, _.Position2, _.Size2, _.Position, _.Size, _.PlaceHolder, _.Id, _.IsRepeatable)),
                    (width, cells) => CreateFixedPageContainerLayout(current, width, height, cells),
                    null,
                    null),
                layouts => { // обработка overflow и всяких break'ов;
                    // Materialised because both overflow routing and CreateNextPage may read the
                    // unfinished entries.
                    var all = layouts.ToArray();
                    // Routing into placeholders is tried only when the next page has no region
                    // items and declares at least one placeholder; otherwise the current page is
                    // repeated with what remains.
                    if (pages.Tail != null) {
                        if (!pages.Tail.Head.HasRegions) {
                            if (pages.Tail.Head.PlaceHolders.Count > 0) {
                                // есть overflow
                                if (OverflowPlaceItemLayout(current, pages.Tail.Head, all) is PageLayout newPage) {
                                    var newTail = pages.Tail.Tail;
                                    return InternalCreate(LazyLists.Cons(newPage, newTail));
                                }
                            }
                        }
                    }
                    // The repeated page is pushed in front of the remaining pages, so they only
                    // start once all overflow on it is done.
                    var p = CreateNextPage(current, all);
                    var next = LazyLists.Cons(p, pages.Tail);
                    return InternalCreate(next);
                },
                () => {
                    // Runs once every entry finished: pages flagged IsOverflow are skipped since
                    // they only receive content through placeholders, and a null result marks the
                    // last page.
                    var pageTail = LazyLists.SkipWhile(pages.Tail, _ => _.IsOverflow);
                    return pageTail != null ? InternalCreate(pageTail) : null;
                }
            );
        }
        /// <summary>
        /// Returns null, making the caller repeat the page, when no unfinished entry names a
        /// placeholder or any named placeholder is missing from the next page. Otherwise the next
        /// page's items are extended with the moved content.
        /// </summary>
        private static PageLayout OverflowPlaceItemLayout(PageLayout current, PageLayout next, IEnumerable<PositionedEntry<LayoutList<LayoutList<LayoutCell>>>> entries) {
            // Copied because GetPlaces removes every placeholder it follows, which must not alter
            // the next page itself.
            var placeholders = new Dictionary<string, PlacedItem>(next.PlaceHolders);
            var parts = (
                from entry in entries
                where !string.IsNullOrEmpty(entry.PlaceHolder)
                let placeHolder = TryGetByName(placeholders, entry.PlaceHolder)
                let places = placeHolder != null ? PageLayout.GetPlaces(placeHolder, placeholders) : null
                select new {
                    // The source item is found by id so the moved content keeps sharing that
                    // item's IsLastPlace array.
                    Item = current.GetItem(entry.Id),
                    PlaceHolder = placeHolder,
                    Places = places,
                    Layout = entry.Body,
                    Filler = entry.Filler
                }).ToArray();
            if (parts.Length == 0 || parts.Any(part => part.PlaceHolder == null)) {
                return null;
            }
            var items = new List<PlacedItem>(next.Items);
            foreach (var part in parts) {
                // Each part adds the placeholder item plus one item per further place in its
                // chain, all sharing the same layout.
                items.AddRange(PageLayout.CreatePageItems(part.PlaceHolder, part.Layout, part.Filler, part.Places, part.Item.IsLastPlace));
            }
            return new PageLayout(next, items);
        }
        /// <summary>
        /// Builds the repeated page from unfinished entries only; items with no remaining layout
        /// are dropped.
        /// </summary>
        private static PageLayout CreateNextPage(PageLayout page, IEnumerable<PositionedEntry<LayoutList<LayoutList<LayoutCell>>>> entries) {
            var map = entries.ToDictionary(entry => entry.Id, entry => entry.Body);
            var items =
                from item in page.Items
                where !item.IsPlaceHolder
                let layout = TryGetOrDefault(map, item.LastPlaceId)
                where layout != null
                from placed in PageLayout.CreatePageItems(item, layout, item.Filler, item.PlaceHolders, item.IsLastPlace)
                select placed;
            return new PageLayout(page, items);
        }

        /// <summary>
        /// Returns the default value when the key is absent instead of throwing.
        /// </summary>
        private static T1 TryGetOrDefault<T0, T1>(IDictionary<T0, T1> a, T0 b) => a.TryGetValue(b, out var x) ? x : default(T1);
        private static T0 TryGetByName<T0>(IDictionary<string, T0> a, string b) {
            // Null or empty names return the default without touching the dictionary, which would
            // reject a null key.
            if (string.IsNullOrEmpty(b)) {
                return default(T0);
            }
            return a.TryGetValue(b, out var x) ? x : default(T0);
        }

        /// <summary>
        /// Drops empty cells that carry no item. Without a hierarchy the cells are placed flat at
        /// their left/top positions. With one they are nested under their container nodes by id.
        /// </summary>
        private static LayoutCell CreateFixedPageContainerLayout(PageLayout page, int width, int height, IEnumerable<PositionedEntry<LayoutCell>> entries) {
            if (page.Hierarchy == null) {
                return new ContainerCell(page.Content, width, height, ContentArrangement,
                    entries
                        .Where(entry => !(entry.Body is EmptyLayoutCell) || entry.Body.Item != null)
                        .Select(entry => new PlacedCell(entry.Position, entry.Position2, entry.Body)));
            }
            var map = entries
                .Where(entry => !(entry.Body is EmptyLayoutCell) || entry.Body.Item != null)
                .ToDictionary(entry => entry.Id);
            return new ContainerCell(page.Content, width, height, ContentArrangement,
                from node in page.Hierarchy
                let it = CreateNodeCell(node, map)
                where it.Content != null
                select it);
        }
        /// <summary>
        /// An id with no cell yields a PlacedCell with null content, which every caller filters
        /// out.
        /// </summary>
        private static PlacedCell CreateNodeCell(LayoutNode node, IDictionary<int, PositionedEntry<LayoutCell>> items) {
            if (!items.TryGetValue(node.Id, out var entry)) {
                return new PlacedCell(0, 0, (LayoutCell)null);
            }
            LayoutCell body = entry.Body;
            // A container's own cell is replaced by a container over its item, sized by the
            // entry's width and height, holding its children's cells.
            if (node.Kids.Count > 0) {
                body = new ContainerCell(entry.Body.Item, entry.Size, entry.Size2, ContentArrangement,
                    from kid in node.Kids
                    let it = CreateNodeCell(kid, items)
                    where it.Content != null
                    select it);
            }
            return new PlacedCell(entry.Position, entry.Position2, body);
        }
        /// <summary>
        /// Wraps a single plain page as a one-group list for CreateFixedPage.
        /// </summary>
        private static LazyList<LayoutList<LayoutList<LayoutCell>>> CreatePlainFixedPage(RenderContext context, IFixedPage fixedPage) {
            return LazyLists.ToLazyList(new List<LayoutList<LayoutList<LayoutCell>>> {
                InternalCreate(LazyLists.ToLazyList(new List<PageLayout> { CreatePlainPage(context, fixedPage) }))
            });
        }
        /// <summary>
        /// Builds a synthetic page from the fixed page's height and width. A dimension that
        /// converts to 0 layout units takes the parent report's page dimension instead. The page is
        /// scoped to the fixed page's rendering context and data scope, as group 0.
        /// </summary>
        private static PageLayout CreatePlainPage(RenderContext context, IFixedPage fixedPage) {
            var g = fixedPage as FixedPage;
            var page = new GrapeCity.ActiveReports.PageReportModel.Page {
                Height = LayoutUnits.ToLayoutUnits(fixedPage.Height) == 0 ? g.ParentReport.PageHeight : fixedPage.Height,
                Width = LayoutUnits.ToLayoutUnits(fixedPage.Width) == 0 ? g.ParentReport.PageWidth : fixedPage.Width
            };
            var group = new ScopedPage(g.RenderingContext, page, g.DataScope);
            return new PageLayout(context, group, GetSize(context, fixedPage), new ContentRange(fixedPage, 0, group));
        }
        /// <summary>
        /// Position and size are the axis split by the current level; position2 and size2 are the
        /// other axis.
        /// </summary>
        private static PositionedEntry<T0> CreateEntry<T0>(T0 body, T0 filler, int position, int size, int position2, int size2, string placeHolder, int id, bool isRepeatable) {
            return new PositionedEntry<T0>(body, filler, position, size, position2, size2, placeHolder, id, isRepeatable);
        }
        /// <summary>
        /// Keeps geometry, id, placeholder and repeatability but swaps in a new body and filler,
        /// changing the element type.
        /// </summary>
        private static PositionedEntry<T1> WithBody<T0, T1>(PositionedEntry<T0> entry, T1 body, T1 filler = default(T1)) {
            return new PositionedEntry<T1>(body, filler, entry.Position, entry.Size, entry.Position2, entry.Size2, entry.PlaceHolder, entry.Id, entry.IsRepeatable);
        }
        /// <summary>
        /// Each invocation with an available extent re-runs LayoutPages over the same entries;
        /// continuations are new split layouts over the tails.
        /// </summary>
        private static LayoutList<T1> CreateSplitLayout<T0, T1>(int canvasSize,
            IEnumerable<PositionedEntry<LayoutList<T0>>> items,
            Func<int, IEnumerable<PositionedEntry<T0>>, T1> makeResult,
            Func<IEnumerable<PositionedEntry<LayoutList<T0>>>, LayoutList<T1>> makeTail,
            Func<LayoutList<T1>> makeContinuation) {
            return new LayoutList<T1>(available => LayoutPages(available, canvasSize, items, makeResult, makeTail, makeContinuation));
        }
        private static LayoutResult<T1> LayoutPages<T0, T1>(int available,
            int canvasSize,
            IEnumerable<PositionedEntry<LayoutList<T0>>> items,
            Func<int, IEnumerable<PositionedEntry<T0>>, T1> makeResult,
            Func<IEnumerable<PositionedEntry<LayoutList<T0>>>, LayoutList<T1>> makeTail,
            Func<LayoutList<T1>> makeContinuation) {
            // No room at all fails the whole level rather than producing an empty slice.
            if (available <= 0) {
                return LayoutResults.Fail<T1>();
            }
            var bodies = new List<PositionedEntry<T0>>();
            var tails = new List<PositionedEntry<LayoutList<T0>>>();
            var hasTail = false;
            var tailPlaceHolders = new HashSet<string>();
            var combineEndSection = LayoutLists.MakeEndSectionCombiner();
            var endSection = EndSection.None;
            foreach (var item in items.Where(entry => !LayoutLists.IsZero<T0>(entry.Body))) {
                // An entry starting at or beyond the available extent counts as failed and adds
                // neither body nor tail. Others are invoked with their own size, not the remaining
                // space: at available 1000, an entry at 900 with size 400 gets 400.
                var result = available - item.Position <= 0 ? LayoutResults.Fail<T0>() : item.Body.Invoke(item.Size);
                if (!result.IsFailed) {
                    endSection = combineEndSection(result.EndSection);
                    // A page-break result contributes no body on this page, but its tail is still
                    // carried forward.
                    if (!result.IsPageBreak) {
                        bodies.Add(WithBody<LayoutList<T0>, T0>(item, result.Body, default(T0)));
                    }
                    // Prefers the result's own tail, then the filler, then, for repeatable items,
                    // the original layout again. Data regions and banded lists are not repeatable
                    // and do not reappear after finishing.
                    var tail = result.Tail ?? item.Filler ?? (item.IsRepeatable ? item.Body : null);
                    if (tail != null) {
                        tails.Add(WithBody<LayoutList<T0>, LayoutList<T0>>(item, tail, item.Filler));
                    }
                    // Only incomplete results set hasTail, so fillers and repeatable items carry
                    // over only while some other entry still overflows.
                    if (!result.IsCompleted) {
                        hasTail = true;
                        if (!string.IsNullOrEmpty(item.PlaceHolder)) {
                            tailPlaceHolders.Add(item.PlaceHolder);
                        }
                    }
                }
            }
            // Slice size is capped by the canvas: available 12000 on an 11000 canvas gives 11000.
            var size = Math.Min(available, canvasSize);
            var body = makeResult(size, bodies);
            if (!hasTail) {
                // The inner level has no continuation and ends with EndSection.None. The page
                // level asks for following pages and ends with the combined end section when there
                // are none.
                if (makeContinuation == null) {
                    return LayoutResults.Complete<T1>(size, body, EndSection.None);
                }
                var continuation = makeContinuation();
                if (continuation == null) {
                    return LayoutResults.Complete<T1>(size, body, endSection);
                }
                return LayoutResults.Split<T1>(size, body, continuation, endSection);
            }
            // An entry keeps its placeholder name only if some incomplete entry used that name, so
            // only overflowing content is routed into placeholders.
            var rest = tails
                .Select(entry => new { it = entry, placeholder = tailPlaceHolders.Contains(entry.PlaceHolder) ? entry.PlaceHolder : null })
                .Select(_ => CreateEntry(_.it.Body, _.it.Filler, _.it.Position, _.it.Size, _.it.Position2, _.it.Size2, _.placeholder, _.it.Id, _.it.IsRepeatable))
                .ToArray();
            // The page level routes tails through makeTail. The inner level has none and re-splits
            // the remaining entries on the same canvas, passing null onward.
            var next = makeTail?.Invoke(rest) ?? CreateSplitLayout<T0, T1>(canvasSize, rest, makeResult, null, makeContinuation);
            return LayoutResults.Split<T1>(size, body, next, endSection);
        }

        /// <summary>
        /// Id tree mirroring report item containment; non-containers get an empty kid list.
        /// </summary>
        private class LayoutNode {
            public readonly int Id;
            public readonly IList<LayoutNode> Kids;
            public LayoutNode(int id, IList<LayoutNode> kids) {
                Id = id;
                Kids = kids;
            }
        }

        /// <summary>
        /// One page template: size, content range, laid-out non-placeholder items, unclaimed
        /// placeholders by name, and an optional node tree.
        /// </summary>
        private class PageLayout {
            public readonly Size<int> Size;
            public readonly IContentRange Content;
            public readonly IList<PlacedItem> Items;
            public readonly IList<LayoutNode> Hierarchy;
            private readonly bool throwIfPlaceHoldersEmpty;
            public readonly IDictionary<string, PlacedItem> PlaceHolders = new Dictionary<string, PlacedItem>();

            /// <summary>
            /// BuildHierarchy fills the item list and placeholder map first. CreateItems then
            /// removes every placeholder reached through an overflow chain, so PlaceHolders ends
            /// with only unclaimed ones.
            /// </summary>
            public PageLayout(RenderContext context, IReportItemContainer page, Size<int> size, IContentRange content) {
                Size = size;
                Content = content;
                var items = new List<PlacedItem>();
                Hierarchy = BuildHierarchy(page.ReportItems, items, PlaceHolders, 0, null);
                Items = CreateItems(context, items, PlaceHolders);
                throwIfPlaceHoldersEmpty = page is IPage contentPage && contentPage.ThrowIfPlaceHoldersEmpty;
            }
            /// <summary>
            /// Copies share size, content and hierarchy; their PlaceHolders starts empty and
            /// throwIfPlaceHoldersEmpty stays false.
            /// </summary>
            public PageLayout(PageLayout proto, IEnumerable<PlacedItem> items) {
                Size = proto.Size;
                Content = proto.Content;
                Items = items.ToArray();
                Hierarchy = proto.Hierarchy;
            }
            /// <summary>
            /// A page with unclaimed placeholders that either demands them filled or has no
            /// ordinary items; the continuation skips it.
            /// </summary>
            public bool IsOverflow => PlaceHolders.Count > 0 && (throwIfPlaceHoldersEmpty || Items.Count == 0);
            public bool HasRegions => Items.Any(item => item.IsRegion);

            /// <summary>
            /// Visits depth first and numbers each item or placeholder by items.Count +
            /// placeHolders.Count before recursing. Example: a text box then a container with two
            /// children gets ids 0, 1, 2, 3, with node 1 holding kids 2 and 3. A repeated
            /// placeholder name is skipped entirely, and a top level without containers returns
            /// null for flat layout.
            /// </summary>
            private static IList<LayoutNode> BuildHierarchy(IEnumerable<IReportItem> reportItems, IList<PlacedItem> items, IDictionary<string, PlacedItem> placeHolders, int depth = 0, PlacedItem parent = null) {
                IList<LayoutNode> nodes = new List<LayoutNode>();
                if (reportItems == null) {
                    return nodes;
                }
                var hasContainers = false;
                foreach (var reportItem in reportItems) {
                    var placeHolder = reportItem as IOverflowPlaceHolder;
                    if (placeHolder == null || !placeHolders.ContainsKey(placeHolder.Name)) {
                        var item = PlacedItem.Create(reportItem, parent, items.Count + placeHolders.Count);
                        if (placeHolder != null) {
                            placeHolders.Add(placeHolder.Name, item);
                        } else {
                            items.Add(item);
                        }
                        var container = item.ReportItem as IReportItemContainer;
                        var kids = container == null
                            ? (IList<LayoutNode>)Array.Empty<LayoutNode>()
                            : BuildHierarchy(container.ReportItems, items, placeHolders, depth + 1, item);
                        nodes.Add(new LayoutNode(item.Id, kids));
                        hasContainers |= container != null;
                    }
                }
                if (hasContainers || depth != 0) {
                    return nodes;
                }
                return null;
            }
            /// <summary>
            /// Items are processed in order, so a placeholder claimed by an earlier item's chain is
            /// unavailable to later ones.
            /// </summary>
            private static IList<PlacedItem> CreateItems(RenderContext context, IList<PlacedItem> items, IDictionary<string, PlacedItem> placeHolders) {
                var result = new List<PlacedItem>();
                foreach (var item in items) {
                    var places = GetPlaces(item, placeHolders);
                    var layout = PlacedItem.BuildLayout(context, item.ReportItem, item.Bounds.Size, item.IsLastPlace);
                    var table = item.ReportItem as IFixedPageTable;
                    // Only tables that repeat blank rows to fill the page get a filler layout.
                    var filler = table != null && table.RepeatBlankRows == RepeatBlankRows.FillPage
                        ? PlacedItem.BuildFillerLayout(context, table, item.Bounds.Size, item.IsLastPlace)
                        : null;
                    result.AddRange(CreatePageItems(item, layout, filler, places, item.IsLastPlace));
                }
                return result;
            }
            /// <summary>
            /// The first item owns the chain and, when places exist, a place-sequence layout. Each
            /// place gets an item sharing that same layout object, so successive places continue
            /// the same content.
            /// </summary>
            public static IEnumerable<PlacedItem> CreatePageItems(PlacedItem proto, LayoutList<LayoutList<LayoutCell>> layout, LayoutList<LayoutList<LayoutCell>> filler, LazyList<PlacedItem> places, bool[] isLastPlace) {
                var item = new PlacedItem(proto, layout, filler, places, isLastPlace, false);
                yield return item;
                for (var place = places; place != null; place = place.Tail) {
                    yield return new PlacedItem(place.Head, item.Layout, item.Filler, null, isLastPlace, true);
                }
            }
            /// <summary>
            /// Follows OverflowName from placeholder to placeholder, removing each one so no
            /// placeholder is used twice and a cycle ends. Example: item to P1, P1 to P2 gives [P1,
            /// P2], both removed.
            /// </summary>
            public static LazyList<PlacedItem> GetPlaces(PlacedItem item, IDictionary<string, PlacedItem> placeholders) {
                LazyList<PlacedItem> places = null;
                while (!string.IsNullOrEmpty(item.OverflowName) && placeholders.TryGetValue(item.OverflowName, out var place)) {
                    places = LazyLists.Cons(place, places);
                    placeholders.Remove(item.OverflowName);
                    item = place;
                }
                return LazyLists.Reverse(places);
            }
            /// <summary>
            /// Linear search by id; null when absent.
            /// </summary>
            public PlacedItem GetItem(int id) {
                return Items.FirstOrDefault(item => item.Id == id);
            }
        }

        private class PlacedItem {
            public readonly IReportItem ReportItem;
            public readonly int Id;
            public readonly Rect<int> Bounds;
            public readonly string OverflowName;
            public readonly LayoutList<LayoutList<LayoutCell>> Layout;
            public readonly LayoutList<LayoutList<LayoutCell>> Filler;
            /// <summary>
            /// Places after this item in its overflow chain; null when it has none.
            /// </summary>
            public readonly LazyList<PlacedItem> PlaceHolders;
            public readonly bool IsRepeatable;

            public bool IsRegion { get; private set; }
            public bool IsPlaceHolder { get; private set; }
            /// <summary>
            /// One-element array shared by an item, its places and the layout closures that read
            /// element 0.
            /// </summary>
            public bool[] IsLastPlace { get; private set; }

            /// <summary>
            /// Id of the final place in the chain, or this item's id when there is no chain.
            /// </summary>
            public int LastPlaceId {
                get {
                    var last = LazyLists.Last(PlaceHolders);
                    if (last == null) {
                        return Id;
                    }
                    return last.Head.Id;
                }
            }

            public static PlacedItem Create(IReportItem reportItem, PlacedItem parent, int id) {
                // Items directly inside a region are sized to fill it and inherit its overflow
                // name.
                if (!(parent?.ReportItem is IFixedPageRegion)) {
                    return new PlacedItem(reportItem, id);
                }
                return CreateInRegion(reportItem, parent, id);
            }
            private static PlacedItem CreateInRegion(IReportItem reportItem, PlacedItem parent, int id) {
                var region = parent.ReportItem as IFixedPageRegion;
                if (region == null) {
                    throw new ArgumentOutOfRangeException(nameof(parent));
                }
                var bounds = new Rect<int>(0, 0, parent.Bounds.Width, parent.Bounds.Height);
                return new PlacedItem(reportItem, id, bounds, region.OverflowName);
            }
            private PlacedItem(IReportItem reportItem, int id, Rect<int> bounds, string overflowName) {
                Id = id;
                Bounds = bounds;
                var overflowItem = OverflowItems.AsOverflowItem(reportItem);
                OverflowName = overflowName;
                IsPlaceHolder = reportItem is IOverflowPlaceHolder;
                IsRegion = !IsPlaceHolder && overflowItem != null;
                IsLastPlace = new[] { true };
                // Placeholders keep no report item; with a null item they also count as
                // repeatable.
                ReportItem = IsPlaceHolder ? null : reportItem;
                IsRepeatable = !(ReportItem is IDataRegion || ReportItem is IBandedList);
            }
            public PlacedItem(IReportItem reportItem, int id) {
                Id = id;
                Bounds = GetItemBounds(reportItem);
                var overflowItem = OverflowItems.AsOverflowItem(reportItem);
                OverflowName = overflowItem?.OverflowName;
                IsPlaceHolder = reportItem is IOverflowPlaceHolder;
                IsRegion = !IsPlaceHolder && overflowItem != null;
                IsLastPlace = new[] { true };
                ReportItem = IsPlaceHolder ? null : reportItem;
                IsRepeatable = !(ReportItem is IDataRegion || ReportItem is IBandedList);
            }
            /// <summary>
            /// With a non-null place chain the item becomes a region, not a placeholder, and its
            /// layout is wrapped to run across itself and every place.
            /// </summary>
            public PlacedItem(PlacedItem proto, LayoutList<LayoutList<LayoutCell>> layout, LayoutList<LayoutList<LayoutCell>> filler, LazyList<PlacedItem> placeholders, bool[] isLastPlace, bool isPlaceHolder) {
                Id = proto.Id;
                Bounds = proto.Bounds;
                OverflowName = proto.OverflowName;
                IsRegion = proto.IsRegion;
                IsPlaceHolder = isPlaceHolder;
                PlaceHolders = placeholders;
                IsLastPlace = isLastPlace;
                IsRepeatable = proto.IsRepeatable;
                if (placeholders != null) {
                    IsRegion = true;
                    IsPlaceHolder = false;
                    layout = CreatePlaceSequence<LayoutList<LayoutCell>, PlacedItem>(layout, EmptyLayout, LazyLists.Cons(proto, placeholders), isLastPlace);
                }
                this.Layout = layout;
                Filler = filler;
            }
            /// <summary>
            /// A region that does not fit content, with a non-fixed-size inner item, takes its own
            /// location but the inner item's size. Fixed-size items only grow: width 2000 with
            /// fixed 3000 gives 3000, with fixed 1000 stays 2000.
            /// </summary>
            private static Rect<int> GetItemBounds(IReportItem reportItem) {
                var bounds = LayoutUnits.GetBounds(reportItem);
                if (reportItem is IFixedPageRegion region) {
                    if (!region.FitContent && !(region.ReportItem is IFixedSizeItem)) {
                        return new Rect<int>(LayoutUnits.Location(region), LayoutUnits.Size(region.ReportItem));
                    }
                }
                if (reportItem is IFixedSizeItem fixedSize) {
                    var fixedWidth = fixedSize.FixedWidth;
                    var fixedHeight = fixedSize.FixedHeight;
                    return RectHelper.Resize(bounds,
                        fixedWidth.IsUndefined ? bounds.Width : Math.Max(bounds.Width, LayoutUnits.ToLayoutUnits(fixedWidth)),
                        fixedHeight.IsUndefined ? bounds.Height : Math.Max(bounds.Height, LayoutUnits.ToLayoutUnits(fixedHeight)));
                }
                return bounds;
            }
            /// <summary>
            /// Placeholders get the zero layout, and containers get an empty container cell since
            /// their children are nested later from the hierarchy. Other items are composed in a
            /// context that reads isLastPlace[0] at layout time; items that cannot overflow are run
            /// to completion.
            /// </summary>
            public static LayoutList<LayoutList<LayoutCell>> BuildLayout(RenderContext context, IReportItem item, Size<int> size, bool[] isLastPlace) {
                if (item is IOverflowPlaceHolder) {
                    return ZeroLayout;
                }
                if (item is IReportItemContainer) {
                    return GridPartitioner.Fixed<LayoutCell>(size.Width, size.Height,
                        (width, height) => new ContainerCell(item, width, height, Arrangement2.All, Enumerable.Empty<PlacedCell>()));
                }
                var layout = ReportItemLayout.ComposeLayout(context.EnterFplContext(_ => isLastPlace[0], size, false), item, size.Width, size.Height, default(Size<int>));
                if (OverflowItems.AsOverflowItem(item) == null) {
                    return RunUntilComplete(layout);
                }
                return layout;
            }
            /// <summary>
            /// Same composition as BuildLayout but with the filler flag set, for FillPage blank
            /// rows.
            /// </summary>
            public static LayoutList<LayoutList<LayoutCell>> BuildFillerLayout(RenderContext context, IFixedPageTable item, Size<int> size, bool[] isLastPlace) {
                return ReportItemLayout.ComposeLayout(context.EnterFplContext(_ => isLastPlace[0], size, true), item, size.Width, size.Height, default(Size<int>));
            }
            /// <summary>
            /// Follows page-break tails within one invocation and reports success as complete, so a
            /// non-overflow item never leaves a tail; a failure is returned unchanged.
            /// </summary>
            private static LayoutList<T0> RunUntilComplete<T0>(LayoutList<T0> layout) {
                return new LayoutList<T0>(available => {
                    var result = layout.Invoke(available);
                    while (result.IsPageBreak) {
                        result = result.Tail.Invoke(available);
                    }
                    if (!result.IsFailed) {
                        return LayoutResults.Complete<T0>(result.Size, result.Body, EndSection.None);
                    }
                    return result;
                });
            }
            /// <summary>
            /// Mutable state per sequence: the current place and the remaining content. Each
            /// invocation marks whether the current place is the last. Finished content makes later
            /// calls return the empty layout. Unfinished content advances to the next place,
            /// wrapping to the first, and replaces failures with the empty layout. Only the last
            /// place returns a split with the tail.
            /// </summary>
            private static LayoutList<T0> CreatePlaceSequence<T0, T1>(LayoutList<T0> content, LayoutList<T0> empty, LazyList<T1> places, bool[] isLastPlace) {
                if (content == null) {
                    throw new ArgumentNullException(nameof(content));
                }
                if (empty == null) {
                    throw new ArgumentNullException(nameof(empty));
                }
                if (places == null) {
                    throw new ArgumentNullException(nameof(places));
                }
                if (isLastPlace == null) {
                    throw new ArgumentNullException(nameof(isLastPlace));
                }
                var current = places;
                var tail = content;
                return new LayoutList<T0>(available => {
                    if (tail == null) {
                        return empty.Invoke(available);
                    }
                    isLastPlace[0] = current.Tail == null;
                    var result = tail.Invoke(available);
                    if (result.IsCompleted) {
                        tail = null;
                        return result;
                    }
                    current = current.Tail ?? places;
                    if (result.Tail != null) {
                        tail = result.Tail;
                    }
                    if (result.IsFailed) {
                        result = empty.Invoke(available);
                    }
                    // Example with places [item, P1]: the item's call completes with partial
                    // content; P1's call is last and returns the split so the page can continue.
                    if (!isLastPlace[0]) {
                        return LayoutResults.Complete<T0>(result.Size, result.Body, EndSection.None);
                    }
                    return LayoutResults.Split<T0>(result.Size, result.Body, tail, EndSection.None);
                });
            }
        }

        /// <summary>
        /// Laid-out entry at one split level: body and filler plus its position and size on both
        /// axes.
        /// </summary>
        private struct PositionedEntry<T0> {
            public readonly int Id;
            public readonly T0 Body;
            public readonly T0 Filler;
            public readonly int Position;
            public readonly int Size;
            public readonly int Position2;
            public readonly int Size2;
            public readonly string PlaceHolder;
            public readonly bool IsRepeatable;
            public PositionedEntry(T0 body, T0 filler, int position, int size, int position2, int size2, string placeholder, int id, bool isRepeatable) {
                Id = id;
                Body = body;
                Filler = filler;
                Position = position;
                Size = size;
                Position2 = position2;
                Size2 = size2;
                PlaceHolder = placeholder;
                IsRepeatable = isRepeatable;
            }
        }

        /// <summary>
        /// Identifies the fixed page, the content group index and the defined page; ToString gives
        /// the owner's name after an at sign.
        /// </summary>
        public sealed class ContentRange : ContentRangeBase, IFixedPageLayoutRange, IContentRange {
            public ContentRange(IReportItem item, int groupIndex, IDefinedPage page) {
                Owner = item;
                GroupIndex = groupIndex;
                Page = page;
            }
            public IReportItem Owner { get; private set; }
            public int GroupIndex { get; private set; }
            public IDefinedPage Page { get; private set; }
            public override string ToString() {
                return "@" + Owner.Name;
            }
        }
    }
}
