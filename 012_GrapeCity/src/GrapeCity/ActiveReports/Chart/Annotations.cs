using System.Collections.Generic;
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Points of a series' plane marked by annotations.
	/// </summary>
	public sealed class Annotations : Item
	{
		public List<PointF> PlanePoints { get; } = new List<PointF>();

		/// <summary>The annotation element, or null when there is nothing to mark.</summary>
		internal AnnotationElement GetEngineObject(int seqNum)
		{
			if (PlanePoints.Count == 0)
				return null;
			AnnotationElement element = new AnnotationElement();
			element.PlanePoints.AddRange(PlanePoints);
			return element;
		}
	}
}
