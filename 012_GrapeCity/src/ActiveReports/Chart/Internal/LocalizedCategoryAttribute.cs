/*
 * Supplies category names for the property grid, trying the framework's built-in category
 * translations first and then the chart's own resource strings.
 */
using System.ComponentModel;

using GrapeCity.ActiveReports.Chart.Globalization;

namespace ActiveReports.Chart.Internal
{
    internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
    {
        public LocalizedCategoryAttribute(string category) : base(category)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            // The chart resource table is consulted only when the framework has no translation for
            // this category name.
            return base.GetLocalizedString(value) ?? GrapeCity.ActiveReports.Chart.Globalization.strings.ResourceManager.GetString(value);
        }
    }
}
