using System.Collections.Generic;

namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// A report that takes parameters: those the user is asked for, and the others.
	/// </summary>
	public interface IParameterizedReport
	{
		IList<IReportParameter> Parameters { get; }

		IList<IReportParameter> HiddenParameters { get; }

		/// <summary>
		/// Gives the parameters back their default values.
		/// </summary>
		void Refresh();
	}
}
