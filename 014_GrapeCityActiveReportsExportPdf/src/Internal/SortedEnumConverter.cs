/*
 * Supplies an enum converter whose Comparer is a NullFirstStringComparer, so the standard values
 * the base EnumConverter lists are ordered by that comparer.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
	internal class SortedEnumConverter : EnumConverter
	{
		private NullFirstStringComparer _comparer = new NullFirstStringComparer();

		public SortedEnumConverter(Type type) : base(type) { }

		protected override IComparer Comparer
		{
			get
			{
				return _comparer;
			}
		}
	}
}
