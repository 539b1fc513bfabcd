/*
 * Records how one reader ordinal resolves: its kind, the column to read, and either one relation
 * or an array of relations to follow, plus the requested field name. Which of column, relation and
 * relations are set depends on the kind, and the unused ones stay null.
 */
using System.Data;
using GrapeCity.BI.Data.DataProviders.DataSet;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
  internal struct OrdinalMap
  {
    private readonly OrdinalMapKind _ordinalMapKind;
    private readonly DataColumn _dataColumn;
    private readonly DataRelation[] _dataRelations;
    private readonly DataRelation _dataRelation;
    private readonly string _name;

    public OrdinalMap(OrdinalMapKind ordinalMapKind, DataColumn dataColumn, DataRelation[] dataRelations, DataRelation dataRelation, string name)
    {
      _ordinalMapKind = ordinalMapKind;
      _dataColumn = dataColumn;
      _dataRelations = dataRelations;
      _dataRelation = dataRelation;
      _name = name;
    }

    public OrdinalMapKind Kind { get { return _ordinalMapKind; } }

    public DataRelation Relation { get { return _dataRelation; } }

    public DataColumn Column { get { return _dataColumn; } }

    public DataRelation[] Relations { get { return _dataRelations; } }

    public string FieldName { get { return _name; } }
  }
}
