/*
 * Converts chart values to and from XML nodes and turns element names back into types.
 * SerializeValue picks a form by the value's kind: a reference to a component already written, the
 * object's own IGraphXmlSerializable output, a recursed list or dictionary, a base64 CDATA image,
 * a null marker, or converter text in the invariant culture. DeserializeValueCore reverses this.
 * It first reuses registered components by id, and it records the ids it meets so that later
 * references resolve to the same instance. Both directions share the context's
 * RegisteredComponents and Repository maps, so one context must carry a whole pass.
 */
namespace ActiveReports.Chart.Internal
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Text;
	using System.Xml;
	using GrapeCity.ActiveReports.Chart;
	using GrapeCity.ActiveReports.Chart.Drawing;
	using GrapeCity.ActiveReports.Chart.Graphics;

	/// <summary>
	/// Provide methods for serialize classes(f.e. Axises).
	/// </summary>
	internal sealed class SerializationHelper
	{
		/// <summary>
		/// Private, so the class is used only through its static members.
		/// </summary>
		private SerializationHelper()
		{
		}

		/// <summary>
		/// Builds a fresh ChartEngine with pI as its border, copies the graph's state into it with
		/// TransferToCore and renders over a pWidth by pHeight rectangle at the origin.
		/// </summary>
		public static void ApplyChartBounds(ISharpGraph pSG, BorderInfo pI, int pWidth, int pHeight)
		{
			var engine = new ChartEngine();
			engine.Border = pI;
			// pI's Surface and Bounds are overwritten, so the caller's BorderInfo keeps these
			// values after the call.
			pI.Surface = new Bar(pWidth, pHeight, 100);
			pI.Bounds = new System.Drawing.Rectangle(0, 0, pWidth, pHeight);
			pSG.TransferToCore(engine);

			engine.Render(new System.Drawing.RectangleF(0, 0, pWidth, pHeight));
		}

		public static XmlNode SerializeValue(object pObject, string pName, GraphXmlSerializationContext pS)
		{
			XmlNode node = null;

			// Checked before serializing so that, once the node exists, a named component can be
			// given its id attribute below.
			bool registered = (pObject is INamedComponent);

			// An object that already has an id in this pass is written as an empty element
			// carrying only that id, so a shared component is written in full once.
			if (pS.RegisteredComponents != null)
			{
				object key = pS.RegisteredComponents[pObject];

				if (key != null)
				{
					var strKey = (string)key;

					XmlElement idelement = pS.Doc.CreateElement(pName);

					XmlAttribute att = pS.Doc.CreateAttribute(ResourceStrings.GetString(30545));
					att.Value = strKey;
					idelement.Attributes.Append(att);

					return idelement;
				}
			}

			// IGraphXmlSerializable is tested first, so a collection that implements it writes
			// itself instead of taking the list or dictionary branch.
			var serControl = pObject as IGraphXmlSerializable;
			if (serControl != null)
			{
				node = serControl.ToXml(pName, pS);
			}
			else if (pObject is IList)
			{
				var list = (IList)pObject;
				var arrayNode = pS.Doc.CreateElement(pName);
				foreach (var this_object in list)
				{
					// Each item element is named by its runtime type name, which the reader
					// matches against the item type or resolves with ResolveType.
					XmlNode this_node = SerializeValue(this_object, this_object.GetType().Name, pS);
					arrayNode.AppendChild(this_node);
				}
				node = arrayNode;
			}
			else if (pObject is IDictionary)
			{
				var dictionary = (IDictionary)pObject;
				var arrayNode = pS.Doc.CreateElement(pName);
				foreach (var key in dictionary.Keys)
				{
					var value = dictionary[key];
					XmlNode this_node = SerializeValue(value, value.GetType().Name, pS);
					arrayNode.AppendChild(this_node);

					// The key is stored as text in an attribute, so DeserializeValueCore adds keys
					// back as strings.
					var UniqueID = pS.Doc.CreateAttribute(ResourceStrings.GetString(30530));
					UniqueID.Value = key.ToString();
					this_node.Attributes.Append(UniqueID);
				}
				node = arrayNode;
			}
			else if (pObject is Image)
			{
				var image = (Image)pObject;
				var mStream = new MemoryStream();
				// The image is saved in its own raw format and embedded as base64 inside a CDATA
				// section.
				image.Save(mStream, image.RawFormat);

				var base64 = Convert.ToBase64String(mStream.ToArray());

				XmlElement idelement = pS.Doc.CreateElement(pName);
				idelement.AppendChild(pS.Doc.CreateCDataSection(base64));

				node = idelement;
			}
			else if (pObject == null)
			{
				// Null fails every `is` test above, so a null value always reaches this branch and
				// gets an element with the null marker attribute.
				XmlElement nullelement = pS.Doc.CreateElement(pName);
				nullelement.SetAttribute(ResourceStrings.GetString(30398), ResourceStrings.GetString(30384));
				node = nullelement;
			}
			else
			{
				// Fonts use a dedicated converter. The invariant culture keeps numbers such as 1.5
				// written as "1.5" whatever the machine locale.
				var converter = pObject is Font ? FontTypeConverters.Converter : TypeDescriptor.GetConverter(pObject.GetType());
				string cs = converter.ConvertToString(null, CultureInfo.InvariantCulture, pObject);
				if (cs != null)
				{
					XmlElement idelement = pS.Doc.CreateElement(pName);
					XmlText text = pS.Doc.CreateTextNode(cs);
					idelement.AppendChild(text);

					node = idelement;
				}
				else
				{
					// A null string from the converter means the type is unsupported; the
					// exception message names its full type.
					throw new NotImplementedException(ResourceStrings.GetString(30381) + pObject.GetType().FullName);
				}
			}

			if (registered)
			{
				if (pS.RegisteredComponents != null && pS.Repository != null)
				{
					// The repository's id is reused when it has one, so the same object keeps one
					// id across passes; otherwise a new GUID is made and stored there.
					string guid = pS.Repository.RegisteredComponents.ContainsKey(pObject) ? pS.Repository.RegisteredComponents[pObject] : null;
					if (guid == null)
					{
						guid = Guid.NewGuid().ToString();
						pS.Repository.RegisteredComponents.Add(pObject, guid);
					}

					// Registering here sends any later occurrence of the object in this pass to
					// the reference branch at the top.
					pS.RegisteredComponents.Add(pObject, guid);

					XmlAttribute att = pS.Doc.CreateAttribute(ResourceStrings.GetString(30339));
					att.Value = guid;
					node.Attributes.Append(att);
				}
			}

			return node;
		}

		/// <summary>
		/// Passes true for pInnerPropertyFirstChild, so a top-level element with no child content
		/// reads as null.
		/// </summary>
		public static void DeserializeValue(ref object pObject, XmlNode pNode, Type pType, GraphXmlSerializationContext pS)
		{
			DeserializeValueCore(ref pObject, pNode, pType, pS, true);
		}

		public static void DeserializeValueCore(ref object pObject, XmlNode pNode, Type pType, GraphXmlSerializationContext pS, bool pInnerPropertyFirstChild)
		{
			// A reference attribute is matched case-insensitively against the ids registered so
			// far. On a match the existing instance is returned and nothing else in the node is
			// read.
			var att = pNode.Attributes[ResourceStrings.GetString(30462)];
			if (att != null && pS.RegisteredComponents != null)
			{
				foreach (DictionaryEntry de in pS.RegisteredComponents)
				{
					if (de.Value.ToString().Equals(att.Value, StringComparison.InvariantCultureIgnoreCase))
					{
						var comp = de.Key;
						if (comp == null)
							throw new InvalidOperationException(ResourceStrings.GetString(30451) + att.Value + " to an object of the " + pNode.Name);
						pObject = comp;
						return;
					}
				}
			}

			var isnull = false;
			att = pNode.Attributes[ResourceStrings.GetString(30417)];
			if (att != null)
			{
				if (att.Value == ResourceStrings.GetString(30403))
					isnull = true;
			}

			// Only an IGraphXmlSerializable type or Hashtable is created here, and only when no
			// object was passed in. Without a parameterless constructor the method returns with
			// pObject still null. A passed-in object is filled in place.
			if (pObject == null && !isnull)
			{
				if (pType.GetInterface(typeof(IGraphXmlSerializable).FullName) != null || pType == typeof(Hashtable))
				{
					ConstructorInfo ci = pType.GetConstructor(new Type[0]);
					if (ci == null)
						return;
					pObject = ci.Invoke(new object[0]);
				}
			}

			var iXML = pObject as IGraphXmlSerializable;
			if (iXML != null)
			{
				iXML.FromXml(pNode, pS);
			}
			else
			{
				var collection = pObject as IList;
				// Array items are gathered in a temporary ArrayList and converted at the end. An
				// existing list is cleared and refilled through its Add method, whose first
				// parameter gives the item type.
				if (collection != null || pType.IsArray)
				{
					MethodInfo mi = null;
					Type itemType = null;
					if (pType.IsArray)
					{
						var concreteCollection = new ArrayList();
						mi = concreteCollection.GetType().GetMethod("Add");
						itemType = pType.GetElementType();
						collection = concreteCollection;
					}
					else
					{
						var components = collection as IComponentsList;
						if (components != null)
						{
							components.Clear();
						}
						else
						{
							collection.Clear();
						}
						mi = collection.GetType().GetMethod("Add");
						itemType = mi.GetParameters()[0].ParameterType;
					}
					foreach (XmlNode node_coll in pNode)
					{
						object vector_object = null;
						// An element named exactly like the item type is read as that type. Any
						// other name is resolved to a type that must derive from the item type.
						// IsSubclassOf rejects a type that only implements an interface item type.
						if (node_coll.Name == itemType.Name)
						{
							DeserializeValueCore(ref vector_object, node_coll, itemType, pS, false);
						}
						else
						{
							DeserializeValueCore(ref vector_object, node_coll, ResolveType(node_coll.Name), pS, false);
							if (!vector_object.GetType().IsSubclassOf(itemType))
							{
								throw new Exception(ResourceStrings.GetString(30264) + node_coll.Name);
							}
						}
						mi.Invoke(collection, new object[] { vector_object });
					}
					if (pType.IsArray)
					{
						pObject = ((ArrayList)collection).ToArray(itemType);
					}
				}
				else if (pType == typeof(Image))
				{
					// Only a CDATA first child is decoded; any other content gives a null image.
					var cdataSection = pNode.FirstChild as XmlCDataSection;
					if (cdataSection != null)
					{
						var mStream = new MemoryStream(Convert.FromBase64String(cdataSection.Value));
						pObject = Image.FromStream(mStream);
					}
					else
					{
						pObject = null;
					}
				}
				else if (pObject is IDictionary)
				{
					// Reached only when a dictionary object already exists, for example a
					// Hashtable created above. Each child must carry the key attribute or an
					// InvalidOperationException is thrown.
					var dictionary = (IDictionary)pObject;

					foreach (XmlNode node_coll in pNode.ChildNodes)
					{
						XmlAttribute ida = node_coll.Attributes[ResourceStrings.GetString(30243)];
						if (ida == null)
						{
							throw new InvalidOperationException(ResourceStrings.GetString(30239));
						}

						Type itemType = ResolveType(node_coll.Name);
						object vector_object = null;
						DeserializeValueCore(ref vector_object, node_coll, itemType, pS, false);

						dictionary.Add(ida.Value, vector_object);
					}
				}
				else
				{
					// A null marker gives null. An empty element does too, but only at the top
					// level; a nested empty string element falls through and becomes "".
					if (isnull || (pInnerPropertyFirstChild && pNode.FirstChild == null))
					{
						pObject = null;
					}
					else
					{
						string value;
						if (pNode.FirstChild != null)
						{
							value = pNode.FirstChild.Value;
						}
						else
						{
							value = pType == typeof(string) ? string.Empty : null;
						}

						// For a declared type of object, the raw text itself is the value.
						if (pType == typeof(object))
						{
							pObject = value;
						}
						else if (pType == typeof(double) && value == Double.NaN.ToString())
						{
							// Text equal to the current-culture form of NaN is mapped directly,
							// before any converter runs.
							pObject = Double.NaN;
						}
						else if (pType == typeof(float) && value == Single.NaN.ToString())
						{
							pObject = Single.NaN;
						}
						else if (string.IsNullOrEmpty(value) && pType != typeof(string))
						{
							// Empty text for a non-string type gives null instead of a conversion
							// attempt.
							pObject = null;
						}
						else
						{
							// A type with a (string, context) constructor receives a built
							// description that holds the element's outer XML, not the raw text.
							ConstructorInfo cInfo = pType.GetConstructor(new Type[] { typeof(string), typeof(GraphXmlSerializationContext) });
							if (cInfo != null)
							{
								string description = ResourceStrings.GetString(30315) + pType + ResourceStrings.GetString(30313) + pNode.OuterXml
									+ ResourceStrings.GetString(30311) + pType + ResourceStrings.GetString(30313);
								pObject = cInfo.Invoke(new object[] { description, pS });
							}
							else
							{
								try
								{
									var isFont = pType == typeof(Font);
									Font sharedFont;
									// Fonts are cached in pS.Fonts by their text, so equal font
									// strings within one context share a single Font instance.
									if (isFont && pS.Fonts.TryGetValue(value, out sharedFont))
									{
										pObject = sharedFont;
									}
									else
									{
										var converter = isFont ? FontTypeConverters.Converter : TypeDescriptor.GetConverter(pType);
										pObject = converter.ConvertFromString(null, CultureInfo.InvariantCulture, value);
										if (isFont)
										{
											pS.Fonts[value] = (Font)pObject;
										}
									}
								}
								catch (Exception)
								{
									// A failed conversion gives null in lenient mode. In strict
									// mode pObject keeps its prior value, and the exception is
									// swallowed in both modes.
									if (!pS.StrictImport)
									{
										pObject = null;
									}
								}
							}
						}
					}
				}
			}

			// An element carrying an id registers its result in this pass and in the repository,
			// so later reference elements resolve to it.
			var idAtt = pNode.Attributes[ResourceStrings.GetString(30306)];
			if (pObject != null && idAtt != null && pS.RegisteredComponents != null)
			{
				pS.RegisteredComponents.Add(pObject, idAtt.Value);
				if (pS.Repository != null)
					pS.Repository.RegisteredComponents.Add(pObject, idAtt.Value);
			}
		}

		/// <summary>
		/// Tries each prefix in order and returns the first match; for example, "Color" tries the
		/// chart namespace before System.Drawing. It throws if none match.
		/// </summary>
		internal static Type ResolveType(string typeName)
		{
			foreach (var prefix in __typePrefixes)
			{
				var type = Type.GetType(prefix + typeName);

				if (type != null)
					return type;
			}
			throw new InvalidOperationException(ResourceStrings.GetString(30303) + typeName);
		}

		/// <summary>
		/// The order sets precedence when a name exists in several namespaces.
		/// </summary>
		private static readonly string[] __typePrefixes = { "GrapeCity.ActiveReports.Chart.", "System.Drawing.", "System.", "System.Collections." };
	}

	internal sealed class TextNode
	{
		private string name;
		private string content;

		private ArrayList children;

		/// <summary>
		/// Ensures the children list is never null.
		/// </summary>
		private TextNode()
		{
			this.children = new ArrayList();
		}

		public TextNode(string type_name, string value)
			: this()
		{
			this.name = type_name;
			this.content = value;
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Content
		{
			get { return content; }
			set { content = value; }
		}

		public ArrayList Children
		{
			get { return children; }
		}

		/// <summary>
		/// Returns the content when it is set; otherwise it concatenates the children's text
		/// recursively, giving an empty string when there are none.
		/// </summary>
		public override string ToString()
		{
			if (content != null)
			{
				return content;
			}

			var sb = new StringBuilder();

			foreach (TextNode o in children)
			{
				sb.Append(o.ToString());
			}

			return sb.ToString();
		}
	}
}
