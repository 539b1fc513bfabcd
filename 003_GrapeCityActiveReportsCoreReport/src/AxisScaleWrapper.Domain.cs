using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class AxisScaleWrapper
	{
		/// <summary>
		/// Widens the wrapped scale's domain to take in the given values (an axis crossing this one at its origin).
		/// </summary>
		public void _adjustScaleDomain(IAxis2 option, List<double?> values)
		{
			List<double?> domain = this._scale._getDomain();
			double? min = domain != null && domain.Count > 0 ? domain[0] : null;
			double? max = domain != null && domain.Count > 1 ? domain[1] : null;
			foreach (double? value in values)
			{
				if (!value.HasValue || DoubleHelper.isNaN(value))
					continue;
				if (!min.HasValue || value < min)
					min = value;
				if (!max.HasValue || value > max)
					max = value;
			}
			this._scale._setDomain(new List<double?> { min, max });
		}
	}
}
