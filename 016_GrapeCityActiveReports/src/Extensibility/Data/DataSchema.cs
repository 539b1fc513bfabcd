using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Data.SchemaModel;

namespace GrapeCity.ActiveReports.Extensibility.Data
{
    /// <summary>
    /// The schema of a data source: its tables and the foreign keys between them.
    /// </summary>
    public sealed class DataSchema
    {
        public DataSchema(IEnumerable<Table> tables, IEnumerable<ForeignKey> relations)
        {
            Tables = tables.ToList();
            Relations = relations.ToList();
        }

        public IReadOnlyList<Table> Tables { get; }

        public IReadOnlyList<ForeignKey> Relations { get; }
    }
}
