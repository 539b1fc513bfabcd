using System;

namespace GrapeCity.ActiveReports.Extensibility.Data.SchemaModel
{
    /// <summary>
    /// The name of a table, with its schema when the source has schemas. Two names are equal when
    /// both parts are.
    /// </summary>
    public sealed class DbName : IEquatable<DbName>
    {
        public DbName(string name)
            : this(name, null)
        {
        }

        public DbName(string name, string schema)
        {
            Name = name;
            Schema = schema;
        }

        public string Name { get; }

        public string Schema { get; }

        public bool Equals(DbName other) => other != null && Name == other.Name && Schema == other.Schema;

        public override bool Equals(object obj) => Equals(obj as DbName);

        public override int GetHashCode() => (Name ?? string.Empty).GetHashCode() ^ (Schema ?? string.Empty).GetHashCode();

        public override string ToString() => string.IsNullOrEmpty(Schema) ? Name : Schema + "." + Name;
    }
}
