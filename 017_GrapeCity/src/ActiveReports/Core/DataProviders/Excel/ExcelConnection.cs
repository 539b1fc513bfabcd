using System;
using System.Data;
using System.Data.Common;
using System.IO;
using ExcelDataReader;

namespace GrapeCity.ActiveReports.Core.DataProviders.Excel
{
	/// <summary>
	/// A connection to a workbook (.xlsx or .xls) named by the "DataSource" key of the connection string. Opening it
	/// reads every sheet into a table whose first row gives the field names.
	/// </summary>
	public sealed class ExcelConnection : DbConnection
	{
		private string _connectionString = string.Empty;
		private ConnectionState _state = ConnectionState.Closed;

		/// <summary>The workbook's sheets, read on Open.</summary>
		internal DataSet Workbook { get; private set; }

		/// <summary>
		/// Gives the workbook's stream for its name, set by the connection adapter from the report's locate callback;
		/// a null stream from it means the file is read instead.
		/// </summary>
		public Func<string, Stream> ResourceLocator { get; set; }

		public override string ConnectionString
		{
			get => _connectionString;
			set => _connectionString = value ?? string.Empty;
		}

		public override string Database => string.Empty;

		public override string DataSource => new DbConnectionStringBuilder { ConnectionString = _connectionString }.TryGetValue("DataSource", out var value) ? Convert.ToString(value) : string.Empty;

		public override string ServerVersion => string.Empty;

		public override ConnectionState State => _state;

		public override void Open()
		{
			var dataSource = DataSource;
			if (string.IsNullOrEmpty(dataSource))
				throw new InvalidOperationException("The connection string names no workbook (DataSource).");
			using (var stream = ResourceLocator?.Invoke(dataSource) ?? File.OpenRead(dataSource))
			using (var reader = ExcelReaderFactory.CreateReader(stream))
			{
				var workbook = new DataSet();
				do
				{
					var table = workbook.Tables.Add(reader.Name);
					while (reader.Read())
					{
						var values = new object[reader.FieldCount];
						for (int i = 0; i < values.Length; i++)
							values[i] = reader.GetValue(i);
						if (table.Columns.Count == 0)
						{
							for (int i = 0; i < values.Length; i++)
								table.Columns.Add(Convert.ToString(values[i]) is string name && name.Length > 0 ? name : "Column" + (i + 1), typeof(object));
							continue;
						}
						table.Rows.Add(values);
					}
				}
				while (reader.NextResult());
				Workbook = workbook;
			}
			_state = ConnectionState.Open;
		}

		public override void Close()
		{
			Workbook = null;
			_state = ConnectionState.Closed;
		}

		public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();

		/// <summary>One row per field: its name, then the name of its sheet.</summary>
		public override DataTable GetSchema()
		{
			var schema = new DataTable("Columns");
			schema.Columns.Add("ColumnName");
			schema.Columns.Add("TableName");
			foreach (DataTable table in Workbook.Tables)
				foreach (DataColumn column in table.Columns)
					schema.Rows.Add(column.ColumnName, table.TableName);
			return schema;
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();

		protected override DbCommand CreateDbCommand() => new ExcelCommand { Connection = this };
	}
}
