using System;
using System.Collections;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
	/// <summary>
	/// Lists the values of an enum in the order of their numbers.
	/// </summary>
	internal class SortableEnumConverter : EnumConverter
	{
		private readonly IComparer _comparer = new ValueComparer();

		public SortableEnumConverter(Type type) : base(type) { }

		protected override IComparer Comparer { get { return _comparer; } }

		private sealed class ValueComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				if (x == null || y == null)
					return x == null ? (y == null ? 0 : -1) : 1;
				return Convert.ToInt64(x).CompareTo(Convert.ToInt64(y));
			}
		}
	}
}
