/*
 * Placement contract exposing horizontal and vertical offsets plus a size extent.
 */
using System.Drawing;

namespace ActiveReports.Chart.Internal
{
	internal interface IPlacement
	{
		float OffsetX { get; }

		float OffsetY { get; }

		SizeF Extent { get; }
	}
}
