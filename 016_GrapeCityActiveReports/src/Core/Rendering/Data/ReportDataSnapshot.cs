using GrapeCity.Enterprise.Data.DataEngine;

namespace GrapeCity.ActiveReports.Core.Rendering.Data
{
	/// <summary>
	/// The data of a report once it is read: the tree of its scopes and data regions with their values.
	/// </summary>
	internal sealed class ReportDataSnapshot
	{
		public ReportDataSnapshot(DataTree<object> resultTree)
		{
			ResultTree = resultTree;
		}

		public DataTree<object> ResultTree { get; }
	}
}
