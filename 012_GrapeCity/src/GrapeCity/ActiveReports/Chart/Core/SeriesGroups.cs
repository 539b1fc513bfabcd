using GrapeCity.ActiveReports.Chart.Graphics;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// The series groups of an area, drawn in order.
	/// </summary>
	internal sealed class SeriesGroups
	{
		private readonly List<SeriesElement> groups = new List<SeriesElement>();

		public int Count => groups.Count;

		public void Add(SeriesElement group) => groups.Add(group);

		public void Clear() => groups.Clear();

		public SeriesElement GetAt(int index) => groups[index];

		public void RemoveNullGroups() => groups.RemoveAll(group => group == null);
	}
}
