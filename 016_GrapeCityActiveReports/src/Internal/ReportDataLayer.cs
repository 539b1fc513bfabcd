/*
 * Wraps whatever object is assigned as a report's data source in one adapter, so the engine reads
 * every kind of source through one interface. Setting DataSource closes the current adapter and
 * builds a new one from the value's runtime type. It also moves the FetchData subscription from
 * the old adapter to the new one. Callers open the layer, which GetNextRecord also does lazily,
 * advance with GetNextRecord, and read the current record by ordinal or by name. Each adapter
 * counts fetches since Open and sets NoRecordsAvail on the first fetch, and field reads check that
 * flag. GetFields can list columns without reading data by opening and then closing the adapter
 * under a lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Core.Rendering.Tools;
using GrapeCity.ActiveReports.Core.Utilities;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.ReportsCore.Data;
using GrapeCity.Enterprise.Data.Expressions;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Core;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Holds one adapter at a time in _dataImpl and forwards open, close, advance and value reads
	/// to it, adding the lazy open and the FetchData relay on top.
	/// </summary>
	internal sealed class ReportDataLayer : IDisposable
	{
		[Serializable]
		public class DataSetLayerException : Exception
		{
			public string DataMember;

			public DataSetLayerException(string message) : base(message) { }
			/// <summary>
			/// Restores only the base Exception state; the DataMember field is not part of the
			/// serialized data.
			/// </summary>
			protected DataSetLayerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		}

		/// <summary>
		/// Adapter for PageDataSource objects of the XML, JSON and CSV kinds; for any other kind
		/// OnOpen returns false, so the base stays unopened.
		/// </summary>
		private class FileDataLayer : DataLayerBase
		{
			private readonly PageDataSource _dataSource;
			private readonly IParametersProvider _parametersProvider;
			private readonly ResourceLocator _resourceLocator;
			private IDataReader _dataReader;
			private IDbConnection _connToClose;
			/// <summary>
			/// Holds the XML recordset pattern after its parameter references have been resolved by
			/// the parameters provider.
			/// </summary>
			internal string _paramQuery;
			private bool _disposeReader;
			public FileDataLayer(PageDataSource dataSource, IParametersProvider parametersProvider, ReportDataLayer dataLayer, ResourceLocator resourceLocator): base(dataSource, dataLayer)
			{
				_dataSource = dataSource;
				_parametersProvider = parametersProvider;
				_resourceLocator = resourceLocator;
			}

			/// <summary>
			/// Marks the parameter query as custom, then branches on the source kind. XML resolves
			/// parameters in the recordset pattern, installs a resource callback and rewinds, but
			/// registers no fields, so its values are read by name. JSON and CSV move to the first
			/// record, register every column as a field and take the source's reader.
			/// </summary>
			protected override bool OnOpen(string userid, string password)
			{
				_parametersProvider.SetParameterQueryAsCustom();
				if (_dataSource is XMLDataSource xmlDataSource)
				{
					string resolvedRecordsetPattern = _parametersProvider.ParamQueryBuild(xmlDataSource.RecordsetPattern, false);

					xmlDataSource.ProcessedRecordsetPattern = resolvedRecordsetPattern;
					_paramQuery = xmlDataSource.ProcessedRecordsetPattern;

					// Without a locator from the report, a DefaultResourceLocator is used so the
					// XML source can still load data resources.
					var resourceLocator = _resourceLocator ?? new DefaultResourceLocator();
					// The callback looks up each resource name as a Data resource and hands back
					// its Value to the XML source.
					xmlDataSource.ResourceLocator = (r) => resourceLocator.GetResource(new ResourceInfo(r, ResourceType.Data)).Value;
					// Rewinds an XML source left at another position by an earlier pass, so each
					// Open starts from the first record.
					if (xmlDataSource.CurrentPosition != 0)
						xmlDataSource.MoveFirst();
					return true;
				}
				if (_dataSource is JsonDataSource jsonDataSource)
				{
					// JSON resolves parameter references when it needs them, through this
					// callback, rather than once at open.
					jsonDataSource.GetParameterValueFn = (string parameter) => _parametersProvider.ParamQueryBuild(parameter, false);
					JsonDataSource dataSource = jsonDataSource;
					try
					{
						dataSource.MoveFirst(_resourceLocator);
						string[] columns = dataSource.GetColumns();
						foreach (var colm in columns)
						{
							m_fields.Add(colm, true);
						}
						// Ordinals follow the collection's order, so the field at position i reads
						// column i of the source's reader.
						for (int i = 0; i < m_fields.Count; i++)
						{
							Field field = m_fields[i];
							field.type = Field.Type.Default;
							field.ordinal = i;
						}
						_dataReader = dataSource.Reader;
					}
					catch
					{
						dataSource.Dispose();
						throw;
					}
					return true;
				}
				if (_dataSource is CsvDataSource csvDataSource)
				{
					CsvDataSource dataSource = csvDataSource;
					try
					{
						dataSource.MoveFirst(_resourceLocator);
						string[] columns = dataSource.GetColumns();
						foreach (var colm in columns)
						{
							m_fields.Add(colm, true);
						}
						for (int i = 0; i < m_fields.Count; i++)
						{
							Field field = m_fields[i];
							field.type = Field.Type.Default;
							field.ordinal = i;
						}
						_dataReader = dataSource.Reader;
					}
					catch
					{
						dataSource.Dispose();
						throw;
					}
					return true;
				}
				return false;
			}

			/// <summary>
			/// Errors while closing the reader or the connection are swallowed, and both references
			/// are nulled in finally blocks. The XML source is reset, and CSV and JSON sources are
			/// disposed. That is why OnOpen calls MoveFirst again on the next Open.
			/// </summary>
			protected override void OnClose()
			{
				try
				{
					_dataReader?.Close();
					_dataReader?.Dispose();
				}
				catch (Exception)
				{ }
				finally
				{
					_dataReader = null;
				}

				if (_connToClose != null)
				{
					try
					{
						_connToClose.Close();
						_connToClose?.Dispose();
					}
					catch (Exception)
					{ }
					finally
					{
						_connToClose = null;
					}
				}
				if (_dataSource is XMLDataSource xmlDataSource1)
				{
					xmlDataSource1.Reset();
				}
				if (_dataSource is CsvDataSource csvDataSource)
				{
					csvDataSource.Dispose();
				}
				if(_dataSource is JsonDataSource jsonDataSource)
				{
					jsonDataSource.Dispose();
					_dataReader?.Dispose();
					_dataReader = null;
				}
			}

			/// <summary>
			/// Ignores rowIndex and reads column ordinal of the reader's current row, since file
			/// sources are read forward only.
			/// </summary>
			public override object GetFieldValue(int rowIndex, int ordinal)
			{
				return _dataReader.GetValue(ordinal);
			}

			/// <summary>
			/// Releases the reader and connection only while _disposeReader is set, then clears the
			/// flag so a repeated call does nothing.
			/// </summary>
			public override void Dispose()
			{
				if (_disposeReader && _dataReader != null)
				{
					_dataReader.Close();
					_dataReader.Dispose();
					_connToClose?.Close();
					_connToClose?.Dispose();
				}
				_disposeReader = false;
			}

			/// <summary>
			/// Read returns true when no record is available. The counter is bumped after Read, so
			/// Read sees 0 on the first call. For a CSV source with two rows, call 1 reports row 1,
			/// call 2 moves to row 2, and call 3 moves past the end and returns false.
			/// NoRecordsAvail is fixed on the first call, and FetchData handlers may replace the
			/// end-of-data flag.
			/// </summary>
			public override bool GetNextRecord(string userId = null, string password = null)
			{
				bool eof = Read();
				_recordIndex++;
				if (_recordIndex == 1)
				{
					NoRecordsAvail = eof;
				}
				if (!eof)
				{
					m_fields.ResetCachedValues();
				}
				OnRaiseFetchData(ref eof);
				_isEOF = eof;
				return !eof;
			}

			/// <summary>
			/// For XML the first call moves to the first record itself. JSON and CSV are already
			/// positioned there by MoveFirst in OnOpen, so their first call only reports EOF. Any
			/// other source yields a single record: false on the first call, true after it.
			/// </summary>
			private bool Read()
			{
				if (_dataSource is XMLDataSource xmlDataSource)
				{
					if (_recordIndex == 0)
						xmlDataSource.MoveFirst();
					else
						xmlDataSource.MoveNext();

					return xmlDataSource.EOF;
				}
				if (_dataSource is JsonDataSource jsonDataSource)
				{ 
					if (_recordIndex == 0)
						return jsonDataSource.EOF;
					jsonDataSource.MoveNext();
					return jsonDataSource.EOF;
				}
				if (_dataSource is CsvDataSource csvDataSource)
				{
					if (_recordIndex == 0)
						return csvDataSource.EOF;
					csvDataSource.MoveNext(); 
					return csvDataSource.EOF;
				}
				if (_recordIndex == 0)
					return false;

				return true;
			}

			/// <summary>
			/// Looks up a field by name on the current record of the file source. The XML lookup
			/// passes false as its second argument, while the layer's throwException path passes
			/// true. Other kinds return null.
			/// </summary>
			public override object GetFieldValue(string fieldName, bool isOutputformatNull)
			{
				var src = DataSource;
				if (src is XMLDataSource xmlDataSource)
					return xmlDataSource.Field(fieldName, false, isOutputformatNull);
				if(src is CsvDataSource csvDataSource)
					return csvDataSource.Field(fieldName);
				if(src is JsonDataSource jsonDataSource)
					return jsonDataSource.Field(fieldName);

				return null;
			}
		}

		/// <summary>
		/// Forwards each provider call to the report's Parameters collection, or to
		/// ParamQuery.Build with the report, so adapters need no reference to the report.
		/// </summary>
		private class ReportParametersProvider : IParametersProvider
		{
			private readonly SectionReport _report;

			public ReportParametersProvider(SectionReport report)
			{
				_report = report;
			}

			public void SetParameterQueryAsCustom()
			{
				_report.Parameters.SetParameterQueryAsCustom();
			}

			public void ClearQueryCreated()
			{
				_report.Parameters.ClearQueryCreated();
			}

			public bool AtLeastOneQueryCreated()
			{
				return _report.Parameters.AtLeastOneQueryCreated();
			}

			public string ParamQueryBuild(string sql, bool designTime, IDbCommand command)
			{
				return ParamQuery.Build(_report, sql, designTime, command);
			}
		}

		/// <summary>
		/// Contract used by the database and file adapters. SetParameterQueryAsCustom runs at each
		/// open, and AtLeastOneQueryCreated decides whether SQL is rewritten. ParamQueryBuild
		/// resolves parameter references in text and may add values to the given command.
		/// </summary>
		internal interface IParametersProvider
		{
			void SetParameterQueryAsCustom();
			void ClearQueryCreated();
			bool AtLeastOneQueryCreated();
			string ParamQueryBuild(string dataSourceSql, bool designTime, IDbCommand command = null);
		}

		/// <summary>
		/// Template shared by all adapters. Open and Close guard with _isOpened and call OnOpen and
		/// OnClose. Subclasses advance records and return values, and each GetNextRecord override
		/// is expected to raise FetchData.
		/// </summary>
		private abstract class DataLayerBase : IDisposable
		{
			private readonly ReportDataLayer _dataLayer;
			private bool _isOpened;
			protected bool _isEOF;
			/// <summary>
			/// True from Open until the first GetNextRecord finds a row; while true,
			/// GetFieldValue(int) returns null.
			/// </summary>
			internal bool NoRecordsAvail;
			/// <summary>
			/// Number of GetNextRecord calls since Open; indexed adapters treat row _recordIndex -
			/// 1 as current.
			/// </summary>
			protected int _recordIndex;
			/// <summary>
			/// Created on the first Open and kept through Close, so fields found by GetFields' open
			/// and close probe stay readable.
			/// </summary>
			protected FieldCollection m_fields;
			
			public GrapeCity.ActiveReports.Data.FieldCollection Fields => m_fields;

			protected abstract bool OnOpen(string userid, string password);
			protected abstract void OnClose();
			public abstract object GetFieldValue(int rowIndex, int ordinal);
			public abstract bool GetNextRecord(string userId = null, string password = null);

			public DataLayerBase(object dataSource, ReportDataLayer dataLayer)
			{
				_dataLayer = dataLayer;
				DataSource = dataSource;
			}

			public object DataSource { get; }

			public void Close()
			{
				if (_isOpened)
				{
					OnClose();
					_isOpened = false;
				}
			}
			/// <summary>
			/// Resets the per-pass state before OnOpen. Because _isOpened takes OnOpen's result, an
			/// adapter that returns false is tried again by the next Open.
			/// </summary>
			public void Open(string userid, string password)
			{
				if (_isOpened)
					return;

				if (m_fields == null)
					m_fields = new FieldCollection(_dataLayer);

				NoRecordsAvail = true;
				_isEOF = false;
				_recordIndex = 0;
				_isOpened = OnOpen(userid, password);
			}

			/// <summary>
			/// Clamps the row index so reads after the end still return the last row. With 3 rows,
			/// after the 4th fetch _recordIndex is 4 and index 3 becomes 2. Forward-only adapters
			/// report -1 records, so every index clamps to Math.Max(-2, 0) = 0, which they ignore.
			/// </summary>
			public object GetFieldValue(int ordinal)
			{
				if (NoRecordsAvail)
					return null;
				var index = _recordIndex - 1;
				if (index >= RecordsCount)
					index = Math.Max(RecordsCount - 1, 0);
				return GetFieldValue(index, ordinal);
			}

			public virtual void Dispose()
			{
				m_fields = null;
			}

			/// <summary>
			/// -1 means the count is unknown, which is what forward-only adapters leave in place.
			/// </summary>
			public virtual int RecordsCount => -1;
			public virtual bool IsEof => _isEOF;
			public bool IsOpen => _isOpened;
			public virtual object GetFieldValue(string fieldName, bool isOutputformatNull)
			{
				return null;
			}

			/// <summary>
			/// A handler receives the current end-of-data flag and returns the flag the adapter
			/// should use instead.
			/// </summary>
			public event Func<bool, bool> FetchData;

			protected void OnRaiseFetchData(ref bool eof)
			{
				// Copying to a local first means an unsubscribe between the null check and the
				// call cannot leave a null delegate to invoke.
				var handler = FetchData;
				if (handler != null)
				{
					eof = handler(eof);
				}
			}
		}

		/// <summary>
		/// Wraps a caller-supplied IDataReader. OnClose does nothing, so the reader is neither
		/// closed nor disposed by this layer.
		/// </summary>
		private class DataReaderAdapter : DataLayerBase
		{
			private IDataReader _dataReader;
			/// <summary>
			/// Set on the first OnOpen and never cleared, so a later Open skips adding the columns
			/// again.
			/// </summary>
			private bool _isOpened;
			private List<object> _lastRow = new List<object>();

			public DataReaderAdapter(IDataReader dataSource, ReportDataLayer dataLayer) : base(dataSource, dataLayer)
			{
				_dataReader = dataSource;
			}

			protected override bool OnOpen(string userid, string password)
			{
				if (_isOpened)
					return _isOpened;

				var columnList = GetFields(_dataReader);
				for (var i = 0; i < columnList.Count; i++)
				{
					var index = m_fields.Add(columnList[i], true);
					var field = m_fields[index];
					field.type = Field.Type.Default;
					field.ordinal = i;
				}
				_isOpened = true;
				return _isOpened;
			}

			protected override void OnClose()
			{
			}

			/// <summary>
			/// Reads the live reader while records remain; after the end it returns the copy of the
			/// last row read.
			/// </summary>
			public override object GetFieldValue(int rowIndex, int ordinal)
			{
				if (!_isEOF)
					return _dataReader.GetValue(ordinal);
				return _lastRow[ordinal];
			}

			/// <summary>
			/// Once _isEOF is set, Read is no longer called and the end state sticks. Each
			/// successful Read copies the row so GetFieldValue can still serve it after the end.
			/// The first call resets cached values even when it finds no row, and it fixes
			/// NoRecordsAvail.
			/// </summary>
			public override bool GetNextRecord(string userId = null, string password = null)
			{
				bool eof = _isEOF;
				if (!eof)
				{
					eof = !_dataReader.Read();
					_recordIndex++;
					if (!eof)
					{
						/* we need to keep the row from previous record for when there's no more data coming for the SQL connection */
						var values = new object[_dataReader.FieldCount];
						_dataReader.GetValues(values);
						_lastRow = new List<object>((IEnumerable<object>)values);
					}
				}
				if (!eof)
				{
					m_fields.ResetCachedValues();
				}
				if (_recordIndex == 1)
				{
					m_fields.ResetCachedValues();
					NoRecordsAvail = eof;
				}
				OnRaiseFetchData(ref eof);
				_isEOF = eof;
				return !eof;
			}

			/// <summary>
			/// Finds the column by a case-insensitive, invariant match on the schema table's
			/// ColumnName entries and reads that position from the reader. It returns null when
			/// there is no schema, no ColumnName column or no match.
			/// </summary>
			public override object GetFieldValue(string fieldName, bool isOutputformatNull)
			{
				var schemaTable = _dataReader.GetSchemaTable();
				int? nullable = schemaTable?.Columns.IndexOf("ColumnName");
				if (nullable.HasValue && nullable.GetValueOrDefault() != -1)
				{
					for (int index = 0; index < schemaTable.Rows.Count; ++index)
					{
						if (string.Equals(schemaTable.Rows[index][nullable.Value] as string, fieldName, StringComparison.InvariantCultureIgnoreCase))
							return _dataReader.GetValue(index);
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Serves a fixed array of DataRow objects. The collection constructor copies the rows at
		/// construction, so rows added to the table afterwards are not seen.
		/// </summary>
		private class DataRowsAdapter : DataLayerBase
		{
			private DataRow[] _dataRows;

			public DataRowsAdapter(DataRowCollection dataSource, ReportDataLayer dataLayer) : base(dataSource, dataLayer)
			{
				var rows = new DataRow[dataSource.Count];
				dataSource.CopyTo(rows, 0);
				_dataRows = rows;
			}

			public DataRowsAdapter(DataRow[] dataSource, ReportDataLayer dataLayer) : base(dataSource, dataLayer)
			{
				_dataRows = dataSource;
			}

			/// <summary>
			/// Takes columns from the first row's table, so with zero rows no fields are
			/// registered. An existing field with the same name is reused and only its type and
			/// ordinal are reset, so reopening adds no duplicates.
			/// </summary>
			protected override bool OnOpen(string userId, string password)
			{
				var rowCount = _dataRows.Length;
				if (rowCount != 0)
				{
					var columns = _dataRows[0].Table.Columns;
					var colCount = columns.Count;
					for (var i = 0; i < colCount; i++)
					{
						var columnName = columns[i].ColumnName;
						var index = m_fields.IndexOf(columnName);
						if (index == -1)
							index = m_fields.Add(columnName, true);
						Field field = m_fields[index];
						field.type = Field.Type.Default;
						field.ordinal = i;
					}
				}
				return true;
			}

			protected override void OnClose()
			{
			}

			public override void Dispose()
			{
				if (_dataRows != null)
				{
					_dataRows = null;
				}
			}

			/// <summary>
			/// Also the bound checked by GetNextRecord and the clamp limit in the base
			/// GetFieldValue.
			/// </summary>
			public override int RecordsCount => _dataRows.Length;

			public override object GetFieldValue(int rowIndex, int ordinal)
			{
				return _dataRows[rowIndex][ordinal];
			}

			/// <summary>
			/// Decides end of data before bumping the counter. With 2 rows, the calls see 0 and 1
			/// and report rows, and the third sees 2 and reports the end. After each call, row
			/// _recordIndex - 1 is the current one.
			/// </summary>
			public override bool GetNextRecord(string userId = null, string password = null)
			{
				int num = _recordIndex;
				int recordsCount = RecordsCount;
				bool eof = true;
				if (num < recordsCount)
				{
					eof = false;
				}
				_recordIndex++;
				if (_recordIndex == 1)
				{
					NoRecordsAvail = eof;
				}
				if (!eof)
				{
					m_fields.ResetCachedValues();
				}
				OnRaiseFetchData(ref eof);
				_isEOF = eof;
				return !eof;
			}
		}

		/// <summary>
		/// Reads the table named by DataMember. Every access looks the table up again by name, so a
		/// DataMember change made through the layer takes effect on the next read.
		/// </summary>
		private class DataSetAdapter : DataLayerBase
		{
			private DataSet _dataSet;
			public string DataMember;

			public DataSetAdapter(DataSet dataSet, ReportDataLayer dataLayer) : base(dataSet, dataLayer)
			{
				_dataSet = dataSet;
			}

			protected override bool OnOpen(string userid, string password)
			{
				// The table indexer gives null for an unknown name, which becomes a
				// DataSetLayerException carrying that name.
				var dataTable = _dataSet.Tables[DataMember];
				if (dataTable == null)
					throw new DataSetLayerException("Data not found") { DataMember = DataMember };

				var columns = _dataSet.Tables[DataMember].Columns;
				var count = columns.Count;
				for (var i = 0; i < count; i++)
				{
					var columnName = columns[i].ColumnName;
					var index = m_fields.IndexOf(columnName);
					if (index == -1)
						index = m_fields.Add(columnName, true);
					Field field = m_fields[index];
					field.type = Field.Type.Default;
					field.ordinal = i;
				}
				return true;
			}

			protected override void OnClose()
			{
			}

			/// <summary>
			/// Disposes the DataSet itself, whereas the table, view and row adapters only drop
			/// their references.
			/// </summary>
			public override void Dispose()
			{
				_dataSet?.Dispose();
			}

			/// <summary>
			/// Reports the row count of the named table, which GetNextRecord uses as its end bound.
			/// </summary>
			public override int RecordsCount => _dataSet.Tables[DataMember].Rows.Count;

			public override object GetFieldValue(int rowIndex, int ordinal)
			{
				return _dataSet.Tables[DataMember].Rows[rowIndex][ordinal];
			}

			public override bool GetNextRecord(string userId = null, string password = null)
			{
				var num = _recordIndex;
				var recordsCount = RecordsCount;
				var eof = true;
				if (num < recordsCount)
				{
					eof = false;
				}
				_recordIndex++;
				if (_recordIndex == 1)
				{
					NoRecordsAvail = eof;
				}
				if (!eof)
				{
					m_fields.ResetCachedValues();
				}
				OnRaiseFetchData(ref eof);
				_isEOF = eof;
				return !eof;
			}
		}

		/// <summary>
		/// Serves the rows of one DataTable by index, in the order of its Rows collection.
		/// </summary>
		private class DataTableAdapter : DataLayerBase
		{
			private DataTable _dataTable;

			public DataTableAdapter(DataTable dataTable, ReportDataLayer dataLayer) : base(dataTable, dataLayer)
			{
				_dataTable = dataTable;
			}

			/// <summary>
			/// Registers the table's columns, reusing existing fields by name so a reopened table
			/// gives no duplicate fields.
			/// </summary>
			protected override bool OnOpen(string userid, string password)
			{
				var columns = _dataTable.Columns;
				var count = columns.Count;
				for (var i = 0; i < count; i++)
				{
					var columnName = columns[i].ColumnName;
					var index = m_fields.IndexOf(columnName);
					if (index == -1)
						index = m_fields.Add(columnName, true);
					Field field = m_fields[index];
					field.type = Field.Type.Default;
					field.ordinal = i;
				}
				return true;
			}

			protected override void OnClose()
			{
			}

			public override void Dispose()
			{
				if (_dataTable != null)
				{
					_dataTable = null;
				}
			}

			public override int RecordsCount => _dataTable.Rows.Count;

			public override object GetFieldValue(int rowIndex, int ordinal)
			{
				return _dataTable.Rows[rowIndex][ordinal];
			}

			public override bool GetNextRecord(string userId = null, string password = null)
			{
				var num = _recordIndex;
				var recordsCount = RecordsCount;
				var eof = true;
				if (num < recordsCount)
				{
					eof = false;
				}
				_recordIndex++;
				if (_recordIndex == 1)
				{
					NoRecordsAvail = eof;
				}
				if (!eof)
				{
					m_fields.ResetCachedValues();
				}
				OnRaiseFetchData(ref eof);
				_isEOF = eof;
				return !eof;
			}
		}

		/// <summary>
		/// Serves a DataView. Counting and indexing go through the view, so its filter and sort
		/// decide which rows appear and in what order, while the columns come from the underlying
		/// table.
		/// </summary>
		private class DataViewAdapter : DataLayerBase
		{
			private DataView _dataView;

			public DataViewAdapter(DataView dataView, ReportDataLayer dataLayer) : base(dataView, dataLayer)
			{
				_dataView = dataView;
			}

			protected override bool OnOpen(string userId, string passowrd)
			{
				var columns = _dataView.Table.Columns;
				var count = columns.Count;
				for (var i = 0; i < count; i++)
				{
					var columnName = columns[i].ColumnName;
					var index = m_fields.IndexOf(columnName);
					if (index == -1)
						index = m_fields.Add(columnName, true);
					Field field = m_fields[index];
					field.type = Field.Type.Default;
					field.ordinal = i;
				}
				return true;
			}

			protected override void OnClose()
			{
			}

			public override void Dispose()
			{
				if (_dataView != null)
				{
					_dataView = null;
				}
			}

			/// <summary>
			/// The view's Count, so only rows passing the view's current filter are counted.
			/// </summary>
			public override int RecordsCount => _dataView.Count;

			public override object GetFieldValue(int rowIndex, int ordinal)
			{
				// Goes from the view position to the underlying DataRow, then to the column.
				return _dataView[rowIndex].Row[ordinal];
			}

			public override bool GetNextRecord(string userId = null, string password = null)
			{
				var num = _recordIndex;
				var recordsCount = RecordsCount;
				var eof = true;
				if (num < recordsCount)
				{
					eof = false;
				}
				_recordIndex++;
				if (_recordIndex == 1)
				{
					NoRecordsAvail = eof;
				}
				if (!eof)
				{
					m_fields.ResetCachedValues();
				}
				OnRaiseFetchData(ref eof);
				_isEOF = eof;
				return !eof;
			}
		}

		/// <summary>
		/// Opens its own connection for a DbDataSource, runs the command and owns the resulting
		/// reader and connection, closing both on Close. The EXCEL provider is instead read through
		/// an Excel query service.
		/// </summary>
		private class DbDataSourceAdapter : DataLayerBase
		{
			private readonly DbDataSource _dataSource;
			private readonly IParametersProvider _parametersProvider;
			private IDataReader _dataReader;
			private IDbConnection _connToClose;
			private List<object> _lastRow;
			private Func<ResourceLocator> _resourceLocatorFn;
			public DbDataSourceAdapter(DbDataSource dataSource, IParametersProvider parametersProvider, ReportDataLayer dataLayer, Func<ResourceLocator> resourceLocatorFn) : base(dataSource, dataLayer)
			{
				_dataSource = dataSource;
				_parametersProvider = parametersProvider;
				_resourceLocatorFn = resourceLocatorFn;
			}

			/// <summary>
			/// When both the connection string and the SQL are empty, nothing is opened and
			/// _dataReader stays null. GetNextRecord then throws a DataSourceException. Every path
			/// that does not throw returns true.
			/// </summary>
			protected override bool OnOpen(string userid, string password)
			{
				_parametersProvider.SetParameterQueryAsCustom();
				if (_dataSource.ProviderName != "EXCEL")
				{
					if (!string.IsNullOrEmpty(_dataSource.ConnectionString) || !string.IsNullOrEmpty(_dataSource.SQL))
					{
						// CreateConnection may return null, in which case the command is created
						// with a null connection and nothing is opened here.
						var connectionToClose = _dataSource.CreateConnection();
						if (connectionToClose != null)
						{
							try
							{
								// Puts the user id and password into the connection string. A
								// provider that throws NotImplementedException keeps the string
								// its connection already has.
								connectionToClose.ConnectionString = _dataSource.SetCredentials(userid, password);
							}
							catch (NotImplementedException)
							{
							}
							connectionToClose.Open();
						}
						// Kept so OnClose and Dispose can close the connection this adapter
						// opened.
						_connToClose = connectionToClose;
						// When parameter queries have been created the SQL is rewritten with
						// markers of command parameters that hold the values; otherwise the command
						// runs with no explicit text.
						if (_parametersProvider.AtLeastOneQueryCreated())
						{
							var command = ((ICommandDataSource)_dataSource).CreateCommand(null, connectionToClose);
							var sql = _parametersProvider.ParamQueryBuild(_dataSource.SQL, false, command);
							try
							{
								command.CommandText = sql;
								_dataReader = command.ExecuteReader();
							}
							catch (Exception)
							{
								throw;
							}
						}
						else
						{
							// Clears the record of created parameter queries before running the
							// command without rewritten text.
							_parametersProvider.ClearQueryCreated();
							_dataReader = ((ICommandDataSource)_dataSource).CreateCommand(null, connectionToClose).ExecuteReader();
						}

						// Registers the reader's columns in order, and each field's ordinal is its
						// position in the list GetFields returned.
						var columnList = GetFields(_dataReader);
						for (int index = 0; index < columnList.Count; ++index)
						{
							string column = columnList[index];
							var num = m_fields.Add(column, true);
							Field field = m_fields[num];
							field.type = Field.Type.Default;
							field.ordinal = index;
						}
					}
				}
				else
				{
					CreateExcelDataSource(_dataSource, _resourceLocatorFn);
				}
				return true;
			}

			/// <summary>
			/// Swallows close errors and nulls both references in finally blocks, so the next Open
			/// starts from scratch.
			/// </summary>
			protected override void OnClose()
			{
				try
				{
					_dataReader?.Close();
					_dataReader?.Dispose();
				}
				catch (Exception)
				{ }
				finally
				{
					_dataReader = null;
				}

				try
				{
					_connToClose?.Close();
					_connToClose?.Dispose();
				}
				catch (Exception)
				{ }
				finally
				{
					_connToClose = null;
				}
			}

			public override object GetFieldValue(int rowIndex, int ordinal)
			{
				if (!_isEOF)
					return _dataReader.GetValue(ordinal);
				return _lastRow[ordinal];
			}

			/// <summary>
			/// NoInlining keeps this body from being folded into OnOpen, so the types it references
			/// are resolved only when it is actually called.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void CreateExcelDataSource(DbDataSource dbDataSource, Func<ResourceLocator> resourceLocatorFn)
			{
				var exprEvalSrv = (IExpressionEvaluatorService)new ServiceContainer().GetService(typeof(IExpressionEvaluatorService));
				var dataProviders = new ReportingConfiguration(new DefaultConfigurationProvider()).DataProviders;
				// The Excel query service is given the configured data providers and the resource
				// locator current at this moment.
				var cd = new ExcelQueryService(new CustomDataProvidersFactory(dataProviders, null), exprEvalSrv, resourceLocatorFn());
				var cp = new GrapeCity.ActiveReports.PageReportModel.ConnectionProperties
				{
					ConnectString = (ExpressionInfo)dbDataSource.ConnectionString,
					DataProvider = dbDataSource.ProviderName
				};
				var q = new GrapeCity.ActiveReports.PageReportModel.Query
				{
					CommandText = (ExpressionInfo)dbDataSource.CommandText
				};
				// The schema is queried only while no fields exist, so a reopen reuses the fields
				// found the first time, with ordinals in schema order.
				if (m_fields.Count == 0)
				{
					QuerySchema querySchema = cd.GetQuerySchema(cp, q, null);
					var index = 0;
					foreach (SchemaField field in querySchema.Fields)
					{
						var num = m_fields.IndexOf(field.Name);
						if (num == -1)
						{
							num = m_fields.Add(field.Name, true);
						}
						var field1 = m_fields[num];
						field1.type = Field.Type.Default;
						field1.ordinal = index;
						++index;
					}
				}
				_dataReader = cd.GetReader(cp, q, null);
			}

			/// <summary>
			/// Closes and disposes the reader and connection without nulling them.
			/// </summary>
			public override void Dispose()
			{
				_dataReader?.Close();
				_dataReader?.Dispose();
				_connToClose?.Close();
				_connToClose?.Dispose();
			}

			/// <summary>
			/// Same forward-only logic as DataReaderAdapter, except that it throws a
			/// DataSourceException when OnOpen produced no reader.
			/// </summary>
			public override bool GetNextRecord(string userId = null, string password = null)
			{
				bool eof = _isEOF;
				if (!eof)
				{
					IDataReader dataReader = _dataReader;
					if (dataReader == null)
					{
						throw new GrapeCity.ActiveReports.AR.Data.DataSourceException(GrapeCity.ActiveReports.AR.Data.DataSourceException.Codes.General, Resources.DataSourceException);
					}
					eof = !dataReader.Read();
					_recordIndex++;
					if (!eof)
					{
						/* we need to keep the row from previous record for when there's no more data coming for the SQL connection */
						var values = new object[_dataReader.FieldCount];
						_dataReader.GetValues(values);
						_lastRow = new List<object>((IEnumerable<object>)values);
					}
				}
				if (!eof)
				{
					m_fields.ResetCachedValues();
				}
				if (_recordIndex == 1)
				{
					m_fields.ResetCachedValues();
					NoRecordsAvail = eof;
				}
				OnRaiseFetchData(ref eof);
				_isEOF = eof;
				return !eof;
			}

			public override object GetFieldValue(string fieldName, bool isOutputformatNull)
			{
				var schemaTable = _dataReader.GetSchemaTable();
				int? nullable = schemaTable?.Columns.IndexOf("ColumnName");
				if (nullable.HasValue && nullable.GetValueOrDefault() != -1)
				{
					for (int index = 0; index < schemaTable.Rows.Count; ++index)
					{
						if (string.Equals(schemaTable.Rows[index][nullable.Value] as string, fieldName, StringComparison.InvariantCultureIgnoreCase))
							return _dataReader.GetValue(index);
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Serves list data through the DataReader of an IListDataSource, wrapping a plain IList in
		/// a ListDataSource first. The base DataSource holds the list itself.
		/// </summary>
		private class ListDataSourceAdapter : DataLayerBase
		{
			private readonly IListDataSource _listDataSource;
			private readonly IDataReader _dataReader;
			private List<object> _lastRow;

			public ListDataSourceAdapter(IListDataSource dataSource, ReportDataLayer dataLayer) : base(dataSource.List, dataLayer)
			{
				_listDataSource = dataSource;
				_dataReader = _listDataSource.DataReader;
			}

			public ListDataSourceAdapter(IList dataSource, ReportDataLayer dataLayer) : base(dataSource, dataLayer)
			{
				_listDataSource = new ListDataSource(dataSource);
				_dataReader = _listDataSource.DataReader;
			}

			protected override bool OnOpen(string userid, string password)
			{
				var columnList = GetFields(_dataReader);
				for (var index = 0; index < columnList.Count; ++index)
				{
					var column = columnList[index];
					var num = m_fields.Add(column, true);
					Field field = m_fields[num];
					field.type = Field.Type.Default;
					field.ordinal = index;
				}
				return true;
			}

			protected override void OnClose()
			{
			}

			public override object GetFieldValue(int rowIndex, int ordinal)
			{
				if (!_isEOF)
					return _dataReader.GetValue(ordinal);
				return _lastRow[ordinal];
			}

			public override object GetFieldValue(string fieldName, bool isOutputformatNull)
			{
				var schemaTable = _dataReader.GetSchemaTable();
				int? nullable = schemaTable?.Columns.IndexOf("ColumnName");
				if (nullable.HasValue && nullable.GetValueOrDefault() != -1)
				{
					for (int index = 0; index < schemaTable.Rows.Count; ++index)
					{
						if (string.Equals(schemaTable.Rows[index][nullable.Value] as string, fieldName, StringComparison.InvariantCultureIgnoreCase))
							return _dataReader.GetValue(index);
					}
				}
				return null;
			}

			/// <summary>
			/// Reads by name and ordinal straight from the list source;
			/// ReportDataLayer.GetListFieldValue uses it.
			/// </summary>
			public object GetFieldValue(string fieldName, int ordinal)
			{
				return _listDataSource.GetValue(fieldName, ordinal);
			}

			/// <summary>
			/// Asks the list source for a field's ordinal, falling back to 0.
			/// </summary>
			public int GetListOrdinal(string fieldName)
			{
				return _listDataSource?.GetOrdinal(fieldName) ?? 0;
			}

			/// <summary>
			/// Does nothing, so the list source and its reader are not released here.
			/// </summary>
			public override void Dispose()
			{
			}

			/// <summary>
			/// Same forward-only logic as DataReaderAdapter: it copies each row and keeps the end
			/// state once reached.
			/// </summary>
			public override bool GetNextRecord(string userId = null, string password = null)
			{
				bool eof = _isEOF;
				if (!eof)
				{
					eof = !_dataReader.Read();
					_recordIndex++;
					if (!eof)
					{
						/* we need to keep the row from previous record for when there's no more data coming for the SQL connection */
						var values = new object[_dataReader.FieldCount];
						_dataReader.GetValues(values);
						_lastRow = new List<object>((IEnumerable<object>)values);
					}
				}
				if (!eof)
				{
					m_fields.ResetCachedValues();
				}
				if (_recordIndex == 1)
				{
					m_fields.ResetCachedValues();
					NoRecordsAvail = eof;
				}
				OnRaiseFetchData(ref eof);
				_isEOF = eof;
				return !eof;
			}
		}

		/// <summary>
		/// Stands in when there is no usable source. It has no fields, returns null for every value
		/// and yields exactly one record. The first fetch sees a counter of 0 and reports a row
		/// with NoRecordsAvail false, and the second reports the end.
		/// </summary>
		private class EmptyDataAdapter : DataLayerBase
		{
			public EmptyDataAdapter(ReportDataLayer dataLayer) : base(null, dataLayer)
			{
			}

			protected override bool OnOpen(string userid, string password)
			{
				return true;
			}

			protected override void OnClose()
			{
			}

			public override object GetFieldValue(int rowIndex, int ordinal)
			{
				return null;
			}

			public override bool GetNextRecord(string userId = null, string password = null)
			{
				var eof = false;
				if (_recordIndex != 0)
				{
					eof = true;
				}
				_recordIndex++;
				if (_recordIndex == 1)
				{
					NoRecordsAvail = eof;
				}
				if (!eof)
				{
					m_fields.ResetCachedValues();
				}
				OnRaiseFetchData(ref eof);
				_isEOF = eof;
				return !eof;
			}
		}
		/// <summary>
		/// The report's ResourceLocator is read through a lambda when it is needed, so a locator
		/// set on the report after this call is still used.
		/// </summary>
		public static ReportDataLayer CreateForReport(SectionReport report)
		{
			return new ReportDataLayer(new ReportParametersProvider(report),
						  () => report.ResourceLocator);
		}
		/// <summary>
		/// Takes names from the schema table's ColumnName column when the schema has at least
		/// FieldCount rows; otherwise every name is FieldN. For a reader with three columns and no
		/// schema, the list is Field0, Field1, Field2. A repeated name is skipped, so the list can
		/// be shorter than FieldCount.
		/// </summary>
		private static List<string> GetFields(IDataReader dataReader)
		{
			var columnList = new List<string>();
			var fieldCount = dataReader.FieldCount;
			var schemaTable = dataReader.GetSchemaTable();
			var columnNameIndex = -1;
			if (schemaTable != null && schemaTable.Rows.Count >= fieldCount)
				columnNameIndex = schemaTable.Columns.IndexOf("ColumnName");
			for (var index = 0; index < fieldCount; ++index)
			{
				string str;
				if (schemaTable != null && columnNameIndex != -1)
				{
					str = schemaTable.Rows[index][columnNameIndex].ToString();
					if (columnList.IndexOf(str) != -1)
						continue;
					columnList.Add(str);
					continue;
				}
				str = "Field" + index;
				if (columnList.IndexOf(str) != -1)
					continue;
				columnList.Add(str);
			}
			return columnList;
		}

		/// <summary>
		/// Serializes GetFields' open and close probe.
		/// </summary>
		private readonly object _lockObj = new object();
		/// <summary>
		/// Set to an EmptyDataAdapter by the constructor and replaced on every DataSource
		/// assignment.
		/// </summary>
		private DataLayerBase _dataImpl;
		private readonly IParametersProvider _parametersProvider;
		private Func<ResourceLocator> _resourceLocatorFn;
		private bool _disposed;
		/// <summary>
		/// Remembered so a DataSet assigned later gets the same table name.
		/// </summary>
		private string _dataMember;

		/// <summary>
		/// Ctor for <see cref="SectionReport"/> inner native reports.
		/// </summary>
		/// <param name="parametersProvider"></param>
		/// <param name="resourceLocatorFn"></param>
		internal ReportDataLayer(IParametersProvider parametersProvider, Func<ResourceLocator> resourceLocatorFn)
		{
			_parametersProvider = parametersProvider;
			// Starting with an EmptyDataAdapter that is already subscribed gives one null record
			// and a working FetchData before any source is set.
			_dataImpl = new EmptyDataAdapter(this);
			_dataImpl.FetchData += OnFetchData;
			_resourceLocatorFn = resourceLocatorFn;
		}

		/// <summary>
		/// Data member for DataSourceContext
		/// </summary>
		public string DataMember
		{
			get { return _dataMember; }
			// Pushes the name to a current DataSetAdapter at once and also keeps it for any
			// DataSet assigned later.
			set
			{
				if (_dataImpl is DataSetAdapter dataContext)
					dataContext.DataMember = value;
				_dataMember = value;
			}
		}

		/// <summary>
		/// With no adapter, the layer counts as having no records.
		/// </summary>
		internal bool NoRecordsAvail => _dataImpl?.NoRecordsAvail ?? true;

		/// <summary>
		/// Disposes of the <see cref="ReportDataLayer"/> unmanaged code.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the first call disposes the adapter, and later calls just keep _disposed set.
		/// </summary>
		private void Dispose(bool bdisposing)
		{
			if (!_disposed)
			{
				_dataImpl?.Dispose();
			}
			_disposed = true;
		}

		internal object DataSource
		{
			get => _dataImpl?.DataSource;
			// Close runs while _dataImpl is still the old adapter, so the previous source is
			// closed before it is replaced. Assigning the same object again still builds a fresh
			// adapter, which starts over from the first record.
			set
			{
				var prevProvider = _dataImpl;

				Close();

				var dataProvider = value;
				switch (dataProvider)
				{
					// An IListDataSource whose List is null does not match here and falls through
					// to the later cases.
					case IListDataSource listDataSource when listDataSource.List != null:
						{
							_dataImpl = new ListDataSourceAdapter(listDataSource, this);
							break;
						}
					case IDataReader dataReader:
						{
							_dataImpl = new DataReaderAdapter(dataReader, this);
							break;
						}
					case DataSet dataSet:
						{
							// Starts the new DataSet adapter with the table name set earlier on
							// the layer.
							_dataImpl = new DataSetAdapter(dataSet, this) { DataMember = _dataMember };
							break;
						}
					case DbDataSource dbDataSource:
						{
							_dataImpl = new DbDataSourceAdapter(dbDataSource, _parametersProvider, this, _resourceLocatorFn);
							break;
						}
					case PageDataSource iDataSource:
						{
							// The resource locator is taken now, when the file source is assigned,
							// not when it is opened.
							_dataImpl = new FileDataLayer(iDataSource, _parametersProvider, this, _resourceLocatorFn.Invoke());
							break;
						}
					case DataView dataView:
						{
							_dataImpl = new DataViewAdapter(dataView, this);
							break;
						}
					case DataTable dataTable:
						{
							_dataImpl = new DataTableAdapter(dataTable, this);
							break;
						}
					case DataRowCollection dataRowCollection:
						{
							_dataImpl = new DataRowsAdapter(dataRowCollection, this);
							break;
						}
					case DataRow[] dataRowArray:
						{
							_dataImpl = new DataRowsAdapter(dataRowArray, this);
							break;
						}
					// DataView and DataRow[] also implement IList, which is why their cases come
					// before this one.
					case IList ilist:
						{
							_dataImpl = new ListDataSourceAdapter(ilist, this);
							break;
						}
					default:
						{
							// Null and every unmatched type end up here, which yields the single
							// empty record.
							_dataImpl = new EmptyDataAdapter(this);
							break;
						}
				}

				// remove eventhandlers from hanging context
				if (prevProvider != null)
				{
					prevProvider.FetchData -= OnFetchData;
				}

				// we have a new context, so assign it.
				if (_dataImpl != null)
				{
					_dataImpl.FetchData += OnFetchData;
				}
			}
		}

		public event Func<bool, bool> FetchData;

		/// <summary>
		/// Relays the adapter's end-of-data flag through the layer's own handlers, and without
		/// subscribers the flag passes through unchanged. With several handlers, the last handler's
		/// return value is the one used.
		/// </summary>
		private bool OnFetchData(bool eof)
		{
			return FetchData?.Invoke(eof) ?? eof;
		}

		/// <summary>
		/// Reports false when there is no adapter.
		/// </summary>
		internal bool EOF => _dataImpl?.IsEof ?? false;

		/// <summary>
		/// Opens the data source.
		/// </summary>
		public void Open(string userid = null, string password = null)
		{
			// Skips the call when already open, so repeated calls do not reset the record
			// position.
			if (_dataImpl != null && !_dataImpl.IsOpen)
				_dataImpl.Open(userid, password);
		}

		/// <summary>
		/// Closes the data source.
		/// </summary>
		public void Close()
		{
			if (_dataImpl != null && _dataImpl.IsOpen)
				_dataImpl.Close();
		}
		/// <summary>
		/// Returns -1 when there are no records and 0 for any adapter that is not a list adapter.
		/// </summary>
		internal int GetListOrdinal(string fieldName)
		{
			if (NoRecordsAvail)
				return -1;

			if (_dataImpl is ListDataSourceAdapter dataContext)
				return dataContext.GetListOrdinal(fieldName);

			return 0;
		}
		/// <summary>
		/// Returns null when there are no records or the adapter is not a list adapter.
		/// </summary>
		internal object GetListFieldValue(string fieldName, int ordinal)
		{
			if (NoRecordsAvail)
				return null;

			if (_dataImpl is ListDataSourceAdapter dataContext)
				return dataContext.GetFieldValue(fieldName, ordinal);

			return null;
		}
		/// <summary>
		/// Reports -1 when there is no adapter, the same value that forward-only adapters use.
		/// </summary>
		private int RecordsCount => _dataImpl?.RecordsCount ?? -1;


		/// <summary>
		/// Gets the value of the specified data field.
		/// </summary>
		/// <param name="ordinal">Ordinal of the specified data field</param>
		/// <returns>Value of the specified data field</returns>
		internal object GetFieldValue(int ordinal)
		{
			// Goes through the base clamp, so after the end an indexed source keeps returning its
			// last row.
			return _dataImpl?.GetFieldValue(ordinal);
		}

		internal object GetFieldValue1(string fieldName)
		{
			// Same as the by-name lookup with an output-format flag of true and no XML exception
			// path.
			return GetFieldValue(fieldName, true);
		}

		/// <summary>
		/// When throwException is set and the source is XML, it calls the XML source's Field with
		/// true as its second argument. All other adapters ignore throwException.
		/// </summary>
		internal object GetFieldValue(string fieldName, bool isOutputformatNull = true, bool throwException = false)
		{
			if (throwException && DataSource is XMLDataSource xmlDataSource)
				return xmlDataSource.Field(fieldName, true, isOutputformatNull);
			return _dataImpl?.GetFieldValue(fieldName, isOutputformatNull);
		}

		/// <summary>
		/// True only when the current source is an XML source.
		/// </summary>
		internal bool IsFreeForm => DataSource is XMLDataSource;

		/// <summary>
		/// Advances the data source to the next record.
		/// </summary>
		internal bool GetNextRecord(string userId = null, string password = null)
		{
			// Opens lazily on the first fetch. When no adapter exists the comparison is false,
			// nothing is opened and the method returns false.
			if (_dataImpl?.IsOpen == false)
				Open(userId, password);
			return _dataImpl?.GetNextRecord(userId, password) ?? false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public FieldCollection Fields => GetFields(null, null);

		[EditorBrowsable(EditorBrowsableState.Never)]
		public FieldCollection GetFields(string userid = null, string password = null)
		{
			if (_dataImpl == null)
				return new GrapeCity.ActiveReports.Data.FieldCollection(this);

			var fields = _dataImpl.Fields;
			if (fields != null && _dataImpl.IsOpen)
				return _dataImpl.Fields;

			lock (_lockObj)
			{
				if (!_dataImpl.IsOpen)
				{
					try
					{
						Open(userid, password);
					}
					finally
					{
						Close();
					}
				}
			}
			return _dataImpl.Fields;
		}

		/// <summary>
		/// True only when the current adapter is a list adapter whose stored list reference is
		/// null; every other adapter gives false.
		/// </summary>
		internal bool IsListDataSourceNull
		{
			get
			{
				if (_dataImpl is ListDataSourceAdapter content)
					return content.DataSource == null;
				return false;
			}
		}
	}
}
