/*
 * A category attribute whose display text comes from the assembly's resources.
 */
using System;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			// A missing key yields null, and the base attribute then keeps the raw category
			// string.
			return Resources.ResourceManager.GetString(value);
		}
	}
}
