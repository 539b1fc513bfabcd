/*
 * Shows a cross-section box's properties as expandable sub-properties, hiding CloseBorder when the
 * box belongs to a report header or page header.
 */
using System;
using GrapeCity.ActiveReports.SectionReportModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace GrapeCity.ActiveReports.Internal
{
	internal sealed class CrossSectionBoxConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Filters by property name; the remaining descriptors keep their original order.
		/// </summary>
		private PropertyDescriptorCollection ExcludeProperties(PropertyDescriptorCollection allProperties, IEnumerable<string> propertiesToExclude)
		{
			return new PropertyDescriptorCollection(allProperties.Cast<PropertyDescriptor>().Where(pd => !propertiesToExclude.Contains(pd.Name)).ToArray());
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			var result = base.GetProperties(context, value, attributes);

			if (value is CrossSectionBox section)
			{
				var parent = section.Parent;
				// Any other parent, including null, keeps the full base list.
				if (parent is ReportHeader || parent is PageHeader)
				{
					result = ExcludeProperties(result, new [] { "CloseBorder" });
				}
			}

			return result;
		}
	}
}
