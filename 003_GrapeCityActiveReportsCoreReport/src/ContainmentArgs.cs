namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents the arguments of a containment check.
	/// </summary>
	internal class ContainmentArgs : CancelableIndexArgs, IContainmentState, IEventState
	{
		/// <summary>
		/// Backing field for <see cref="_contained" /> property.
		/// </summary>
		private bool _isContained;

		/// <summary>
		/// Initializes a new instance of the <see cref="ContainmentArgs" /> class.
		/// </summary>
		public ContainmentArgs()
		{
			this._contained = false;
		}

		/// <summary>
		/// Specifies wheather shape is contained.
		/// </summary>
		public bool _contained
		{
			get
			{
				return this._isContained;
			}
			set
			{
				this._isContained = value;
			}
		}
	}
}
