using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A series of points drawn in a chart area against two of its axes, in the manner its type
	/// names, and listed in a legend.
	/// </summary>
	public sealed class Series : DrawCustomizableItem
	{
		private ChartType type = ChartType.Line;
		private bool visible = true;
		private ChartArea chartArea;
		private AxisBase axisX;
		private AxisBase axisY;
		private float zOrder;
		private Legend legend;
		private LabelInfo tooltip;
		private Marker marker;
		private Annotations annotations;
		private AntiAliasMode antiAliasMode = AntiAliasMode.Graphics;
		private Color color = Color.Empty;
		private string valueMemberX;
		private string valueMembersY;
		private readonly DataPointCollection points = new DataPointCollection();

		/// <summary>The item collections of the last binding.</summary>
		internal ArrayList BoundItems = new ArrayList();

		private DataSeries dataSeries;
		private int dataSeriesSeqNum;

		private readonly CustomProperties properties = new CustomProperties();
		private BackdropItem backdrop;
		private ColorPalette colorPalette = ColorPalette.None;

		public Series()
		{
			((IGraphItem)points).AttachParent(this);
			((IGraphItem)properties).AttachParent(this);
			DeclareProperties();
		}

		private void DeclareProperties()
		{
			foreach (KeyValuePair pair in ChartTypeConfig.For(type).PropertiesTypes)
				properties.AddProperty(pair.Key, (Type)pair.Value, null);
		}


		/// <summary>What a series of this type needs: values per point, X values, custom properties.</summary>
		[Browsable(false), GraphXmlNonSerializable]
		public ChartTypeConfig ChartConfig
		{
			get { return ChartTypeConfig.For(type); }
		}

		/// <summary>The series' fill; null leaves its color to the palette.</summary>
		public BackdropItem Backdrop
		{
			get { return backdrop; }
			set { backdrop = value; Changed(); }
		}

		/// <summary>The palette of the series' colors; None takes the chart's.</summary>
		public ColorPalette ColorPalette
		{
			get { return colorPalette; }
			set { colorPalette = value; Changed(); }
		}

		public string Name { get; set; }

		public ChartType Type
		{
			get { return type; }
			set { type = value; DeclareProperties(); Changed(); }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Changed(); }
		}

		/// <summary>The area the series is drawn in; axes not of that area are replaced by its first two.</summary>
		public ChartArea ChartArea
		{
			get { return chartArea; }
			set
			{
				chartArea = value;
				if (chartArea != null && chartArea.Axes.Count >= 2)
				{
					if (axisX == null || !chartArea.Axes.Contains(axisX))
						axisX = chartArea.Axes[0];
					if (axisY == null || !chartArea.Axes.Contains(axisY))
						axisY = chartArea.Axes[1];
				}
				Changed();
			}
		}

		public AxisBase AxisX
		{
			get { return axisX; }
			set { axisX = value; Changed(); }
		}

		public AxisBase AxisY
		{
			get { return axisY; }
			set { axisY = value; Changed(); }
		}

		public float ZOrder
		{
			get { return zOrder; }
			set { zOrder = value; Changed(); }
		}

		public Legend Legend
		{
			get { return legend; }
			set { legend = value; Changed(); }
		}

		public LabelInfo Tooltip
		{
			get { return tooltip; }
			set { tooltip = value; Changed(); }
		}

		public Marker Marker
		{
			get { return marker; }
			set { marker = value; Changed(); }
		}

		public Annotations Annotations
		{
			get { return annotations; }
			set { annotations = value; Changed(); }
		}

		public AntiAliasMode AntiAliasMode
		{
			get { return antiAliasMode; }
			set { antiAliasMode = value; Changed(); }
		}

		/// <summary>The color of the series; Empty takes the palette's color for its place.</summary>
		public Color Color
		{
			get { return color; }
			set { color = value; Changed(); }
		}

		public string ValueMemberX
		{
			get { return valueMemberX; }
			set { valueMemberX = value; Changed(); }
		}

		public string ValueMembersY
		{
			get { return valueMembersY; }
			set { valueMembersY = value; Changed(); }
		}

		public DataPointCollection Points
		{
			get { return points; }
		}

		/// <summary>
		/// The series' custom properties (bar shape, hole size, financial lines, ...), by name. Those its
		/// chart type reads are declared when the type is set, so a saved chart reads them back (they
		/// stand after Type, which is read first).
		/// </summary>
		public CustomProperties Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// The X value of a point: read through the X member binding when the chart has a data
		/// source (a member it lacks throws ArgumentException), else from the points.
		/// </summary>
		public object GetXvalue(ISharpGraph chart, int index)
		{
			if (!string.IsNullOrEmpty(valueMemberX) && chart != null && chart.DataSource != null)
				return BindingUtil.ResolveItemByPath(valueMemberX, chart.DataSource, chart.Series)[index];
			return index >= 0 && index < points.Count ? points[index].XValue : null;
		}

		public void ClearBindings()
		{
			valueMemberX = null;
			valueMembersY = null;
			BoundItems.Clear();
			Changed();
		}

		/// <summary>
		/// Throws ArgumentException when the series' axes are not axes of its area, or when its X
		/// member is not in the chart's data source.
		/// </summary>
		public void CheckPropertiesValidity()
		{
			if (chartArea != null && ((axisX != null && !chartArea.Axes.Contains(axisX)) || (axisY != null && !chartArea.Axes.Contains(axisY))))
				throw new ArgumentException("AxisX/AxisY");
			SharpGraphPropertyHolder holder = Holder;
			if (holder != null && holder.Owner != null)
				GetXvalue(holder.Owner, 0);
		}

		/// <summary>The points are the series' data: an export or import without data leaves them out.</summary>
		internal override System.Reflection.PropertyInfo[] GetSerializableProperties(GraphXmlSerializationContext context)
		{
			System.Reflection.PropertyInfo[] properties = base.GetSerializableProperties(context);
			return context.IncludeData ? properties : Array.FindAll(properties, p => p.Name != "Points");
		}

		internal override object CreateEngineObject()
		{
			return new SeriesElement();
		}

		/// <summary>A new group for series of this type in an area.</summary>
		internal SeriesElement CreateGroupCore(SharpGraphCore chart, int seqNum, Line seriesLine)
		{
			SeriesElement group = new SeriesElement();
			group.ChartType = type;
			group.SeriesLine = seriesLine;
			return group;
		}

		internal void FillInGroup(SeriesElement group)
		{
			group.ChartType = type;
		}

		/// <summary>
		/// The engine's copy of this series' points, made once per refresh number and brought up
		/// to date on each call; its color is the series' own or the palette's for its index.
		/// </summary>
		internal DataSeries CreateDataSeriesCore(int seqNum, int index, SeriesElement group)
		{
			if (dataSeries == null || dataSeriesSeqNum != seqNum)
			{
				dataSeries = new DataSeries();
				dataSeriesSeqNum = seqNum;
			}
			dataSeries.Text = Name;
			dataSeries.Color = color.IsEmpty ? ChartPalette.GetColor(GetChartPalette(), index) : color;
			dataSeries.Points.Clear();
			foreach (DataPoint point in points)
				dataSeries.Points.Add(new DataSeries.Point(point.XValue, point.YValues));
			return dataSeries;
		}

		internal new void ClearEngineObject(bool disposing)
		{
			base.ClearEngineObject(disposing);
			dataSeries = null;
		}

		private ColorPalette GetChartPalette()
		{
			SharpGraphPropertyHolder holder = Holder;
			if (colorPalette != ColorPalette.None)
				return colorPalette;
			return holder != null ? holder.ColorPalette : ColorPalette.Default;
		}

		/// <summary>The properties of the chart the series is in, if any.</summary>
		private SharpGraphPropertyHolder Holder
		{
			get
			{
				for (IGraphItem item = ((IGraphItem)this).Parent; item != null; item = item.Parent)
					if (item is SharpGraphPropertyHolder)
						return (SharpGraphPropertyHolder)item;
				return null;
			}
		}
	}
}
