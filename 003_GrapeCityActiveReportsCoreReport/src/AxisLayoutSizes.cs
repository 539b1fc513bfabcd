/*
 * Holds the measured size of an axis together with the sizes of its lines, labels, single label
 * and title, and exposes them read-only through the axis-size and measure interfaces.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class AxisLayoutSizes : MeasureResult, IAxisSizeView, IMeasureInfo
	{
		/// <summary>
		/// Any part size not supplied is replaced by a new RegionSize built from
		/// ChartDataLoader.GetDoubleValue(0) for both dimensions. Because the setters are private,
		/// the four part properties are never null after construction.
		/// </summary>
		public AxisLayoutSizes(ISize size, ISize linesSize = null, ISize lablesSize = null, ISize labelSize = null, ISize titleSize = null) : base(size)
		{
			this._linesSize = (linesSize ?? new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0)));
			this._lablesSize = (lablesSize ?? new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0)));
			this._labelSize = (labelSize ?? new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0)));
			this._titleSize = (titleSize ?? new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0)));
		}

		/// <summary>
		/// Forwards to the base MeasureResult's Size, which the base constructor receives.
		/// </summary>
		public ISize _size => this.Size;

		private ISize linesSize;
		private ISize lablesSize;
		private ISize labelSize;
		private ISize titleSize;

		public ISize _linesSize
		{
			get
			{
				return this.linesSize;
			}
			private set
			{
				this.linesSize = value;
			}
		}

		public ISize _lablesSize
		{
			get
			{
				return this.lablesSize;
			}
			private set
			{
				this.lablesSize = value;
			}
		}

		public ISize _labelSize
		{
			get
			{
				return this.labelSize;
			}
			private set
			{
				this.labelSize = value;
			}
		}

		public ISize _titleSize
		{
			get
			{
				return this.titleSize;
			}
			private set
			{
				this.titleSize = value;
			}
		}
	}
}
