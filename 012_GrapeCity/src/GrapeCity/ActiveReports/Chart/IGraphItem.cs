/*
 * Contract for cloneable chart items that attach to a parent item and carry dirty and attachable
 * flags.
 */
using System;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Chart
{
	public interface IGraphItem : ICloneable
	{
		void AttachParent(IGraphItem parent);

		IGraphItem Parent { get; }

		bool IsDirty { get; set; }

		bool IsAttachable { get; set; }
	}
}
