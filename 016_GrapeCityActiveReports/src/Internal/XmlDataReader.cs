/*
 * Reads an XML data source as rows and columns for ADO.NET and chart consumers. The constructor
 * walks every node in the source's node list, collecting each nested element path and attribute
 * path as a column name, and then calls InitializeValues on the source. Values are then looked up
 * by those paths through the source's Field method. Read advances the source only after the first
 * call. The typed getters parse the raw value with the TryParse method of the target type.
 */
using GrapeCity.ActiveReports.Chart;
using GrapeCity.ActiveReports.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

namespace GrapeCity.ActiveReports.Internal
{
    class XmlDataReader : IDataReader, IChartMemberNameProvider
    {
        private readonly XMLDataSource _source;
        /// <summary>
        /// Distinct column paths in first-seen order across all nodes. An ordinal is an index into
        /// this list.
        /// </summary>
        private readonly IList<string> _columns;
        /// <summary>
        /// Attributes with this local name are not turned into columns.
        /// </summary>
        private const string DataTypeAttribute = "DataType";
		/// <summary>
		/// Prefixed to column paths to form chart member names.
		/// </summary>
		private const string XPathPrefix = "xpath:";

        /// <summary>
        /// False until the first Read, so that call reports the current position of the source
        /// without moving it. Close clears the flag again.
        /// </summary>
        private bool _wasReaded = false;

        public XmlDataReader(XMLDataSource source)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            _source = source;
            _columns = new List<string>();

            foreach (XmlNode node in _source.NodeList)
            {
                ParseXml(node, string.Empty);
            }

            // Runs only after every node has been parsed into columns.
            _source.InitializeValues();
        }

        internal IList<string> Columns
        {
            get { return _columns; }
        }

        internal XMLDataSource Source
        {
            get
            {
                return _source; 
            }
        }

        public void Close()
        {
            _wasReaded = false;
            // With the flag cleared, the next Read checks EOF before advancing, as on a fresh
            // reader.
            _source.Reset();
        }

        public DataTable GetSchemaTable()
        {
            // A new table on each call, with one typed column per path and one row per source
            // node.
            DataTable schemaTable = new DataTable();

            foreach (string column in _columns)
            {
                DataColumn tableColumn = new DataColumn(column);
                // The type comes from the value the source returns now, so the schema can differ
                // depending on when it is requested.
                tableColumn.DataType = GetColumnType(column);

                schemaTable.Columns.Add(tableColumn);
            }

            for (int i = 0; i < _source.NodeList.Count; i++)
            {
                // An empty value array, so the rows hold no data and only mark the node count.
                schemaTable.Rows.Add(new object[] { });
            }

            return schemaTable;
        }

        public bool NextResult()
        {
            // Delegates to Read, so it moves to the next row rather than to another result set.
            return Read();
        }

        public bool Read()
        {
            // The first call only checks EOF, so the first row is wherever the source already
            // stands. Later calls call MoveNext first.
            if (_wasReaded)
            {
                _source.MoveNext();
            }

            _wasReaded = true;

            return !_source.EOF;
        }

        public int Depth
        {
            get 
            {
                return 0; 
            }
        }

        public bool IsClosed
        {
            get 
            {
                // Tied to the EOF of the source, so the reader counts as closed once the rows run
                // out, even before Close is called.
                return _source.EOF; 
            }
        }

        public int RecordsAffected
        {
            get 
            {
                return 0; 
            }
        }

        public void Dispose()
        {
            Close();
        }

        public string GetName(int i)
        {
            return _columns[i];
        }

        public string GetDataTypeName(int i)
        {
            // The full type name, for example System.String when the current value is null.
            return GetFieldType(i).ToString();
        }

        public Type GetFieldType(int i)
        {
            return GetColumnType(_columns[i]);
        }

        public object GetValue(int i)
        {
            return GetColumnValue(_columns[i]);
        }

        public int GetValues(object[] values)
        {
            if (values == null)
            {
                return 0;
            }

            for (int i = 0; i < _columns.Count && i < values.Length; ++i)
            {
                values[i] = this.GetValue(i);
            }

            // Copies up to the shorter of the column list and the array, but returns the array
            // length.
            return values.Length;
        }

        public int GetOrdinal(string name)
        {
            // Returns -1 for an unknown name.
            return _columns.IndexOf(name);
        }

        public bool GetBoolean(int i)
        {
            return this.GetColumnValue<bool>(i);
        }

        public byte GetByte(int i)
        {
            return this.GetColumnValue<byte>(i);
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public char GetChar(int i)
        {
            return this.GetColumnValue<char>(i);
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public Guid GetGuid(int i)
        {
            throw new NotSupportedException();
        }

        public Int16 GetInt16(int i)
        {
            return this.GetColumnValue<Int16>(i);
        }

        public int GetInt32(int i)
        {
            return this.GetColumnValue<int>(i);
        }

        public Int64 GetInt64(int i)
        {
            return this.GetColumnValue<long>(i);
        }

        public float GetFloat(int i)
        {
            return this.GetColumnValue<float>(i);
        }

        public double GetDouble(int i)
        {
            return this.GetColumnValue<double>(i);
        }

        public string GetString(int i)
        {
            // Calls ToString on the raw value, so unlike the typed getters it does no parsing and
            // throws no format error.
            object obj = GetColumnValue(_columns[i]);
            if (obj == null)
                return null;
            return obj.ToString();
        }

        public decimal GetDecimal(int i)
        {
            return this.GetColumnValue<decimal>(i);
        }

        public DateTime GetDateTime(int i)
        {
            return this.GetColumnValue<DateTime>(i);
        }

        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }

        public bool IsDBNull(int i)
        {
            // Always false, even when GetValue yields null.
            return false;
        }

        public int FieldCount
        {
            get 
            {
                return _columns.Count; 
            }
        }

        public object this[int i]
        {
            get { return GetValue(i); }
        }

        public object this[string name]
        {
            // An unknown name gives ordinal -1, which the column list rejects with
            // ArgumentOutOfRangeException.
            get { return this[this.GetOrdinal(name)]; }
        }

        internal Type GetColumnType(string columnName)
        {
            object columnValue = _source.Field(columnName, false);

            // A null value counts as string, so a column with no value still gets a usable type.
            if (columnValue == null)
                return typeof(string);
            else
                return columnValue.GetType();
        }

        internal T GetColumnValue<T>(int index) where T : struct
        {
            // Example: a raw "42" read through GetInt32 goes to int.TryParse and yields 42. A raw
            // "abc" fails the parse and throws InvalidCastException.
            return XmlDataReader.ParseValue<T>(this.GetColumnValue(_columns[index]));
        }

        internal object GetColumnValue(string columnName)
        {
            return _source.Field(columnName, false);
        }

        internal void ParseXml(XmlNode root, string parentNodeName)
        {
            if (root == null)
            {
                return;
            }

            // Only child nodes become columns; the node passed in names no column itself, so paths
            // are relative to each top-level node.
            foreach (XmlNode item in root.ChildNodes)
            {
                var node = item;
                if (node == null)
                    continue;

                if (string.IsNullOrEmpty(node.LocalName))
                    continue;

                // Text nodes carry values, not structure, so they add no column.
                if (node.LocalName == "#text")
                    continue;

                // Uses the qualified name, so a prefixed element keeps its prefix in the path.
                string columnHierarhy = node.Name;
                if (!string.IsNullOrEmpty(parentNodeName))
                {
                    columnHierarhy = parentNodeName + "/" + columnHierarhy;
                }

                // Duplicates are skipped, so a path shared by repeated elements or by several
                // nodes is added only once.
                if (!_columns.Contains(columnHierarhy))
                    _columns.Add(columnHierarhy);

                // Recurses before moving on, so child paths follow their parent in the list, for
                // example Address and then Address/City.
                ParseXml(node, columnHierarhy);
            }

            // Attributes are taken after the children, from the node being walked, using that
            // node's path as the prefix.
            if (root.Attributes != null)
            {
                foreach (XmlAttribute item in root.Attributes)
                {
                    if (item != null && item.LocalName != DataTypeAttribute)
                    {
                        string name = parentNodeName;
                        if (!string.IsNullOrEmpty(name))
                        {
                            name += "/";
                        }

                        // Example: an id attribute gives "@id" on a top-level node and
                        // "Address/@id" on an Address element.
                        name += "@" + item.Name;
                        if (!_columns.Contains(name))
                        {
                            _columns.Add(name);
                        }
                    }
                }
            }
        }

        internal static T ParseValue<T>(object value) where T : struct
        {
            T result = new T();
            // Invoke writes the out argument back into this array, which is how the parsed value
            // is read from slot 1.
            object[] parameters = new object[] { value, result };
            // Looks up a public static TryParse(string, out T). A type without one, or a failed
            // parse, ends in InvalidCastException.
            System.Reflection.MethodInfo mi = typeof(T).GetMethod("TryParse", new Type[] { typeof(string), typeof(T).MakeByRefType() });
            if (mi != null)
            {
                if ((bool)mi.Invoke(null, parameters))
                    return (T)parameters[1];
            }
            throw new InvalidCastException();
        }

        #region IChartMemberNameProvider
        /// <summary>
        /// Example: the column "Address/City" becomes the chart member name "xpath:Address/City".
        /// </summary>
        string IChartMemberNameProvider.GetName(int i) => XPathPrefix + GetName(i);
        #endregion
    }
}
