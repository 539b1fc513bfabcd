/*
 * Holds a DataSet or a DataView for the commands this connection creates. The DataSet is either
 * assigned directly or loaded from an XML file named by the connection string. _needDispose
 * records whether the DataSet was loaded here. Close disposes the connection only in that case,
 * and disposal then releases both the DataSet and the view.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Globalization;
using System.Xml;

using GrapeCity.BI.Data.DataProviders;
using GrapeCity.BI.Data.DataProviders.TextProvidersBase;

using DataSetImpl = System.Data.DataSet;


namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
    internal sealed class DataSetConnection : TextDbConnection
    {
    private DataSetImpl _dataSet;
    private DataView _dataView;

    /// <summary>
    /// Set by the XML load and cleared when a non-null DataSet is assigned; Close depends on it.
    /// </summary>
    private bool _needDispose;

    public DataSetImpl SourceDataSet
    {
      get { return _dataSet; }
      set
      {
        // Assigning null leaves the previous flag unchanged.
        _dataSet = value;
        if (_dataSet != null)
          _needDispose = false;
      }
    }

    public DataView SourceDataView
    {
      get { return _dataView; }
      set { _dataView = value; }
    }

    private void LoadDataSetFromXml(string path)
    {
      if (!File.Exists(path))
        throw new FileNotFoundException(ResourceLoader.LookupResource(884), path);

      _dataSet = new DataSetImpl();
      // The invariant culture makes value parsing independent of the machine locale.
      _dataSet.Locale = CultureInfo.InvariantCulture;
      // DTDs are ignored and no resolver is set, so external references in the XML are not
      // resolved.
      var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
      using (var stream = File.OpenRead(path))
      using (var reader = XmlReader.Create(stream, settings))
        _dataSet.ReadXml(reader);
      _needDispose = true;
    }

    /// <inheritdoc/>
    public override void Open()
    {
      // Loads only when no DataSet exists and a connection string is set; otherwise Open does
      // nothing.
      if (_dataSet == null)
      {
        if (!String.IsNullOrEmpty(ConnectionString))
        {
          LoadDataSetFromXml(ConnectionString);
        }
      }
    }

    /// <inheritdoc/>
    public override void Close()
    {
      if (_needDispose)
        Dispose();
    }

    /// <inheritdoc/>
    protected override System.Data.Common.DbCommand CreateDbCommand()
    {
      // Loads on demand so new commands see a DataSet. A preset view or DataSet skips loading.
      if (_dataSet == null && _dataView == null)
      {
        Open();
      }
      return new DataSetCommand(this);
    }

    /// <inheritdoc/>
    public override Int32 ConnectionTimeout 
    {
      get { return 0; }
    }

    /// <inheritdoc/>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (_dataSet != null)
        {
          _dataSet.Dispose();
          _dataSet = null;
        }
        if (_dataView != null)
        {
          _dataView.Dispose();
          _dataView = null;
        }
        GC.SuppressFinalize(this);
      }
    }
  }
}
