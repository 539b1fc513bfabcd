using System;
using System.Collections;
using System.Xml;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.Data
{
    /// <summary>
    /// The fields of a report's data: the columns of its data source, and the report's calculated fields.
    /// </summary>
    public class FieldCollection : CollectionBase, IDisposable
    {
        private readonly object _owner;

        internal FieldCollection(object owner)
        {
            _owner = owner;
        }

        /// <summary>Raised once a layout has been read with all its fields.</summary>
        public event EventHandler LoadComplete;

        public Field this[int index] => (Field)List[index];

        public Field this[string name]
        {
            get
            {
                int index = IndexOf(name);
                return index < 0 ? null : this[index];
            }
        }

        public int Add(Field field) => List.Add(field);

        /// <summary>Adds a field of the given name; a bound field reads its value from the data source.</summary>
        internal int Add(string name, bool bound)
        {
            var field = new Field(_owner as ReportDataLayer, name) { type = bound ? Field.Type.Default : Field.Type.Unbound };
            return Add(field);
        }

        public void Remove(Field field) => List.Remove(field);

        public int IndexOf(string name)
        {
            if (name == null)
                return -1;
            for (int i = 0; i < Count; i++)
            {
                if (string.Equals(this[i].Name, name, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public bool Contains(string name) => IndexOf(name) >= 0;

        /// <summary>A new collection with the same fields.</summary>
        internal FieldCollection Clone()
        {
            var clone = new FieldCollection(_owner);
            foreach (Field field in List)
                clone.Add(field);
            return clone;
        }

        /// <summary>Makes the bound fields read the current record again.</summary>
        internal void ResetCachedValues()
        {
            foreach (Field field in List)
                field.ResetCachedValue();
        }

        internal void FireLoadComplete() => LoadComplete?.Invoke(this, EventArgs.Empty);

        internal void DestroyComponents()
        {
            foreach (Field field in List)
                field.Dispose();
        }

        /// <summary>Reads the calculated fields of a layout: Field elements with Name, Formula and DefaultValue attributes.</summary>
        internal void XMLRead(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element || child.Name != "Field")
                    continue;
                Add(new Field
                {
                    Name = child.Attributes?.GetNamedItem("Name")?.Value,
                    Formula = child.Attributes?.GetNamedItem("Formula")?.Value,
                    DefaultValue = child.Attributes?.GetNamedItem("DefaultValue")?.Value
                });
            }
        }

        /// <summary>Writes the calculated fields as a CalculatedFields element of the layout's root.</summary>
        internal void WriteXML(XmlDocument layoutDoc)
        {
            if (Count == 0)
                return;
            var fieldsNode = layoutDoc.CreateElement("CalculatedFields");
            layoutDoc.DocumentElement.AppendChild(fieldsNode);
            foreach (Field field in List)
            {
                var fieldNode = layoutDoc.CreateElement("Field");
                fieldsNode.AppendChild(fieldNode);
                PlatformHelper.WriteStringAttr(fieldNode, "Name", field.Name ?? string.Empty);
                if (field.Formula != null)
                    PlatformHelper.WriteStringAttr(fieldNode, "Formula", field.Formula);
                if (field.DefaultValue != null)
                    PlatformHelper.WriteStringAttr(fieldNode, "DefaultValue", Convert.ToString(field.DefaultValue, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public void Dispose() => Clear();
    }
}
