using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Extensibility.Data.SchemaModel
{
    /// <summary>
    /// A relation from columns of a source table to a target table (to its given columns, or to
    /// its key when none are given).
    /// </summary>
    public sealed class ForeignKey
    {
        public ForeignKey(Table source, Table target, IEnumerable<Column> sourceColumns)
            : this(source, target, sourceColumns, Enumerable.Empty<Column>())
        {
        }

        public ForeignKey(Table source, Table target, IEnumerable<Column> sourceColumns, IEnumerable<Column> targetColumns)
        {
            Source = source;
            Target = target;
            SourceColumns = sourceColumns.ToList();
            TargetColumns = targetColumns.ToList();
        }

        public Table Source { get; }

        public Table Target { get; }

        public IReadOnlyList<Column> SourceColumns { get; }

        public IReadOnlyList<Column> TargetColumns { get; }
    }
}
