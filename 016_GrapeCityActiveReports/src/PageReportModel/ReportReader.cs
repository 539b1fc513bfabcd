/*
 * Turns the XML of a report template into the Report object tree. Read takes the root and hands
 * each part to a reader for sections, parameters, data sets, bodies and page sections. Items go
 * through ReadItems and ReadItem, which recurse into rectangles, lists, fixed pages, table and
 * tablix cells, and charts. The small helpers at the end all accept a null element and give null,
 * an empty sequence or a default, so a missing part of the template reads as a default instead of
 * failing. Bad text can still throw: an unknown length unit, an unknown explicit paper
 * orientation, or image data that is not Base64.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Reads the XML of an .rdlx template into a <see cref="Report"/>. Elements are matched by
    /// local name, so any version of the report definition namespace reads the same way.
    /// </summary>
    internal static class ReportReader
    {
        public static Report Read(XDocument document)
        {
            var root = document.Root;
            // Only the root's local name is checked, so the namespace may be any.
            if (root == null || root.Name.LocalName != "Report")
                throw new FormatException("The template has no Report element.");
            // Body is always set, because ReadBody of a missing element gives an empty body. The
            // page header and footer stay null when the template has none.
            var report = new Report
            {
                Name = (string)root.Attribute("Name"),
                Description = Text(root, "Description"),
                Language = Expression(root, "Language"),
                Width = Size(root, "Width"),
                PageWidth = Size(root, "PageWidth"),
                PageHeight = Size(root, "PageHeight"),
                LeftMargin = Size(root, "LeftMargin"),
                RightMargin = Size(root, "RightMargin"),
                TopMargin = Size(root, "TopMargin"),
                BottomMargin = Size(root, "BottomMargin"),
                Body = ReadBody(Child(root, "Body")),
                PageHeader = ReadPageSection(Child(root, "PageHeader")),
                PageFooter = ReadPageSection(Child(root, "PageFooter")),
            };
            // Runs after the initializer because it needs the page size just read, and the
            // initializer cannot refer to the report it is building.
            report.PaperOrientation = Orientation(root, report.PageWidth, report.PageHeight);
            report.ReportSections.AddRange(Children(root, "ReportSections", "ReportSection").Select(ReadSection));
            report.ReportParameters.AddRange(Children(root, "ReportParameters", "ReportParameter").Select(ReadParameter));
            report.DataSources.AddRange(Children(root, "DataSources", "DataSource").Select(e => new DataSource
            {
                Name = (string)e.Attribute("Name"),
                ConnectionProperties = new ConnectionProperties
                {
                    DataProvider = Text(Child(e, "ConnectionProperties"), "DataProvider"),
                    ConnectString = Text(Child(e, "ConnectionProperties"), "ConnectString") ?? string.Empty
                }
            }));
            report.DataSets.AddRange(Children(root, "DataSets", "DataSet").Select(ReadDataSet));
            // A later image with the same name replaces an earlier one. A missing ImageData gives
            // an empty byte array, while data that is not Base64 throws FormatException.
            foreach (var image in Children(root, "EmbeddedImages", "EmbeddedImage"))
                report.EmbeddedImages[(string)image.Attribute("Name")] = new KeyValuePair<string, byte[]>(Text(image, "MIMEType"), Convert.FromBase64String(Text(image, "ImageData") ?? string.Empty));
            return report;
        }

        private static ReportSection ReadSection(XElement e)
        {
            // Page may be null. Every helper below accepts that, so a section without a Page
            // element gets undefined sizes and no page header or footer.
            var page = Child(e, "Page");
            var section = new ReportSection
            {
                Body = ReadBody(Child(e, "Body")),
                Width = Size(e, "Width"),
                Page = new ReportSectionPage
                {
                    PageWidth = Size(page, "PageWidth"),
                    PageHeight = Size(page, "PageHeight"),
                    LeftMargin = Size(page, "LeftMargin"),
                    RightMargin = Size(page, "RightMargin"),
                    TopMargin = Size(page, "TopMargin"),
                    BottomMargin = Size(page, "BottomMargin"),
                    PageHeader = ReadPageSection(Child(page, "PageHeader")),
                    PageFooter = ReadPageSection(Child(page, "PageFooter")),
                }
            };
            // Orientation is set after the page sizes are read, because it falls back on comparing
            // them.
            section.Page.PaperOrientation = Orientation(page, section.Page.PageWidth, section.Page.PageHeight);
            return section;
        }

        private static ReportParameter ReadParameter(XElement e)
        {
            var parameter = new ReportParameter
            {
                Name = (string)e.Attribute("Name"),
                DataType = Text(e, "DataType"),
                Prompt = Text(e, "Prompt"),
                MultiValue = Flag(e, "MultiValue", false),
            };
            // Each default value keeps its element's raw text as an expression; a parameter
            // without DefaultValue gets an empty list.
            parameter.DefaultValue.Values.AddRange(Children(Child(e, "DefaultValue"), "Values", "Value").Select(v => new ExpressionInfo(v.Value)));
            return parameter;
        }

        private static DataSet ReadDataSet(XElement e)
        {
            var query = Child(e, "Query");
            var dataSet = new DataSet
            {
                Name = (string)e.Attribute("Name"),
                Query = new Query
                {
                    DataSourceName = Text(query, "DataSourceName"),
                    CommandText = Text(query, "CommandText") ?? string.Empty
                }
            };
            dataSet.Fields.AddRange(Children(e, "Fields", "Field").Select(f => new Field
            {
                Name = (string)f.Attribute("Name"),
                DataField = Text(f, "DataField"),
                Value = Expression(f, "Value")
            }));
            return dataSet;
        }

        private static Body ReadBody(XElement e)
        {
            // With a null element the height is undefined and the item list is empty, so callers
            // always get a Body.
            var body = new Body { Height = Size(e, "Height") };
            body.ReportItems.AddRange(ReadItems(Child(e, "ReportItems")));
            return body;
        }

        private static PageSection ReadPageSection(XElement e)
        {
            // Null stays null, so an absent page header or footer can be told apart from an empty
            // one.
            if (e == null)
                return null;
            var section = new PageSection
            {
                Height = Size(e, "Height"),
                PrintOnFirstPage = Flag(e, "PrintOnFirstPage", true),
                PrintOnLastPage = Flag(e, "PrintOnLastPage", true),
            };
            section.ReportItems.AddRange(ReadItems(Child(e, "ReportItems")));
            return section;
        }

        /// <summary>
        /// ReadItems is a lazy iterator. AddRange at each call site runs it at once, and children
        /// of kinds ReadItem does not know are dropped.
        /// </summary>
        private static IEnumerable<ReportItem> ReadItems(XElement container)
        {
            if (container == null)
                yield break;
            foreach (var e in container.Elements())
            {
                var item = ReadItem(e);
                if (item != null)
                    yield return item;
            }
        }

        // Items of kinds this reader does not know are skipped.
        private static ReportItem ReadItem(XElement e)
        {
            ReportItem item;
            switch (e.Name.LocalName)
            {
                // Both spellings of the text box element are accepted.
                case "Textbox":
                case "TextBox":
                    // A text box without a Value gets the empty expression instead of null.
                    // CanGrow is false unless the template says "true".
                    item = new TextBox { Value = Expression(e, "Value") ?? ExpressionInfo.EmptyString, CanGrow = Flag(e, "CanGrow", false) };
                    break;
                case "Rectangle":
                    var rectangle = new Rectangle();
                    rectangle.ReportItems.AddRange(ReadItems(Child(e, "ReportItems")));
                    item = rectangle;
                    break;
                case "Line":
                    item = new Line();
                    break;
                case "Image":
                    item = new Image { Source = Text(e, "Source"), Value = Expression(e, "Value") ?? ExpressionInfo.EmptyString, MIMEType = Text(e, "MIMEType"), Sizing = Text(e, "Sizing") };
                    break;
                case "Table":
                    item = ReadTable(e);
                    break;
                case "List":
                    var list = new List();
                    list.ReportItems.AddRange(ReadItems(Child(e, "ReportItems")));
                    item = list;
                    break;
                case "Tablix":
                    item = ReadTablix(e);
                    break;
                case "Chart":
                    item = ReadChart(e);
                    break;
                case "FixedPage":
                    var fixedPage = new FixedPage();
                    fixedPage.Pages.AddRange(Children(e, "Pages", "Page").Select(p =>
                    {
                        // Only the margins and items of each page are read here, so Width and
                        // Height stay undefined.
                        var page = new Page { LeftMargin = Size(p, "LeftMargin"), RightMargin = Size(p, "RightMargin"), TopMargin = Size(p, "TopMargin"), BottomMargin = Size(p, "BottomMargin") };
                        page.ReportItems.AddRange(ReadItems(Child(p, "ReportItems")));
                        return page;
                    }));
                    item = fixedPage;
                    break;
                default:
                    return null;
            }
            // These properties are common to every item kind and are applied after the switch.
            // Unknown kinds have already returned null and never reach this point.
            item.Name = (string)e.Attribute("Name");
            item.Top = Size(e, "Top");
            item.Left = Size(e, "Left");
            item.Width = Size(e, "Width");
            item.Height = Size(e, "Height");
            // A ZIndex that is missing or not an integer becomes 0.
            item.ZIndex = int.TryParse(Text(e, "ZIndex"), out var z) ? z : 0;
            item.Bookmark = Expression(e, "Bookmark");
            item.ToolTip = Expression(e, "ToolTip");
            // Label is tried first, then DocumentMapLabel.
            item.Label = Expression(e, "Label") ?? Expression(e, "DocumentMapLabel");
            // ReadStyle never returns null, so every item has a Style even when the template has
            // none.
            item.Style = ReadStyle(Child(e, "Style"));
            var visibility = Child(e, "Visibility");
            // Visibility stays null when the element is absent.
            if (visibility != null)
                item.Visibility = new Visibility { Hidden = Expression(visibility, "Hidden"), ToggleItem = Text(visibility, "ToggleItem") };
            // Only items derived from DataRegion get the data set name.
            if (item is DataRegion region)
                region.DataSetName = Text(e, "DataSetName");
            return item;
        }

        private static Table ReadTable(XElement e)
        {
            var table = new Table();
            table.TableColumns.AddRange(Children(e, "TableColumns", "TableColumn").Select(c => new TableColumn { Width = Size(c, "Width") }));
            table.Header.TableRows.AddRange(ReadRows(Child(e, "Header"), "TableRows", "TableRow", "TableCells", "TableCell"));
            table.Details.TableRows.AddRange(ReadRows(Child(e, "Details"), "TableRows", "TableRow", "TableCells", "TableCell"));
            table.Footer.TableRows.AddRange(ReadRows(Child(e, "Footer"), "TableRows", "TableRow", "TableCells", "TableCell"));
            // The nested Child calls give null when Details or its Grouping is missing, so the
            // detail grouping stays null.
            table.Details.Grouping = ReadGrouping(Child(Child(e, "Details"), "Grouping"));
            foreach (var g in Children(e, "TableGroups", "TableGroup"))
            {
                // A table group always gets a Grouping, an empty one when the template has none.
                var group = new TableGroup { Grouping = ReadGrouping(Child(g, "Grouping")) ?? new Grouping() };
                group.Header.TableRows.AddRange(ReadRows(Child(g, "Header"), "TableRows", "TableRow", "TableCells", "TableCell"));
                group.Footer.TableRows.AddRange(ReadRows(Child(g, "Footer"), "TableRows", "TableRow", "TableCells", "TableCell"));
                table.TableGroups.Add(group);
            }
            return table;
        }

        private static Tablix ReadTablix(XElement e)
        {
            var tablix = new Tablix();
            var body = Child(e, "TablixBody");
            tablix.TablixBody.TablixColumns.AddRange(Children(body, "TablixColumns", "TablixColumn").Select(c => new TableColumn { Width = Size(c, "Width") }));
            tablix.TablixBody.TablixRows.AddRange(ReadRows(body, "TablixRows", "TablixRow", "TablixCells", "TablixCell"));
            tablix.TablixRowHierarchy.TablixMembers.AddRange(ReadMembers(Child(e, "TablixRowHierarchy")));
            tablix.TablixColumnHierarchy.TablixMembers.AddRange(ReadMembers(Child(e, "TablixColumnHierarchy")));
            // Only whether a corner exists is recorded; its contents are not read.
            if (Child(e, "TablixCorner") != null)
                tablix.TablixCorner = new TablixCorner();
            return tablix;
        }

        private static IEnumerable<TablixMember> ReadMembers(XElement parent)
        {
            foreach (var m in Children(parent, "TablixMembers", "TablixMember"))
            {
                // Group is the Name attribute when there is one. A Group element without a name
                // gives an empty string, and no Group element at all gives null.
                var member = new TablixMember { Group = (string)Child(m, "Group")?.Attribute("Name") ?? (Child(m, "Group") != null ? string.Empty : null) };
                // The opposite order from ReadItem: DocumentMapLabel is tried first, then Label.
                member.Label = Expression(Child(m, "Group"), "DocumentMapLabel") ?? Expression(Child(m, "Group"), "Label");
                member.Grouping = ReadGrouping(Child(m, "Group"));
                var header = Child(m, "TablixHeader");
                if (header != null)
                    member.TablixHeader = new TablixHeader { Size = Size(header, "Size") };
                // The nested TablixMembers of this member are read through the same method, so the
                // member tree can be any depth.
                member.TablixMembers.AddRange(ReadMembers(m));
                yield return member;
            }
        }

        // A chart of the classic model: its type, series with their data points, category and series
        // groupings, axes, title, legend and plot area. Values missing from the template keep the model's defaults.
        private static Chart ReadChart(XElement e)
        {
            // Type, Subtype and Palette are set first, because each series below falls back on the
            // chart's Type and Subtype when it has none of its own.
            var chart = new Chart { Type = EnumValue(e, "Type", ChartType.Column), Subtype = EnumValue(e, "Subtype", ChartSubtype.Plain), Palette = EnumValue(e, "Palette", ChartPalette.Default) };
            // PointWidth stays null when it is missing or not an integer.
            chart.PointWidth = int.TryParse(Text(e, "PointWidth"), out var width) ? width : null;
            chart.ChartCustomPaletteColors.AddRange(Children(e, "ChartCustomPaletteColors", "ChartCustomPaletteColor").Select(c => new ExpressionInfo(c.Value)));
            chart.ChartData.AddRange(Children(e, "ChartData", "ChartSeries").Select(s =>
            {
                var series = new ChartSeries { Type = EnumValue(s, "Type", chart.Type), Subtype = EnumValue(s, "Subtype", chart.Subtype), ValueAxisName = Text(s, "ValueAxisName") };
                series.DataPoints.AddRange(Children(s, "DataPoints", "DataPoint").Select(p =>
                {
                    var point = new ChartDataPoint { Style = ReadStyle(Child(p, "Style")), ToolTip = Expression(p, "ToolTip") ?? ExpressionInfo.EmptyString };
                    point.DataValues.AddRange(Children(p, "DataValues", "DataValue").Select(v => new DataValue { Name = Expression(v, "Name"), Value = Expression(v, "Value") }));
                    var label = Child(p, "DataLabel");
                    // A point gets a DataLabel only when its element is present.
                    if (label != null)
                        point.DataLabel = new ChartDataLabel { Visible = Flag(label, "Visible", false), Value = Expression(label, "Value"), Position = EnumValue(label, "Position", DataLabelPosition.Auto) };
                    return point;
                }));
                return series;
            }));
            // ReadChartGroups accepts a missing DynamicCategories or DynamicSeries and gives an
            // empty Grouping with no sorting.
            chart.CategoryGroupings.AddRange(Children(e, "CategoryGroupings", "CategoryGrouping").Select(g => new CategoryGrouping { DynamicCategories = ReadChartGroups(Child(g, "DynamicCategories")) }));
            chart.SeriesGroupings.AddRange(Children(e, "SeriesGroupings", "SeriesGrouping").Select(g => new SeriesGrouping { DynamicSeries = ReadChartGroups(Child(g, "DynamicSeries")) }));
            // The category axis is always created. With no CategoryAxis element, ReadAxis(null)
            // gives all of its defaults.
            chart.CategoryAxis = new ChartAxis { Axis = ReadAxis(Child(Child(e, "CategoryAxis"), "Axis")) };
            // Value axes are direct ValueAxis children of the chart element, not items under a
            // list element as Children expects.
            chart.ChartValueAxes.AddRange(e.Elements().Where(c => c.Name.LocalName == "ValueAxis").Select(a => new ChartAxis { Axis = ReadAxis(Child(a, "Axis")) }));
            // Like the category axis, a value axis the template leaves out has the defaults (the chart's conversion reads the first).
            if (chart.ChartValueAxes.Count == 0)
                chart.ChartValueAxes.Add(new ChartAxis { Axis = ReadAxis(null) });
            // A Title is always created. Without the element the caption is null and the position
            // is Center.
            var title = Child(e, "Title");
            chart.Title = new ChartTitle { Caption = Expression(title, "Caption"), Style = ReadStyle(Child(title, "Style")), Position = EnumValue(title, "Position", ChartTitlePosition.Center) };
            var legend = Child(e, "Legend");
            // A missing legend reads as hidden, laid out in a column, and placed at RightCenter.
            chart.Legend = new Legend { Visible = Flag(legend, "Visible", false), Layout = EnumValue(legend, "Layout", LegendLayout.Column), Position = EnumValue(legend, "Position", LegendPosition.RightCenter), Style = ReadStyle(Child(legend, "Style")) };
            // Only the plot area's Style is read, so SeriesLineStyle keeps the new Style the model
            // gives it.
            chart.PlotArea = new ChartPlotArea { Style = ReadStyle(Child(Child(e, "PlotArea"), "Style")) };
            return chart;
        }

        private static ChartDynamicGroups ReadChartGroups(XElement e)
        {
            var groups = new ChartDynamicGroups { Grouping = ReadGrouping(Child(e, "Grouping")) ?? new Grouping() };
            // A sort without a direction, or with one that does not parse, is ascending.
            groups.Sorting.AddRange(Children(e, "Sorting", "SortBy").Select(s => new SortBy { SortExpression = Expression(s, "SortExpression"), Direction = EnumValue(s, "Direction", SortByDirection.Asc) }));
            return groups;
        }

        /// <summary>
        /// The element may be null. The name comes from a Name attribute, or else a Name child
        /// element. The flags default to false, Location to Min and tick marks to None.
        /// </summary>
        private static Axis ReadAxis(XElement e) => new Axis
        {
            Name = (string)e?.Attribute("Name") ?? Text(e, "Name"),
            Visible = Flag(e, "Visible", false),
            Style = ReadStyle(Child(e, "Style")),
            Title = new ChartAxisTitle { Caption = Expression(Child(e, "Title"), "Caption"), Style = ReadStyle(Child(Child(e, "Title"), "Style")) },
            Location = EnumValue(e, "Location", Axis.AxisLocation.Min),
            LogScale = Flag(e, "LogScale", false),
            Scalar = Flag(e, "Scalar", false),
            Reverse = Flag(e, "Reverse", false),
            Min = Expression(e, "Min"),
            Max = Expression(e, "Max"),
            CrossAt = Expression(e, "CrossAt"),
            MajorInterval = Expression(e, "MajorInterval"),
            MinorInterval = Expression(e, "MinorInterval"),
            MajorTickMarks = EnumValue(e, "MajorTickMarks", TickMarks.None),
            MinorTickMarks = EnumValue(e, "MinorTickMarks", TickMarks.None),
            MajorGridLines = new ChartGridLines { ShowGridLines = Flag(Child(e, "MajorGridLines"), "ShowGridLines", false), Style = ReadStyle(Child(Child(e, "MajorGridLines"), "Style")) },
            MinorGridLines = new ChartGridLines { ShowGridLines = Flag(Child(e, "MinorGridLines"), "ShowGridLines", false), Style = ReadStyle(Child(Child(e, "MinorGridLines"), "Style")) },
        };

        // Table cells hold their items in ReportItems; tablix cells in CellContents.
        private static IEnumerable<TableRow> ReadRows(XElement parent, string rowsName, string rowName, string cellsName, string cellName)
        {
            // The element names are passed in so that table and tablix rows share this method. A
            // missing row list gives no rows.
            foreach (var r in Children(parent, rowsName, rowName))
            {
                var row = new TableRow { Height = Size(r, "Height") };
                var visibility = Child(r, "Visibility");
                if (visibility != null)
                    row.Visibility = new Visibility { Hidden = Expression(visibility, "Hidden"), ToggleItem = Text(visibility, "ToggleItem") };
                foreach (var c in Children(r, cellsName, cellName))
                {
                    // A tablix cell keeps its contents in CellContents. A table cell has none, so
                    // the cell itself takes that role.
                    var contents = Child(c, "CellContents") ?? c;
                    // A span that is missing or not an integer counts as 1.
                    var cell = new TableCell { ColSpan = int.TryParse(Text(contents, "ColSpan"), out var span) ? span : 1, RowSpan = int.TryParse(Text(contents, "RowSpan"), out var rowSpan) ? rowSpan : 1 };
                    // Without a ReportItems element, the contents element's own children are read
                    // as items. Children of other kinds, such as ColSpan, become null in ReadItem
                    // and are skipped.
                    cell.ReportItems.AddRange(ReadItems(Child(contents, "ReportItems") ?? contents));
                    row.TableCells.Add(cell);
                }
                yield return row;
            }
        }

        // A table's Grouping or a tablix member's Group: its name, group expressions, parent and filters.
        private static Grouping ReadGrouping(XElement e)
        {
            // Null stays null. Callers that need a grouping add "?? new Grouping()".
            if (e == null)
                return null;
            var grouping = new Grouping { Name = (string)e.Attribute("Name"), Parent = Expression(e, "Parent") };
            grouping.GroupExpressions.AddRange(Children(e, "GroupExpressions", "GroupExpression").Select(x => new ExpressionInfo(x.Value)));
            grouping.Filters.AddRange(Children(e, "Filters", "Filter").Select(f =>
            {
                var filter = new Filter { FilterExpression = Expression(f, "FilterExpression") };
                // The operator is matched case-insensitively. A missing or unknown operator leaves
                // the field's default, Equal, the enum's first member.
                if (Enum.TryParse(Text(f, "Operator"), true, out FilterOperator op))
                    filter.Operator = op;
                filter.FilterValues.AddRange(Children(f, "FilterValues", "FilterValue").Select(v => new ExpressionInfo(v.Value)));
                return filter;
            }));
            return grouping;
        }

        private static Style ReadStyle(XElement e)
        {
            var style = new Style();
            // A missing Style element gives a new Style, so callers never get null. Each property
            // read below stays null when its element is absent.
            if (e == null)
                return style;
            style.StyleName = Expression(e, "StyleName");
            style.Color = Expression(e, "Color");
            style.BackgroundColor = Expression(e, "BackgroundColor");
            style.FontFamily = Expression(e, "FontFamily");
            style.FontSize = Expression(e, "FontSize");
            style.FontStyle = Expression(e, "FontStyle");
            style.FontWeight = Expression(e, "FontWeight");
            style.TextDecoration = Expression(e, "TextDecoration");
            style.TextAlign = Expression(e, "TextAlign");
            style.VerticalAlign = Expression(e, "VerticalAlign");
            style.WrapMode = Expression(e, "WrapMode");
            style.Format = Expression(e, "Format");
            style.WritingMode = Expression(e, "WritingMode");
            style.Language = Expression(e, "Language");
            style.PaddingLeft = Expression(e, "PaddingLeft");
            style.PaddingTop = Expression(e, "PaddingTop");
            style.PaddingRight = Expression(e, "PaddingRight");
            style.PaddingBottom = Expression(e, "PaddingBottom");
            style.BorderStyle = ReadBorder(Child(e, "BorderStyle"));
            style.BorderColor = ReadBorder(Child(e, "BorderColor"));
            style.BorderWidth = ReadBorder(Child(e, "BorderWidth"));
            return style;
        }

        /// <summary>
        /// With a null element all five sides are null.
        /// </summary>
        private static BorderProperties ReadBorder(XElement e) => new BorderProperties
        {
            Default = Expression(e, "Default"),
            Left = Expression(e, "Left"),
            Top = Expression(e, "Top"),
            Right = Expression(e, "Right"),
            Bottom = Expression(e, "Bottom"),
        };

        private static PaperOrientation Orientation(XElement e, Length width, Length height)
        {
            var text = Text(e, "PaperOrientation");
            if (text != null)
                return (PaperOrientation)Enum.Parse(typeof(PaperOrientation), text, true);
            // Without an explicit value the sizes decide: 11in by 8.5in is Landscape. Equal sizes,
            // or two undefined sizes (both zero inches), give Portrait.
            return width.ToInches() > height.ToInches() ? PaperOrientation.Landscape : PaperOrientation.Portrait;
        }

        /// <summary>
        /// Matches by local name only and returns the first match. A null parent gives null, so
        /// calls can be chained safely.
        /// </summary>
        private static XElement Child(XElement e, string name) => e?.Elements().FirstOrDefault(c => c.Name.LocalName == name);

        /// <summary>
        /// Reads the items of one kind under a list element; other children are ignored. A missing
        /// parent or list element gives an empty sequence.
        /// </summary>
        private static IEnumerable<XElement> Children(XElement e, string listName, string itemName) =>
            Child(e, listName)?.Elements().Where(c => c.Name.LocalName == itemName) ?? Enumerable.Empty<XElement>();

        /// <summary>
        /// Value joins all the text inside the element. A missing element gives null, while an
        /// empty one gives "".
        /// </summary>
        private static string Text(XElement e, string name) => Child(e, name)?.Value;

        private static ExpressionInfo Expression(XElement e, string name)
        {
            var text = Text(e, name);
            // Null for a missing element keeps "not set" apart from an empty expression.
            return text == null ? null : new ExpressionInfo(text);
        }

        /// <summary>
        /// Missing text fails TryParse and gives the default. Names match case-insensitively, and
        /// numeric text such as "2" is also accepted as the member with that value.
        /// </summary>
        private static T EnumValue<T>(XElement e, string name, T defaultValue) where T : struct =>
            System.Enum.TryParse(Text(e, name), true, out T value) ? value : defaultValue;

        /// <summary>
        /// A missing element gives Length.Empty, and text with an unknown unit throws
        /// FormatException.
        /// </summary>
        private static Length Size(XElement e, string name) => Length.Parse(Text(e, name));

        private static bool Flag(XElement e, string name, bool defaultValue)
        {
            var text = Text(e, name);
            // Only "true", ignoring case and surrounding spaces, is true. Any other present text,
            // such as "1" or "yes", is false even when the default is true.
            return text == null ? defaultValue : string.Equals(text.Trim(), "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
