using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Holds the data slice of a plot
	/// </summary>
	internal class SliceView : IDataItemsHost
	{
		private ISlice dataSlices;

		public SliceView(ISlice data)
		{
			_dataSlices = data;
		}

		/// <summary>
		/// The items of the data slice
		/// </summary>
		[System.ObsoleteAttribute("The \"_items\" has been deprecated.")]
		public List<object> _items { get => _dataSlices._items; }

		/// <summary>
		/// The dataSlices of the plot
		/// </summary>
		public ISlice _dataSlices
		{
			get
			{
				return dataSlices;
			}
			private set
			{
				dataSlices = value;
			}
		}
	}
}
