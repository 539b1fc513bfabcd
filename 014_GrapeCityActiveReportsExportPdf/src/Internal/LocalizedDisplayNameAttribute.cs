/*
 * Supplies a DisplayNameAttribute whose text is read from the Resources string table on each
 * access, using the key given to the constructor.
 */
using System.Resources;
using GrapeCity.ActiveReports.Tools;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    internal sealed class LocalizedDisplayNameAttribute : global::System.ComponentModel.DisplayNameAttribute
    {
        private readonly string _resourceKey;

        static LocalizedDisplayNameAttribute() => EmbeddedResourceManager.InjectTo(typeof(Resources));

        public LocalizedDisplayNameAttribute(string resourceKey)
        {
            _resourceKey = resourceKey;
        }

        /// <summary>
        /// Not cached; every read repeats the resource lookup.
        /// </summary>
        public override string DisplayName => Resources.ResourceManager.GetString(_resourceKey);
    }
}
