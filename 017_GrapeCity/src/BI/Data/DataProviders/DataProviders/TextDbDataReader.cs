/*
 * Base for text-backed readers that answer only through Read, GetValue, GetOrdinal, GetName and
 * GetFieldType, which are left to subclasses. Every typed getter, along with GetValues, IsDBNull,
 * GetSchemaTable, GetEnumerator and Close, throws NotSupportedException. Callers must therefore
 * read cells as objects through GetValue or the indexers. The state properties report fixed
 * defaults, and there is only one result set.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace GrapeCity.BI.Data.DataProviders.DataProviders
{
    public abstract class TextDbDataReader : DbDataReader
    {
        /// <summary>
        /// Never assigned, so Depth is always 0; the other readonly fields below likewise keep
        /// their false or 0 defaults.
        /// </summary>
        private readonly int _depth;

        private readonly bool _isClosed;

        private readonly int
            _recordsAffected;

        private readonly bool _hasRows;

        /// <summary>
        /// Only derived readers or code in this assembly can create one.
        /// </summary>
        protected internal TextDbDataReader()
        {
        }
        #region Implementation of IDataReader

        public override bool GetBoolean(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override byte GetByte(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public override char GetChar(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public override Guid GetGuid(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override short GetInt16(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override int GetInt32(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override long GetInt64(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override int Depth => _depth;

        public override bool IsClosed => _isClosed;

        public override int RecordsAffected => _recordsAffected;

        /// <summary>
        /// Uses the CLR type's short name, for example "String" for typeof(string); a null field
        /// type gives null.
        /// </summary>
        public override string GetDataTypeName(int ordinal)
        {
            return GetFieldType(ordinal)?.Name;
        }

        public override IEnumerator GetEnumerator()
        {
            throw new NotSupportedException();
        }

        public override int GetValues(object[] values)
        {
            throw new NotSupportedException();
        }

        public override bool IsDBNull(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override DateTime GetDateTime(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override string GetString(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override decimal GetDecimal(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override double GetDouble(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override float GetFloat(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override DataTable GetSchemaTable()
        {
            throw new NotSupportedException();
        }

        public override object this[int ordinal] => GetValue(ordinal);

        /// <summary>
        /// Name lookups go through GetOrdinal, so a subclass that adds columns on demand there also
        /// serves them here.
        /// </summary>
        public override object this[string name] => GetValue(GetOrdinal(name));

        /// <summary>
        /// Always false, because these readers expose a single result set.
        /// </summary>
        public override bool NextResult()
        {
            return false;
        }

        /// <summary>
        /// Throws, so closing a reader that does not override this fails.
        /// </summary>
        public override void Close()
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Stays false unless a subclass overrides it.
        /// </summary>
        public override bool HasRows => _hasRows;

    }
}
