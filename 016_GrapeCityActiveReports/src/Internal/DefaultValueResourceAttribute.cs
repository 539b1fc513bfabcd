/*
 * Supplies a design-time default read by name from the assembly resources. The string is converted
 * to the given type with the invariant culture each time Value is read. The resource name also
 * serves as the value handed to the base attribute.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace GrapeCity.ActiveReports.Internal
{
    internal class DefaultValueResourceAttribute : DefaultValueAttribute
    {
        private readonly string _resourceName;
        private readonly Type _type;

        public DefaultValueResourceAttribute(string resourceName, Type type) : base(resourceName)
        {
            _resourceName = resourceName;
            _type = type;
        }

        public override object Value => Convert.ChangeType(Resources.ResourceManager.GetString(_resourceName), _type, CultureInfo.InvariantCulture);
    }
}
