/*
 * Opens the CSV reader on a stream chosen per path. Data from the connection's LocateDataSource
 * callback comes first, and HttpSource opens the path only when there is no callback or the
 * callback yields nothing. Located data is kept in _data, so when CanBeCached runs the callback,
 * GetStream later reuses that result. A command creates one reader, and a second execute throws.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;

using GrapeCity.BI.Data.DataProviders;
using GrapeCity.BI.Data.DataProviders.Csv;
using GrapeCity.BI.Data.DataProviders.TextProvidersBase;


namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
  internal sealed class CsvCommand : TextDbCommand, IExDbCommand
  {
    private int _commandTimeout;
    private CsvDataReader _reader;
    private object _data;

    /// <inheritdoc/>
    public override int CommandTimeout
    {
      get { return _commandTimeout; }
      set { _commandTimeout = value; }
    }

    public CsvCommand()
      : this(string.Empty)
    { }

    public CsvCommand(string commandText)
      : this(commandText, null)
    { }

    public CsvCommand(string commandText, CsvConnection connection)
    {
      CommandText = commandText;
      Connection = connection;
    }

    /// <inheritdoc/>
    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
    {
      // _reader is assigned only below, so this guard allows one reader per command instance.
      if (_reader != null)
        throw new InvalidOperationException(ResourceLoader.LookupResource(1855));

      // GetStream is handed over as a callback instead of an opened stream.
      _reader = new CsvDataReader(Connection.ConnectionString, GetStream);
      return _reader;
    }

    private Stream GetStream(string path)
    {
      Func<string, object> locateDataSource = GetLocateDataSource ?? nullData;

      // Data already held in _data, for example from CanBeCached, is reused. Otherwise the locator
      // is asked, and its answer is stored.
      if (_data != null || (_data = locateDataSource(path)) != null)
      {
        // A string is treated as CSV text and encoded as UTF-8. A Stream is returned as it is, and
        // any other type throws UnsupportedData.
        var text = _data as string;
        if (text != null)
          return new MemoryStream(Encoding.UTF8.GetBytes(text));

        var stream = _data as Stream;
        if (stream != null)
          return stream;

        throw CsvProviderErrors.UnsupportedData(_data.GetType().Name);
      }

      if (string.IsNullOrEmpty(path))
        throw CsvProviderErrors.NoPath;

      var request = new RequestInfo(path);
      Stream result;
      try
      {
        // Any failure while opening is wrapped by CannotOpen, and CommandTimeout is passed to the
        // open call.
        result = HttpSource.OpenStream(request, CommandTimeout);
      }
      catch (Exception ex)
      {
        throw CsvProviderErrors.CannotOpen(ex);
      }

      if (result == null)
        throw new InvalidOperationException(ResourceLoader.LookupResource(1691));

      return result;
    }

    private Func<string, object> GetLocateDataSource
    {
      get
      {
        var locator = ((TextDbConnection)Connection).LocateDataSource;
        if (locator == null)
          return null;
        return path =>
        {
          var args = new LocateDataSourceArgs(path, Parameters);
          locator(args);
          // Data passes through only when the handler set hasData; otherwise null signals that
          // there is no data.
          return args.hasData ? args.Data : null;
        };
      }
    }

    private CsvConnection CurrentConnection
    {
      get { return (CsvConnection)Connection; }
    }

    /// <inheritdoc/>
    public bool CanBeCached
    {
      get
      {
        // Runs the locator with the parsed connection path and stores the result in _data. The
        // command is cacheable only when no located data exists.
        if (GetLocateDataSource != null)
          _data = GetLocateDataSource.Invoke(CurrentConnection.ParsedConnectionString.Path);
        return _data == null;
      }
    }
  }
}
