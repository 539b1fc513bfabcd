using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A border around the chart: its color and width in pixels; a width of 0 draws none.
	/// </summary>
	public sealed class Border : Item
	{
		private Line line = new Line(Color.Black, 0);

		public Color Color
		{
			get { return line.Color; }
			set { line.Color = value; Changed(); }
		}

		public int Width
		{
			get { return line.Weight; }
			set { line.Weight = value; Changed(); }
		}

		/// <summary>The border's line: its color, weight (Width) and style.</summary>
		[System.ComponentModel.Browsable(false), GraphXmlNonSerializable]
		public Line Line
		{
			get { return line; }
			set { line = value; Changed(); }
		}

		internal BorderBox GetBorderBox(int seqNum)
		{
			return new BorderBox(line.Color, line.Style == LineStyle.None ? 0 : line.Weight);
		}
	}
}
