/*
 * Reports a property's default as the raw resource object stored under a key, fetched again on
 * each read of Value without any type conversion.
 */
using System.ComponentModel;
using GrapeCity.ActiveReports.Tools;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    /// <summary>
    /// Specifies the string resource identifier for the <see cref="P:System.ComponentModel.DefaultValueAttribute.Value"/> property.
    /// </summary>
    internal sealed class ResourceDefaultValueAttribute : DefaultValueAttribute
    {
        private readonly string _resourceKey;

        static ResourceDefaultValueAttribute()
        {
            // Runs once, before the first use of this attribute type, so the injection is done
            // before any Value lookup through it.
            EmbeddedResourceManager.InjectTo(typeof(Resources));
        }

        public ResourceDefaultValueAttribute(string resourceKey)
            : base(resourceKey)
        {
            _resourceKey = resourceKey;
        }

        public override object Value
        {
            get
            {
                return Resources.ResourceManager.GetObject(_resourceKey);
            }
        }
    }
}
