/*
 * Names a data source's schema and carries the map of field definitions keyed by property name.
 * Equality is reference identity only, so two schemas with identical fields and names still
 * compare unequal.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class DataSchema : ISchema, IValueEquatable<ISchema>
    {
        private string schemaName;
        private Dictionary<string, IFieldDefinition> fields;

        /// <summary>
        /// The dictionary is stored as given, so later changes the caller makes to it show through
        /// _fields.
        /// </summary>
        public DataSchema(Dictionary<string, IFieldDefinition> fields, string name)
        {
            this._fields = fields;
            this.Name = name;
        }

        public string Name
        {
            get
            {
                return this.schemaName;
            }
            private set
            {
                this.schemaName = value;
            }
        }

        public Dictionary<string, IFieldDefinition> _fields
        {
            get
            {
                return this.fields;
            }
            private set
            {
                this.fields = value;
            }
        }

        public bool equalsWith(ISchema o)
        {
            return this == o;
        }
    }
}
