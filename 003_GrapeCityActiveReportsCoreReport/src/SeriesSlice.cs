namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System.Collections.Generic;
	/// <summary>
	/// Stores data along with the series name and value definition.
	/// </summary>
	internal class SeriesSlice
	{
		private bool isLowerValue;
		private bool isRangeValue;
		private readonly List<ICartesianPointView> pointViews;
		private readonly string valueField;
		private readonly ICartesianSeriesView seriesView;
		/// <summary>
		/// Gets or sets a boolean value indicating whether the aggregation should be computed on the lower series or not.
		/// </summary>
		/// <value>True if aggregation should be computed on the lower series; otherwise, false.</value>
		public bool isLower 
		{ 
			get 
			{ 
				return isLowerValue; 
			} 
			set 
			{ 
				isLowerValue = value; 
			} 
		}
		/// <summary>
		/// Gets or sets a boolean value indicating whether the series is a range or not.
		/// </summary>
		/// <value>True if series is a range; otherwise, false</value>
		public bool isRange 
		{ 
			get 
			{ 
				return isRangeValue; 
			} 
			set 
			{ 
				isRangeValue = value; 
			}
		}
		/// <summary>
		/// Creates an instance of SeriesData.
		/// </summary>
		/// <param name="pointViews">Point views that share the same detail key.</param>
		/// <param name="valueField">Name of the value field to aggregate.</param>
		/// <param name="seriesView">SeriesView that contains the value definition.</param>
		/// <param name="isLower">True if aggregation should be computed on the lower series; otherwise, false.</param>
		/// <param name="isRange">True if data is a range series; otherwise, false.</param>
		public SeriesSlice(List<ICartesianPointView> pointViews, string valueField, ICartesianSeriesView seriesView = null, bool isLower = false, bool isRange = false)
		{
			this.pointViews = pointViews;
			this.valueField = valueField;
			this.seriesView = seriesView;
			this.isLower = isLower;
			this.isRange = isRange;
		}
		/// <summary>
		/// Gets the point views that share the same detail key.
		/// </summary>
		/// <returns>PointViews in the instance of SeriesData.</returns>
		public List<ICartesianPointView> _pointViews()
		{
			return pointViews;
		}
		/// <summary>
		/// Gets the detail key shared by all data points in the point views.
		/// </summary>
		/// <returns>DetailKey of the SeriesData.</returns>
		public AggregateValue _detailKey()
		{
			return _getDetailKey(_seriesView());
		}
		/// <summary>
		/// Gets the series view that contains the value definition.
		/// </summary>
		/// <returns> SeriesView that contains the value definition.</returns>
		public ICartesianSeriesView _seriesView()
		{
			return seriesView;
		}
		/// <summary>
		/// Gets the name of the value field.
		/// </summary>
		/// <returns> The name of the value field.</returns>
		public string _valueField()
		{
			return valueField;
		}
		public static AggregateValue _getDetailKey(ICartesianSeriesView seriesView)
		{
			if (seriesView != null)
			{
				return seriesView._getCartesianSeriesDataModel()._detail();
			}
			return null;
		}
	}
}
