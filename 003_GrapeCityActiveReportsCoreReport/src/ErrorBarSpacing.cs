/*
 * Event argument that carries a mutable double Value, which starts at zero and can be overwritten
 * by any holder.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ErrorBarSpacing : CancelableIndexArgs, IValueHolder, IEventState
	{
		private double _value;

		public double Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		public ErrorBarSpacing()
		{
			Value = 0;
		}
	}
}
