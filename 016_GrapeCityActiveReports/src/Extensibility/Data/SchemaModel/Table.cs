using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Extensibility.Data.SchemaModel
{
    /// <summary>
    /// A table or view of a data source's schema, with its columns.
    /// </summary>
    public sealed class Table
    {
        public Table(DbName name, TableType type, IEnumerable<Column> columns)
        {
            Name = name;
            TableType = type;
            Columns = columns.ToList();
        }

        public DbName Name { get; }

        public TableType TableType { get; }

        public IReadOnlyList<Column> Columns { get; }
    }
}
