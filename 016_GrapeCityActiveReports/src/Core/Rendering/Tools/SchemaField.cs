using System;

namespace GrapeCity.ActiveReports.Core.Rendering.Tools
{
    /// <summary>
    /// A field of a query's result: its name and type.
    /// </summary>
    internal sealed class SchemaField
    {
        public SchemaField(string name, Type dataType)
        {
            Name = name;
            DataType = dataType;
        }

        public string Name { get; }

        public Type DataType { get; }
    }
}
