/*
 * A description attribute whose text is a resource key, swapped on first read for the matching
 * string from the chart's resource table.
 */
using System;
using System.ComponentModel;

using GrapeCity.ActiveReports.Chart.Globalization;

namespace ActiveReports.Chart.Internal
{
    [AttributeUsage(AttributeTargets.All)]
    internal class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private bool localized;

        static LocalizedDescriptionAttribute()
        {
            // Runs once per type, before any instance is created.
            ResourceRegistry.RegisterResources(typeof(GrapeCity.ActiveReports.Chart.Globalization.strings));
        }

        public LocalizedDescriptionAttribute(string description) : base(description)
        {
            this.localized = false;
        }

        public override string Description
        {
            get
            {
                // The lookup happens lazily, on the first read only.
                if (!this.localized)
                {
                    this.localized = true;
                    // Overwrites the stored key, so later reads of base.Description return the
                    // looked-up text.
                    this.DescriptionValue = GrapeCity.ActiveReports.Chart.Globalization.strings.ResourceManager.GetString(base.Description);
                }

                return base.Description;
            }
        }
    }
}
