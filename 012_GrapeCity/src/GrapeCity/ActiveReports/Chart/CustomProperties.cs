using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Represent value that contains user-defined set of properties.
	/// </summary>
	/// <remarks>
	/// CustomProperties class represents value that contains user-defined set of properties.
	/// For example, CustomProperties used in such places as:
	/// <see cref="ChartAppearance.CustomProperties">ChartAppearance.CustomProperties</see>,
	/// <see cref="GraphPoint.CustomProperties">GraphPoint.CustomProperties</see> etc.
	/// CustomProperties implements <see cref="ICustomTypeDescriptor">ICustomTypeDescriptor</see>
	/// interface which allows to query the list of user-defined properties
	/// for this type in ASP.NET and WinForms designers.
	/// </remarks>
	[TypeConverter(typeof(CustomPropertiesConverter))]
	[Serializable]
	public sealed class CustomProperties : Item, ICustomTypeDescriptor
	{
        internal sealed class CustomPropertiesConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Indicates, can type be converted to another type.
			/// </summary>
			/// <remarks>
			/// Indicates, can type be converted to another type.
			/// </remarks>
			/// <param name="context">The ITypeDescriptorContext.</param>
			/// <param name="destinationType">The Type.</param>
			/// <returns>
			/// </returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Convert value to another type.
			/// </summary>
			/// <remarks>
			/// Convert value to another type.
			/// </remarks>
			/// <param name="context">The ITypeDescriptorContext.</param>
			/// <param name="culture">The CultureInfo to use as the current culture.</param>
			/// <param name="value">The value to convert.</param>
			/// <param name="destinationType">The Type to convert the value parameter to.</param>
			/// <returns>
			/// An <see cref="Object" /> that represents the converted value.
			/// </returns>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
                #region Conversion to .NET instance initialization source code

                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
                    return ObjectFactory.CreateInstanceDescriptor(value, typeof(CustomProperties));
				}

                #endregion

                #region Conversion to display string

                if (destinationType == typeof(string))
				{
                    // These methods are looked up by reflection on the value's runtime type. The
                    // display text takes the form "class name - component name".
                    MethodInfo cma = value.GetType().GetMethod("GetClassName");
                    MethodInfo mia = value.GetType().GetMethod("GetComponentName");
                    return string.Format(culture, "{0} - {1}", cma.Invoke(value, new object[0]), mia.Invoke(value, new object[0]));
				}

                #endregion

                return base.ConvertTo(context, culture, value, destinationType);
			}

			/// <summary>
			/// Indicates, can value be converted from another type.
			/// </summary>
			/// <remarks>
			/// Indicates, can value be converted from another type.
			/// </remarks>
			/// <param name="context">The ITypeDescriptorContext</param>
			/// <param name="sourceType">The Type.</param>
			/// <returns>
			/// </returns>
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
                if (sourceType == typeof(string))
				{
					return true;
				}
				return base.CanConvertFrom(context, sourceType);
			}

			/// <summary>
			/// Convert other type to current type.
			/// </summary>
			/// <remarks>
			/// Convert other type to current type.
			/// </remarks>
			/// <param name="context">The ITypeDescriptorContext.</param>
			/// <param name="culture">The CultureInfo to use as the current culture.</param>
			/// <param name="value">The value to convert.</param>
			/// <returns>
			/// An <see cref="Object" /> that represents the converted value.
			/// </returns>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				// NOTE:
				// We must allow to convert from string, which type descriptor provides during reset value operation.
                string strValue = value as string;
				// The type descriptor supplies an empty string when a value is reset. This becomes
				// a new, empty instance, while any other string goes to the base converter.
				if (strValue != null)
				{
					if (strValue.Length == 0)
					{
						return new CustomProperties();
					}
				}
				return base.ConvertFrom(context, culture, value);
			}
        }

        internal const string NullValue = "(null)";


        [NonSerialized]
        private PropertyDescriptorCollection _propertyDescriptors;
        private PaletteColorer _paletteColorer;
        private ColorPaletteHandler _colorPaletteHandler;

        private static readonly PropertyInfo[] AllProperties;

        /// <summary>
        /// The list of serializable public properties is built once per type rather than on every
        /// serialization.
        /// </summary>
        static CustomProperties()
        {
            AllProperties = typeof(CustomProperties)
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(a => Attribute.GetCustomAttribute(a, typeof(GraphXmlNonSerializableAttribute)) == null)
                .ToArray();
        }

        internal override PropertyInfo[] GetSerializableProperties(GraphXmlSerializationContext context)
        {
            return AllProperties;
        }


        /// <summary>
        /// Initializes a new instance of the CustomProperties type.
        /// </summary>
        /// <remarks>
        /// Initializes a new instance of the CustomProperties type.
        /// </remarks>
        public CustomProperties()
        {
            InitializePropertyDescriptors();
        }

        /// <summary>
        /// Initializes a new instance of the CustomProperties class from Xml definition.
        /// </summary>
        /// <remarks>
        /// Initializes a new instance of the CustomProperties class from Xml definition.
        /// </remarks>
        public CustomProperties(string xml)
            : this(xml, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the CustomProperties class from serialized xml node.
        /// </summary>
        public CustomProperties(string xml, GraphXmlSerializationContext context)
            : this()
        {
            // Setting XmlResolver to null stops the loader from resolving external entities or
            // DTDs. Only the first child of the document is read, and it holds the property
            // elements.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(new System.IO.StringReader(xml));

            ReadFromXml(doc.FirstChild, context ?? new GraphXmlSerializationContext(GraphXmlSerializationContext.DirectionType.FromXml, doc, true, false));
        }

        /// <summary>
        /// Returns the number of properties.
        /// </summary>
        public int GetPropertiesCount()
        {
            return GetProperties().Count;
        }

        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        public override object Clone()
        {
            // Make the copy.
            CustomProperties result = (CustomProperties)base.Clone();
			// The clone needs its own descriptors because each descriptor holds its value. Sharing
			// them would let an edit on the copy change the original. Each cloned descriptor is
			// re-parented to the clone so that dirty marks reach the right owner.
			result._propertyDescriptors = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
            foreach (PropertyDescriptor originalPD in _propertyDescriptors)
            {
                CustomPropertyDescriptor clonedPD = (CustomPropertyDescriptor)((CustomPropertyDescriptor)originalPD).Clone();
                result._propertyDescriptors.Add(clonedPD);
                clonedPD.AttachParent(result);
            }
            return result;
        }

        /// <summary>
        /// Creates an instance of <see cref="CustomProperties" type/> that contains initial set of values.
        /// </summary>
        /// <remarks>
        /// Creates an instance of <see cref="CustomProperties" type/> that contains initial set of values.
        /// </remarks>
        public CustomProperties(KeyValuePair[] initialValues)
            : this()
        {
            // The indexer is assigned after AddProperty, so the pair's validator checks the
            // initial value. A null Value throws NullReferenceException at GetType(). A duplicate
            // key keeps the first type, and its later value must fit that type.
            foreach (KeyValuePair customProperty in initialValues)
            {
                this.AddProperty(customProperty.Key, customProperty.Value.GetType(), customProperty.Validator);
                this[customProperty.Key] = customProperty.Value;
            }
        }

        /// <summary>
        /// Update "dirty" mark.
        /// </summary>
        protected override bool IsDirty
		{
			get
			{
				// Dirty state is never reported from this level. Changes are pushed to the parent
				// through the descriptors' IsDirty instead.
				return false;
			}
		}

        internal void InitializePropertyDescriptors()
		{
			_propertyDescriptors = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
		}

        /// <summary>
        /// Add new property descriptor to the list.
        /// </summary>
        internal void AddProperty(string propertyName, Type propertyType, ICustomPropertyValueValidator validator)
        {
            if (_propertyDescriptors == null)
                InitializePropertyDescriptors();
            // A name equal to NullValue is stored as "{null}". This keeps it from clashing with
            // the "(null)" text that the property grid shows for a null value. Add, lookup and XML
            // reading all normalize in the same way, so they agree on the key.
            NormalizePropertyName(ref propertyName);

            var pd = new CustomPropertyDescriptor(propertyName, propertyType, validator);
            // Re-adding a name with the same type only swaps the validator and keeps the current
            // value. Re-adding it with a different type replaces the descriptor and tries to carry
            // the old value across.
            var originalPD = (CustomPropertyDescriptor)_propertyDescriptors[propertyName];
            if (originalPD != null)
            {
                if (originalPD.PropertyType == propertyType)
                {
                    originalPD.Validator = validator;
                    return;
                }
                else
                {
                    // PropertyDescriptorCollection is rebuilt without the old descriptor rather
                    // than edited in place, so the new descriptor takes its name.
                    var remaining = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
                    foreach (PropertyDescriptor existing in _propertyDescriptors)
                        if (existing != originalPD)
                            remaining.Add(existing);
                    _propertyDescriptors = remaining;

                    // The old value is carried over as is when it fits the new type. Otherwise it
                    // is converted with the invariant culture, for example the int 5 becoming the
                    // double 5.0. If the conversion throws InvalidCastException, the new property
                    // simply starts as null. A FormatException or an exception from the validator
                    // is not caught here.
                    var oldValue = originalPD.GetValue(this);
                    if (oldValue == null)
                        pd.SetValue(this, null);
                    else if (propertyType.IsAssignableFrom(oldValue.GetType()))
                        pd.SetValue(this, oldValue);
                    else
                    {
                        try
                        {
                            pd.SetValue(this, System.Convert.ChangeType(oldValue, propertyType, CultureInfo.InvariantCulture));
                        }
                        catch (InvalidCastException)
                        {
                        }
                    }
                }
            }

            // The new descriptor goes at the end of the collection. Because of this, a property
            // whose type was changed moves after the others, which affects GetDefaultProperty and
            // the order of the XML output.
            _propertyDescriptors.Add(pd);
            pd.AttachParent(this);
        }

        /// <summary>
        /// Calculate a count of properties whose values are not null.
        /// </summary>
        public int CountNotNullProperties()
        {
            if (_propertyDescriptors == null)
                return 0;
            int count = 0;
            foreach (PropertyDescriptor pd in _propertyDescriptors)
            {
                if (pd.GetValue(this) != null)
                    count++;
            }
            return count;
        }

        internal void RemoveNullProperties()
        {
            if (_propertyDescriptors == null)
                InitializePropertyDescriptors();
            var pdCol = new System.Collections.ArrayList();

            foreach (PropertyDescriptor pd in _propertyDescriptors)
                if (pd.GetValue(this) != null)
                    pdCol.Add(pd);

            _propertyDescriptors = new PropertyDescriptorCollection((PropertyDescriptor[])pdCol.ToArray(typeof(PropertyDescriptor)));
        }

        internal bool HasProperty(string propertyName)
        {
            NormalizePropertyName(ref propertyName);
            return ((_propertyDescriptors != null) && (_propertyDescriptors[propertyName] != null));
        }

        private static void NormalizePropertyName(ref string name)
        {
            if (name.Equals(NullValue))
            {
                name = "{null}";
            }
        }

        /// <summary>
        /// Gets and sets custom property values by defined property name.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Item")]
        public object this[string propertyName]
        {
            get
            {
                // When there are no descriptors, the getter returns the boxed int 0, not null. A
                // name that is not found returns null.
                if (_propertyDescriptors == null)
                    return 0;
                NormalizePropertyName(ref propertyName);
                PropertyDescriptor pd = (_propertyDescriptors[propertyName]);
                if (pd != null)
                    return pd.GetValue(this);
                return null;
            }
            set
            {
                if (_propertyDescriptors == null)
                    InitializePropertyDescriptors();
                NormalizePropertyName(ref propertyName);
                PropertyDescriptor pd = (_propertyDescriptors[propertyName]);
                // Setting an unknown name creates the property, with the value's runtime type as
                // its type. A null value cannot define a type, so it is rejected. Later values for
                // that name must be assignable to that first type.
                if (pd == null)
                {
                    if (value == null)
                        throw new ArgumentException("Can not create property from null", "value");
                    AddProperty(propertyName, value.GetType(), null);
                    pd = (_propertyDescriptors[propertyName]);
                }
                pd.SetValue(this, value);
            }
        }

        /// <summary>
        /// Retrieves the programmatic name of this component.
        /// </summary>
        /// <returns>
        /// The programmatic name of this component.
        /// </returns>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Retrieves a collection of attributes for this component.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.AttributeCollection"/> containing the attributes for this component.
        /// </returns>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Retrieves the name for this component.
        /// </summary>
        /// <returns>
        /// The name for this component.
        /// </returns>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Retrieves the type converter for this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.ComponentModel.TypeConverter"/> that is the converter for this object.
        /// </returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Retrieves the default event for this instance.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.EventDescriptor"/> that represents the default event for this object, or null if this object does not have events.
        /// </returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Retrieves the default property for this instance.
        /// </summary>
        /// <returns>
        /// The <see cref="T:System.ComponentModel.PropertyDescriptor"/> that represents the default property for this object, or null if this object does not have properties.
        /// </returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            PropertyDescriptorCollection properties = GetPropertyDescriptors();
            // The first user-defined property is the default one. With no properties, the result
            // is null.
            return properties.Count > 0 ? properties[0] : null;
        }

        /// <summary>
        /// Retrieves an editor for this instance.
        /// </summary>
        /// <param name="editorBaseType">A <see cref="T:System.Type"/> that represents the editor for this object.</param>
        /// <returns>
        /// An <see cref="T:System.Object"/> of the specified type that is the editor for this object, or null if the editor cannot be found.
        /// </returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Retrieves an array of <see cref="T:System.ComponentModel.EventDescriptor"/> objects that represent the events for this instance that match a specified attribute array.
        /// </summary>
        /// <param name="attributes">An array of type <see cref="T:System.Attribute"/> by which to filter the resulting collection.</param>
        /// <returns>
        /// An array of type <see cref="T:System.ComponentModel.EventDescriptor"/> that represents the events that match the specified attributes for this object.
        /// </returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Retrieves an array of <see cref="T:System.ComponentModel.EventDescriptor"/> objects for this instance of a component.
        /// </summary>
        /// <returns>
        /// An array of type <see cref="T:System.ComponentModel.EventDescriptor"/> that represents the events for this component instance.
        /// </returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Retrieves an array of <see cref="T:System.ComponentModel.PropertyDescriptor"/> objects for a specified instance of a component that match a specified attribute array.
        /// </summary>
        /// <param name="attributes">An array of type <see cref="T:System.Attribute"/> to use as a filter.</param>
        /// <returns>
        /// An array of type <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> that represents the properties for this component instance that match the specified attributes.
        /// </returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored, and every user-defined property is returned.
            return GetPropertyDescriptors();
        }

        /// <summary>
        /// Retrieves an array of <see cref="T:System.ComponentModel.PropertyDescriptor"/> objects for a specified instance of a component.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> that represents the properties for this component instance.
        /// </returns>
        public PropertyDescriptorCollection GetProperties()
        {
            return GetPropertyDescriptors();
        }

        /// <summary>
        /// Retrieves a custom attribute editing object based on the specified <see cref="T:System.ComponentModel.PropertyDescriptor"/>.
        /// </summary>
        /// <param name="pd">The <see cref="T:System.ComponentModel.PropertyDescriptor"/> to find the custom attribute editing object for.</param>
        /// <returns>
        /// Always returns this instance; no other owning object is possible.
        /// </returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        private PropertyDescriptorCollection GetPropertyDescriptors()
        {
            if (_propertyDescriptors == null)
                InitializePropertyDescriptors();
            return _propertyDescriptors;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>True</c> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Two CustomProperties instances count as equal only when both have no non-null
            // values. Two instances with identical non-null contents are still unequal.
            CustomProperties other = obj as CustomProperties;
            if (other != null)
                return (this.CountNotNullProperties() == 0) && (other.CountNotNullProperties() == 0);

            return base.Equals(obj);
        }

        internal override XmlNode ToXml(string name, GraphXmlSerializationContext context)
        {
            XmlElement element = context.Doc.CreateElement(name);

            if (_propertyDescriptors == null)
            {
                return element;
            }

            // Null values are skipped, so they do not survive a round trip through XML. Each
            // element records its value's short type name so that ReadFromXml can rebuild
            // properties it does not know about yet.
            foreach (PropertyDescriptor pd in _propertyDescriptors)
            {
                string propertyName = pd.Name;
                object propertyValue = this[propertyName];

                if (propertyValue == null)
                    continue;

                XmlNode xmlNode = SerializationHelper.SerializeValue(propertyValue, propertyName, context);
                XmlElement propertyXmlElement = (XmlElement)xmlNode;
                propertyXmlElement.SetAttribute("type", propertyValue.GetType().Name);
                element.AppendChild(xmlNode);
            }
            return element;
        }

        internal override void FromXml(XmlNode node, GraphXmlSerializationContext context)
        {
            ReadFromXml(node, context);
        }

        /// <summary>
        /// Each child element names one property. If a descriptor for that name already exists, the
        /// element is deserialized into the current value using the descriptor's type. Otherwise
        /// the element must carry a type attribute, and a new property of that type is added. A
        /// child without that attribute throws InvalidOperationException.
        /// </summary>
        private void ReadFromXml(XmlNode node, GraphXmlSerializationContext context)
        {
            foreach (XmlNode xmlElement in node.ChildNodes)
            {
                string propertyName = xmlElement.Name;
                NormalizePropertyName(ref propertyName);
                PropertyDescriptor pd = (_propertyDescriptors != null) ? _propertyDescriptors[propertyName] : null;
                if (pd != null)
                {
                    object obj = this[propertyName];
                    SerializationHelper.DeserializeValue(ref obj, xmlElement, pd.PropertyType, context);

                    // Non-array lists are filled in place by DeserializeValue, so they keep their
                    // current reference. Assigning them again through the indexer would re-run
                    // SetValue for no reason.
                    if ((obj is System.Collections.IList) && (!obj.GetType().IsArray))
                    {
                        // object was modified by link, no need to re-assign it
                        continue;
                    }
                    this[propertyName] = obj;
                    continue;
                }

                object val = null;
                XmlAttribute attrType = xmlElement.Attributes[ResourceStrings.GetString(15626)];
                if (attrType == null)
                {
                    throw new InvalidOperationException("Cannot get type of custom property " + propertyName);
                }

                Type type = SerializationHelper.ResolveType(attrType.Value);
                SerializationHelper.DeserializeValue(ref val, xmlElement, type, context);
                AddProperty(propertyName, type, null);
                this[propertyName] = val;
            }
        }

        internal PaletteColorer Colorer
		{
			get
			{
				return _paletteColorer;
			}
			set
			{
				_paletteColorer = value;
			}
		}

        internal ColorPaletteHandler PaletteHandler
		{
			get
			{
				return _colorPaletteHandler;
			}
			set
			{
				_colorPaletteHandler = value;
			}
		}

        internal PropertyDescriptorCollection PropertyDescriptors
        {
            get
            {
                if (_propertyDescriptors == null)
                    InitializePropertyDescriptors();
                return _propertyDescriptors;
            }
        }
	}
}

namespace ActiveReports.Chart.Internal
{
    internal sealed class CustomPropertyDescriptor : System.ComponentModel.PropertyDescriptor, GrapeCity.ActiveReports.Chart.IGraphItem, ICloneable
    {
        private readonly Type _propertyType;
        private object _value;
        private GrapeCity.ActiveReports.Chart.ICustomPropertyValueValidator _validator;
        private GrapeCity.ActiveReports.Chart.IGraphItem _parent;
        private bool _isAttachable = true;

        public sealed class CustomPropertyDescriptorConverter : TypeConverter
        {
            /// <summary>
            /// Converts a value of the one specified type to another type.
            /// </summary>
            /// <param name="context">The <see cref="ITypeDescriptorContext"/> object that indicates the context of this conversion.</param>
            /// <param name="culture">The <see cref="CultureInfo"/> object that indicates the culture of this conversion.</param>
            /// <param name="value">The value to be converted.</param>
            /// <param name="destinationType">The type to which this value should be converted.</param>
            /// <returns>An <see cref="Object"/> object that represents the converted value.</returns>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (context == null)
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }

                // Null and the literal "(null)" both display as "(null)". Any other value is
                // formatted by the converter for the property's declared type.
                if (destinationType == typeof(string))
                {
                    return value == null ? GrapeCity.ActiveReports.Chart.CustomProperties.NullValue : value as string == GrapeCity.ActiveReports.Chart.CustomProperties.NullValue ? GrapeCity.ActiveReports.Chart.CustomProperties.NullValue : TypeDescriptor.GetConverter(context.PropertyDescriptor.PropertyType).ConvertTo(context, culture, value, destinationType);
                }

                return TypeDescriptor.GetConverter(context.PropertyDescriptor.PropertyType).ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Determines whether this converter can convert an object from the given source type to the type.
            /// </summary>
            /// <param name="context">The <see cref="ITypeDescriptorContext"/> object that indicates the context of this conversion.</param>
            /// <param name="sourceType">The <see cref="Type"/> object that represents the type converted from which.</param>
            /// <returns>The <see cref="Boolean"/> value.</returns>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Converts the given value to the specified type.
            /// </summary>
            /// <param name="context">The <see cref="ITypeDescriptorContext"/> object that indicates the context of this conversion.</param>
            /// <param name="culture">The <see cref="CultureInfo"/> object that indicates the culture of this conversion.</param>
            /// <param name="value">The value to be converted.</param>
            /// <returns>An <see cref="Object"/> value that represents the converted value.</returns>
            /// <exception cref="FormatException">Could not convert wrong format string to the specified type.</exception>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                var underlyingType = context.PropertyDescriptor.PropertyType;
                if (value != null && value.GetType() == underlyingType)
                    return value;

                // "(null)" entered in the grid parses back to null. A value that already has the
                // declared type is returned unchanged.
                if (value as string == GrapeCity.ActiveReports.Chart.CustomProperties.NullValue)
                    return null;

                return TypeDescriptor.GetConverter(underlyingType).ConvertFrom(context, culture, value);
            }

            /// <summary>
            /// Returns a collection of standard values for the data type this type converter is designed for.
            /// </summary>
            /// <param name="context">The <see cref="ITypeDescriptorContext"/> object that indicates the context of this request.</param>
            /// <returns>A <see cref="StandardValuesCollection"/> object that holds a standard set of valid values; otherwise, it returns null.</returns>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                PropertyDescriptor pd = context.PropertyDescriptor;
                var converter = TypeDescriptor.GetConverter(pd.PropertyType);
                var values = new System.Collections.ArrayList();

                // Null is always offered first, so the grid can clear a value.
                values.Add(null);

                if (converter.GetStandardValuesSupported(context))
                {
                    values.AddRange(converter.GetStandardValues(context));
                }
                else
                {
                    // For types with no standard values, one sample value is suggested. With a
                    // validator, this is the validator's valid value, converted to the property
                    // type. Otherwise it is a default instance, made only for types other than
                    // string, int, float and double. Activator.CreateInstance needs a public
                    // parameterless constructor.
                    var propertyDescriptor = (CustomPropertyDescriptor)pd;
                    if (propertyDescriptor._validator != null)
                    {
                        values.Add(Convert.ChangeType(propertyDescriptor._validator.GetAnyValidValue(), pd.PropertyType, CultureInfo.InvariantCulture));
                    }
                    else if (pd.PropertyType == typeof(string) ||
                        pd.PropertyType == typeof(int) ||
                        pd.PropertyType == typeof(float) ||
                        pd.PropertyType == typeof(double))
                    {
                        // String values are not supported
                    }
                    else
                    {
                        values.Add(Activator.CreateInstance(pd.PropertyType));
                    }
                }

                return new TypeConverter.StandardValuesCollection(values.ToArray());
            }

            /// <summary>
            /// Determines whether the collection of standard values returned from the <see cref="GetStandardValues"/> method is an exclusive list.
            /// </summary>
            /// <param name="context">The <see cref="ITypeDescriptorContext"/> object that indicates the context of this method.</param>
            /// <returns>Always returns <b>false</b>.</returns>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return false;
            }

            /// <summary>
            /// Determines whether object values supports the Standart Value Gallery.
            /// </summary>
            /// <param name="context">The <see cref="ITypeDescriptorContext"/> object that indicates the context of this request.</param>
            /// <returns>Always returns <b>true</b>.</returns>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Gets a collection of properties for the type of array specified by the value parameter using the specified context and attributes.
            /// </summary>
            /// <param name="context">The <see cref="ITypeDescriptorContext"/> object that indicates the context of this request.</param>
            /// <param name="value">The <see cref="Object"/> that specifies the type of array for which to get properties.</param>
            /// <param name="attributes">The array of type <see cref="Attribute"/> that is used as a filter.</param>
            /// <returns>A <see cref="PropertyDescriptorCollection"/> object with the properties that are exposed for this data type; otherwise, null if there are no properties.</returns>
            /// <seealso cref="GetPropertiesSupported"/>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
            {
                if (value == null)
                    return null;

                return TypeDescriptor.GetConverter(context.PropertyDescriptor.PropertyType).GetProperties(context, value, attributes);
            }

            /// <summary>
            /// Determines whether this object supports properties.
            /// </summary>
            /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
            /// <returns>Whether the converter of the underlying property type supports properties.</returns>
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return TypeDescriptor.GetConverter(context.PropertyDescriptor.PropertyType).GetPropertiesSupported(context);
            }
        }

        public CustomPropertyDescriptor(string name, Type propertyType, GrapeCity.ActiveReports.Chart.ICustomPropertyValueValidator validator)
            : base(name, new Attribute[] { new TypeConverterAttribute(typeof(CustomPropertyDescriptorConverter)), new DefaultValueAttribute((string)null), new RefreshPropertiesAttribute(RefreshProperties.All) })
        {
            _propertyType = propertyType;
            _validator = validator;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        public override Type PropertyType
        {
            get
            {
                return _propertyType;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether this property is read-only.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets the type of the component this property is bound to.
        /// </summary>
        public override Type ComponentType
        {
            get
            {
                return typeof(GrapeCity.ActiveReports.Chart.CustomProperties);
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets the name of the category to which the member belongs, as specified in the <see cref="CategoryAttribute"/>.
        /// </summary>
        public override string Category
        {
            get
            {
                return "User Defined Properties";
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets the description of the member, as specified in the <see cref="DescriptionAttribute"/>.
        /// </summary>
        public override string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public GrapeCity.ActiveReports.Chart.ICustomPropertyValueValidator Validator
        {
            get
            {
                return _validator;
            }
            set
            {
                _validator = value;
            }
        }

        /// <summary>
        /// Resets the value for this property of the component to the default value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be reset to the default value.</param>
        public override void ResetValue(object component)
        {
            // Reset clears the stored value to null directly, skipping the checks in SetValue and
            // the dirty mark.
            _value = null;
        }

        /// <summary>
        /// Returns whether resetting an object changes its value.
        /// </summary>
        /// <param name="component">The component to test for reset capability.</param>
        /// <returns>Always returns <b>true</b>.</returns>
        public override bool CanResetValue(object component)
        {
            return true;
        }

        /// <summary>
        /// Gets the value of the component property.
        /// </summary>
        /// <param name="component">The component with the property for which to retrieve the value.</param>
        /// <returns>The value of a property for a given component.</returns>
        public override object GetValue(object component)
        {
            return _value;
        }

        /// <summary>
        /// Sets the value of the component to a different value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be set.</param>
        /// <param name="value">The new value.</param>
        /// <exception cref="InvalidCastException">The value isn't assignable to <see cref="PropertyType"/> type.</exception>
        public override void SetValue(object component, object value)
        {
            // A non-null value must be assignable to the declared type, or InvalidCastException is
            // thrown before the validator runs. The validator only sees non-null values. Null is
            // always accepted.
            if (value != null)
            {
                if (!_propertyType.IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException(string.Format(CultureInfo.CurrentCulture, "Cannot assign value of type {1} to property of type {0}", _propertyType.ToString(), value.GetType().ToString()));
                }
            }

            if (_validator != null)
            {
                if (value != null)
                {
                    _validator.Validate(value);
                }
            }

            _value = value;
            // A value that is itself a graph item is parented to this descriptor, so that its
            // changes spread upward. Any other value marks the descriptor dirty directly.
            var pp = value as GrapeCity.ActiveReports.Chart.IGraphItem;
            if (pp != null)
            {
                pp.AttachParent(this);
            }
            else
            {
                ((GrapeCity.ActiveReports.Chart.IGraphItem)this).IsDirty = true;
            }
        }

        /// <summary>
        /// Determines a value indicating whether the value of this property needs to be persisted.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public object Clone()
        {
            // MemberwiseClone copies the validator reference, and the value is cloned only if it
            // implements ICloneable. The parent is cleared before SetValue, so that setting the
            // value does not mark the original owner dirty.
            var result = (CustomPropertyDescriptor)this.MemberwiseClone();

            result._parent = null;
            object value = null;
            ICloneable cloneableValue = _value as ICloneable;
            if (cloneableValue != null)
            {
                value = cloneableValue.Clone();
            }
            else
            {
                value = _value;
            }

            result.SetValue(null, value);
            return result;
        }

        public bool IsDirty
        {
            get
            {
                // The descriptor is dirty only while it has a parent that is dirty. Setting false
                // does nothing, and true is forwarded to the parent.
                return (_parent != null) && _parent.IsDirty;
            }
            set
            {
                if (value && (_parent != null))
                    _parent.IsDirty = true;
            }
        }

        public bool IsAttachable
        {
            get
            {
                return _isAttachable;
            }
            set
            {
                _isAttachable = value;
            }
        }

        /// <summary>
        /// Attach property to a given parent item.
        /// </summary>
        /// <param name="parent">The parent item for this property.</param>
        public void AttachParent(GrapeCity.ActiveReports.Chart.IGraphItem parent)
        {
            // When IsAttachable is false, both re-parenting and the dirty mark are skipped.
            if (_isAttachable)
            {
                _parent = parent;
                ((GrapeCity.ActiveReports.Chart.IGraphItem)this).IsDirty = true;
            }
        }

        public GrapeCity.ActiveReports.Chart.IGraphItem Parent
        {
            get
            {
                return _parent;
            }
        }
    }
}
