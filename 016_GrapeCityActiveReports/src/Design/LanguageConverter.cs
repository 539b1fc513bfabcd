/*
 * Converts a language setting between its string form and its value for the component-model
 * designer. An empty string becomes null, and null becomes an empty string again. "C#" and
 * "VB.NET" are offered as the standard choices in a drop-down list.
 */
using System;
using System.Globalization;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Design
{
    public class LanguageConverter : TypeConverter 
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
        {
            if ( sourceType == typeof(string) ) 
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
        {
            if ( destinationType == typeof(string) ) 
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
        {
            if (value == null)
            {
                return value;
            }
            else if (value is string)
            {
                // An empty string maps to null, so clearing the field in a property grid stores no
                // language. Any other string passes through unchanged, including one not in the
                // standard list.
                if (((string)value).Length == 0)
                    return null;
                else
                    return value;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
        {
            if ( destinationType == typeof(string) ) 
            {
                // Null is shown as an empty string, the reverse of the mapping in ConvertFrom, so
                // a round trip keeps null as null.
                if ( value == null ) 
                {
                    return String.Empty;
                }
                return value;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context ) 
        {
            return new StandardValuesCollection(new []{ "C#", "VB.NET" });
        }
    }
}
