/*
 * Decides which properties a property grid shows for a page Settings object, based on that
 * object's current values, and returns the base expandable-object list unchanged for any other
 * value. Property names come from PdfSettingKeys, plus two literal names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GrapeCity.ActiveReports.Export.Pdf.Page;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    using Settings = GrapeCity.ActiveReports.Export.Pdf.Page.Settings;

    internal sealed class PageSettingsConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var properties = base.GetProperties(context, value, attributes);

            if (value is Settings settings)
            {
                var array = new PropertyDescriptor [properties.Count];
                // Copied into a List so entries can be removed without touching the collection the
                // base converter returned.
                properties.CopyTo(array, 0);
                var list = new List<PropertyDescriptor>(array);

                if (settings.FixedPageLayout == true)
                {
                    // A name that matches no property gives null, and removing null from the list
                    // is a no-op.
                    list.Remove(properties[PdfSettingKeys.MarginBottom]);
                    list.Remove(properties[PdfSettingKeys.MarginTop]);
                    list.Remove(properties[PdfSettingKeys.MarginLeft]);
                    list.Remove(properties[PdfSettingKeys.MarginRight]);
                    list.Remove(properties[PdfSettingKeys.PageWidth]);
                    list.Remove(properties[PdfSettingKeys.PageHeight]);
                    list.Remove(properties[PdfSettingKeys.SizeToFit]);
                }

                list.Remove(properties[PdfSettingKeys.FixedPageLayout]);
                list.Remove(properties[PdfSettingKeys.Compression]);
                if (settings.IsPdfA || settings.IsPdfUA)
                {
                    list.Remove(properties["DocumentToAddAfterReport"]);
                    list.Remove(properties["DocumentToAddBeforeReport"]);
                    // Besides hiding them, the values themselves are cleared, so a document set
                    // earlier is dropped as soon as the grid asks for properties.
                    settings.DocumentToAddAfterReport = null;
                    settings.DocumentToAddBeforeReport = null;
                }
                return new PropertyDescriptorCollection(list.ToArray());
            }

            return properties;
        }
    }
}
