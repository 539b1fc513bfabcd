using System;
using System.Data;
using System.Data.Common;

namespace GrapeCity.ActiveReports.Core.DataProviders.Excel
{
	/// <summary>
	/// A query of a workbook: the command text names a sheet ("Sheet1", also written "Sheet1$"); empty text reads
	/// the first sheet. Its rows are those below the sheet's first row, read when the connection
	/// opened, so the reader holds no file open.
	/// </summary>
	public sealed class ExcelCommand : DbCommand
	{
		public override string CommandText { get; set; }

		public override int CommandTimeout { get; set; }

		public override CommandType CommandType { get; set; } = CommandType.Text;

		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; }

		protected override DbConnection DbConnection { get; set; }

		protected override DbParameterCollection DbParameterCollection => throw new NotSupportedException();

		protected override DbTransaction DbTransaction { get; set; }

		public override void Cancel()
		{
		}

		public override int ExecuteNonQuery() => throw new NotSupportedException();

		public override object ExecuteScalar() => throw new NotSupportedException();

		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter() => throw new NotSupportedException();

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			var connection = DbConnection as ExcelConnection;
			if (connection?.Workbook == null)
				throw new InvalidOperationException("The command needs an open Excel connection.");
			var sheet = (CommandText ?? string.Empty).Trim().TrimEnd('$');
			var tables = connection.Workbook.Tables;
			var table = sheet.Length == 0 ? (tables.Count > 0 ? tables[0] : null) : tables[sheet];
			if (table == null)
				throw new ArgumentException("The workbook has no sheet \"" + sheet + "\".", nameof(CommandText));
			return table.CreateDataReader();
		}
	}
}
