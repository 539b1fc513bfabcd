using System;

namespace GrapeCity.ActiveReports.Extensibility.Data.SchemaModel
{
    /// <summary>
    /// A column of a schema table: its name, type and whether it is part of the primary key.
    /// </summary>
    public sealed class Column
    {
        public Column(string name, Type dataType, bool isKey)
        {
            Name = name;
            DataType = dataType;
            IsPrimaryKey = isKey;
        }

        public string Name { get; }

        public Type DataType { get; }

        public bool IsPrimaryKey { get; }
    }
}
