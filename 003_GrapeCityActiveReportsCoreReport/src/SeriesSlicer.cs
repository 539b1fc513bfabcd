namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System.Collections.Generic;
	using GrapeCity.DataVisualization.Options;
	/// <summary>
	/// Provides abilities to slice data.
	/// </summary>
	internal class SeriesSlicer
	{	
		/// <summary>
		/// Slices all data of the cartesian series into a list of slices.
		/// </summary>
		/// <param name="cartesianGroupView">CartesianGroupView that contains the cartesian series.</param>
		/// <param name="level">Indicating if slice corresponds to detail or combination.</param>
		/// <param name="splitRange">If true, range values are sliced into a lower and an upper slice; otherwise not</param>
		public List<SeriesSlice> _slice(ICartesianGroupView cartesianGroupView, DetailLevel level, bool splitRange)
		{
			List<SeriesSlice> slices = new List<SeriesSlice>();
			IValueEncoding valueDefinition = cartesianGroupView._getCartesianGroupDataModel()._yValueDefinition();
			if (level == DetailLevel.Detail)
			{
				cartesianGroupView._traverseCartesianSeriesView<IEventState>((ICartesianSeriesView seriesView, IEventState state) =>
				{
					slices.AddRange(this.CreateSlices(seriesView._filterPointViews(), seriesView, valueDefinition, splitRange));
				}, null);
			}
			else
			{
				List<ICartesianPointView> pointViews = new List<ICartesianPointView>();
				cartesianGroupView._traverseCartesianSeriesView<IEventState>((ICartesianSeriesView seriesView, IEventState state) =>
				{
					pointViews.AddRange(seriesView._filterPointViews());
				}, null);
				slices.AddRange(this.CreateSlices(pointViews, null, valueDefinition, splitRange));
			}
			return slices;
		}
		protected virtual List<SeriesSlice> CreateSlices(List<ICartesianPointView> pointViews, ICartesianSeriesView seriesView, IValueEncoding valueDefinition, bool splitRange)
		{
			List<SeriesSlice> slices = new List<SeriesSlice>();
			if (splitRange && valueDefinition is IRangeValueEncoding)
			{
				slices.Add(new SeriesSlice(pointViews, TextResources.DecodeText("", 61202), seriesView, true, true));
				slices.Add(new SeriesSlice(pointViews, TextResources.DecodeText("", 61335), seriesView, false, true));
				return slices;
			}
			slices.Add(new SeriesSlice(pointViews, valueDefinition._getIdentifier(), seriesView));
			return slices;
		}
	}
}
