/*
 * Localizes a property category: standard category names come from the base class, and when that
 * gives null, the same key is looked up in the assembly resources.
 */
using System;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Internal
{
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class LocalizedCategoryAttribute : CategoryAttribute
    {
        public LocalizedCategoryAttribute(string category) : base(category)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            return base.GetLocalizedString(value) ?? Resources.ResourceManager.GetString(value);
        }
    }
}
