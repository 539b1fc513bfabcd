/*
 * Supplies a property's default value from a localized string resource, converted to the given
 * type each time Value is read.
 */
using System;
using System.ComponentModel;
using GrapeCity.ActiveReports.Tools;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    /// <summary>
    /// Represents the default string value of a property.
    /// </summary>
    internal class LocalizedDefaultValueAttribute : DefaultValueAttribute
    {
        private readonly string _resourceName;
        private readonly Type _type;

        static LocalizedDefaultValueAttribute()
        {
            EmbeddedResourceManager.InjectTo(typeof(Resources));
        }

        public LocalizedDefaultValueAttribute(string resourceName, Type type) : base(resourceName)
        {
            _resourceName = resourceName;
            _type = type;
        }

        /// <summary>
        /// Conversion uses the invariant culture, so a resource string 10 with type int yields 10
        /// under any UI culture.
        /// </summary>
        public override object Value { get { return Convert.ChangeType(Resources.ResourceManager.GetString(_resourceName), _type, System.Globalization.CultureInfo.InvariantCulture); } }
    }
}
