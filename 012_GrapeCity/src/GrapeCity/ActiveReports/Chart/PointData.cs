using System;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Provides source data for a single series point.
	/// </summary>
	[Serializable]
	internal sealed class PointData
	{
		private object _xValue;
		/// <summary>
		/// The array is stored as given, so a handler filling Y values after construction writes
		/// into this same array.
		/// </summary>
		private readonly object[] _yValues;
		/// <summary>
		/// False by default; nothing in the point builder sets it.
		/// </summary>
		private bool _isEmpty;

		public PointData(object xValue, object[] yValues)
		{
			_xValue = xValue;
			_yValues = yValues;
		}

		//---------------------------------------------------------------------
		// PUBLIC PROPERTIES
		//---------------------------------------------------------------------
		#region Public properties

		/// <summary>
		/// Gets or sets XValue.
		/// </summary>
		public object XValue
		{
			get { return _xValue; }
			set { _xValue = value; }
		}

		/// <summary>
		/// Gets Y values collection.
		/// </summary>
		public object[] YValues
		{
			get { return _yValues; }
		}

		/// <summary>
		/// Gets or sets the point's status.
		/// </summary>
		public bool IsEmpty
		{
			get { return _isEmpty; }
			set { _isEmpty = value; }
		}

		#endregion
	}
}
