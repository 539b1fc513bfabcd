/*
 * Result of a label positioning attempt. ChartGeometry.__getPositionlabelResult fills it so that
 * success is true only for the Success code, and canRetry holds the flag passed by the caller.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PositionLabelResult
	{
		private bool _success;
		private GrapeCity.DataVisualization.Chart.PositionLabelResultCode _resultCode;
		private bool _canRetry;
		public bool success
		{
			get
			{
				return _success;
			}
			set
			{
				_success = value;
			}
		}
		public GrapeCity.DataVisualization.Chart.PositionLabelResultCode resultCode
		{
			get
			{
				return _resultCode;
			}
			set
			{
				_resultCode = value;
			}
		}
		public bool canRetry
		{
			get
			{
				return _canRetry;
			}
			set
			{
				_canRetry = value;
			}
		}
	}
}
