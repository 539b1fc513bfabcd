/*
 * Wraps a CsvDataSource as an IDataReader. The constructor moves the source to its first record,
 * and Read advances only from its second call on, so a 'while (Read())' loop visits the first
 * record too. The source's EOF flag marks both the end of data and a closed reader. Field metadata
 * and typed getters pass straight to the source's Reader, while the indexers and GetValue add the
 * EOF check or the lookup by name.
 */
using System;
using System.Data;
using GrapeCity.ActiveReports.Data;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Reads the records of a <see cref="CsvDataSource"/> (for the consumers of its connection, such as charts): the
	/// source is opened here, and the first Read stays on its first record.
	/// </summary>
	internal sealed class CsvDataReader : IDataReader
	{
		private readonly CsvDataSource _source;
		private bool _wasRead;

		public CsvDataReader(CsvDataSource source)
		{
			_source = source ?? throw new ArgumentNullException(nameof(source));
			_source.MoveFirst(null);
		}

		private IDataReader Reader => _source.Reader;

		public bool Read()
		{
			// The first call stays on the record MoveFirst reached; each later call moves one
			// record on.
			if (_wasRead)
				_source.MoveNext();
			_wasRead = true;
			return !_source.EOF;
		}

		public bool NextResult() => false;

		/// <summary>
		/// Close and Dispose both dispose the source.
		/// </summary>
		public void Close() => _source.Dispose();

		public void Dispose() => Close();

		public bool IsClosed => _source.EOF;

		public int Depth => 0;

		public int RecordsAffected => -1;

		public DataTable GetSchemaTable() => Reader.GetSchemaTable();

		public int FieldCount => Reader.FieldCount;

		public object this[int i] => GetValue(i);

		/// <summary>
		/// Lookup by name goes through the source's Field, not through the inner reader's ordinal.
		/// </summary>
		public object this[string name] => _source.Field(name);

		public string GetName(int i) => Reader.GetName(i);

		public int GetOrdinal(string name) => Reader.GetOrdinal(name);

		public string GetDataTypeName(int i) => Reader.GetDataTypeName(i);

		public Type GetFieldType(int i) => Reader.GetFieldType(i);

		/// <summary>
		/// Past the last record GetValue gives null without reading, so IsDBNull then returns
		/// false.
		/// </summary>
		public object GetValue(int i) => _source.EOF ? null : Reader.GetValue(i);

		public int GetValues(object[] values) => Reader.GetValues(values);

		public bool IsDBNull(int i) => GetValue(i) is DBNull;

		public bool GetBoolean(int i) => Reader.GetBoolean(i);

		public byte GetByte(int i) => Reader.GetByte(i);

		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length) => Reader.GetBytes(i, fieldOffset, buffer, bufferOffset, length);

		public char GetChar(int i) => Reader.GetChar(i);

		public long GetChars(int i, long fieldOffset, char[] buffer, int bufferOffset, int length) => Reader.GetChars(i, fieldOffset, buffer, bufferOffset, length);

		public Guid GetGuid(int i) => Reader.GetGuid(i);

		public short GetInt16(int i) => Reader.GetInt16(i);

		public int GetInt32(int i) => Reader.GetInt32(i);

		public long GetInt64(int i) => Reader.GetInt64(i);

		public float GetFloat(int i) => Reader.GetFloat(i);

		public double GetDouble(int i) => Reader.GetDouble(i);

		public string GetString(int i) => Reader.GetString(i);

		public decimal GetDecimal(int i) => Reader.GetDecimal(i);

		public DateTime GetDateTime(int i) => Reader.GetDateTime(i);

		public IDataReader GetData(int i) => Reader.GetData(i);
	}
}
