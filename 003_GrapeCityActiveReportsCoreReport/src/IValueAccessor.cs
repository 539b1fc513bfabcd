/*
 * Small generic helpers: a get and set accessor on an untyped target, an ordering comparer
 * returning a double, equality in two-argument and self forms, and delegates receiving an item
 * with its index or name.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IValueAccessor<T0>
	{
		T0 _getValue(object target);

		void _setValue(object target, T0 value);
	}

	internal interface IOrderComparer<T0>
	{
		double _compare(T0 a, T0 b);
	}

	internal interface IValueEquality<T0>
	{
		bool _equalsWith(T0 a, T0 b);
	}

	internal interface IValueEquatable<T0>
	{
		bool equalsWith(T0 other);
	}

	internal delegate void IndexedAction<T0>(T0 item, int index);

	internal delegate void NamedAction<T0>(T0 item, string name);
}
