using System.Collections.Specialized;
using System.ComponentModel;
using GrapeCity.ActiveReports.Chart.Core;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// An axis of an area: its scale (type, min/max, scale factor), title, labels, ticks and line.
	/// Min and Max are NaN while the data set them.
	/// </summary>
	public class AxisBase : DrawCustomizableItem
	{
		private bool visible = true;
		private AxisType axisType = AxisType.Linear;
		private double min = double.NaN;
		private double max = double.NaN;
		private double scale = 1.0;

		public AxisBase()
		{
		}

		public AxisBase(string name)
		{
			Name = name;
		}

		public string Name { get; set; }

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Changed(); }
		}

		public AxisType AxisType
		{
			get { return axisType; }
			set { axisType = value; Changed(); }
		}

		public double Min
		{
			get { return min; }
			set { min = value; Changed(); }
		}

		public double Max
		{
			get { return max; }
			set { max = value; Changed(); }
		}

		/// <summary>The factor the values are shown divided by.</summary>
		public double Scale
		{
			get { return scale; }
			set { scale = value; Changed(); }
		}

		public bool DisplayScale { get; set; }

		/// <summary>Where the axis crosses the other axis, in its values; NaN at the edge.</summary>
		public double Position { get; set; } = double.NaN;

		public double TickOffset { get; set; } = double.NaN;

		public ArrowType Arrow { get; set; } = ArrowType.NoArrow;

		public string Title { get; set; }

		public FontInfo TitleFont { get; set; } = new FontInfo();

		public FontInfo LabelFont { get; set; } = new FontInfo();

		public string LabelFormat { get; set; }

		/// <summary>Labels given in place of the data's (when SmartLabels is off).</summary>
		public StringCollection Labels { get; } = new StringCollection();

		public bool LabelsVisible { get; set; } = true;

		public bool LabelsInside { get; set; }

		public bool LabelsAtBottom { get; set; }

		public bool StaggerLabels { get; set; }

		public bool SmartLabels { get; set; } = true;

		public int LabelsGap { get; set; }

		public TickInfo MajorTick { get; set; } = new TickInfo();

		public TickInfo MinorTick { get; set; } = new TickInfo { Visible = false };

		[Browsable(false), GraphXmlNonSerializable]
		public Line Line { get; set; } = new Line();

		public override string ToString()
		{
			return Name ?? base.ToString();
		}

		internal override object CreateEngineObject()
		{
			return new AxisElement();
		}

		internal override void UpdateEngineObject(object engineObject, int seqNum)
		{
			AxisElement element = (AxisElement)engineObject;
			element.Visible = visible;
			element.Min = min;
			element.Max = max;
		}
	}
}
