using System;
using System.Collections;
using System.Data;
using System.Linq;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// The rows of one data set, as the data a document was handed for it, read through the
    /// data set's fields.
    /// </summary>
    internal sealed class DataSetRows
    {
        private readonly DataTable _table;

        public DataSetRows(PageReportModel.DataSet definition, object data)
        {
            Definition = definition;
            _table = ToTable(data);
        }

        public PageReportModel.DataSet Definition { get; }

        public int Count => _table.Rows.Count;

        /// <summary>
        /// The value of a field in a row: a calculated field's expression, else the column the field
        /// names (its DataField, or its own name); null when there is no such column.
        /// </summary>
        public object GetValue(int row, string fieldName, DataScope scope)
        {
            var field = Definition.Fields.FirstOrDefault(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase));
            if (field?.Value != null)
                return field.Value.Evaluate(scope);
            var column = field?.DataField ?? fieldName;
            if (row < 0 || row >= _table.Rows.Count || !_table.Columns.Contains(column))
                return null;
            return _table.Rows[row][column];
        }

        private static DataTable ToTable(object data)
        {
            switch (data)
            {
                case null:
                    return new DataTable();
                case DataTable table:
                    return table;
                case DataView view:
                    return view.ToTable();
                case System.Data.DataSet dataSet:
                    return dataSet.Tables.Count > 0 ? dataSet.Tables[0] : new DataTable();
                case IDataReader reader:
                    return FromReader(reader);
                case IEnumerable items:
                    return FromObjects(items);
                default:
                    throw new NotSupportedException("Data of type " + data.GetType() + " cannot be read.");
            }
        }

        /// <summary>
        /// The rows of a data reader; read field by field, since not every provider's reader describes its schema.
        /// A reader that lists no fields (the DataSet provider's finds them by name) is read by the data set's fields.
        /// </summary>
        public static DataTable FromReader(IDataReader reader, PageReportModel.DataSet definition = null)
        {
            var table = new DataTable();
            var ordinals = reader.FieldCount > 0 || definition == null ? Enumerable.Range(0, reader.FieldCount).ToArray()
                : definition.Fields.Where(f => f.Value == null).Select(f => reader.GetOrdinal(f.DataField ?? f.Name)).Distinct().ToArray();
            foreach (var i in ordinals)
                table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
            while (reader.Read())
                table.Rows.Add(ordinals.Select(reader.GetValue).ToArray());
            return table;
        }

        // A list of objects becomes a table with a column per public property.
        private static DataTable FromObjects(IEnumerable items)
        {
            var table = new DataTable();
            foreach (var item in items)
            {
                var properties = item.GetType().GetProperties();
                if (table.Columns.Count == 0)
                    foreach (var property in properties)
                        table.Columns.Add(property.Name, typeof(object));
                table.Rows.Add(properties.Select(p => p.GetValue(item)).ToArray());
            }
            return table;
        }
    }
}
