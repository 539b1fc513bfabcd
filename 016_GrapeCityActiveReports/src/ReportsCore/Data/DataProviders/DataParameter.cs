using GrapeCity.ActiveReports.Extensibility.Data;

namespace GrapeCity.ActiveReports.ReportsCore.Data.DataProviders
{
  /// <summary>
  /// A placeholder data parameter class to remove reference from RDL DataSource class.
  /// </summary>
  public sealed class DataParameter : IDataParameter
  {
    /// <summary>
    /// No name or value is checked; either may be null.
    /// </summary>
    private string _parameterName;
    private object _value;

    #region IDataParameter Members

    /// <summary>
    /// Parameterless constructor is needed for XML serialization.
    /// </summary>
    public DataParameter()
    {
    }

    /// <summary>
    /// Instantiates <see cref="DataParameter"/> instance using specified parameter name and value.
    /// </summary>
    public DataParameter(string parameterName, object value)
    {
      _parameterName = parameterName;
      _value = value;
    }

    /// <summary>
    /// Gets/sets parameter name.
    /// </summary>
    public string ParameterName
    {
      get { return _parameterName; }
      set { _parameterName = value; }
    }

    /// <summary>
    /// Gets/sets parameter value.
    /// </summary>
    public object Value
    {
      get { return _value; }
      set { _value = value; }
    }

    #endregion
  }
}
