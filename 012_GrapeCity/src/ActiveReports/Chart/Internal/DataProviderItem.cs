using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// The values of one column or property of a data source: a data table, view or set (its
	/// first table), a data reader (read once), or a list of objects.
	/// </summary>
	internal sealed class DataProviderItem : IItemCollection
	{
		private readonly ArrayList values = new ArrayList();

		public DataProviderItem(object dataSource, string member)
		{
			DataSet set = dataSource as DataSet;
			if (set != null)
				dataSource = set.Tables.Count > 0 ? set.Tables[0] : null;
			DataTable table = dataSource as DataTable;
			if (table != null)
				dataSource = table.DefaultView;
			IDataReader reader = dataSource as IDataReader;
			if (reader != null)
			{
				int ordinal = reader.GetOrdinal(member);
				while (reader.Read())
					values.Add(reader.GetValue(ordinal));
				return;
			}
			IEnumerable rows = dataSource as IEnumerable;
			if (rows == null)
				throw new ArgumentException(member);
			foreach (object row in rows)
			{
				PropertyDescriptor property = TypeDescriptor.GetProperties(row)[member];
				if (property == null)
					throw new ArgumentException(member);
				values.Add(property.GetValue(row));
			}
		}

		public int Count => values.Count;

		public object this[int index] => index < values.Count ? values[index] : null;
	}
}
