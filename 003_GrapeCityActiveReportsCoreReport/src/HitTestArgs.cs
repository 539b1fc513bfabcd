using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents the arguments of a hit test.
	/// </summary>
	internal class HitTestArgs : CancelableIndexArgs, IHitTestState, IEventState
	{
		/// <summary>
		/// Backing field for <see cref="_hitTestResult" /> property.
		/// </summary>
		private PlotElementInfo _result;

		/// <summary>
		/// Specifies the hit test result.
		/// </summary>
		public PlotElementInfo _hitTestResult
		{
			get
			{
				return this._result;
			}
			set
			{
				this._result = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HitTestArgs" /> class.
		/// </summary>
		public HitTestArgs()
		{
		}
	}
}
