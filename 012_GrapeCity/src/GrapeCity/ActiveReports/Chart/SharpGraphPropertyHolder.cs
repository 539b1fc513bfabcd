using System.Globalization;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The general properties of a chart and its item lists; every item hangs below it, so a
	/// change anywhere marks it dirty.
	/// </summary>
	internal sealed class SharpGraphPropertyHolder : Item
	{
		private readonly SharpGraphCore owner;
		private TitlesCollection titles;
		private SeriesCollection series;
		private ChartAreasCollection chartAreas;
		private LegendsCollection legends;
		private BackdropItem backdrop;
		private Border border;
		private GridLayout gridLayout;

		public SharpGraphPropertyHolder(SharpGraphCore owner)
		{
			this.owner = owner;
			((IGraphItem)this).IsDirty = true;
		}

		public SharpGraphCore Owner
		{
			get { return owner; }
		}

		public CultureInfo Culture
		{
			get { return owner != null ? owner.GetCultureInfo() : CultureInfo.CurrentCulture; }
		}

		public TitlesCollection Titles
		{
			get { return titles; }
			set { titles = Attach(value); }
		}

		public SeriesCollection Series
		{
			get { return series; }
			set { series = Attach(value); }
		}

		public ChartAreasCollection ChartAreas
		{
			get { return chartAreas; }
			set { chartAreas = Attach(value); }
		}

		public LegendsCollection Legends
		{
			get { return legends; }
			set { legends = Attach(value); }
		}

		public BackdropItem Backdrop
		{
			get { return backdrop; }
			set { backdrop = Attach(value); }
		}

		public Border Border
		{
			get { return border; }
			set { border = Attach(value); }
		}

		public GridLayout GridLayout
		{
			get { return gridLayout; }
			set { gridLayout = Attach(value); }
		}

		public bool AutoRefresh { get; set; }

		public UIOptions UIOptions { get; set; }

		public DeviceModes DeviceMode { get; set; }

		public ColorPalette ColorPalette { get; set; }

		public bool IsDesignMode { get; set; }

		public bool BeginningInit { get; set; }

		/// <summary>A change anywhere below tells the chart, when it refreshes by itself.</summary>
		protected override void MarkedDirty()
		{
			if (owner != null && AutoRefresh)
				owner.SetDirty(true);
		}

		private T Attach<T>(T item) where T : class
		{
			IGraphItem graphItem = item as IGraphItem;
			if (graphItem != null)
				graphItem.AttachParent(this);
			Changed();
			return item;
		}
	}
}
