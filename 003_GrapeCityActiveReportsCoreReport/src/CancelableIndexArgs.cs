namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents event arguments with a cancel flag and a data point index.
	/// </summary>
	internal class CancelableIndexArgs : IEventState
	{
		/// <summary>
		/// Backing field for <see cref="_cancel" /> property.
		/// </summary>
		private bool _cancelValue;

		/// <summary>
		/// Backing field for <see cref="_index" /> property.
		/// </summary>
		private double _indexValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="CancelableIndexArgs" /> class.
		/// </summary>
		public CancelableIndexArgs()
		{
			this._cancel = false;
			this._index = 0.0;
		}

		/// <summary>
		/// Specifies wheather data point is chosen.
		/// </summary>
		public bool _cancel
		{
			get
			{
				return this._cancelValue;
			}
			set
			{
				this._cancelValue = value;
			}
		}

		/// <summary>
		/// Specifies the data point index.
		/// </summary>
		public double _index
		{
			get
			{
				return this._indexValue;
			}
			set
			{
				this._indexValue = value;
			}
		}
	}
}
