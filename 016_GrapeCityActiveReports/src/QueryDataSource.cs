namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// A data source that reads its records with a query, whose "&lt;%Name|Prompt|Default|Type%&gt;" markers are
    /// the report's parameters.
    /// </summary>
    public abstract class QueryDataSource
    {
        /// <summary>The query.</summary>
        public string SQL { get; set; }

        /// <summary>The text the report's parameters are read from.</summary>
        public virtual string ParamQuery => SQL;
    }
}
