/*
 * Reads and writes object properties as strings through TypeDescriptor. ApplyDefaults and SetValue
 * parse text into property values with FromString. FromString tries a converter named by the
 * property's TypeConverterAttribute, then falls back to Convert.ChangeType. ToNameValueCollection
 * goes the other way and renders every property as text keyed by property name. DescriptorContext
 * supplies the instance and descriptor that converters receive.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace GrapeCity.ActiveReports.ReportsCore.Tools
{
  public static class ObjectExtensions
  {
    public static void ApplyDefaults<TObject>(this TObject obj)
    {
      // Descriptors come from the compile-time TObject, not obj.GetType(), so properties found
      // only on a derived runtime type are skipped.
      var descriptors = TypeDescriptor.GetProperties(typeof(TObject)).OfType<PropertyDescriptor>().ToList();
      foreach (var descriptor in descriptors)
      {
        var defaultAttribute = (DefaultValueAttribute)descriptor.Attributes[typeof(DefaultValueAttribute)];
        if (defaultAttribute == null)
          continue;
        // String defaults are parsed. For example, a default of "12" on an int property becomes 12
        // through ChangeType. Non-string defaults are assigned unchanged.
        var stringDefaultValue = defaultAttribute.Value as string;
        if (stringDefaultValue != null)
        {
          var value = FromString(descriptor, stringDefaultValue);
          descriptor.SetValue(obj, value);
        }
        else
          descriptor.SetValue(obj, defaultAttribute.Value);
      }
    }

    public static void SetValue<TObject>(this TObject obj, PropertyDescriptor prop, string value)
    {
      prop.SetValue(obj, FromString(prop, value));
    }

    private static object FromString(PropertyDescriptor prop, string stringValue)
    {
      // Null or empty text is rejected for non-class property types such as int or enums. For
      // class-typed properties it continues to the converter or ChangeType.
      if (string.IsNullOrEmpty(stringValue) && !prop.PropertyType.IsClass)
        throw new ArgumentOutOfRangeException(nameof(stringValue), "Value can't be null or empty");

      var attribute = (TypeConverterAttribute)prop.Attributes[typeof(TypeConverterAttribute)];

      if ((null != attribute) && (!string.IsNullOrEmpty(attribute.ConverterTypeName)))
      {
        // If the name does not resolve, the converter cannot read strings, or the converter
        // returns null, conversion falls back to ChangeType.
        var type = Type.GetType(attribute.ConverterTypeName);
        if (type != null)
        {
          var converter = (TypeConverter) Activator.CreateInstance(type);
          if (converter.CanConvertFrom(typeof(string)))
          {
            // The converter parses with the current culture but the fallback uses the invariant
            // culture, so the same text can read differently depending on which path handles it.
            var converted = converter.ConvertFrom(new DescriptorContext(null, prop), CultureInfo.CurrentCulture, stringValue);
            if (converted != null)
              return converted;
          }
        }
      }

      // Throws when the text cannot be converted to the property type.
      return Convert.ChangeType(stringValue, prop.PropertyType, CultureInfo.InvariantCulture);
    }

    public static NameValueCollection ToNameValueCollection(this object obj)
    {
      var collection = new NameValueCollection();
      if (obj == null)
        return collection;
      // Unlike ApplyDefaults, this uses the runtime type, so derived properties are included.
      var descriptors = TypeDescriptor.GetProperties(obj.GetType()).OfType<PropertyDescriptor>().ToList();
      foreach (var descriptor in descriptors)
      {
        var name = descriptor.Name;
        var propertyValue = descriptor.GetValue(obj);
        if (propertyValue == null)
        {
          // Null values become empty strings, so every property name appears as a key.
          collection[name] = "";
          continue;
        }
        var stringValue = propertyValue as string;
        if (stringValue != null)
        {
          collection[name] = stringValue;
        }
        else
        {
          var context = new DescriptorContext(obj, descriptor);
          var converter = descriptor.Converter;
          if (converter != null && converter.CanConvertTo(context, typeof(string)))
            collection[name] = converter.ConvertToString(context, propertyValue);
          else
            collection[name] = (descriptor.GetValue(obj) ?? "").ToString();
        }
      }
      return collection;
    }

    /// <summary>
    /// A minimal converter context: Container is never assigned, change notifications do nothing,
    /// OnComponentChanging always allows the change, and GetService returns null for every request.
    /// </summary>
    private class DescriptorContext : ITypeDescriptorContext, IServiceProvider
    {
      public DescriptorContext(object instance, PropertyDescriptor propertyDescriptor)
      {
        Instance = instance;
        PropertyDescriptor = propertyDescriptor;
      }

      public object Instance { get; private set; }
      public PropertyDescriptor PropertyDescriptor { get; private set; }
      
      public IContainer Container { get; private set; }
      
      public void OnComponentChanged() { }
      
      public bool OnComponentChanging() { return true; }

      public object GetService(Type serviceType)
      {
        return null;
      }
    }
  }
}
