using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.Xml
{
	/// <summary>
	/// The fields of an XML reader, by ordinal and by full name.
	/// </summary>
	internal sealed class FieldList
	{
		private readonly List<XmlFieldDefinition> _fields = new List<XmlFieldDefinition>();

		/// <returns>The ordinal of the added field.</returns>
		public int Add(XmlFieldDefinition field)
		{
			_fields.Add(field);
			return _fields.Count - 1;
		}

		public XmlFieldDefinition this[int ordinal] => _fields[ordinal];

		/// <summary>
		/// The ordinal of the field with this full name, or -1.
		/// </summary>
		public int this[string name] => _fields.FindIndex(f => f.FullFieldName == name);

		public int Count => _fields.Count;
	}
}
