/*
 * Reads the rows of a DataView forward-only and resolves field names into ordinals only on
 * request, since it reports no fields up front. Each name resolved by GetOrdinal is cached and
 * gets a numbered OrdinalMap entry starting at 1. The entry says whether the name is a plain
 * column, a child relation that yields a nested reader, or a column reached through parent
 * relations named in a dotted path. GetValue, GetFieldType, GetName and GetDbDataReader all read
 * that entry. Ordinal -1, which is returned for a table with no columns, gets special handling.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Collections.Generic;
using GrapeCity.BI.Data.DataProviders;
using GrapeCity.BI.Data.DataProviders.DataProviders;
using GrapeCity.BI.Data.DataProviders.DataSet;
using System.Diagnostics;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
  internal sealed class DataSetReader : TextDbDataReader
  {
    private DataTable _dataTable;
    private DataView _dataView;
    private int _currentRowIndex;
    private DataRowView _currentRow;
    private int _recordsCount;
    /// <summary>
    /// Filled only through GetOrdinal; keys run 1, 2, 3 in the order names were resolved.
    /// </summary>
    private IDictionary<int, OrdinalMap> _ordMap = new Dictionary<int, OrdinalMap>();
    /// <summary>
    /// Lets a repeated GetOrdinal return the same ordinal instead of adding another map entry.
    /// </summary>
    private IDictionary<string, int> _nameMap = new Dictionary<string, int>();

    public DataSetReader(DataView dataView)
    {
      if (dataView == null)
        throw new ArgumentNullException(ResourceLoader.LookupResource(645));

      _dataView = dataView;
      _dataTable = dataView.Table;

      // The row count is fixed here, so rows added to the view later are not read.
      _recordsCount = _dataView.Count;
      _currentRowIndex = 0;
    }

    /// <inheritdoc/>
    public override bool Read()
    {
      // _currentRow is set before the index advances, so it always holds the row just read. Before
      // the first Read it is null.
      if (_currentRowIndex == _recordsCount)
        return false;

      _currentRow = _dataView[_currentRowIndex];
      ++_currentRowIndex;

      return true;
    }

    /// <inheritdoc/>
    public override System.Type GetFieldType(int ordinal)
    {
      // -1 is answered with object instead of throwing.
      if (ordinal == -1)
      {
        Trace.TraceInformation(ResourceLoader.LookupResource(670));
        return typeof(object);
      }
      OrdinalMap map;
      if (!_ordMap.TryGetValue(ordinal, out map))
        throw new ArgumentOutOfRangeException(ResourceLoader.LookupResource(705), ResourceLoader.LookupResource(732));

      // A relation field reports IDataReader because its rows are read through GetDbDataReader.
      return map.Kind == OrdinalMapKind.RelationOnly ? typeof(IDataReader) : map.Column.DataType;
    }

    /// <inheritdoc/>
    public override string GetName(int ordinal)
    {
      if (ordinal == -1)
      {
        Trace.TraceInformation(ResourceLoader.LookupResource(736));
        return "";
      }
      OrdinalMap map;
      if (!_ordMap.TryGetValue(ordinal, out map))
        throw new ArgumentOutOfRangeException(ResourceLoader.LookupResource(531), ResourceLoader.LookupResource(558));
      return map.FieldName;
    }

    /// <inheritdoc/>
    public override int GetOrdinal(string name)
    {
      if (name == null)
        throw new ArgumentNullException(ResourceLoader.LookupResource(562));

      // A table with no columns returns -1, and that result is not cached.
      if (_dataView.Table.Columns.Count == 0)
      {
        Trace.TraceInformation(ResourceLoader.LookupResource(588));
        return -1;
      }
      int ord;
      if (_nameMap.TryGetValue(name, out ord))
        return ord;
      int result = GetOrdinalByName(name);
      _nameMap[name] = result;
      return result;
    }

    private int GetOrdinalByName(string name)
    {
      if (_dataTable.Columns.Contains(name))
      {
        var map = new OrdinalMap(OrdinalMapKind.FieldOnly, _dataTable.Columns[name], null, null, name);
        // The new key is Count + 1, so the returned ordinal equals the new Count. Example: with
        // two names already resolved, the next name gets ordinal 3.
        _ordMap[_ordMap.Count + 1] = map;
        return _ordMap.Count;
      }
      if (_dataTable.ChildRelations.Contains(name))
      {
        var map = new OrdinalMap(OrdinalMapKind.RelationOnly, null, null, _dataTable.ChildRelations[name], name);
        _ordMap[_ordMap.Count + 1] = map;
        return _ordMap.Count;
      }
      // A name that is neither a column nor a child relation is treated as a path only if it
      // contains the separator.
      if (name.IndexOf(ResourceLoader.LookupResource(639)) == -1)
        throw new InvalidFieldNameException(ResourceLoader.LookupResource(625));
      if (name.IndexOf(ResourceLoader.LookupResource(639)) > -1)
      {
        string[] paths = name.Split('.');
        // Example: "Orders.Customer.Name" splits into three parts, with a relation array of two
        // slots, one for each step before the column.
        return GetPathToColumn(paths, 0, new DataRelation[paths.Length - 1], _dataTable, name);
      }
      throw new InvalidFieldNameException(ResourceLoader.LookupResource(625));
    }

    /// <summary>
    /// Walks the path from table. Each part that names a parent relation records that relation at
    /// index i and moves on to the parent table, and the last part must be a column. If a part is
    /// not a parent relation, the remaining parts are joined back together and tried as one column
    /// name.
    /// </summary>
    private int GetPathToColumn(string[] paths, int i, DataRelation[] relationsPath, DataTable table, string field)
    {
      string myPath = paths[i];
      // last path item can be a reference to DataColumn
      if (i == paths.Length - 1)
      {
        if (table.Columns.Contains(myPath))
        {
          // Two parts means one relation, which is stored alone; longer paths keep the whole
          // relation array.
          OrdinalMap map = paths.Length == 2
            ? new OrdinalMap(OrdinalMapKind.FieldWithSingleRelation, table.Columns[myPath], null, relationsPath[0], field)
            : new OrdinalMap(OrdinalMapKind.FieldWithNestedRelations, table.Columns[myPath], relationsPath, null, field);
          _ordMap[_ordMap.Count + 1] = map;
          return _ordMap.Count;
        }
        throw new InvalidFieldNameException(ResourceLoader.LookupResource(1427));
      }


      if (table.ParentRelations.Contains(myPath))
      {
        var relation = table.ParentRelations[myPath];
        relationsPath.SetValue(relation, i);
        int next = i + 1;
        return GetPathToColumn(paths, next, relationsPath, relation.ParentTable, field);
      }

      string buildPath = "";
      for (; i < paths.Length; i++)
        buildPath = i == paths.Length - 1
                      ? buildPath + paths[i]
                      : buildPath + paths[i] + ResourceLoader.LookupResource(1461);

      if (table.Columns.Contains(buildPath))
      {
        // Relation slots that were never filled stay null, and GetParentRow stops at the first
        // null slot.
        OrdinalMap map = relationsPath.Length == 2
          ? new OrdinalMap(OrdinalMapKind.FieldWithSingleRelation, table.Columns[buildPath], null, relationsPath[0], field)
          : new OrdinalMap(OrdinalMapKind.FieldWithNestedRelations, table.Columns[buildPath], relationsPath, null, field);
        _ordMap[_ordMap.Count + 1] = map;
        return _ordMap.Count;
      }
      throw new InvalidFieldNameException(ResourceLoader.LookupResource(1463));
    }

    /// <inheritdoc/>
    public override int FieldCount
    {
      get { return 0; }
    }

    /// <inheritdoc/>
    protected override DbDataReader GetDbDataReader(int ordinal)
    {
      if (ordinal == -1)
        throw new InvalidOperationException(ResourceLoader.LookupResource(1299));
      OrdinalMap map;
      if (!_ordMap.TryGetValue(ordinal, out map))
        throw new ArgumentOutOfRangeException(ResourceLoader.LookupResource(1331), ResourceLoader.LookupResource(1358));

      // A relation field returns a reader over the current row's child rows, so Read must have
      // been called first.
      if (map.Kind == OrdinalMapKind.RelationOnly)
        return new DataSetReader(_currentRow.CreateChildView(map.Relation));

      throw new InvalidFieldNameException(ResourceLoader.LookupResource(1362));
    }

    /// <inheritdoc/>
    public override object GetValue(int ordinal)
    {
      if (ordinal == -1)
        throw new InvalidOperationException(ResourceLoader.LookupResource(1203));

      OrdinalMap map;
      if (!_ordMap.TryGetValue(ordinal, out map))
        throw new ArgumentOutOfRangeException(ResourceLoader.LookupResource(1235), ResourceLoader.LookupResource(1262));

      if (map.Kind == OrdinalMapKind.RelationOnly)
        throw new InvalidFieldNameException(ResourceLoader.LookupResource(1266));

      // Plain columns are read from the current row. Columns reached through relations return
      // DBNull when no parent row exists.
      if (map.Kind == OrdinalMapKind.FieldOnly)
        return _currentRow.Row[map.Column];

      if (map.Kind == OrdinalMapKind.FieldWithSingleRelation)
      {
        var parentRow = _currentRow.Row.GetParentRow(map.Relation);
        return parentRow == null ? (object)DBNull.Value : parentRow[map.Column];
      }

      var rw = GetParentRow(_currentRow.Row, map.Relations);
      return rw == null ? (object)DBNull.Value : rw[map.Column];
    }

    /// <summary>
    /// Follows the relations upward from row and stops at the first null slot. Once a parent is
    /// missing, the rest of the walk stays null.
    /// </summary>
    private static DataRow GetParentRow(DataRow row, DataRelation[] relations)
    {
      int i = 0;
      DataRow result = row;
      for (; i < relations.Length; ++i)
      {
        DataRelation relation = relations[i];
        if (relation == null)
          break;
        result = result?.GetParentRow(relation);
      }
      return result;
    }

    /// <inheritdoc/>
    protected override void Dispose(bool disposing)
    {
      // Only references are dropped; the view and table are not disposed here.
      if (disposing)
      {
        _nameMap = null;
        _ordMap = null;
        _dataTable = null;
        _dataView = null;
        _currentRow = null;
      }
    }
  }
}
