using System.ComponentModel;
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A plot area of the chart, known by its name; it holds the axes its series are drawn
	/// against, an X axis and a Y axis to begin with.
	/// </summary>
	public class ChartArea : DrawCustomizableItem
	{
		private readonly AxisCollection axes = new AxisCollection();
		private readonly WallRangesCollection wallRanges = new WallRangesCollection();
		private Projection projection = new Projection();
		private bool swapAxesDirection;
		private bool axesSwapped;
		private Color backColor = Color.Transparent;

		private float zDepthRatio = 1f;
		private Wall wallXY = new Wall();
		private Wall wallXZ = new Wall();
		private Wall wallYZ = new Wall();

		public ChartArea()
			: this(true)
		{
		}

		/// <summary>False leaves the area without axes (they are added or read in later).</summary>
		public ChartArea(bool addDefaultAxes)
		{
			((IGraphItem)axes).AttachParent(this);
			((IGraphItem)wallRanges).AttachParent(this);
			if (addDefaultAxes)
			{
				axes.Add(new AxisBase("AxisX"));
				axes.Add(new AxisBase("AxisY"));
			}
		}

		/// <summary>The area's depth as a fraction of its width.</summary>
		public float ZDepthRatio
		{
			get { return zDepthRatio; }
			set { zDepthRatio = value; Changed(); }
		}

		/// <summary>The back wall, behind the plot.</summary>
		public Wall WallXY
		{
			get { return wallXY; }
			set { wallXY = value; Changed(); }
		}

		/// <summary>The floor wall.</summary>
		public Wall WallXZ
		{
			get { return wallXZ; }
			set { wallXZ = value; Changed(); }
		}

		/// <summary>The side wall.</summary>
		public Wall WallYZ
		{
			get { return wallYZ; }
			set { wallYZ = value; Changed(); }
		}

		public string Name { get; set; }

		public AxisCollection Axes
		{
			get { return axes; }
		}

		public WallRangesCollection WallRanges
		{
			get { return wallRanges; }
		}

		public Projection Projection
		{
			get { return projection; }
			set { projection = value; Changed(); }
		}

		public bool SwapAxesDirection
		{
			get { return swapAxesDirection; }
			set { swapAxesDirection = value; Changed(); }
		}

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; Changed(); }
		}

		/// <summary>The line style series of this area are joined with.</summary>
		[Browsable(false), GraphXmlNonSerializable]
		public Line SeriesLine { get; set; }

		/// <summary>Whether the area is drawn with its axes swapped, as worked out for the series it holds.</summary>
		internal void ApplySwapAxesDirection(bool swapped)
		{
			axesSwapped = swapped;
		}

		internal override object CreateEngineObject()
		{
			return new AreaElement();
		}

		internal override void UpdateEngineObject(object engineObject, int seqNum)
		{
			AreaElement element = (AreaElement)engineObject;
			element.SwapAxes = axesSwapped;
			element.BackColor = backColor;
			element.CustomBorder = AreaCustomBorder;
			element.VerticalRotation = projection != null ? projection.VerticalRotation : 0f;
			element.XAxisElement = axes.Count > 0 ? axes[0].GetEngineObject(seqNum) : null;
			element.YAxisElement = axes.Count > 1 ? axes[1].GetEngineObject(seqNum) : null;
		}
	}
}
