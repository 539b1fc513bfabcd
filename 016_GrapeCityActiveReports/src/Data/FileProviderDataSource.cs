using System;
using System.Data;
using System.Data.Common;
using GrapeCity.ActiveReports.Core.Rendering.Data;

namespace GrapeCity.ActiveReports.Data
{
	/// <summary>
	/// A data source read through a data provider (CSV, JSON): its connection string names the file, which is found
	/// beside the report, and the records are read in one pass.
	/// </summary>
	public abstract class FileProviderDataSource : PageDataSource, IDisposable
	{
		private DbConnection _connection;
		private bool _eof = true;

		/// <summary>
		/// Gets or sets the connection string of the provider.
		/// </summary>
		public string ConnectionString { get; set; }

		/// <summary>
		/// Gets the reader over the records, open from <see cref="MoveFirst"/> until <see cref="Dispose"/>.
		/// </summary>
		public IDataReader Reader { get; private set; }

		/// <summary>
		/// Gets whether the records are all read.
		/// </summary>
		public bool EOF => Reader == null || _eof;

		internal abstract DbProviderFactory Factory { get; }

		internal abstract IDbConnectionAdapter Adapter { get; }

		internal abstract string CommandText { get; }

		/// <summary>Puts the report's parameters into a text of the source; the text is kept as it is without one.</summary>
		internal virtual string Resolve(string text) => text;

		/// <summary>
		/// Opens the source and moves to the first record; files are found relative to the locator's base.
		/// </summary>
		public void MoveFirst(ResourceLocator resourceLocator)
		{
			Dispose();
			_connection = Factory.CreateConnection();
			Adapter.SetConnectionString(_connection, Resolve(ConnectionString), new DbConnectionAdapterContext(resourceLocator));
			_connection.Open();
			var command = _connection.CreateCommand();
			command.CommandText = Resolve(CommandText);
			Reader = command.ExecuteReader();
			_eof = !Reader.Read();
		}

		public void MoveNext()
		{
			_eof = !Reader.Read();
		}

		/// <summary>
		/// Gets the names of the columns.
		/// </summary>
		public string[] GetColumns()
		{
			var columns = new string[Reader.FieldCount];
			for (int i = 0; i < columns.Length; i++)
				columns[i] = Reader.GetName(i);
			return columns;
		}

		/// <summary>
		/// Gets the value of a column of the current record; null past the end or for an unknown column.
		/// </summary>
		public object Field(string name)
		{
			if (EOF)
				return null;
			for (int i = 0; i < Reader.FieldCount; i++)
			{
				if (string.Equals(Reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
				{
					var value = Reader.GetValue(i);
					return value is DBNull ? null : value;
				}
			}
			return null;
		}

		/// <summary>
		/// Closes the reader and the connection.
		/// </summary>
		public void Dispose()
		{
			Reader?.Dispose();
			Reader = null;
			_connection?.Dispose();
			_connection = null;
			_eof = true;
		}
	}
}
