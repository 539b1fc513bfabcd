/*
 * Builds the render-time view of a report table from its definition: header and footer row sets,
 * nested group levels, detail items and column cells, mostly produced lazily from data scope
 * members. TableGroups starts group creation at level 0 from the table's own scope. Details reads
 * the table scope directly when there are no groups, and otherwise gathers the details of each
 * group. To pad a page with blank lines, CreateFillRows takes the last full-width detail row as a
 * template, reads the RowNumber values of the last real detail row, and yields hollow rows whose
 * evaluation context continues those numbers. Hollow cells, items and scopes carry no data values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering.Bookmarks;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.Enterprise.Data.DataEngine;
using GrapeCity.Enterprise.Data.DataEngine.ExpressionEvaluation;
using GrapeCity.Enterprise.Data.DataEngine.Interfaces;
using GrapeCity.Enterprise.Data.Expressions;
using GrapeCity.Enterprise.Data.Expressions.Evaluation;
using GrapeCity.Enterprise.Data.Expressions.Tools;
using IEvaluationContext = GrapeCity.ActiveReports.Core.Rendering.IEvaluationContext;
using IPropertyBag = GrapeCity.ActiveReports.Extensibility.Rendering.IPropertyBag;
using DataElementOutput = GrapeCity.ActiveReports.Extensibility.Rendering.Components.DataElementOutput;
using Content = GrapeCity.Enterprise.Data.DataEngine.Def.Content;

namespace GrapeCity.ActiveReports.Rendering.Components.Table
{
  internal sealed partial class Table : DataRegion, ITableRenderItem, ITable
  {
    /// <summary>
    /// Column cache, built once on the first Columns read when the program supplies no columns,
    /// then reused.
    /// </summary>
    IItemCollection<ITableColumn> _columns;

    public Table(TableProgram program, IDataScopeInternal dataScope)
      : base(program, dataScope)
    {
    }

    TableProgram MyProgram => (TableProgram)Program;

    public new PageReportModel.Table Definition => (PageReportModel.Table)ReportItemDefinition;

    /// <summary>
    /// A new row set is built on every read, so callers such as FrozenRows and RenderComponents
    /// each get their own instance.
    /// </summary>
    public ITableHeaderFooterRows Header => CreateHeaderFooter(Definition.Header, DataScope);

    public ITableHeaderFooterRows Footer => CreateHeaderFooter(Definition.Footer, DataScope);

    /// <summary>
    /// Each read builds a fresh lazy collection for the outermost group level.
    /// </summary>
    public IItemCollection<ITableGroup> TableGroups => CreateGroups((IDataScopeSource)DataScope, 0);

    /// <summary>
    /// Yields one HeaderFooterRows per member of data at level groupIndex. The nesting ends when
    /// groupIndex reaches the number of defined groups: with two groups, levels 0 and 1 produce
    /// items and level 2 returns an empty collection.
    /// </summary>
    public IItemCollection<ITableGroup> CreateGroups(IDataScopeSource data, int groupIndex)
    {
      var def = Definition;

      // Check that there're any more groups to create.
      if (groupIndex >= def.TableGroups.Count)
        return ItemCollectionExtensions.Empty<ITableGroup>();

      return
        data.GetMembers().Select<IDataScopeMember, ITableGroup>(scope => new HeaderFooterRows(this, groupIndex, scope))
          .ToLazyItemCollection();
    }

    public IItemCollection<ITableDetail> Details
    {
      get
      {
        var groups = TableGroups;
        // Any() may enumerate the lazy group collection. With no groups, details come straight
        // from the table scope.
        if (!groups.Any())
          return CreateDetails((IDataScopeSource)DataScope);

        return groups
          .SelectMany(x => x.Details)
          .ToLazyItemCollection();
      }
    }

    /// <summary>
    /// Returns nothing when there is no details definition or the program hides details statically.
    /// A grouping with a Parent expression walks members in hierarchy order. The flag is true when
    /// no member follows or the next member's ParentLevel is not this member. For members A, A1
    /// (child of A), B, the flags are A false, A1 true, B true.
    /// </summary>
    public IItemCollection<ITableDetail> CreateDetails(IDataScopeSource data)
    {
      var details = Definition.Details;
      if (details == null || MyProgram.DetailsStaticallyHidden)
        return ItemCollectionExtensions.Empty<ITableDetail>();

      if (details.Grouping != null && !details.Grouping.Parent.IsNullOrEmpty())
      {
        return data.GetHierarchyMembers()
          .SelectWithNext<IDataScopeMember, ITableDetail>((scope, nextScope) => new DetailItem(this, details, scope, nextScope == null || !(nextScope.ParentLevel == scope)))
          .ToItemCollection();
      }

      return
        data.GetMembers().Select<IDataScopeMember, ITableDetail>(scope => new DetailItem(this, details, scope, false))
          .ToLazyItemCollection();
    }

    public DataElementOutput DetailDataElementOutput
    {
      get
      {
        // With no details definition the output is NoOutput, whatever DetailDataElementOutput
        // says.
        if (Definition.Details == null)
          return DataElementOutput.NoOutput;
        return RenderTools.ConvertRdlDataElementOutput(Definition.DetailDataElementOutput, Definition);
      }
    }

    public string DetailDataCollectionName
    {
      get
      {
        // A name set explicitly wins. Otherwise a details grouping with at least one expression
        // gives its name plus "_Collection", for example "G1_Collection", and anything else gives
        // "Detail_Collection".
        var dcn = Definition.DetailDataCollectionName;
        if (!string.IsNullOrEmpty(dcn))
          return dcn;

        var details = Definition.Details;
        if (details != null && details.Grouping != null && details.Grouping.GroupExpressions.Count > 0)
        {
          dcn = details.Grouping.Name + "_Collection";
        }
        else
        {
          dcn = "Detail_Collection";
        }

        return dcn;
      }
    }

    public string DetailDataElementName
    {
      get
      {
        // Same fallback as DetailDataCollectionName without the suffix: the grouping name, for
        // example "G1", otherwise "Detail".
        var den = Definition.DetailDataElementName;
        if (!string.IsNullOrEmpty(den))
          return den;

        var details = Definition.Details;
        if (details != null && details.Grouping != null && details.Grouping.GroupExpressions.Count > 0)
        {
          den = details.Grouping.Name;
        }
        else
        {
          den = "Detail";
        }
        return den;
      }
    }

    public bool NewGroupingSection => Definition.Details != null && Definition.Details.Grouping != null && Definition.Details.Grouping.NewSection;

    public IItemCollection<ITableColumn> Columns
    {
      // Columns from the program take priority. Otherwise one TableCellItem per definition column
      // is built and cached in _columns.
      get { return MyProgram.Columns ?? _columns ?? (_columns = Definition.TableColumns.Cast<TableColumn>().Select<TableColumn, ITableColumn>(col => new TableCellItem(this, col, DataScope)).ToItemCollection()); }
    }

    /// <summary>
    /// Fixed at true for every table.
    /// </summary>
    bool ITable.CanGrowHorizontally => true;

    /// <summary>
    /// This property is obsolete. Use RepeatBlankRows instead.
    /// </summary>
    [Obsolete("This property is obsolete. Use RepeatBlankRows instead.")]
    bool ITable.RepeatToFill => Definition.RepeatToFill;

    public RepeatBlankRows RepeatBlankRows => Definition.RepeatBlankRows;

    public bool PreventOrphanedFooter => Definition.PreventOrphanedFooter;

    public override IEnumerable<IRenderComponent> RenderComponents
    {
      get
      {
        // Components come out in order: header cells, then detail items, then footer cells. Header
        // and footer rows are flattened to their cells, while details are yielded whole.
        foreach (var r in Header.Cast<TableRowItem>().SelectMany(row => row.Cells.Cast<IRenderComponent>(), (row, cell) => cell))
          yield return r;

        foreach (var detail in Details)
          yield return detail;

        foreach (var r in Footer.Cast<TableRowItem>().SelectMany(row => row.Cells.Cast<IRenderComponent>(), (row, cell) => cell))
          yield return r;
      }
    }

    /// <summary>
    /// Zip pairs rows and programs by position and stops at the shorter sequence. Both sequences
    /// are lazy, so every enumeration creates new row items and, through CreateRowsPrograms, new
    /// programs.
    /// </summary>
    public IEnumerable<ITableRow> CreateRows(TableRowCollection rows, IEnumerable<TableRowProgram> programs, IDataScopeInternal dataScope)
    {
      return rows.Zip(programs, (row, program) => new TableRowItem(this, row, program, dataScope));
    }

    public IEnumerable<TableRowProgram> CreateRowsPrograms(TableRowCollection rows)
    {
      return rows.Select(x => new TableRowProgram(x, Definition, MyProgram));
    }

    public ITableHeaderFooterRows CreateHeaderFooter(HeaderFooter definition, IDataScopeInternal dataScope)
    {
      var programs = CreateRowsPrograms(definition.TableRows);
      var rows = CreateRows(definition.TableRows, programs, dataScope);
      return new HeaderFooterRowsSet(definition, rows);
    }

    /// <summary>
    /// Capped by the number of visible header rows. FrozenRows 3 with two visible header rows gives
    /// 2.
    /// </summary>
    public int FrozenRows => Math.Min(Definition.FrozenRows, Header.Count(r => !r.Hidden));

    /// <summary>
    /// Capped by the column count. A setting of 5 on a four-column table gives 4.
    /// </summary>
    public int FrozenColumns => Definition.FrozenColumns <= Definition.TableColumns.Count ? Definition.FrozenColumns : Definition.TableColumns.Count;

    public int MaxDetailsPerPage => MyProgram.MaxDetailsPerPage(DataScope);

    public bool PreventOrphanedHeader => Definition.PreventOrphanedHeader;

    /// <summary>
    /// The template is the last details row whose cell ColSpans add up to the column count; with no
    /// such row or no details, null is returned. With group null the search covers the whole table,
    /// otherwise only that group.
    /// </summary>
    public Func<int, ITableRow> CreateFillRows(ITableGroup group)
    {
      var fillRow = Definition.Details?.TableRows.LastOrDefault(d => d.TableCells.Sum(c => c.ColSpan) == Columns.Count);
      if (fillRow == null)
        return null;

      var last = group == null
        ? LastDetailRow(TableGroups, () => Details)
        : LastDetailRow(group.SubGroups, () => group.Details);
      // With no real row to continue from, the empty scope key maps to 0, so the first filler's
      // RowNumber() evaluates to 1.
      var scopedRowNumbers = last == null ? new Dictionary<string, int>{{string.Empty, 0}} : ExtractRowNumberValues(((TableRowItem)last).DataScope);

      Func<IDataScopeInternal, HollowTableRow> fillRowFn = HollowTableRow.Create(fillRow, RenderingContext);
      // The returned function takes a 0-based filler index; index 0 evaluates with offset 1.
      return index => fillRowFn(CreateHollowScope(scopedRowNumbers, index));
    }

    /// <summary>
    /// Layers the row-number override over the table's own evaluation context, with offset index +
    /// 1.
    /// </summary>
    HollowScope CreateHollowScope(IReadOnlyDictionary<string, int> scopedRowNumbers, int index)
    {
      return new HollowScope(new ExpressionContext(DataScope.EvaluationContext, scopedRowNumbers, index + 1));
    }

    /// <summary>
    /// Scans the fields of the last detail row's scope for unqualified RowNumber calls and records
    /// each evaluated value under its scope key.
    /// </summary>
    static IReadOnlyDictionary<string, int> ExtractRowNumberValues(IDataScopeInternal lastDataScope)
    {
      var result = new Dictionary<string, int>();
      foreach (var (expr, i) in lastDataScope.DataContent.Fields.Select((expr, i) => (expr, i)))
      {
        if (expr is FunctionExpressionInfo functionExpr
            && functionExpr.Qualifier == default
            && string.Equals(functionExpr.MethodName, "RowNumber", StringComparison.OrdinalIgnoreCase))
        {
          // Convert.ToInt32 turns a null value into 0 and throws on a value it cannot convert.
          var value = Convert.ToInt32(lastDataScope.GetFieldValue(i));
          // The scope key is the constant string argument, or the empty string when there is no
          // argument or it is not a constant string. Two RowNumber fields with the same key keep
          // the later value.
          var scope = functionExpr.Arguments.Length == 0 ? string.Empty : functionExpr.Arguments[0].EvalConstString() ?? string.Empty;
          result[scope] = value;
        }
      }

      return result;
    }

    /// <summary>
    /// When groups exist, only the result from the last subgroup counts; if that subgroup has no
    /// full-width row, the result is null even when earlier subgroups have one. At the detail level
    /// it takes the last row across all details whose cell ColSpans add up to the column count.
    /// </summary>
    ITableRow LastDetailRow(IItemCollection<ITableGroup> subGroups, Func<IItemCollection<ITableDetail>> detailsFn) =>
      subGroups.Any()
        ? subGroups.Select(s => LastDetailRow(s.SubGroups, () => s.Details))
            .LastOrDefault()
        : detailsFn()
          .SelectMany(d => d.Rows, (d, r) => (d, r))
          .Where(a => a.r.Cells.Sum(c => c.ColSpan) == Columns.Count)
          .Select(a => a.r)
          .LastOrDefault();

    /// <summary>
    /// Filler row with fixed behaviour: never hidden, no toggle, label or action, and it cannot
    /// shrink.
    /// </summary>
    private class HollowTableRow : ITableRow
    {
      /// <summary>
      /// Compiles one ReportItemProgram per template cell, using the first report item with empty
      /// content, and reuses it for every scope the returned function receives. First() throws if a
      /// template cell has no report items.
      /// </summary>
      public static Func<IDataScopeInternal, HollowTableRow> Create(TableRow originalDef, GrapeCity.ActiveReports.Rendering.Components.Interfaces.IReportRenderingContext ctx)
      {
        Func<IDataScopeInternal, ITableCell>[] cellsFns =
          originalDef.TableCells
            .Select(rdlCell => new { rdlCell, originalCellItem = rdlCell.ReportItems.First() })
            .Select(a => new { a, program = new ReportItemProgram<ReportItem>(ctx, a.originalCellItem, Content.Empty, null, true) })
              .Select(a => (Func<IDataScopeInternal, ITableCell>)(dataScope => new HollowCell(a.a.rdlCell,
                new HollowItem(a.a.originalCellItem, ctx, dataScope, a.program))))
            .ToArray();
        // Cells is a lazy Select, so each enumeration builds new cells and items for the given
        // scope.
        return dataScope => new HollowTableRow(cellsFns.Select(fn => fn(dataScope)), originalDef.Height);
      }

      public HollowTableRow(IEnumerable<ITableCell> cells, Length height)
      {
        Cells = cells;
        Height = height;
      }

      public string ToggleItem { get { return null; } }

      public bool Hidden { get { return false; } }

      public string Label { get { return null; } }

      public IAction Action { get { return NoAction.Instance; } }

      public IEnumerable<ITableCell> Cells { get; }

      public Length Height { get; }

      public bool CanShrink { get { return false; } }
    }

    /// <summary>
    /// Copies merge mode and spans from the template cell so filler lines keep the detail row's
    /// layout.
    /// </summary>
    private class HollowCell : ITableCell
    {
      private readonly TableCell _originalDef;
      private readonly IReportItem _item;

      public HollowCell(TableCell originalDef, IReportItem item)
      {
        _originalDef = originalDef;
        _item = item;
      }

      public object GetService(Type serviceType) => null;

      public IEnumerable<IRenderComponent> RenderComponents => Enumerable.Empty<IRenderComponent>();

      public IEnumerable<IReportItem> ReportItems => new[] { _item };

      public MergePolicy AutoMerge => _originalDef.AutoMergeMode;

      public int ColSpan => _originalDef.ColSpan;

      public int RowSpan => _originalDef.RowSpan;
    }

    /// <summary>
    /// Filler text item. Name, ZIndex, style, device and KeepTogether come from the template item;
    /// it has empty geometry, no data output, no bookmark and no action.
    /// </summary>
    public class HollowItem : ITextItem, ITableItemAccess
    {
      private readonly ReportItem _originalDef;
      private readonly GrapeCity.ActiveReports.Rendering.Components.Interfaces.IReportRenderingContext _ctx;
      private readonly IDataScopeInternal _dataScope;
      IStyle _style;

      public HollowItem(ReportItem originalDef, GrapeCity.ActiveReports.Rendering.Components.Interfaces.IReportRenderingContext ctx, IDataScopeInternal dataScope, IReportItemProgram<ReportItem> program)
      {
        _originalDef = originalDef;
        _ctx = ctx;
        _dataScope = dataScope;
        TargetDevice = RomUtils.GetTargetDevice(_originalDef);
        Program = program;
      }

      public object GetService(Type serviceType) => null;

      public IEnumerable<IRenderComponent> RenderComponents => Enumerable.Empty<IRenderComponent>();

      public string Label => null;

      /// <summary>
      /// The template name gets a prefix, so "TextBox1" becomes "#fillerTextBox1".
      /// </summary>
      public string Name => "#filler" + _originalDef.Name;

      public string DataElementName => _originalDef.DataElementName;

      public DataElementOutput DataElementOutput => DataElementOutput.NoOutput;

      public Length Top => Length.Empty;

      public Length Left => Length.Empty;

      public Length Width => Length.Empty;

      public Length Height => Length.Empty;

      public string Bookmark => null;

      public string ToolTip => null;

      public int ZIndex => _originalDef.ZIndex;

      /// <summary>
      /// Created on first read and cached. It is evaluated against this item's scope, so style
      /// expressions see the continued row numbers.
      /// </summary>
      public IStyle Style => _style ?? (_style = _ctx.CreateStyle(Program.Style, _dataScope));

      public bool Hidden => false;

      public IAction Action => NoAction.Instance;

      public string ToggleItem => null;

      public void Initialize(IDataScope dataContext, IPropertyBag properties)
      {
      }

      public ChangeResult OnClick(IReportItem reportItem, int xPosition, int yPosition, string imageMapId, MouseButton button)
      {
        return ChangeResult.None;
      }

      public bool IsDynamicallyHidden => false;

      public string StyleName => (string)_originalDef.Style.StyleName;

      public TargetDeviceKind TargetDevice { get; }

      public bool KeepTogether => _originalDef.KeepTogether;

      public DataElementStyle DataElementStyle { get; }

      public object Value { get; }

      public string ContentValue { get; }

      public IDataScopeInternal DataScope => _dataScope;

      public IReportItemProgram<ReportItem> Program { get; }

      public ReportItem ReportItemDefinition => _originalDef;

      public ReportItemKey ReportItemKey { get; }

      public bool RequiresRenderingServices => Program.RequiresRenderingServices;

      // Fork created to override DataScope
      public HollowItem Fork(IDataScopeInternal dataScope)
      {
        return new HollowItem(_originalDef, _ctx, dataScope, Program);
      }
    }

    /// <summary>
    /// Evaluation context that forwards everything to the wrapped context except RowNumber calls.
    /// </summary>
    private class ExpressionContext : IEvaluationContext
    {
      private readonly IEvaluationContext _globalCtx;
      private readonly IReadOnlyDictionary<string, int> _rowNumbers;
      private readonly int _rowNumber;

      public ExpressionContext(IEvaluationContext globalCtx, IReadOnlyDictionary<string, int> rowNumbers, int rowNumber)
      {
        _globalCtx = globalCtx;
        _rowNumbers = rowNumbers;
        _rowNumber = rowNumber;
      }

      public object GetValue(string name) => _globalCtx.GetValue(name);

      public object Invoke(string name, object[] args)
      {
        if (!string.Equals(name, "RowNumber", StringComparison.OrdinalIgnoreCase))
        {
          return _globalCtx.Invoke(name, args);
        }
        else
        {
          // A missing or null argument selects the empty key; any other argument uses its
          // ToString(). A key not captured from the last real row returns null.
          var scope = args.Length == 0 || args.Length == 1 && args[0] == null ? string.Empty : args[0].ToString();
          if (!_rowNumbers.TryGetValue(scope, out int num))
          {
            return null;
          }

          // Captured value plus offset. If the last real row had RowNumber() = 7, filler index 2
          // (offset 3) gives 10.
          return num + _rowNumber;
        }
      }

      public System.Globalization.CultureInfo Culture => _globalCtx.Culture;

      /// <summary>
      /// The fork keeps the same captured numbers and offset, so forked contexts still continue the
      /// numbering.
      /// </summary>
      public IEvaluationContext Fork(GrapeCity.ActiveReports.Core.Rendering.RenderingContext renderingContext)
        => new ExpressionContext(_globalCtx.Fork(renderingContext), _rowNumbers, _rowNumber);
    }

    /// <summary>
    /// Data scope with no data: no parents, empty content, null for every field, and every
    /// expression counts as valid.
    /// </summary>
    public class HollowScope : IDataScopeInternal
    {
      public HollowScope(IEvaluationContext ctx)
      {
        EvaluationContext = ctx;
      }

      public string Name { get; }

      public IDataScope[] Parents => Array.Empty<IDataScope>();

      public int Id { get; }

      public bool IsValid(ExpressionInfo expression) => true;

      public DataTree<object>.Scope Scope => null;

      public Content DataContent => Content.Empty;

      public object GetFieldValue(int index) => null;

      public IEvaluationContext EvaluationContext { get; }

      public IDataScopeInternal GetRegion(string name) => null;

      /// <summary>
      /// A null expression gives null. Otherwise the expression is evaluated against the supplied
      /// context, so RowNumber goes through the override.
      /// </summary>
      public object Evaluate(ExpressionInfo expr) => expr != null ? expr.Evaluate(EvaluationContext).ToObject() : null;
    }
  }
}
