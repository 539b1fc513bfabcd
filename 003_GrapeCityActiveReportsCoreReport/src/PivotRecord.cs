/*
 * Holds one flat query result: the slice of rows it was computed from and a string-keyed store of
 * aggregate and select values, which PivotQuery writes after construction.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Data;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PivotRecord : IDataSliceSource
	{
		private IValueStore<string, AggregateValue> mItem;
		private ISlice mDataSlices;

		public IValueStore<string, AggregateValue> Item
		{
			get { return mItem; }
			private set { mItem = value; }
		}
		public ISlice _dataSlices
		{
			get { return mDataSlices; }
			private set { mDataSlices = value; }
		}

		public PivotRecord(IndexedDataSource dataslices)
		{
			_dataSlices = dataslices;
			Item = new IValueStore<string, AggregateValue>();
		}
	}
}
