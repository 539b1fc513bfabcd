using System.Collections.Generic;
using System.Data.Common;
using GrapeCity.ActiveReports.Rendering.DataProcessing;

namespace GrapeCity.ActiveReports.Core.Rendering.Data
{
	/// <summary>
	/// Passes the query parameters of a report to a provider's command.
	/// </summary>
	public interface IDbCommandParametersAdapter
	{
		bool IsSetMultiValueParameterSupported { get; }

		void SetMultiValueParameter(DbCommand command, string parameterName, object[] value);

		void SetParameters(DbCommand command, IReadOnlyList<CommandParameter> queryParameters);
	}
}
