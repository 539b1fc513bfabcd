using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A data set: the query that fills it and its fields.
    /// </summary>
    public class DataSet
    {
        public string Name { get; set; }

        public Query Query { get; set; } = new Query();

        public List<Field> Fields { get; } = new List<Field>();
    }
}
