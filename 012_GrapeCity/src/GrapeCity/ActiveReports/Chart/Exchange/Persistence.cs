namespace GrapeCity.ActiveReports.Chart.Exchange
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Xml;
	using global::ActiveReports.Chart.Internal;
	using GrapeCity.ActiveReports.Chart;

	/// <summary>
	/// Provides methods to export and import chart from xml.
	/// </summary>
	public static class Persistence
	{
		private static readonly PropertyInfo[] SharpGraphProperies;

		private sealed class PropertiesComparer : IComparer<PropertyInfo>
		{
			public int Compare(PropertyInfo x, PropertyInfo y)
			{
				// Sorts "Modes" ahead of every other property, and the rest by ordinal-culture
				// name. Export and import both walk this order, so anything that depends on the
				// chart's modes is written and read after them.
				return (x.Name == "Modes" && y.Name != "Modes") ? -1 : (y.Name == "Modes" && x.Name != "Modes") ? 1 : x.Name.CompareTo(y.Name);
			}
		}

		static Persistence()
		{
			List<PropertyInfo> properties = new List<PropertyInfo>(
				typeof(ISharpGraph).GetProperties(BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance));
			properties.Sort(new PropertiesComparer());
			// Properties marked GraphXmlNonSerializable are dropped after sorting, so they are
			// never written or read.
			SharpGraphProperies = properties.Where(p => Attribute.GetCustomAttribute(p, typeof(GraphXmlNonSerializableAttribute)) == null).ToArray();
		}

		/// <summary>
		/// Converts the chart object to xml representation.
		/// </summary>
		/// <param name="sharpChartControl">The chart, that should be exported</param>
		/// <param name="rootElement">The xml element, that should contain properties of chart object</param>
		/// <param name="includeData">True if data should be included in xml, otherwise false.</param>
		public static void ToXml(ISharpGraph sharpChartControl, XmlElement rootElement, bool includeData)
		{
			XmlNode childNode;
			var context = new GraphXmlSerializationContext(sharpChartControl, GraphXmlSerializationContext.DirectionType.ToXml, rootElement.OwnerDocument, includeData);

			for (int j = 0; j < SharpGraphProperies.Length; j++)
			{
				var prop = SharpGraphProperies[j];
				// The getter runs outside the try, so an exception from reading a property aborts
				// the whole export.
				object value = prop.GetValue(sharpChartControl, null);
				// A property that fails to serialize is skipped silently and the export goes on,
				// so the output can lack elements without any error.
				try
				{
					childNode = SerializationHelper.SerializeValue(value, prop.Name, context);
					rootElement.AppendChild(childNode);
				}
				catch
				{
				}
			}
        }

        /// <summary>
        /// Converts the chart object to xml representation.
        /// </summary>
        /// <param name="sharpChartControl">The chart, that should be exported</param>
        /// <param name="fileName">The path and name of xml file, that should include properties of chart</param>
		public static void ToXml(ISharpGraph sharpChartControl, string fileName)
		{
			ToXml(sharpChartControl, fileName, false);
		}

		/// <summary>
		/// Converts the chart object to xml representation.
		/// </summary>
		/// <param name="sharpChartControl">The chart, that should be exported</param>
		/// <param name="fileName">The path and name of xml file, that should include properties of chart</param>
		/// <param name="includeData">True if data should be included in xml, otherwise false.</param>
		public static void ToXml(ISharpGraph sharpChartControl, string fileName, bool includeData)
		{
			var document = new XmlDocument();
			// The root element is named "SharpChart". The file form of FromXml reads the document
			// element as the root, so it expects this layout.
			var rootElement = document.CreateElement("SharpChart");
			document.AppendChild(rootElement);
			ToXml(sharpChartControl, rootElement, includeData);
			document.Save(fileName);
        }

		/// <summary>
		/// Recovers the chart object state from xml representation.
		/// </summary>
		/// <param name="sharpChartControl">The chart, that should be recovered</param>
		/// <param name="rootElement">The xml element, that contains the properties of chart</param>
		public static void FromXml(ISharpGraph sharpChartControl, XmlElement rootElement)
		{
			FromXml(sharpChartControl, rootElement, true);
		}

		/// <summary>
		/// Recovers the chart object state from xml representation.
		/// </summary>
		/// <param name="sharpChartControl">The chart, that should be recovered</param>
		/// <param name="rootElement">The xml element, that contains the properties of chart</param>
		/// <param name="includeData">True if data should be included in xml, otherwise false.</param>
		public static void FromXml(ISharpGraph sharpChartControl, XmlElement rootElement, bool includeData)
		{
			// BeginInit and EndInit bracket the load. An exception thrown in strict mode leaves
			// the chart without the closing EndInit.
			sharpChartControl.BeginInit();

			var context = new GraphXmlSerializationContext(sharpChartControl, GraphXmlSerializationContext.DirectionType.FromXml, rootElement.OwnerDocument, includeData);

			// This loop runs at most once and is used as a guarded if. Strict import is switched
			// on only when the root attribute matches, compared case-insensitively.
			for (var version = rootElement.Attributes[ResourceStrings.GetString(30566)]; version != null; )
			{
				if (string.Equals(version.Value, ResourceStrings.GetString(30561), StringComparison.InvariantCultureIgnoreCase))
				{ 
					context.StrictImport = true;
				}
				break;
			}

			for (int j = 0; j < SharpGraphProperies.Length; j++)
			{
				var prop = SharpGraphProperies[j];
				// Property elements are found by the property's name. A missing element leaves
				// that property unchanged.
				var propNode = rootElement.SelectSingleNode(prop.Name);
				if (propNode != null)
				{
					try
					{
						var value = prop.GetValue(sharpChartControl, null);
						SerializationHelper.DeserializeValue(ref value, propNode, prop.PropertyType, context);
						// Lists are filled in place by DeserializeValue, so only non-list values
						// are assigned back through the setter.
						if (!(value is IList))
						{
							prop.SetValue(sharpChartControl, value, null);
						}
					}
					catch (Exception)
					{
						// In lenient mode a property that fails to load keeps whatever state it
						// reached, and the load carries on.
						if (context.StrictImport)
						{
							throw;
						}
					}
				}
			}

			// References are fixed only after every property has been read, so objects linked by
			// id resolve regardless of order.
			sharpChartControl.FixReferences();
			sharpChartControl.EndInit();
        }

        /// <summary>
        /// Recovers the chart object state from xml representation.
        /// </summary>
        /// <param name="sharpChartControl">The chart, that should be recovered</param>
        /// <param name="fileName">The path and name of xml file, that contains properties of chart</param>
		public static void FromXml(ISharpGraph sharpChartControl, string fileName)
		{
			FromXml(sharpChartControl, fileName, true);
		}

		/// <summary>
		/// Recovers the chart object state from xml representation.
		/// </summary>
		/// <param name="sharpChartControl">The chart, that should be recovered</param>
		/// <param name="fileName">The path and name of xml file, that contains properties of chart</param>
		/// <param name="includeData">True if data should be included in xml, otherwise false.</param>
		public static void FromXml(ISharpGraph sharpChartControl, string fileName, bool includeData)
		{
			var document = new XmlDocument();
			document.Load(fileName);
			// The document element is taken as the root, so an XML declaration or comment before
			// it is skipped.
			var rootElement = document.DocumentElement;
			FromXml(sharpChartControl, rootElement, includeData);
        }
	}
}
