using System;
using System.ComponentModel;
using System.Linq;
using GrapeCity.ActiveReports.Export.Excel.Page;

namespace GrapeCity.ActiveReports.Export.Excel.Internal
{
    /// <summary>
    /// A type converter for the excel rendering extension settings.
    /// </summary>
    internal sealed class ExcelSettingsConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Gets the properties of the settings, hiding EnableToggles when pagination is on.
        /// </summary>
        /// <returns>Properties being visible in the property grid.</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The base converter lists every public property; the rest of this method only filters
            // that list.
            var properties = base.GetProperties(context, value, attributes);

            // EnableToggles has no effect under pagination, since Render forces it off then, so it
            // is hidden from the grid instead of showing a setting that is ignored.
            if (value is ExcelRenderingExtensionSettings extensionSettings && extensionSettings.Pagination)
                return new PropertyDescriptorCollection(properties.Cast<PropertyDescriptor>().Where(pd => pd.Name != nameof(ExcelRenderingExtensionSettings.EnableToggles)).ToArray());

            return properties;
        }
    }
}
