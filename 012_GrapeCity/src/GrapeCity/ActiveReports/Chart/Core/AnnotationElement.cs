using System.Collections.Generic;
using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// Marks points of a series' plane.
	/// </summary>
	internal sealed class AnnotationElement
	{
		public PlanePointList PlanePoints { get; } = new PlanePointList();

		internal sealed class PlanePointList : List<PointF>
		{
			public PointF[] GetCopy()
			{
				return ToArray();
			}
		}
	}
}
