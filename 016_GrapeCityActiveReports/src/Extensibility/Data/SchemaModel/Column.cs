using System;

namespace GrapeCity.ActiveReports.Extensibility.Data.SchemaModel
{
    /// <summary>
    /// A column of a schema table: its name, type and whether it is part of the primary key.
    /// </summary>
    public sealed class Column
    {
        public Column(string name, Type dataType, bool isPrimaryKey)
        {
            Name = name;
            DataType = dataType;
            IsPrimaryKey = isPrimaryKey;
        }

        public string Name { get; }

        public Type DataType { get; }

        public bool IsPrimaryKey { get; }
    }
}
