#nullable disable

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using GrapeCity.ActiveReports.Data;

namespace GrapeCity.ActiveReports.Data
{
	///<summary>
	/// Implementation of the IListDataSource over an IList
	///</summary>
	public class ListDataSource : IListDataSource
	{
		private IList listSource;
		private int index;
        /// <summary>
        /// Property arrays are cached per runtime type, so reflection runs once for each element
        /// type met in the list or in nested property values.
        /// </summary>
        private readonly IDictionary<Type, PropertyInfo[]> _properties = new Dictionary<Type, PropertyInfo[]>();
		private bool isSchemaTablePopulated;
		private bool isDisposed;
		private Type type;
		private DataTable schemaTable = new DataTable();

        /// <summary>
        /// Field ordinals index into this list; it follows the property order of the first
        /// element's type as returned by reflection.
        /// </summary>
        private IList<string> _propNames = new List<string>();

		///<summary>
		///Constructor method
		///</summary>
		///<param name="list">The list that the data source based on.</param>
		public ListDataSource(IList list)
		{
			this.listSource = list;
			// Starts before the first record, so the first Read moves to index 0.
			this.index = -1;
			PopulateSchemaTable();
		}

		///<summary>
		///The list that the data source based on.
		///</summary>
		public IList List
		{
			get
			{
				return this.listSource;
			}
		}

		///<summary>
		///The source data object.
		///</summary>
		public IDataReader DataReader
		{
			get
			{
				return (IDataReader)this;
			}
		}

		private bool EOF
		{
			get
			{
				if (this.listSource == null)
					return true;
				if (this.index >= this.listSource.Count)
					return true;
				return false;
			}
		}

        /// <summary>
        /// The schema and field names come only from the first element's type. An empty or null
        /// list leaves both empty, so FieldCount is 0.
        /// </summary>
        private void PopulateSchemaTable()
        {
            if (this.listSource == null)
            {
                this.isSchemaTablePopulated = true;
                return;
            }
            int count = this.listSource.Count;
            int minCount = 1;
            if (count < minCount)
            {
                this.isSchemaTablePopulated = true;
            }
            else
            {
                // Adds the column only once, so a repeated call does not add ColumnName a second
                // time. Rows are still appended on each call, though.
                int ordinal = this.schemaTable.Columns.IndexOf("ColumnName");
                int index = -1;
                if (ordinal == index)
                {
                    this.schemaTable.Columns.Add("ColumnName", Type.GetType("System.String"));
                }
                // A null first element throws here, since GetType is called on it.
                object obj = this.listSource[0];
                this.type = obj.GetType();
                if (!_properties.TryGetValue(type, out var properties))
                {
                    properties = type.GetProperties();
                    _properties[type] = properties;
                }
                int length = properties.Length;
                for (int i = 0; i < length; ++i)
                {
                    PropertyInfo property = properties[i];
                    if (property != null)
                    {
                        DataRow row = this.schemaTable.NewRow();
                        row["ColumnName"] = property.Name;
                        this.schemaTable.Rows.Add(row);

                        _propNames.Add(property.Name);
                    }
                }
                this.isSchemaTablePopulated = true;
            }
        }

        #region IDisposable Members

        ///<summary>
        ///Release all resources held by the current reader.
        ///</summary>
        public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		///<summary>
		///Release all resources held by the current reader.
		///</summary>
		protected virtual void Dispose(bool bdisposing)
		{
			if (!this.isDisposed)
			{
				if (bdisposing)
				{
					// The list is disposed only when it implements IDisposable. After that the
					// reader reports EOF, because the list reference is cleared.
					if (this.listSource != null && this.listSource is IDisposable)
						((IDisposable)this.listSource).Dispose();
					this.listSource = null;
					this.schemaTable.Dispose();
				}
				this.isDisposed = true;
			}
		}

		#endregion

		#region IDataReader Members

		///<summary>
		///Always -1, as no query is executed.
		///</summary>
		public int RecordsAffected
		{
			get
			{
				return -1;
			}
		}

		///<summary>
		///Gets a value indicating whether the reader has passed the last record.
		///</summary>
		public bool IsClosed
		{
			get
			{
				// Closed is the same as past the last record, so a reader over an empty or null
				// list always reports closed.
				return this.EOF;
			}
		}

		///<summary>
		///Moves to the next record in the list.
		///</summary>
		public bool NextResult()
		{
			// This only advances the row index, like Read, but it returns true once more even at
			// Count, when index moves past the end.
			if (this.listSource != null && this.index < this.listSource.Count)
			{
				++this.index;
				return true;
			}
			return false;
		}

		///<summary>
		///Does nothing; the list needs no closing.
		///</summary>
		public void Close()
		{
		}

		///<summary>
		///moves the reader to next record.
		///</summary>
		/// <returns>false if there are no more records</returns>
		public bool Read()
		{
			// Index is incremented before the EOF check. For a list of 2, the calls return true,
			// true, false, with index ending at 2.
			this.index = this.index + 1;
			if (this.EOF)
				return false;
			return true;
		}

		/// <summary>
		/// Gets a non negative integer to represent the depth of nesting for the current row.
		/// </summary>
		public int Depth
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// returns metadata for the current datareader.
		/// </summary>
		public DataTable GetSchemaTable()
		{
			// Returns null once the reader is past the end, even though the schema table still
			// exists.
			if (this.IsClosed)
				return null;
			if (!this.isSchemaTablePopulated)
				this.PopulateSchemaTable();
			return this.schemaTable;
		}

        /// <summary>
        /// Not supported; always returns 0.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>Always 0.</returns>
        public int GetInt32(int i)
		{
            return 0;
        }

        /// <summary>
        /// Not supported; always returns null.
        /// </summary>
        /// <param name="name">The column name.</param>
        /// <returns>Always null.</returns>
        public object this[string name]
		{
			get
			{
                return null;
			}
		}
		object IDataRecord.this[int i]
		{
            get
            {
                return null;
            }
        }

		/// <summary>
		/// Gets the value of the column in the current row.
		/// </summary>
		/// <param name="i">The column whose value to retrieve.</param>
		/// <returns>The value of the column with the specified index.</returns>
		public object GetValue(int i)
		{
			// Ordinal lookups work only for elements of exactly the first element's type. A
			// subclass or other type yields null.
			if (this.EOF)
				return null;
			object obj = listSource[index];
			if (obj == null || type != obj.GetType())
				return null;
			// Throws if i is outside 0..FieldCount-1. The matching is by name, not by position in
			// the property array.
			var nm = _propNames[i];

			if (!_properties.TryGetValue(type, out var properties))
			{
				properties = type.GetProperties();
				_properties[type] = properties;
			}
			int length = properties.Length;
			for (int index = 0; index < length; ++index)
			{
				PropertyInfo property = properties[index];
				if (property == null)
					return null;
				// Any exception from a getter gives null, so one faulty property does not stop the
				// report.
				try { 
					if (nm != null && property.Name == nm)
						return property.GetValue(obj, null);
				}
				catch (System.Reflection.TargetParameterCountException)
				{ 
					// property is indexer, return the object.
					return obj;
				}
				catch (System.Exception) {
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the value for the specified field name in the current data of the dataset.
		/// </summary>
		/// <param name="fieldName">The field name to be searched.</param>
		/// <param name="ordinal">The ordinal value of the field in the data set, not required by ListDataSource and will be ignored.</param>
		/// <returns>The value assigned to the specified field in the current data.</returns>
		public object GetValue(string fieldName, int ordinal)
		{
			// Anything after the first comma is dropped, so "A.B,x" reads as "A.B".
			if (fieldName.IndexOf(",") >= 0)
			{
				fieldName = fieldName.Substring(0, fieldName.IndexOf(","));
			}
			// A dotted path walks nested properties. "Customer.Name" reads Customer from the
			// current row, then Name from that object.
			string[] values = fieldName.Split('.');
			object tmp = null;
			for (int i = 1; i <= values.Length; i++)
			{
				// Passing null for the first segment makes GetTargetObject read from the current
				// row.
				tmp = this.GetTargetObject(tmp, values[i-1]);
				if (tmp == null)
					break;
				if (tmp != null && i == values.Length)
				{
					return tmp;
				}
			}

			string str = values[values.Length-1];
			if (str == null)
			{
				return null;
			}
			// Only reached when the path resolved to null before its last segment. tmp is null on
			// every such path, so this branch returns null.
			if (tmp != null)
			{
				return GetTargetObject(null, str);
			}
			return null;
		}

		/// <summary>
		/// Gets the value of the named property of an object.
		/// </summary>
		/// <param name="target">The object to read the property from, or null for the current record.</param>
		/// <param name="splitString">The name of the property.</param>
		/// <returns>The value of the property, or null if it is not found.</returns>
		public object GetTargetObject(object target, string splitString)
		{
			if (this.EOF)
				return null;
			// A null target means the current list element, which is why this returns null past
			// the end even for an explicit target.
			object obj = target == null ? listSource[index] : target;
			if (obj == null)
				return null;
            Type objType = obj.GetType();
            if (!_properties.TryGetValue(objType, out var properties))
            {
                properties = objType.GetProperties();
                _properties[objType] = properties;
            }

            int length = properties.Length;
			for (int index = 0; index < length; ++index)
			{
                PropertyInfo property = properties[index];
				if (property == null)
					return null;
				try
				{
					// Names are compared ordinally and case-sensitively. If there are duplicates,
					// the first match in reflection order wins.
					if (property.Name == splitString)
						return property.GetValue(obj, null);
				}
				catch (System.Reflection.TargetParameterCountException)
				{
					return null;
				}
				catch (System.Exception)
				{
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// Not supported; always returns false.
		/// </summary>
		/// <param name="i">Index of the field.</param>
		/// <returns>Always false.</returns>
		public bool IsDBNull(int i)
		{
            return false;
		}

        /// <summary>
        /// Not supported; always returns 0.
        /// </summary>
        /// <returns>Always 0.</returns>
        public long GetBytes(int i, long fieldOffset, byte[] buffer,
		  int bufferoffset, int length)
		{
            return 0;
		}

		/// <summary>
		/// Not supported; always returns 0.
		/// </summary>
		/// <param name="i">The index of the field.</param>
		/// <returns>Always 0.</returns>
		public byte GetByte(int i)
		{
            return 0;
		}

		/// <summary>
		/// Not supported; always returns null.
		/// </summary>
		/// <param name="i">The index of the field.</param>
		/// <returns>Always null.</returns>
		public Type GetFieldType(int i)
		{
            return null;
		}

        /// <summary>
        /// Not supported; always returns 0.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>Always 0.</returns>
        public decimal GetDecimal(int i)
		{
            return 0;
		}

        /// <summary>
        /// Gets all the attribute columns in the current row.
        /// </summary>
        /// <param name="values">An array of Object to copy the attribute columns into.</param>
        /// <returns>The length of the array.</returns>
        public int GetValues(object[] values)
        {
            if (values == null)
            {
                return 0;
            }
            // Copies at most min(FieldCount, values.Length) values, but it returns values.Length
            // and not the number copied.
            for (int i = 0; i < _propNames.Count && i < values.Length; ++i)
            {
                values[i] = GetValue(i);
            }
            return values.Length;
        }

		/// <summary>
		/// Not supported; always returns null.
		/// </summary>
		/// <param name="i">the index of the field.</param>
		/// <returns>Always null.</returns>
		public string GetName(int i)
		{
            return null;
        }

        /// <summary>
        /// Return the number of fields in the current row.
        /// </summary>
        public int FieldCount
		{
			get
			{
                return _propNames.Count;
			}
		}

        /// <summary>
        /// Not supported; always returns 0.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>Always 0.</returns>
        public long GetInt64(int i)
		{
            return 0;
        }

        /// <summary>
        /// Not supported; always returns 0.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>Always 0.</returns>
        public double GetDouble(int i)
		{
            return 0;
        }

        /// <summary>
        /// Not supported; always returns false.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>Always false.</returns>
        public bool GetBoolean(int i)
		{
            return false;
        }

        /// <summary>
        /// Not supported; always returns an empty Guid.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>An empty Guid.</returns>
        public Guid GetGuid(int i)
		{
            return new Guid();
        }

        /// <summary>
        /// Not supported; always returns the default DateTime.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>The default DateTime.</returns>
        public DateTime GetDateTime(int i)
		{
            return new DateTime();
        }

        /// <summary>
        /// Not supported; always returns 0.
        /// </summary>
        /// <param name="name">The name of the field.</param>
        /// <returns>Always 0.</returns>
        public int GetOrdinal(string name)
		{
            return 0;
        }

		/// <summary>
		/// Not supported; always returns null.
		/// </summary>
		/// <param name="i">The index of the field.</param>
		/// <returns>Always null.</returns>
		public string GetDataTypeName(int i)
		{
            return null;
        }

        /// <summary>
        /// Not supported; always returns 0.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>Always 0.</returns>
        public float GetFloat(int i)
		{
            return 0;
        }

        /// <summary>
        /// Not supported; always returns null.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>Always null.</returns>
        public IDataReader GetData(int i)
		{
            return null;
        }

        /// <summary>
        /// Not supported; always returns 0.
        /// </summary>
        /// <returns>Always 0.</returns>
        public long GetChars(int i, long fieldoffset, char[] buffer,
		  int bufferoffset, int length)
		{
            return 0;
        }

        /// <summary>
        /// Not supported; always returns null.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>Always null.</returns>
        public string GetString(int i)
		{
            return null;
        }

        /// <summary>
        /// Not supported; always returns the null character.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>Always '\0'.</returns>
        public char GetChar(int i)
		{
            return '\0';
        }

        /// <summary>
        /// Not supported; always returns 0.
        /// </summary>
        /// <param name="i">The index of the field.</param>
        /// <returns>Always 0.</returns>
        public short GetInt16(int i)
		{
            return 0;
        }
		#endregion
	}
}	
