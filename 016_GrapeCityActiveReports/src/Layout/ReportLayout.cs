using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Core.Rendering.ReportParameters;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.ReportsCore.Data;
using GrapeCity.Enterprise.Data.Expressions;
using TableLayoutFactory = GrapeCity.ActiveReports.Core.Rendering.Bookmarks.TableLayoutFactory;
using DataRegionScope = GrapeCity.ActiveReports.Rendering.Data.DataRegionScope;
using ReportItemInstance = GrapeCity.ActiveReports.Rendering.Components.ReportItemInstance;
using ReportRenderingContext = GrapeCity.ActiveReports.Rendering.Components.ReportRenderingContext;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// A report laid out into pages, in the plainest way: items keep their template positions and
    /// sizes, but a text box that can grow is as high as its text measured with its font; a list
    /// repeats its items per data row; a table or tablix takes its rows from part 011's rendered region
    /// (its groups by value, in the region's order) and pushes the items below it
    /// down; a band (an item, or a row of a table) that does not fit in what is left of the body
    /// goes to the next page; the page header and footer are placed on every page. A fixed page
    /// gives one output page per page of its definition (per data row when it has a data set).
    /// Expressions are evaluated when the renderers read them, so the page number and the total
    /// pages are known.
    /// </summary>
    internal sealed class ReportLayout : ILayoutTree
    {
        private readonly PageDocument _document;
        private readonly List<LayoutPage> _pages = new List<LayoutPage>();
        private readonly Dictionary<string, DataSetRows> _rows = new Dictionary<string, DataSetRows>(StringComparer.OrdinalIgnoreCase);

        private ReportLayout(PageDocument document)
        {
            _document = document;
        }

        private Report Report => _document.PageReport.Report;

        public string ReportName => _document.PageReport.ReportName;

        public string BaseDirectory => _document.PageReport.BaseDirectory;

        public DateTime ExecutionTime { get; } = DateTime.Now;

        /// <summary>An image embedded in the template: its MIME type and bytes; null bytes when there is none of that name.</summary>
        public KeyValuePair<string, byte[]> GetEmbeddedImage(string name) =>
            name != null && Report.EmbeddedImages.TryGetValue(name, out var image) ? image : default;

        public IReadOnlyList<LayoutPage> Pages => _pages;

        public int PageCount => _pages.Count;

        public ILayoutPage this[int pageIndex] => _pages[pageIndex];

        private LayoutMetadata _metadata;

        /// <summary>The document map and bookmarks, gathered from the laid-out pages when first asked for.</summary>
        public IMetadataDictionary MetadataDictionary => _metadata ?? (_metadata = LayoutMetadata.Build(_pages, Report));

        public static ReportLayout Build(PageDocument document)
        {
            var layout = new ReportLayout(document);
            var report = layout.Report;
            if (report.ReportSections.Count > 0)
            {
                foreach (var section in report.ReportSections)
                {
                    var page = section.Page;
                    layout.LayOutSection(section.Body, new PageGeometry(page.PageWidth, page.PageHeight, page.PaperOrientation, page.LeftMargin, page.TopMargin, page.RightMargin, page.BottomMargin), page.PageHeader, page.PageFooter);
                }
            }
            else
            {
                layout.LayOutSection(report.Body, new PageGeometry(report.PageWidth, report.PageHeight, report.PaperOrientation, report.LeftMargin, report.TopMargin, report.RightMargin, report.BottomMargin), report.PageHeader, report.PageFooter);
            }
            return layout;
        }

        /// <summary>The rows of the report's first data set: what fields outside a data region read.</summary>
        public DataSetRows DefaultRows => Report.DataSets.Count > 0 ? GetRows(Report.DataSets[0].Name) : null;

        /// <summary>The rows of a data set, asked for once per layout.</summary>
        public DataSetRows GetRows(string dataSetName)
        {
            if (string.IsNullOrEmpty(dataSetName))
                return DefaultRows;
            if (!_rows.TryGetValue(dataSetName, out var rows))
            {
                var definition = Report.DataSets.FirstOrDefault(d => string.Equals(d.Name, dataSetName, StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidOperationException("The report has no data set " + dataSetName);
                var located = _document.OnLocateDataSource(definition);
                rows = new DataSetRows(definition, ReadDataSource(definition, located) ?? located);
                _rows.Add(dataSetName, rows);
            }
            return rows;
        }

        /// <summary>
        /// The data of a data set that no handler gave: its query run on the template's own data
        /// source, through the data provider the source names: those of the report's configuration,
        /// else the built-in ones. The provider's connection adapter sets the connection string, so
        /// a file it names is found beside the template. Null when there is no such provider.
        /// Data a handler gave goes to the provider's connection when its adapter takes a locator
        /// (the query then picks from it: an object's member, a data set's table); else null.
        /// </summary>
        private System.Data.DataTable ReadDataSource(PageReportModel.DataSet dataSet, object located)
        {
            var source = Report.DataSources.FirstOrDefault(s => string.Equals(s.Name, dataSet.Query.DataSourceName, StringComparison.OrdinalIgnoreCase));
            if (source == null)
                return null;
            var pageReport = _document.PageReport;
            var providers = new CustomDataProvidersFactory(new ReportingConfiguration(pageReport.ConfigurationProvider ?? new DefaultConfigurationProvider()).DataProviders);
            var providerName = source.ConnectionProperties.DataProvider;
            var factory = providers.GetFactory(providerName);
            if (factory == null)
                return null;
            var adapter = providers.GetAdapter(providerName);
            var scope = new DataScope(this, null, -1);
            using (var connection = factory.CreateConnection())
            {
                if (located != null && !(adapter is IDbConnectionAdapterWithDataSource withData && withData.SetDataSourceLocator(connection, args => args.Data = located)))
                    return null;
                var connectionString = Convert.ToString(source.ConnectionProperties.ConnectString.Evaluate(scope), CultureInfo.InvariantCulture);
                if (adapter != null && adapter.IsSetConnectionStringSupported)
                {
                    adapter.SetConnectionString(connection, connectionString, new DbConnectionAdapterContext(pageReport.ResourceLocator));
                }
                else
                    connection.ConnectionString = connectionString;
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = Convert.ToString(dataSet.Query.CommandText.Evaluate(scope), CultureInfo.InvariantCulture);
                    using (var reader = command.ExecuteReader())
                        return DataSetRows.FromReader(reader, dataSet);
                }
            }
        }

        /// <summary>
        /// A parameter's value: the one the document was given, else its default values converted
        /// to its data type (all of them for a multi-value parameter, else the first, or null).
        /// </summary>
        public object GetParameterValue(string name)
        {
            if (_document.Parameters.TryGetValue(name, out var given))
                return given;
            var parameter = Report.ReportParameters.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? throw new InvalidOperationException("The report has no parameter " + name);
            return ParametersHelper.DefaultValue(parameter, new DataScope(this, null, -1));
        }

        private void LayOutSection(Body body, PageGeometry geometry, PageSection header, PageSection footer)
        {
            var first = _pages.Count;
            var headerHeight = header?.Height.ToTwips() ?? 0;
            var footerHeight = footer?.Height.ToTwips() ?? 0;
            var fixedPage = body.ReportItems.OfType<FixedPage>().FirstOrDefault();
            if (fixedPage != null)
                LayOutFixedPage(fixedPage, geometry, headerHeight, footerHeight);
            else
                Paginate(Bands(body), geometry, headerHeight, footerHeight);
            if (_pages.Count == first)
                NewPage(geometry, headerHeight, footerHeight);

            var last = _pages.Count - 1;
            for (var i = first; i <= last; i++)
            {
                var scope = new DataScope(this, null, -1);
                if (header != null && (i != first || header.PrintOnFirstPage) && (i != last || header.PrintOnLastPage))
                    foreach (var item in header.ReportItems)
                        Place(_pages[i].Header, item, item.Left.ToTwips(), item.Top.ToTwips(), item.Width.ToTwips(), item.Height.ToTwips(), scope);
                if (footer != null && (i != first || footer.PrintOnFirstPage) && (i != last || footer.PrintOnLastPage))
                    foreach (var item in footer.ReportItems)
                        Place(_pages[i].Footer, item, item.Left.ToTwips(), item.Top.ToTwips(), item.Width.ToTwips(), item.Height.ToTwips(), scope);
            }
        }

        private void LayOutFixedPage(FixedPage fixedPage, PageGeometry geometry, float headerHeight, float footerHeight)
        {
            var rows = string.IsNullOrEmpty(fixedPage.DataSetName) ? null : GetRows(fixedPage.DataSetName);
            var copies = rows == null ? 1 : Math.Max(rows.Count, 1);
            for (var row = 0; row < copies; row++)
            {
                var scope = new DataScope(this, rows, rows == null ? -1 : row);
                foreach (var definition in fixedPage.Pages)
                {
                    var page = NewPage(geometry.WithMargins(definition), headerHeight, footerHeight);
                    foreach (var item in definition.ReportItems)
                        Place(page.BodyArea, item, item.Left.ToTwips(), item.Top.ToTwips(), item.Width.ToTwips(), item.Height.ToTwips(), scope);
                }
            }
        }

        private LayoutPage NewPage(PageGeometry geometry, float headerHeight, float footerHeight)
        {
            var page = new LayoutPage(_pages.Count + 1, geometry, headerHeight, footerHeight);
            _pages.Add(page);
            return page;
        }

        /// <summary>
        /// Places bands from the top of the body down: a band that would cross the bottom of the
        /// body starts the next page, and every band after it moves down by as much.
        /// </summary>
        private void Paginate(IEnumerable<Band> bands, PageGeometry geometry, float headerHeight, float footerHeight)
        {
            var bodyHeight = geometry.BodyHeight(headerHeight, footerHeight);
            var first = _pages.Count;
            float pushedDown = 0;
            foreach (var band in bands.OrderBy(b => b.Top))
            {
                var y = band.Top + pushedDown;
                var pageIndex = (int)(y / bodyHeight);
                var top = y - pageIndex * bodyHeight;
                if (top + band.Height > bodyHeight + 0.5f && top > 0.5f)
                {
                    pushedDown += bodyHeight - top;
                    pageIndex++;
                    top = 0;
                }
                while (_pages.Count <= first + pageIndex)
                    NewPage(geometry, headerHeight, footerHeight);
                foreach (var placement in band.Placements)
                    Place(_pages[first + pageIndex].BodyArea, placement.Item, placement.Left, top + placement.Top, placement.Width, placement.Height, placement.Scope);
            }
        }

        /// <summary>
        /// The bands of a body: one per item, one per row of a table or tablix. Items below an item
        /// that grew (a data region with its rows, a text box that can grow with its text) move
        /// down by as much as it grew past its template height.
        /// </summary>
        private List<Band> Bands(Body body)
        {
            var bodyScope = new DataScope(this, null, -1);
            var itemBands = body.ReportItems.ToDictionary(i => i, i => i is PageReportModel.Table || i is Tablix || i is PageReportModel.List
                ? RegionRows((DataRegion)i)
                : new List<Band> { ItemBand(i, i.Left.ToTwips(), i.Width.ToTwips(), i.Height.ToTwips(), bodyScope) });
            var bands = new List<Band>();
            foreach (var item in body.ReportItems)
            {
                var shift = itemBands.Where(r => r.Key != item && r.Key.Top.ToTwips() + r.Key.Height.ToTwips() <= item.Top.ToTwips() + 0.5f)
                    .Sum(r => r.Value.Sum(b => b.Height) - r.Key.Height.ToTwips());
                var top = item.Top.ToTwips() + shift;
                foreach (var band in itemBands[item])
                {
                    bands.Add(new Band(top, band.Height, band.Placements));
                    top += band.Height;
                }
            }
            return bands;
        }

        // One item as a band at 0: a text box that can grow is as high as its text needs.
        private static Band ItemBand(ReportItem item, float left, float width, float height, DataScope scope)
        {
            if (item is PageReportModel.TextBox textBox && textBox.CanGrow)
                height = Math.Max(height, TextMeasurer.Height(textBox, scope, width));
            return new Band(0, height, new List<Placement> { new Placement(item, left, 0, width, height, scope) });
        }

        /// <summary>The rows of a table, tablix or list, top to bottom, each as a band at 0.</summary>
        private List<Band> RegionRows(DataRegion region)
        {
            var rows = GetRows(region.DataSetName);
            var regionScope = new DataScope(this, rows, -1);
            var rowScopes = Enumerable.Range(0, rows?.Count ?? 0).Select(i => new DataScope(this, rows, i)).ToList();
            var result = new List<Band>();
            if (region is PageReportModel.List list)
            {
                // The list's items, at their places inside the list, once per row.
                foreach (var scope in rowScopes)
                    result.Add(new Band(0, list.Height.ToTwips(), list.ReportItems
                        .Select(i => new Placement(i, list.Left.ToTwips() + i.Left.ToTwips(), i.Top.ToTwips(), i.Width.ToTwips(), i.Height.ToTwips(), scope)).ToList()));
            }
            else
            {
                // A table or tablix as part 011 renders it over the rows of its data set: groups by value,
                // each instance's rows in the order the rendered region gives, hidden rows left out.
                var outer = new DataScope(this, null, -1);
                var rendered = ReportItemInstance.Create(new ReportRenderingContext(), region,
                    new DataRegionScope(null, outer.GetRows(null).ToList(), outer, null, null));
                var (bandRows, columns) = rendered is ITable table
                    ? (TableLayoutFactory.BodyRows(table).Concat(table.Footer.Where(r => !r.Hidden)), table.Columns)
                    : (((ITablix)rendered).Body.Rows.Where(r => !r.Hidden), ((ITablix)rendered).Body.Columns);
                var widths = columns.Select(c => c.Width.ToTwips()).ToList();
                result.AddRange(bandRows.Select(r => RowBand(r, widths, region.Left.ToTwips())));
            }
            return result;
        }

        // Each cell's item fills the cell: the columns it spans, the row's height, in the cell's own
        // scope; the row grows with the text of cells that can grow.
        private Band RowBand(ITableRow row, IList<float> widths, float left)
        {
            var cells = new List<Band>();
            var x = left;
            var column = 0;
            foreach (var cell in row.Cells)
            {
                var width = widths.Skip(column).Take(Math.Max(cell.ColSpan, 1)).Sum();
                if (cell.ReportItems.FirstOrDefault() is ReportItemInstance item)
                    cells.Add(ItemBand(item.Definition, x, width, row.Height.ToTwips(), new DataScope(this, null, -1, (IExpressionScope)item.DataScope)));
                x += width;
                column += Math.Max(cell.ColSpan, 1);
            }
            var height = cells.Select(c => c.Height).DefaultIfEmpty(row.Height.ToTwips()).Max();
            var placements = cells.SelectMany(c => c.Placements).Select(p => new Placement(p.Item, p.Left, 0, p.Width, height, p.Scope)).ToList();
            return new Band(0, height, placements);
        }

        // An item becomes an area of its parent; a rectangle's items become areas inside it.
        private void Place(LayoutArea parent, ReportItem definition, float left, float top, float width, float height, DataScope scope)
        {
            var page = (LayoutPage)parent.Page;
            var area = new LayoutArea(page, parent, RuntimeItem.Create(definition, scope.OnPage(page)), definition.Name, left, top, width, height);
            if (definition is PageReportModel.Rectangle rectangle)
                foreach (var child in rectangle.ReportItems)
                    Place(area, child, child.Left.ToTwips(), child.Top.ToTwips(), child.Width.ToTwips(), child.Height.ToTwips(), scope);
        }

        private sealed class Band
        {
            public Band(float top, float height, List<Placement> placements)
            {
                Top = top;
                Height = height;
                Placements = placements;
            }

            public float Top { get; }

            public float Height { get; }

            public List<Placement> Placements { get; }
        }

        private sealed class Placement
        {
            public Placement(ReportItem item, float left, float top, float width, float height, DataScope scope)
            {
                Item = item;
                Left = left;
                Top = top;
                Width = width;
                Height = height;
                Scope = scope;
            }

            public ReportItem Item { get; }

            public float Left { get; }

            public float Top { get; }

            public float Width { get; }

            public float Height { get; }

            public DataScope Scope { get; }
        }
    }
}
