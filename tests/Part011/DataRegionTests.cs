/*
 * Builds runtime tables and tablixes from the Regions template over in-memory Sales rows. Rows
 * turns the data into one engine scope per row plus an outer report scope. Table pairs the
 * template's only table with those scopes through a table program. Tablix builds a small tablix in
 * code, lets a test alter it and then does the same. Values reads each cell's first text item and
 * turns decimals into ints, so expected arrays can use int literals. The tests check grouping,
 * recursive details, frozen areas, filler rows, cell aggregation, header level sizes, member
 * removal and toggled visibility.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix;
using GrapeCity.ActiveReports.Layout;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.ActiveReports.Rendering.Data;
using GrapeCity.Enterprise.Data.Expressions;
using Xunit;
using RuntimeTable = GrapeCity.ActiveReports.Rendering.Components.Table.Table;
using RuntimeTablix = GrapeCity.ActiveReports.ReportsCore.Rendering.Components.Tablix.Tablix;
using TableProgram = GrapeCity.ActiveReports.Rendering.Components.Table.TableProgram;

namespace Tests.Part011
{
	// The table and tablix of a page report as rendered (part 011's Table.cs and Tablix.cs) over rows laid out by the engine.
	public class DataRegionTests
	{
		internal static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Part011", "Regions.rdlx");

		// (Region, Item, Amount, Parent) rows of the data set "Sales", as row scopes of the engine, and the report's scope.
		internal static (IReadOnlyList<IExpressionScope> rows, IExpressionScope outer) Rows(PageReport report, params object[][] rows)
		{
			var table = new DataTable();
			foreach (var column in new[] { "Region", "Item", "Amount", "Parent" })
				table.Columns.Add(column, column == "Amount" ? typeof(int) : typeof(string));
			foreach (var row in rows)
				table.Rows.Add(row);
			var document = new PageDocument(report);
			// The table is handed over whenever the document asks for a data source.
			document.LocateDataSource += (sender, args) => args.Data = table;
			var layout = document.Layout;
			var set = layout.GetRows("Sales");
			// The outer scope has no row set and index -1; it stands for the report rather than
			// any row.
			return (Enumerable.Range(0, set.Count).Select(i => (IExpressionScope)new DataScope(layout, set, i)).ToList(), new DataScope(layout, null, -1));
		}

		internal static RuntimeTable Table(PageReport report, params object[][] rows)
		{
			var definition = (GrapeCity.ActiveReports.PageReportModel.Table)report.Report.Body.ReportItems.Single();
			var program = new TableProgram(new ReportRenderingContext(), definition);
			var (scopes, outer) = Rows(report, rows);
			return new RuntimeTable(program, new DataRegionScope(definition.Name, scopes, outer, program.Levels, program.Content));
		}

		/// <summary>
		/// Decimal results, such as sums, become ints here.
		/// </summary>
		internal static object[] Values(ITableRow row) => row.Cells.Select(c => ((ITextItem)c.ReportItems.First()).Value).Select(v => v is decimal d ? (object)(int)d : v).ToArray();

		private static readonly object[][] Sales = { new object[] { "North", "A", 1, null }, new object[] { "South", "B", 2, null }, new object[] { "North", "C", 3, null } };

		[Fact]
		public void TableGroupsTakeTheRowsOfEachValueInTheOrderTheyFirstAppear()
		{
			var table = Table(new PageReport(new FileInfo(Template)), Sales);

			var groups = table.TableGroups.ToList();
			// North appears before South, so it comes first; its amounts 1 and 3 sum to 4.
			Assert.Equal(new[] { new object[] { "North", 4 }, new object[] { "South", 2 } }, groups.Select(g => Values(g.Header.Single())));
			Assert.Equal(new object[] { "A", 1, 1 }, Values(groups[0].Details.First().Rows.Single()));
			// Details run group by group, so C follows A before South's B, although B is the
			// second data row.
			Assert.Equal(new[] { "A", "C", "B" }, table.Details.Select(d => Values(d.Rows.Single())[0]));
			// The footer sums all three amounts: 1 + 2 + 3 = 6.
			Assert.Equal(new object[] { "Total", 6 }, Values(table.Footer.Single()));
		}

		[Fact]
		public void RecursiveDetailsFollowTheirParentsAndFlagTheInstancesWithNoChildUnderThem()
		{
			var report = new PageReport(new FileInfo(Template));
			var definition = (GrapeCity.ActiveReports.PageReportModel.Table)report.Report.Body.ReportItems.Single();
			definition.TableGroups.Clear();
			// With the groups cleared, the details alone form a tree: each row is grouped by Item
			// and parented by the item named in Parent.
			definition.Details.Grouping = new Grouping { Name = "Tree", Parent = "=Fields!Parent.Value" };
			definition.Details.Grouping.GroupExpressions.Add("=Fields!Item.Value");

			var table = Table(report, new object[] { "N", "A", 1, null }, new object[] { "N", "C", 2, null }, new object[] { "N", "D", 3, "B" }, new object[] { "N", "B", 4, "A" });

			var details = table.Details.Cast<GrapeCity.ActiveReports.Rendering.Components.Table.DetailItem>().ToList();
			// A and C have no parent and are roots, B hangs under A and D under B. Walking depth
			// first gives A, B, D and then C, and Level counts the depth.
			Assert.Equal(new[] { "A", "B", "D", "C" }, details.Select(d => Values(d.Rows.Single())[0]));
			// Only D and C have no children under them.
			Assert.Equal(new[] { false, false, true, true }, details.Select(d => d.IsLeaf));
			Assert.Equal(new[] { 0, 1, 2, 0 }, details.Select(d => d.Level));
		}

		[Fact]
		public void FrozenRowsAndColumnsStayWithinTheVisibleHeaderRowsAndTheColumns()
		{
			var report = new PageReport(new FileInfo(Template));
			var definition = (GrapeCity.ActiveReports.PageReportModel.Table)report.Report.Body.ReportItems.Single();
			definition.FrozenRows = 3;
			definition.FrozenColumns = 5;

			var table = Table(report, Sales);

			// Requests past the table's size are cut down: 3 frozen rows to the 1 visible header
			// row, and 5 frozen columns to the 3 columns.
			Assert.Equal(1, table.FrozenRows);
			Assert.Equal(3, table.FrozenColumns);
		}

		[Fact]
		public void FillerRowsGoOnNumberingFromTheLastDetailRow()
		{
			var report = new PageReport(new FileInfo(Template));
			((GrapeCity.ActiveReports.PageReportModel.Table)report.Report.Body.ReportItems.Single()).TableGroups.Clear();
			var table = Table(report, Sales);

			// The returned function builds the filler row for an index counted from 0.
			var fill = table.CreateFillRows(null);

			var cells = fill(0).Cells.Select(c => c.ReportItems.Single()).ToList();
			Assert.Equal("#fillerNumberCell", cells[1].Name);
			// After three detail rows the first filler continues at 4 and the next at 5, read here
			// from the number cell's Style.Color.
			Assert.Equal("4", cells[1].Style.Color);
			Assert.Equal("5", fill(1).Cells.ElementAt(1).ReportItems.Single().Style.Color);
		}

		// A tablix over the sales: a header row, then a row per region; a column per item.
		internal static RuntimeTablix Tablix(IReportRenderingContext context, Action<GrapeCity.ActiveReports.PageReportModel.Tablix> change, params object[][] rows)
		{
			var report = new PageReport(new FileInfo(Template));
			var tablix = new GrapeCity.ActiveReports.PageReportModel.Tablix { Name = "Matrix", DataSetName = "Sales" };
			tablix.TablixBody.TablixColumns.Add(new TableColumn { Width = new Length("1in") });
			foreach (var value in new[] { "=Fields!Item.Value", "=Sum(Fields!Amount.Value)" })
			{
				var row = new TableRow { Height = new Length("0.25in") };
				row.TableCells.Add(new TableCell());
				row.TableCells[0].ReportItems.Add(new GrapeCity.ActiveReports.PageReportModel.TextBox { Value = value });
				tablix.TablixBody.TablixRows.Add(row);
			}
			// The first row member has no grouping and gives the static header row; the second
			// gives a row per region.
			tablix.TablixRowHierarchy.TablixMembers.Add(new TablixMember());
			tablix.TablixRowHierarchy.TablixMembers.Add(new TablixMember { Grouping = new Grouping { Name = "Region", GroupExpressions = { "=Fields!Region.Value" } } });
			tablix.TablixColumnHierarchy.TablixMembers.Add(new TablixMember { Grouping = new Grouping { Name = "Item", GroupExpressions = { "=Fields!Item.Value" } } });
			// A test may change the definition here, before it becomes a runtime tablix.
			change?.Invoke(tablix);
			var (scopes, outer) = Rows(report, rows);
			var program = new ReportItemProgram<ReportItem>(context, tablix, null, null, false);
			return new RuntimeTablix(program, new TablixData(tablix, scopes, outer));
		}

		[Fact]
		public void TablixCellsTakeTheRowsTheirRowAndColumnGroupInstancesShare()
		{
			var tablix = Tablix(new ReportRenderingContext(), null, Sales);

			Assert.Equal(3, tablix.Rows);
			Assert.Equal(3, tablix.Columns);
			// The header row lists the items. Each region row sums only the rows it shares with
			// each item column, so North gets A = 1 and C = 3, and empty intersections sum to 0.
			Assert.Equal(new[] { new object[] { "A", "B", "C" }, new object[] { 1, 0, 3 }, new object[] { 0, 2, 0 } }, tablix.Body.Rows.Select(Values));
		}

		[Fact]
		public void HeaderLevelsAreTheGapsBetweenHeaderEdgesLeavingOutGapsOfATwipOrLess()
		{
			var first = new TablixMember { TablixHeader = new TablixHeader { Size = new Length("1in") } };
			first.TablixMembers.Add(new TablixMember { TablixHeader = new TablixHeader { Size = new Length("1in") } });
			var second = new TablixMember { TablixHeader = new TablixHeader { Size = new Length(1441 / 1440.0, Length.Unit.Inch) } };

			// The nested pair puts header edges at 1440 and 2880 twips, and the second member puts
			// one at 1441. The gaps are 1440, 1 and 1439, and the 1-twip gap is dropped.
			Assert.Equal(new[] { 1440, 1439 }, RuntimeTablix.CollectLevelSizes(new[] { first, second }));
		}

		[Fact]
		public void AMemberWhoseChildrenAreAllFilteredGroupsGoesWhenNoInstanceIsLeft()
		{
			Action<GrapeCity.ActiveReports.PageReportModel.Tablix> filtered = t =>
			{
				var member = new TablixMember();
				var group = new TablixMember { Grouping = new Grouping { Name = "Big", GroupExpressions = { "=Fields!Item.Value" } } };
				// The filtered group is the member's only child, so the member lasts only while
				// the group has an instance.
				group.Grouping.Filters.Add(new Filter { FilterExpression = "=Fields!Amount.Value", Operator = FilterOperator.GreaterThan });
				member.TablixMembers.Add(group);
				t.TablixRowHierarchy.TablixMembers.Clear();
				t.TablixRowHierarchy.TablixMembers.Add(member);
			};

			// With no rows there is no group instance and the member goes; with the sales rows one
			// member remains.
			Assert.Empty(Tablix(new ReportRenderingContext(), filtered).RowHierarchy.MemberCollection);
			Assert.Single(Tablix(new ReportRenderingContext(), filtered, Sales).RowHierarchy.MemberCollection);
		}

		[Fact]
		public void AToggledTablixShowsTheOtherWayThanItsHiddenExpressionSays()
		{
			Action<GrapeCity.ActiveReports.PageReportModel.Tablix> hidden = t => t.Visibility = new Visibility { Hidden = "=True", ToggleItem = "Title" };

			Assert.True(Tablix(new ReportRenderingContext(), hidden, Sales).Hidden);
			// Passing Title to the context reverses the hidden expression, so the tablix shows.
			Assert.False(Tablix(new ReportRenderingContext(new[] { "Title" }), hidden, Sales).Hidden);
		}
	}
}
