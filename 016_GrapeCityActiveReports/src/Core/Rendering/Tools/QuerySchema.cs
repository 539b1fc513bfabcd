using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.Rendering.Tools
{
    /// <summary>
    /// The fields a query gives, in order.
    /// </summary>
    internal sealed class QuerySchema
    {
        public QuerySchema(IList<SchemaField> fields)
        {
            Fields = fields;
        }

        public IList<SchemaField> Fields { get; }
    }
}
