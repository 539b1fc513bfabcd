/*
 * Serves rows from a DataSet, DataTable or DataView as a DataSetReader. The source is picked at
 * execute time. It is either a view preset on the connection, the DataSet held by the connection,
 * or, when the connection has no DataSet, the data returned by the LocateDataSource callback. The
 * command text names the source table and may carry sort and filter settings. Execute parses them
 * into _sourceTable, _sort and _filter while no table is set, and applies them to a view.
 */
using System;
using System.Diagnostics;

using System.Data;
using System.Data.Common;
using GrapeCity.BI.Data.DataProviders.TextProvidersBase;
using GrapeCity.BI.Data.DataProviders;
using GrapeCity.BI.Data.DataProviders.DataSet;


namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
    internal sealed class DataSetCommand : TextDbCommand, IExDbCommand
  {
    private bool _disposed;
    private System.Data.DataSet _dataSet = null;
    private DataView _dataView;
    /// <summary>
    /// When true, the connection's view is returned unchanged, with no parsing, sort or filter.
    /// </summary>
    private bool _dataSetFromView;

    private string _command = "";
    private string _sourceTable = "";
    private string _sort = "";
    private string _filter = "";

    /// <param name="connection">DataSetConnection</param>
    public DataSetCommand(DataSetConnection connection)
    {
      if (connection == null)
        throw new ArgumentNullException(ResourceLoader.LookupResource(899));
      DbConnection = connection;

      _dataSet = connection.SourceDataSet;
      _dataView = connection.SourceDataView;

      if (_dataView != null)
      {
        _dataSetFromView = true;
      }
    }

    /// <inheritdoc/>
    public override string CommandText
    {
      get { return _command; }
      set
      {
        // Null is stored as empty text, so later string calls never see null.
        if (value == null)
          value = "";
        
        _command = value;
      }
    }

    /// <summary>
    /// The text before the start marker is the table name, and the part between the start and end
    /// markers holds the settings. Without a start marker, the whole text is the table name. A
    /// missing end marker gives end == -1, which is below start, so it throws like an end marker
    /// placed before the start.
    /// </summary>
    private void SpiltCommands(string command)
    {
      if (command.IndexOf(ResourceLoader.LookupResource(926)) == -1)
        _sourceTable = command;

      int start = command.IndexOf(ResourceLoader.LookupResource(926));
      int end = command.IndexOf(ResourceLoader.LookupResource(934));

      if (start == -1)
      {
        _sourceTable = command;
        return;
      }
      if (end < start)
        throw new InvalidOperationException(ResourceLoader.LookupResource(966) + command + ResourceLoader.LookupResource(788));

      _sourceTable = command.Substring(0, start);

      string sort_filter = command.Substring(start + 1, end - (start + 1));
      // Settings are separated by ';' and handled by SpiltSecondCommands.
      string[] props = sort_filter.Split(';');

      if (props.Length != 0)
      {
        SpiltSecondCommands(props);
      }
      else
      {
        if (sort_filter.ToLower(System.Globalization.CultureInfo.InvariantCulture)
          .IndexOf(ResourceLoader.LookupResource(790)) > -1)
          ifSpiltSort(sort_filter);
        else if (sort_filter.ToLower(System.Globalization.CultureInfo.InvariantCulture)
          .IndexOf(ResourceLoader.LookupResource(811)) > -1)
          ifSpiltFilter(sort_filter);
      }
    }
    /// <summary>
    /// Drops the first five characters and removes a resource marker; what remains becomes the
    /// DataView sort expression.
    /// </summary>
    private void ifSpiltSort(string command)
    {
      _sort = command.Remove(0, 5).Replace(ResourceLoader.LookupResource(802), "");
    }
    /// <summary>
    /// Drops the first seven characters and removes a resource marker; what remains becomes the
    /// RowFilter expression.
    /// </summary>
    private void ifSpiltFilter(string command)
    {
      _filter = command.Remove(0, 7).Replace(ResourceLoader.LookupResource(804), "");
    }

    /// <summary>
    /// Each part is checked case-insensitively for a sort marker or a filter marker. A later part
    /// of the same kind overwrites an earlier one.
    /// </summary>
    private void SpiltSecondCommands(string[] commands)
    {
      for (int i = 0; i < commands.Length; i++)
      {
        string command_i = commands[i];
        if (command_i.ToLower(System.Globalization.CultureInfo.InvariantCulture)
          .IndexOf(ResourceLoader.LookupResource(806)) > -1)
          ifSpiltSort(command_i);

        else if (command_i.ToLower(System.Globalization.CultureInfo.InvariantCulture)
          .IndexOf(ResourceLoader.LookupResource(827)) > -1)
          ifSpiltFilter(command_i);
      }
    }

    /// <summary>
    /// _dataView is replaced, so the reader created after this call reads the new view.
    /// </summary>
    private void UpdateDataView(DataTable dataTable)
    {
      // This uses a new view of the table, so the sort and filter applied here do not apply
      // to other users of the table.
      _dataView = new DataView(dataTable);
      UpdateDataView(_dataView);
    }

    /// <summary>
    /// An empty sort or filter leaves the view's current setting as it is.
    /// </summary>
    private void UpdateDataView(DataView dataView)
    {
      if (_sort.Length > 0)
        dataView.Sort = _sort;

      if (_filter.Length > 0)
        dataView.RowFilter = _filter;
    }

    /// <inheritdoc/>
    protected override DbDataReader ExecuteDbDataReader(CommandBehavior sequential)
    {
      if (_disposed)
        throw new InvalidOperationException(ResourceLoader.LookupResource(818));

      // If there is a view, return view as reader
      if (!_dataSetFromView)
      {
        // The text is parsed only while no source table is set, so a later execute reuses the
        // earlier result.
        if (String.IsNullOrEmpty(_sourceTable))
          SpiltCommands(_command);

        // The connection has no DataSet, so data must come from the locator. Only a DataTable, a
        // DataView, or a DataSet with exactly one table is accepted. Anything else, including
        // null, throws NoDataException.
        if (IsLocateDataSourceAttached)
        {
          var locateDataSourceFunc = GetLocateDataSource;

          if (locateDataSourceFunc == null)
            throw DataSetProviderException.NoDataNoLocateException;

          var data = locateDataSourceFunc();

          if (data is DataTable)
          {
            var dataTable = data as DataTable;
            UpdateDataView(dataTable);
            return new DataSetReader(_dataView);
          }
          if (data is DataView)
          {
            var dataView = data as DataView;
            UpdateDataView(dataView);
            // A located view gets the sort and filter applied to itself, while tables always get a
            // new view.
            return new DataSetReader(dataView);
          }
          if (data is System.Data.DataSet)
          {
            var dataSet = data as System.Data.DataSet;
            if (dataSet.Tables.Count == 1)
            {
              UpdateDataView(dataSet.Tables[0]);
              return new DataSetReader(_dataView);
            }
          }

          throw DataSetProviderException.NoDataException;
        }

        // With several tables, a table name is required. With exactly one table, that table is
        // read whatever name the text gives.
        if (_dataSet.Tables.Count > 1 && _sourceTable.Length == 0)
          throw DataSetProviderException.NotSpecifiedMainTableException;

        if (_dataSet.Tables.Count == 1)
        {
          UpdateDataView(_dataSet.Tables[0]);
          return new DataSetReader(_dataView);
        }

        // An unknown table name only logs a warning and returns an empty reader.
        if (!_dataSet.Tables.Contains(_sourceTable))
        {
          Trace.TraceWarning(ResourceLoader.LookupResource(860) + _sourceTable + ResourceLoader.LookupResource(852));
          return new DataSetReader(new DataView(new DataTable()));
        }
        
        {
          UpdateDataView(_dataSet.Tables[_sourceTable]);
          return new DataSetReader(_dataView);
        }
        
      }

      return new DataSetReader(_dataView);
    }

    /// <returns>String</returns>
    public string GetCommandText()
    {
      return _command;
    }

    /// <inheritdoc/>
    protected override void Dispose(bool disposing)
    {
      // Marks the command disposed and drops its DataSet reference. The DataSet itself is disposed
      // by the connection, not here.
      if (disposing)
      {
        _disposed = true;
        _dataSet = null;
      }
    }

    /// <summary>
    /// The locator path is used whenever the connection supplied no DataSet.
    /// </summary>
    private bool IsLocateDataSourceAttached => _dataSet == null;

    private Func<object> GetLocateDataSource
    {
      get
      {
        var locateAction = ((DataSetConnection)Connection).LocateDataSource;
        if (locateAction == null)
          return null;
        return () =>
        {
          // The command text is passed to the handler as the path.
          var a = new LocateDataSourceArgs(CommandText, Parameters);
          locateAction(a);
          return a.hasData ? a.Data : null;
        };
      }
    }

    /// <inheritdoc/>
    public bool CanBeCached
    {
      // A command is cacheable only while it reads a held DataSet, not data from the locator.
      get { return !IsLocateDataSourceAttached; }
    }
  }
}
