/*
 * Contract for objects that carry a readable and writable float scale.
 */
using GrapeCity.ActiveReports.Chart.Graphics;

namespace ActiveReports.Chart.Internal
{
	internal interface IScalable
	{
		float Scale { get; set; }
	}
}
