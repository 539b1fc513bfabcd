/*
 * Holds two immutable values compared by content and printed as Value0 and Value1. Equal pairs
 * always produce equal hash codes because both overrides use the same default comparers for T0 and
 * T1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	sealed class Pair<T0, T1>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly T0 first;

		public T0 First
		{
			get { return first; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly T1 second;

		public T1 Second
		{
			get { return second; }
		}

		[DebuggerHidden]
		public Pair(T0 value0, T1 value1)
		{
			first = value0;
			second = value1;
		}

		[DebuggerHidden]
		public override bool Equals(object obj)
		{
			var other = obj as Pair<T0, T1>;

			return
				ReferenceEquals(this, other)
				|| other != null
				&& EqualityComparer<T0>.Default.Equals(first, other.first)
				&& EqualityComparer<T1>.Default.Equals(second, other.second);
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			unchecked
			{
				// The seed and factor combine the two component hashes in order, so swapping two
				// values of the same type usually changes the hash. The unchecked block lets the
				// multiplications wrap around int range.
				var hashCode = -555997086;
				hashCode = hashCode * -1521134295 + EqualityComparer<T0>.Default.GetHashCode(first);
				hashCode = hashCode * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(second);

				return hashCode;
			}
		}

		[DebuggerHidden]
		public override string ToString()
			=> string.Format("{{ Value0 = {0}, Value1 = {1} }}", first?.ToString(), second?.ToString());
	}
}
