namespace GrapeCity.ActiveReports.Extensibility.Data
{
    /// <summary>
    /// A named value handed to a data provider's query.
    /// </summary>
    public interface IDataParameter
    {
        string ParameterName { get; set; }

        object Value { get; set; }
    }
}
