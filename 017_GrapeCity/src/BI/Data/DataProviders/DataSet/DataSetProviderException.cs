using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.Serialization;

using GrapeCity.BI.Data.DataProviders;
using GrapeCity.ActiveReports.Core.DataProviders;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.DataSet
{
  /// <summary>
  /// Exception of DataSetDataProvider
  /// </summary>
  [Serializable]
  public sealed class DataSetProviderException:DataException
  {

    /// <summary>
    /// ErrorCode for DataSetProviderException
    /// </summary>
    public enum ErrorCodes
    {
      /// <summary>
      /// No data and no locate datasource event handler set.
      /// </summary>
      DataSetProviderNoDataNoLocateDataSource,

      /// <summary>
      /// Source DataSet did not contain data.
      /// </summary>
      DataSetProviderNoData,

      /// <summary>
      /// Source DataSet contains many tables and main table did not specified in the Source property of DataSet.
      /// </summary>
      DataSetProviderNotSpecifiedMainTable
    }

    /// <summary>
    /// ErrorCode
    /// </summary>
    public ErrorCodes ErrorCode
    {
      // The code is stored as text in the exception's Data dictionary, so it survives
      // serialization and is parsed back to the enum on read.
      get { return (ErrorCodes)Enum.Parse(typeof(ErrorCodes), Data[ResourceLoader.LookupResource(1044)].ToString()); }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public DataSetProviderException() { }

    private DataSetProviderException(ErrorCodes errCode, string message)
      : base(message)
    {
      Data[ResourceLoader.LookupResource(1070)] = errCode.ToString();
    }

    private DataSetProviderException(ErrorCodes errCode, string message, Exception innerException)
      : base(message, innerException)
    {
      Data[ResourceLoader.LookupResource(1080)] = errCode.ToString();
    }

    private DataSetProviderException(SerializationInfo info, StreamingContext context)
      : base(info, context) { }

    #region Internal exceptions

    /// <summary>
    /// Each access builds a new exception instance, so it can be thrown repeatedly without sharing
    /// stack state.
    /// </summary>
    internal static Exception NoDataNoLocateException
    {
      get
      {
        return new DataSetProviderException(ErrorCodes.DataSetProviderNoDataNoLocateDataSource,
                                            Resources.DataSetProviderNoDataNoLocateDataSource);
      }
    }

    /// <summary>
    /// Source DataSet did not contain data.
    /// </summary>
    internal static Exception NoDataException 
    {
      get
      {
        return new DataSetProviderException(ErrorCodes.DataSetProviderNoData,
                                            Resources.DataSetProviderNoData);
      }
    }

    /// <summary>
    /// Source DataSet contains many tables and main table did not specified in the Source property of DataSet.
    /// </summary>
    internal static Exception NotSpecifiedMainTableException
    {
      get
      {
        return new DataSetProviderException(ErrorCodes.DataSetProviderNotSpecifiedMainTable,
                                            Resources.DataSetProviderNotSpecifiedMainTable);
      }
    }
    #endregion Internal exceptions
  }
}
